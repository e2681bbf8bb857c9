using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tile_Editor
{
    /// <summary>
    /// The editor's main window. It creates the one TileManager and owns the Tools palette that
    /// floats beside it.
    /// </summary>
    public class CaldeRixMain : Form
    {
        TileManager tileManager = new TileManager();
        Tools tools = new Tools();

        public CaldeRixMain()
        {
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "CaldeRixMain";
            this.Text = "Tile Editor";
            this.Shown += new System.EventHandler(this.CaldeRixMain_Shown);

            tools.Owner = this;
            tools.setTileManager(tileManager);
            tools.PencilButtonClicked += new EventHandler(Tools_PencilButtonClicked);
            tools.BrushButtonClicked += new EventHandler(Tools_BrushButtonClicked);
            tools.EraseButtonClicked += new EventHandler(Tools_EraseButtonClicked);
            tools.ToggleCollisionClicked += new EventHandler(Tools_ToggleCollisionClicked);
            tools.InvalidateTileMap += new EventHandler(Tools_InvalidateTileMap);
        }

        /// <summary>
        /// The palette is placed after Show: a location given before it is overridden.
        /// </summary>
        private void CaldeRixMain_Shown(object sender, EventArgs e)
        {
            tools.Show();
            tools.setBeginningPos();
        }

        private void Tools_PencilButtonClicked(object sender, EventArgs e)
        {
        }

        private void Tools_BrushButtonClicked(object sender, EventArgs e)
        {
        }

        private void Tools_EraseButtonClicked(object sender, EventArgs e)
        {
        }

        private void Tools_ToggleCollisionClicked(object sender, EventArgs e)
        {
        }

        private void Tools_InvalidateTileMap(object sender, EventArgs e)
        {
        }
    }
}
