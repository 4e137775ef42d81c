/*
 * Runs StartForm as the program's main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace pos
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new StartForm());
        }
    }
}
