using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tile_Editor.Tests
{
    /// <summary>
    /// Drives the editor's windows as a user would: finds controls by name and raises their events.
    /// </summary>
    static class Ui
    {
        public static CaldeRixMain Start()
        {
            CaldeRixMain main = new CaldeRixMain();
            main.StartPosition = FormStartPosition.Manual;
            main.Location = new Point(10, 10);
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static Tools Palette(CaldeRixMain main)
        {
            return (Tools)main.OwnedForms[0];
        }

        public static TileManager Manager(Control palette)
        {
            return (TileManager)Find<PropertyGrid>(palette, "TileMapProperties").SelectedObject;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Calls a control's protected On... method, which raises the event as user input does.
        /// </summary>
        public static void Raise(Control control, string method, object args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new[] { args });
        }

        public static void Click(Control control, MouseButtons button, int x, int y)
        {
            Raise(control, "OnMouseClick", new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>
        /// A 64 x 64 tileset of four 32 px tiles: red and lime above, blue and yellow below.
        /// </summary>
        public static string Tileset()
        {
            string path = Path.Combine(Path.GetTempPath(), "tiles.png");
            using (Bitmap bitmap = new Bitmap(64, 64))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 32, 32);
                g.FillRectangle(Brushes.Lime, 32, 0, 32, 32);
                g.FillRectangle(Brushes.Blue, 0, 32, 32, 32);
                g.FillRectangle(Brushes.Yellow, 32, 32, 32, 32);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        public static void ImportTileset(Tools palette)
        {
            Import(palette, Tileset());
        }

        /// <summary>
        /// Clicks the palette's Import button and, once the file dialog is up, types the path into
        /// its file name box and clicks Open. A message box that follows is closed, and its title
        /// returned.
        /// </summary>
        public static string Import(Tools palette, string path)
        {
            string title = null;
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                Button open = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                if (open != null)
                {
                    dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = path;
                    open.PerformClick();
                }
                else if (!(dialog is Tools) && !(dialog is CaldeRixMain))
                {
                    title = dialog.Text;
                    dialog.Close();
                }
            };
            timer.Start();
            try
            {
                Find<ToolStrip>(palette, "ToolsStrip").Items["ToolImport"].PerformClick();
            }
            finally
            {
                timer.Stop();
            }
            Application.DoEvents();
            return title;
        }

        /// <summary>
        /// Types a value into a row of the palette's Properties tab and commits it as the grid's
        /// own editor does (Mono's GridEntry.SetValue); false where the value is refused.
        /// </summary>
        public static bool EditProperty(Tools palette, string label, string text)
        {
            Find<TabControl>(palette, "ToolTabs").SelectedIndex = 2;
            GridItem item = Find<PropertyGrid>(palette, "TileMapProperties").SelectedGridItem;
            while (item.Parent != null)
            {
                item = item.Parent;
            }
            item = Row(item, label);
            object[] args = { text, null };
            return (bool)item.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(item, args);
        }

        static GridItem Row(GridItem item, string label)
        {
            if (item.Label == label)
            {
                return item;
            }
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Row(child, label);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static Color PixelOf(Control control, int x, int y)
        {
            using (Bitmap shot = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(shot, new Rectangle(Point.Empty, control.Size));
                return shot.GetPixel(x, y);
            }
        }
    }
}
