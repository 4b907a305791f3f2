using System;
using System.Windows.Forms;

namespace SLA_Calculator.View
{
  static class Program
  {
    /// <summary>
    /// Starts the SLA calculator at its login window.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new LoginForm());
    }
  }
}
