/*
 * Starts the application on an STA thread with visual styles turned on, and runs MainForm until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace MapTiles
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
