/*
 * Stores the Windows user name in Global before creating the main window, then runs the message
 * status window until it closes.
 */
using System;
using System.Windows.Forms;

namespace SingleTouchPayroll
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Global.GlobalUserName = Environment.UserName;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new formMessageStatus());
        }
    }
}
