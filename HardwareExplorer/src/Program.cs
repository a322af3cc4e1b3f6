/*
 * Starts the application: it enables visual styles and refuses to continue when another instance
 * is running or the server is not. It then initialises Common and runs the message loop on its
 * MainForm.
 */
using System;
using System.Windows.Forms;
using Common = HardwareExplorer.Common;

namespace HardwareExplorer
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // The instance check comes first, so a second copy stops before the server is
                // checked.
                if (Common.IsHardwareExplorerAlreadyRunning())
                {
                    MessageBox.Show("Another instance of HardwareExplorer is already running!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                if (!Common.IsServerRunning())
                {
                    MessageBox.Show(Properties.Resources.strExServerNotRunning, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // StartApplication runs before Common.MainForm is read for the message loop.
                Common.StartApplication();
                Application.Run(Common.MainForm);
            }
            catch (Exception e)
            {
                // Any exception that reaches Main is shown with its stack trace, and the program
                // then ends.
                MessageBox.Show($"{e.Message}\n\n{e.StackTrace}", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
