/*
 * Starts the Windows Forms message loop on an STA thread with Form1.
 */
using System;
using System.Windows.Forms;

namespace GALDALOR.Sesam.Framework.TFV
{
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new Form1());
    }
  }
}
