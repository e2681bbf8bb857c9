using System.Windows.Forms;

namespace Tile_Editor
{
    /// <summary>
    /// A Panel made for custom drawing: double buffered so that repaints do not flicker.
    /// </summary>
    public class GraphicsPanel : Panel
    {
        public GraphicsPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
