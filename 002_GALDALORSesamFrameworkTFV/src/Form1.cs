/*
 * Shows an embedded picture with three buttons: Open picks an input file, OK turns it into a
 * member map and writes an Excel workbook, and Cancel disposes the form. OK is enabled only after
 * Open picks an existing file, and Open is then disabled. OK is disabled again after any attempt,
 * so each form processes at most one file. The layout is recomputed from the picture size after
 * the designer setup runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GALDALOR.Sesam.Framework.TFV
{
  public class Form1 : Form
  {
    private IContainer components;
    private FileInfo fwkFile;
    private Image image;
    private OpenFileDialog openFileDialog1;
    private Button button1;
    private Button button2;
    private Button button3;
    private PictureBox pictureBox1;
    private SaveFileDialog saveFileDialog1;

    public Form1()
    {
      try
      {
        LoadImage();

        InitializeComponent();

        UpdateComponent();
      }
      catch (Exception exception)
      {
        MessageBox.Show(@"Error: Could not load component. Original error: " + exception.Message);
      }
    }

    private void LoadImage()
    {
      // The resource name must match the embedded bitmap exactly. A missing resource leaves image
      // null, and UpdateComponent then fails on its first Image access, which the constructor's
      // catch reports.
      var memoryStream =
        Assembly.GetExecutingAssembly()
          .GetManifestResourceStream("GALDALOR.Sesam.Framework.TFV.Pictures.FrameworkTVF2.bmp");
      if (memoryStream == null)
        return;

      image = new Bitmap(memoryStream);
    }

    private void UpdateComponent()
    {
      pictureBox1.Image = image;
      // For a 639 x 448 image the client area becomes 659 x 528, and the buttons sit at y = 498.
      var width = pictureBox1.Image.Width + 20;
      var height = pictureBox1.Image.Height + 80;
      ClientSize = new Size(width, height);

      BackColor = Color.DeepSkyBlue;
      pictureBox1.Location = new Point(10, 10);
      pictureBox1.Size = new Size(pictureBox1.Image.Width, pictureBox1.Image.Height);
      // Buttons are placed right to left, 10 pixels apart. With a client width of 659 and 75-pixel
      // buttons, Cancel starts at x 574, OK at 489 and Open at 404.
      button3.Location = new Point(ClientSize.Width - button3.Width - 10, pictureBox1.Image.Height + 50);
      button2.Location = new Point(button3.Location.X - button2.Width - 10, pictureBox1.Image.Height + 50);
      button1.Location = new Point(button2.Location.X - button1.Width - 10, pictureBox1.Image.Height + 50);

      // MinimumSize applies to the whole window rather than the client area, so it adds 18 and 48
      // to the client size.
      MinimumSize = new Size(width + 18, height + 48);

      button2.Enabled = false;
    }

    private void button1_Click(object sender, EventArgs e)
    {
      openFileDialog1 = new OpenFileDialog
      {
        InitialDirectory = Directory.GetCurrentDirectory(),
        Filter = @"dump files (*.dmp)|*.dmp|text files (*.txt)|*.txt|fwk files (*.fwk)|*.fwk|All files (*.*)|*.*",
        FilterIndex = 1,
        RestoreDirectory = true
      };

      if (openFileDialog1.ShowDialog() != DialogResult.OK)
        return;

      try
      {
        fwkFile = new FileInfo(openFileDialog1.FileName);
        // OK becomes available only when the chosen path exists on disk.
        button2.Enabled = fwkFile != null && fwkFile.Exists;
        if (button2.Enabled)
        {
          button1.Enabled = false; // new files cannot be opened
        }
      }
      catch (Exception exception)
      {
        MessageBox.Show(@"Error: Could not read input file from disk. Original error: " + exception.Message);
      }
    }

    private void button2_Click(object sender, EventArgs e)
    {
      try
      {
        // The member map is built before the save dialog, so read errors are reported before an
        // output file is chosen.
        var dict = CreateStressTransferFunctionData.CreateMemberMap(ref fwkFile);

        saveFileDialog1.InitialDirectory = openFileDialog1.InitialDirectory;
        saveFileDialog1.FileName = @"Framework.xlsx";
        saveFileDialog1.Filter = @"Excel 2010 files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
        saveFileDialog1.FilterIndex = 1;
        saveFileDialog1.RestoreDirectory = true;
        saveFileDialog1.OverwritePrompt = true;

        if (saveFileDialog1.ShowDialog() != DialogResult.OK)
          return;

        // When the dialog returns a rooted FileName, Path.Combine returns it unchanged.
        var fileName = Path.Combine(saveFileDialog1.InitialDirectory, saveFileDialog1.FileName);
        var xlFile = new FileInfo(fileName);
        if (File.Exists(xlFile.FullName))
        {
          // Any existing workbook is removed before the new one is built.
          File.Delete(xlFile.FullName);
        }

        var excelPart = new CreateSpreadSheetLight();
        if (excelPart.BuildTheExcelWorkBook(fileName, ref dict))
        {
          // The workbook is opened only when Excel is registered on this machine. Otherwise it
          // stays on disk.
          if (Type.GetTypeFromProgID("Excel.Application") == null)
          {
            MessageBox.Show(@"The excel file (" + xlFile.Name + @") is saved for later use",
              @"Microsoft Excel is not installed");
          }
          else
          {
            // Starting the file path lets the shell open it with the application registered for
            // .xlsx.
            var p = new Process {StartInfo = new ProcessStartInfo(fileName)};
            p.Start();
            Close();
          }
        }
      }
      catch (Exception exception)
      {
        MessageBox.Show(@"A possible excel error catched - Message " + exception.Message);
      }
      finally
      {
        // Also runs when the save dialog is cancelled, so a second export needs a new form.
        button2.Enabled = false;
      }
    }

    private void button3_Click(object sender, EventArgs e)
    {
      Dispose(true);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var componentResourceManager = new
        ComponentResourceManager(typeof(Form1));
      openFileDialog1 = new OpenFileDialog();
      button1 = new Button();
      button2 = new Button();
      button3 = new Button();
      pictureBox1 = new PictureBox();
      saveFileDialog1 = new SaveFileDialog();
      ((ISupportInitialize) pictureBox1).BeginInit();
      SuspendLayout();

      openFileDialog1.FileName = "openFileDialog1";

      button1.Location = new Point(409, 532);
      button1.Name = "button1";
      button1.Size = new Size(75, 25);
      button1.TabIndex = 0;
      button1.Text = @"Open";
      button1.UseVisualStyleBackColor = true;
      button1.Click += button1_Click;
      //
      // button2
      //
      button2.Location = new Point(506, 532);
      button2.Name = "button2";
      button2.Size = new Size(75, 25);
      button2.TabIndex = 1;
      button2.Text = @"OK";
      button2.UseVisualStyleBackColor = true;
      button2.Click += button2_Click;
      //
      // button3
      //
      button3.Location = new Point(599, 532);
      button3.Name = "button3";
      button3.Size = new Size(75, 25);
      button3.TabIndex = 2;
      button3.Text = @"Cancel";
      button3.UseVisualStyleBackColor = true;
      button3.Click += button3_Click;
      //
      // pictureBox1
      //
      pictureBox1.Location = new Point(35, 48);
      pictureBox1.Name = "pictureBox1";
      pictureBox1.Size = new Size(639, 448);
      pictureBox1.TabIndex = 0;
      pictureBox1.TabStop = false;
      //
      // Form1
      //
      AutoScaleDimensions = new SizeF(8F, 16F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(712, 569);
      Controls.Add(pictureBox1);
      Controls.Add(button3);
      Controls.Add(button2);
      Controls.Add(button1);
      Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
      Name = "Form1";
      Text = @"Transfer Function Visualization";
      ((ISupportInitialize) pictureBox1).EndInit();
      ResumeLayout(false);
    }
  }
}
