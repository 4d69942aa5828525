/*
 * Enables visual styles, then runs the game window frmMain until it is closed.
 */
using System;
using System.Windows.Forms;

namespace BubbleBreaker
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
