/*
 * Entry point: turns on visual styles and the newer text rendering, then runs the main window
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace Tile_Editor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CaldeRixMain());
        }
    }
}
