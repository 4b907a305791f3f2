namespace SLA_Calculator.View
{
  partial class LoginForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelServer = new System.Windows.Forms.Label();
      this.labelUser = new System.Windows.Forms.Label();
      this.labelPass = new System.Windows.Forms.Label();
      this.textServer = new System.Windows.Forms.TextBox();
      this.textUser = new System.Windows.Forms.TextBox();
      this.textPass = new System.Windows.Forms.TextBox();
      this.buttonLogin = new System.Windows.Forms.Button();
      this.SuspendLayout();
      this.labelServer.Location = new System.Drawing.Point(12, 15);
      this.labelServer.Size = new System.Drawing.Size(80, 20);
      this.labelServer.Text = "Server";
      this.labelUser.Location = new System.Drawing.Point(12, 45);
      this.labelUser.Size = new System.Drawing.Size(80, 20);
      this.labelUser.Text = "User";
      this.labelPass.Location = new System.Drawing.Point(12, 75);
      this.labelPass.Size = new System.Drawing.Size(80, 20);
      this.labelPass.Text = "Pass hash";
      this.textServer.Location = new System.Drawing.Point(100, 12);
      this.textServer.Size = new System.Drawing.Size(220, 20);
      this.textUser.Location = new System.Drawing.Point(100, 42);
      this.textUser.Size = new System.Drawing.Size(220, 20);
      this.textPass.Location = new System.Drawing.Point(100, 72);
      this.textPass.Size = new System.Drawing.Size(220, 20);
      this.textPass.UseSystemPasswordChar = true;
      this.buttonLogin.Location = new System.Drawing.Point(100, 108);
      this.buttonLogin.Size = new System.Drawing.Size(100, 28);
      this.buttonLogin.Text = "Login";
      this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
      this.AcceptButton = this.buttonLogin;
      this.ClientSize = new System.Drawing.Size(340, 150);
      this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelServer, this.labelUser, this.labelPass, this.textServer, this.textUser, this.textPass, this.buttonLogin });
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "SLA Calculator - Login";
      this.Load += new System.EventHandler(this.LoginForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label labelServer;
    private System.Windows.Forms.Label labelUser;
    private System.Windows.Forms.Label labelPass;
    internal System.Windows.Forms.TextBox textServer;
    internal System.Windows.Forms.TextBox textUser;
    internal System.Windows.Forms.TextBox textPass;
    private System.Windows.Forms.Button buttonLogin;
  }
}
