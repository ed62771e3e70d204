/*
 * Entry point: attaches Costura's loader for embedded assemblies before anything else, then runs
 * MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace talveLin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Costura.AssemblyLoader.Attach();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
