using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Tile_Editor
{
    /// <summary>
    /// The editor's main window. It creates the one TileManager, owns the Tools palette that floats
    /// beside it and draws the map, where the tool picked on the palette paints.
    /// </summary>
    public class CaldeRixMain : Form
    {
        private GraphicsPanel MapPanel;

        enum PaintTool { None, Pencil, Brush, Erase }

        TileManager tileManager = new TileManager();
        Tools tools = new Tools();
        PaintTool tool = PaintTool.None;// the palette starts with no tool checked
        bool collisionMode;// the tools mark and clear blocked cells instead of painting tiles

        private void InitializeComponent()
        {
            this.MapPanel = new GraphicsPanel();
            this.SuspendLayout();
            // 
            // MapPanel
            // 
            this.MapPanel.AutoScroll = true;
            this.MapPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapPanel.Name = "MapPanel";
            this.MapPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.MapPanel_Paint);
            this.MapPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapPanel_MouseDown);
            this.MapPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapPanel_MouseMove);
            // 
            // CaldeRixMain
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.MapPanel);
            this.Name = "CaldeRixMain";
            this.Text = "Tile Editor";
            this.Shown += new System.EventHandler(this.CaldeRixMain_Shown);
            this.ResumeLayout(false);
        }

        public CaldeRixMain()
        {
            InitializeComponent();

            tools.Owner = this;
            tools.setTileManager(tileManager);
            tools.PencilButtonClicked += new EventHandler(Tools_PencilButtonClicked);
            tools.BrushButtonClicked += new EventHandler(Tools_BrushButtonClicked);
            tools.EraseButtonClicked += new EventHandler(Tools_EraseButtonClicked);
            tools.ToggleCollisionClicked += new EventHandler(Tools_ToggleCollisionClicked);
            tools.InvalidateTileMap += new EventHandler(Tools_InvalidateTileMap);
            Tools_InvalidateTileMap(this, EventArgs.Empty);
        }

        /// <summary>
        /// The palette is placed after Show: a location given before it is overridden.
        /// </summary>
        private void CaldeRixMain_Shown(object sender, EventArgs e)
        {
            tools.Show();
            tools.setBeginningPos();
        }

        /// <summary>
        /// A tool radio raises its event when it goes off and when it comes on, the one coming on
        /// last, so the last event names the tool.
        /// </summary>
        private void Tools_PencilButtonClicked(object sender, EventArgs e)
        {
            tool = PaintTool.Pencil;
        }

        private void Tools_BrushButtonClicked(object sender, EventArgs e)
        {
            tool = PaintTool.Brush;
        }

        private void Tools_EraseButtonClicked(object sender, EventArgs e)
        {
            tool = PaintTool.Erase;
        }

        private void Tools_ToggleCollisionClicked(object sender, EventArgs e)
        {
            collisionMode = !collisionMode;
            MapPanel.Invalidate();
        }

        /// <summary>
        /// The scrolling area follows the map's size in pixels; one more pixel shows the last line.
        /// </summary>
        private void Tools_InvalidateTileMap(object sender, EventArgs e)
        {
            Size ts = tileManager.TileSize;
            MapPanel.AutoScrollMinSize = new Size(tileManager.MapSize.Width * ts.Width + 1, tileManager.MapSize.Height * ts.Height + 1);
            MapPanel.Invalidate();
        }

        /// <summary>
        /// Layer 1, then layers 2 and 3 at their alphas, in collision mode a translucent overlay on
        /// the blocked cells, then a line on every cell edge.
        /// </summary>
        private void MapPanel_Paint(object sender, PaintEventArgs e)
        {
            Size ts = tileManager.TileSize;
            Size map = tileManager.MapSize;
            e.Graphics.TranslateTransform(MapPanel.AutoScrollPosition.X, MapPanel.AutoScrollPosition.Y);

            DrawLayer(e.Graphics, tileManager.TileLayer1, 1.0f);
            DrawLayer(e.Graphics, tileManager.TileLayer2, tileManager.Layer2Alpha);
            DrawLayer(e.Graphics, tileManager.TileLayer3, tileManager.Layer3Alpha);

            if (collisionMode)
            {
                Brush overlay = new SolidBrush(Color.FromArgb(128, Color.Red));
                for (int x = 0; x < map.Width; x++)
                {
                    for (int y = 0; y < map.Height; y++)
                    {
                        if (tileManager.Blocked[x, y])
                        {
                            e.Graphics.FillRectangle(overlay, x * ts.Width, y * ts.Height, ts.Width, ts.Height);
                        }
                    }
                }
                overlay.Dispose();
            }

            for (int x = 0; x <= map.Width; x++)
            {
                e.Graphics.DrawLine(Pens.Black, x * ts.Width, 0, x * ts.Width, map.Height * ts.Height);
            }
            for (int y = 0; y <= map.Height; y++)
            {
                e.Graphics.DrawLine(Pens.Black, 0, y * ts.Height, map.Width * ts.Width, y * ts.Height);
            }
        }

        /// <summary>
        /// Copies each cell's tile from its tileset at (column x tile width, row x tile height).
        /// </summary>
        private void DrawLayer(Graphics g, MapTile[,] layer, float alpha)
        {
            if (layer == null)
            {
                return;
            }
            Size ts = tileManager.TileSize;
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix33 = alpha;
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);

            for (int x = 0; x < layer.GetLength(0); x++)
            {
                for (int y = 0; y < layer.GetLength(1); y++)
                {
                    MapTile cell = layer[x, y];
                    if (cell != null)
                    {
                        Rectangle dest = new Rectangle(x * ts.Width, y * ts.Height, ts.Width, ts.Height);
                        g.DrawImage(tileManager.TileList[cell.TileSet], dest, cell.Tile.X * ts.Width, cell.Tile.Y * ts.Height,
                            ts.Width, ts.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            }
            attributes.Dispose();
        }

        private void MapPanel_MouseDown(object sender, MouseEventArgs e)
        {
            PaintCell(e);
        }

        /// <summary>
        /// Brush and Erase go on over every cell that the mouse passes while a button is held.
        /// </summary>
        private void MapPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (tool == PaintTool.Brush || tool == PaintTool.Erase)
            {
                PaintCell(e);
            }
        }

        /// <summary>
        /// Sets the cell under the mouse on the layer that SelectedLayer names: the left button
        /// places the primary tile, the right the secondary, and Erase empties the cell. In
        /// collision mode Pencil and Brush mark the cell blocked and Erase clears it. Nothing
        /// changes with no tool, another button, a point off the map's cells, or, where Pencil and
        /// Brush would place a tile, no tileset yet.
        /// </summary>
        private void PaintCell(MouseEventArgs e)
        {
            Size ts = tileManager.TileSize;
            Point pixel = new Point(e.X - MapPanel.AutoScrollPosition.X, e.Y - MapPanel.AutoScrollPosition.Y);
            Point cell = new Point(pixel.X / ts.Width, pixel.Y / ts.Height);
            if (tool == PaintTool.None || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
                || pixel.X < 0 || pixel.Y < 0 || cell.X >= tileManager.MapSize.Width || cell.Y >= tileManager.MapSize.Height)
            {
                return;
            }

            MapTile[,] layer = tileManager.Layer(tileManager.SelectedLayer);
            if (collisionMode)
            {
                tileManager.Blocked[cell.X, cell.Y] = tool != PaintTool.Erase;
            }
            else if (tool == PaintTool.Erase)
            {
                layer[cell.X, cell.Y] = null;
            }
            else if (tileManager.TileList.Count == 0)
            {
                return;
            }
            else if (e.Button == MouseButtons.Left)
            {
                layer[cell.X, cell.Y] = new MapTile(tileManager.CurrentTileSet, tileManager.CurrentTile);
            }
            else
            {
                layer[cell.X, cell.Y] = new MapTile(tileManager.SecondaryTileSet, tileManager.SecondaryTile);
            }
            MapPanel.Invalidate();
        }
    }
}
