/*
 * Starts the Windows Forms application, enabling visual styles and GDI text rendering, and runs
 * frmMain's message loop on an STA thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace GasLab
{
    static class Program {
        /// <summary>
        /// Main driver for GasLab application.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            frmMain main = new frmMain();
            Application.Run(main);
        }
    }
}
