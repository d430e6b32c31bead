/*
 * Turns on visual styles and GDI+ text rendering, then runs the message loop with the scanner
 * server form as the main window.
 */
using System;
using System.Windows.Forms;
namespace ScanBarServer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmScanBar());
        }
    }
}
