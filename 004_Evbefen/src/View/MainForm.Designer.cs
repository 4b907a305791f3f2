namespace SLA_Calculator.View
{
  partial class MainForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private System.Windows.Forms.Label NewLabel(string text, int x, int y, int width = 80)
    {
      return new System.Windows.Forms.Label { Text = text, Location = new System.Drawing.Point(x, y + 3), Size = new System.Drawing.Size(width, 20) };
    }

    private void InitializeComponent()
    {
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabSla = new System.Windows.Forms.TabPage();
      this.tabForecast = new System.Windows.Forms.TabPage();
      this.tabSettings = new System.Windows.Forms.TabPage();
      this.comboGroups = new System.Windows.Forms.ComboBox();
      this.comboDevices = new System.Windows.Forms.ComboBox();
      this.comboTypes = new System.Windows.Forms.ComboBox();
      this.dateStart = new System.Windows.Forms.DateTimePicker();
      this.dateEnd = new System.Windows.Forms.DateTimePicker();
      this.comboInterval = new System.Windows.Forms.ComboBox();
      this.buttonCalculate = new System.Windows.Forms.Button();
      this.buttonExcel = new System.Windows.Forms.Button();
      this.buttonXml = new System.Windows.Forms.Button();
      this.buttonReport = new System.Windows.Forms.Button();
      this.labelDt = new System.Windows.Forms.Label();
      this.labelUt = new System.Windows.Forms.Label();
      this.gridSla = new System.Windows.Forms.DataGridView();
      this.comboGraphDevices = new System.Windows.Forms.ComboBox();
      this.dateForecastStart = new System.Windows.Forms.DateTimePicker();
      this.dateForecastEnd = new System.Windows.Forms.DateTimePicker();
      this.buttonDraw = new System.Windows.Forms.Button();
      this.gridForecast = new System.Windows.Forms.DataGridView();
      this.panelPlot = new System.Windows.Forms.Panel();
      this.textTitle = new System.Windows.Forms.TextBox();
      this.textHeader = new System.Windows.Forms.TextBox();
      this.textFooter = new System.Windows.Forms.TextBox();
      this.buttonLogo = new System.Windows.Forms.Button();
      this.buttonSaveReport = new System.Windows.Forms.Button();
      this.textUser = new System.Windows.Forms.TextBox();
      this.textTenant = new System.Windows.Forms.TextBox();
      this.textPass = new System.Windows.Forms.TextBox();
      this.textPass2 = new System.Windows.Forms.TextBox();
      this.buttonSaveSession = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.gridSla)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridForecast)).BeginInit();
      this.tabControl.SuspendLayout();
      this.SuspendLayout();
      // tabControl
      this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] { this.tabSla, this.tabForecast, this.tabSettings });
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabSla.Text = "SLA";
      this.tabForecast.Text = "Forecast";
      this.tabSettings.Text = "Settings";
      this.tabControl.Size = new System.Drawing.Size(980, 630);
      this.tabSla.Size = this.tabForecast.Size = this.tabSettings.Size = new System.Drawing.Size(972, 604);
      // tabSla
      this.comboGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboGroups.Location = new System.Drawing.Point(90, 12);
      this.comboGroups.Size = new System.Drawing.Size(200, 21);
      this.comboGroups.SelectionChangeCommitted += new System.EventHandler(this.comboGroups_SelectionChangeCommitted);
      this.comboDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboDevices.Location = new System.Drawing.Point(390, 12);
      this.comboDevices.Size = new System.Drawing.Size(200, 21);
      this.comboDevices.SelectionChangeCommitted += new System.EventHandler(this.comboDevices_SelectionChangeCommitted);
      this.comboTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboTypes.Location = new System.Drawing.Point(690, 12);
      this.comboTypes.Size = new System.Drawing.Size(260, 21);
      this.dateStart.Location = new System.Drawing.Point(90, 45);
      this.dateStart.Size = new System.Drawing.Size(200, 20);
      this.dateStart.Value = System.DateTime.Today.AddDays(-7);
      this.dateStart.ValueChanged += new System.EventHandler(this.dates_ValueChanged);
      this.dateEnd.Location = new System.Drawing.Point(390, 45);
      this.dateEnd.Size = new System.Drawing.Size(200, 20);
      this.dateEnd.ValueChanged += new System.EventHandler(this.dates_ValueChanged);
      this.comboInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboInterval.Location = new System.Drawing.Point(690, 45);
      this.comboInterval.Size = new System.Drawing.Size(120, 21);
      this.buttonCalculate.Location = new System.Drawing.Point(12, 80);
      this.buttonCalculate.Size = new System.Drawing.Size(90, 26);
      this.buttonCalculate.Text = "Calculate";
      this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
      this.buttonExcel.Location = new System.Drawing.Point(110, 80);
      this.buttonExcel.Size = new System.Drawing.Size(90, 26);
      this.buttonExcel.Text = "Excel";
      this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
      this.buttonXml.Location = new System.Drawing.Point(208, 80);
      this.buttonXml.Size = new System.Drawing.Size(90, 26);
      this.buttonXml.Text = "XML";
      this.buttonXml.Click += new System.EventHandler(this.buttonXml_Click);
      this.buttonReport.Location = new System.Drawing.Point(306, 80);
      this.buttonReport.Size = new System.Drawing.Size(90, 26);
      this.buttonReport.Text = "Report";
      this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
      this.labelDt.Location = new System.Drawing.Point(420, 85);
      this.labelDt.Size = new System.Drawing.Size(250, 20);
      this.labelUt.Location = new System.Drawing.Point(690, 85);
      this.labelUt.Size = new System.Drawing.Size(250, 20);
      this.gridSla.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gridSla.Location = new System.Drawing.Point(12, 115);
      this.gridSla.Size = new System.Drawing.Size(940, 470);
      this.gridSla.ReadOnly = true;
      this.tabSla.Controls.AddRange(new System.Windows.Forms.Control[] { NewLabel("Group", 12, 12), this.comboGroups, NewLabel("Device", 310, 12), this.comboDevices, NewLabel("Sensor type", 610, 12), this.comboTypes,
        NewLabel("Start", 12, 45), this.dateStart, NewLabel("End", 310, 45), this.dateEnd, NewLabel("Interval", 610, 45), this.comboInterval,
        this.buttonCalculate, this.buttonExcel, this.buttonXml, this.buttonReport, this.labelDt, this.labelUt, this.gridSla });
      // tabForecast
      this.comboGraphDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboGraphDevices.Location = new System.Drawing.Point(90, 12);
      this.comboGraphDevices.Size = new System.Drawing.Size(220, 21);
      this.comboGraphDevices.SelectionChangeCommitted += new System.EventHandler(this.comboGraphDevices_SelectionChangeCommitted);
      this.dateForecastStart.Location = new System.Drawing.Point(380, 12);
      this.dateForecastStart.Size = new System.Drawing.Size(200, 20);
      this.dateForecastStart.Value = System.DateTime.Today.AddDays(-7);
      this.dateForecastEnd.Location = new System.Drawing.Point(630, 12);
      this.dateForecastEnd.Size = new System.Drawing.Size(200, 20);
      this.buttonDraw.Location = new System.Drawing.Point(850, 10);
      this.buttonDraw.Size = new System.Drawing.Size(90, 26);
      this.buttonDraw.Text = "Draw";
      this.buttonDraw.Click += new System.EventHandler(this.buttonDraw_Click);
      this.gridForecast.Location = new System.Drawing.Point(12, 45);
      this.gridForecast.Size = new System.Drawing.Size(940, 170);
      this.gridForecast.AllowUserToAddRows = false;
      this.panelPlot.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.panelPlot.Location = new System.Drawing.Point(12, 225);
      this.panelPlot.Size = new System.Drawing.Size(940, 360);
      this.tabForecast.Controls.AddRange(new System.Windows.Forms.Control[] { NewLabel("Device", 12, 12), this.comboGraphDevices, NewLabel("From", 330, 12, 45), this.dateForecastStart,
        NewLabel("To", 590, 12, 35), this.dateForecastEnd, this.buttonDraw, this.gridForecast, this.panelPlot });
      // tabSettings
      this.textTitle.Location = new System.Drawing.Point(130, 12);
      this.textTitle.Size = new System.Drawing.Size(400, 20);
      this.textHeader.Location = new System.Drawing.Point(130, 42);
      this.textHeader.Size = new System.Drawing.Size(400, 20);
      this.textFooter.Location = new System.Drawing.Point(130, 72);
      this.textFooter.Size = new System.Drawing.Size(400, 20);
      this.buttonLogo.Location = new System.Drawing.Point(130, 102);
      this.buttonLogo.Size = new System.Drawing.Size(110, 26);
      this.buttonLogo.Text = "Logo...";
      this.buttonLogo.Click += new System.EventHandler(this.buttonLogo_Click);
      this.buttonSaveReport.Location = new System.Drawing.Point(250, 102);
      this.buttonSaveReport.Size = new System.Drawing.Size(110, 26);
      this.buttonSaveReport.Text = "Save report";
      this.buttonSaveReport.Click += new System.EventHandler(this.buttonSaveReport_Click);
      this.textUser.Location = new System.Drawing.Point(130, 160);
      this.textUser.Size = new System.Drawing.Size(250, 20);
      this.textTenant.Location = new System.Drawing.Point(130, 190);
      this.textTenant.Size = new System.Drawing.Size(250, 20);
      this.textPass.Location = new System.Drawing.Point(130, 220);
      this.textPass.Size = new System.Drawing.Size(250, 20);
      this.textPass.UseSystemPasswordChar = true;
      this.textPass2.Location = new System.Drawing.Point(130, 250);
      this.textPass2.Size = new System.Drawing.Size(250, 20);
      this.textPass2.UseSystemPasswordChar = true;
      this.buttonSaveSession.Location = new System.Drawing.Point(130, 280);
      this.buttonSaveSession.Size = new System.Drawing.Size(110, 26);
      this.buttonSaveSession.Text = "Save session";
      this.buttonSaveSession.Click += new System.EventHandler(this.buttonSaveSession_Click);
      this.tabSettings.Controls.AddRange(new System.Windows.Forms.Control[] { NewLabel("Report title", 12, 12, 110), this.textTitle, NewLabel("Report header", 12, 42, 110), this.textHeader,
        NewLabel("Report footer", 12, 72, 110), this.textFooter, this.buttonLogo, this.buttonSaveReport, NewLabel("User", 12, 160, 110), this.textUser,
        NewLabel("Tenant", 12, 190, 110), this.textTenant, NewLabel("New pass hash", 12, 220, 110), this.textPass, NewLabel("Repeat it", 12, 250, 110), this.textPass2, this.buttonSaveSession });
      // MainForm
      this.ClientSize = new System.Drawing.Size(980, 630);
      this.Controls.Add(this.tabControl);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "SLA Calculator";
      this.Load += new System.EventHandler(this.MainForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.gridSla)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridForecast)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TabControl tabControl;
    internal System.Windows.Forms.TabPage tabSla;
    internal System.Windows.Forms.TabPage tabForecast;
    internal System.Windows.Forms.TabPage tabSettings;
    internal System.Windows.Forms.ComboBox comboGroups;
    internal System.Windows.Forms.ComboBox comboDevices;
    internal System.Windows.Forms.ComboBox comboTypes;
    internal System.Windows.Forms.DateTimePicker dateStart;
    internal System.Windows.Forms.DateTimePicker dateEnd;
    internal System.Windows.Forms.ComboBox comboInterval;
    private System.Windows.Forms.Button buttonCalculate;
    private System.Windows.Forms.Button buttonExcel;
    private System.Windows.Forms.Button buttonXml;
    private System.Windows.Forms.Button buttonReport;
    internal System.Windows.Forms.Label labelDt;
    internal System.Windows.Forms.Label labelUt;
    internal System.Windows.Forms.DataGridView gridSla;
    internal System.Windows.Forms.ComboBox comboGraphDevices;
    internal System.Windows.Forms.DateTimePicker dateForecastStart;
    internal System.Windows.Forms.DateTimePicker dateForecastEnd;
    private System.Windows.Forms.Button buttonDraw;
    internal System.Windows.Forms.DataGridView gridForecast;
    internal System.Windows.Forms.Panel panelPlot;
    internal System.Windows.Forms.TextBox textTitle;
    internal System.Windows.Forms.TextBox textHeader;
    internal System.Windows.Forms.TextBox textFooter;
    private System.Windows.Forms.Button buttonLogo;
    private System.Windows.Forms.Button buttonSaveReport;
    internal System.Windows.Forms.TextBox textUser;
    internal System.Windows.Forms.TextBox textTenant;
    internal System.Windows.Forms.TextBox textPass;
    internal System.Windows.Forms.TextBox textPass2;
    private System.Windows.Forms.Button buttonSaveSession;
  }
}
