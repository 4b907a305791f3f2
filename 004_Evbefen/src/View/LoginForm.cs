using Evbefen;
using PrtgAPI;
using System;
using System.IO;
using System.Windows.Forms;

namespace SLA_Calculator.View
{
  /// <summary>
  /// Login: server, user and pass hash, checked against the licence, then the PRTG client and the main window.
  /// </summary>
  public partial class LoginForm : Form
  {
    readonly Commands commands = new Commands();
    readonly PrtgActions prtgActions = new PrtgActions();
    readonly SystemConf systemConf = new SystemConf();

    public LoginForm()
    {
      InitializeComponent();
    }

    private void LoginForm_Load(object sender, EventArgs e)
    {
      // Fields are prefilled only when the settings file exists and the config check passes;
      // otherwise all three are typed by hand.
      if (systemConf.existingFile(Path.Combine("settings", "sla.xml")) && prtgActions.checkConfigfile())
      {
        var (domain, user, passhash, tenant) = systemConf.getPRTGSession();
        // The server box shows the stored tenant; the domain is what the client connects to below.
        textServer.Text = tenant;
        textUser.Text = user;
        textPass.Text = passhash;
      }
    }

    /// <summary>
    /// True when server, user and pass hash are all filled in.
    /// </summary>
    internal bool FieldsFilled()
    {
      return textServer.Text != "" && textUser.Text != "" && textPass.Text != "";
    }

    private void buttonLogin_Click(object sender, EventArgs e)
    {
      try
      {
        if (!FieldsFilled())
        {
          commands.errorParameters();
          return;
        }
        bool licensed;
        try
        {
          // A failing licence lookup is logged and counted as unlicensed, so the user sees the
          // licence error rather than the general one.
          licensed = systemConf.UserExists(textUser.Text, textPass.Text, textServer.Text);
        }
        catch (Exception ex)
        {
          Logs.Emit(ex);
          licensed = false;
        }
        if (!licensed)
        {
          commands.errorLicense();
          return;
        }
        // The session is written, then read back, so the client gets the stored domain, user and
        // pass hash, not the box text itself.
        systemConf.writePRTGSession(textServer, textUser, textPass);
        var (domain, user, passhash, tenant) = systemConf.getPRTGSession();
        PrtgSession.Server = domain;
        PrtgSession.Username = user;
        PrtgSession.Password = passhash;
        try
        {
          PrtgSession.prtgClient = new PrtgClient(domain, user, passhash, AuthMode.PassHash);
          prtgActions.retryConnectionifFailed();
          // One real request, so a wrong server or pass hash fails here and not inside the main
          // window.
          PrtgSession.prtgClient.GetGroups();
        }
        catch (Exception ex)
        {
          Logs.Emit(ex);
          commands.errorServerConnection();
          return;
        }
        // Hidden while the main window is open; closed when it returns, which ends the login.
        Hide();
        using (var main = new MainForm())
          main.ShowDialog();
        Close();
      }
      catch (Exception ex)
      {
        Logs.Emit(ex);
        commands.errorException();
      }
    }
  }
}
