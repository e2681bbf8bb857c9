/*
 * Drives the editor through its map panel and palette controls, then checks both the TileManager
 * cells and the pixels drawn. The constructor picks tiles by clicking the first tileset tab. Each
 * test picks a tool radio by name and raises mouse events on the panel. With 32-pixel tiles a
 * point such as (40, 10) falls in column 40 / 32 = 1, row 10 / 32 = 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Tile_Editor.Tests
{
    /// <summary>
    /// Each test starts the editor with the test tileset imported, lime picked as the primary tile
    /// and blue as the secondary.
    /// </summary>
    public class MapTests : IDisposable
    {
        CaldeRixMain main = Ui.Start();
        Tools palette;
        TileManager manager;
        Control map;

        public MapTests()
        {
            palette = Ui.Palette(main);
            manager = Ui.Manager(palette);
            map = Ui.Find<Control>(main, "MapPanel");
            Ui.ImportTileset(palette);
            Control tileset = Ui.Find<TabControl>(palette, "TileTabs").TabPages[0].Controls[0];
            // Left at (40, 10) picks tile column 1, row 0 as the primary; right at (10, 40) picks
            // column 0, row 1 as the secondary.
            Ui.Click(tileset, MouseButtons.Left, 40, 10);
            Ui.Click(tileset, MouseButtons.Right, 10, 40);
        }

        public void Dispose()
        {
            main.Dispose();
        }

        void Pick(string tool)
        {
            // PerformClick checks the radio, and the palette's event sets the main window's tool.
            Ui.Find<RadioButton>(palette, tool).PerformClick();
        }

        void SelectNewLayerTwo()
        {
            // The layer controls are on the second ToolTabs page; the first page is selected again
            // afterwards.
            TabControl tabs = Ui.Find<TabControl>(palette, "ToolTabs");
            tabs.SelectedIndex = 1;
            Ui.Find<Button>(palette, "Add2ndLayerButton").PerformClick();
            Ui.Find<RadioButton>(palette, "Layer2Radio").PerformClick();
            tabs.SelectedIndex = 0;
        }

        void Mouse(string method, MouseButtons button, int x, int y)
        {
            // One click and no wheel delta. The 20 by 15 map of 32-pixel tiles fits the 800 by 600
            // window, so there is no scroll offset and these coordinates are map pixels.
            Ui.Raise(map, method, new MouseEventArgs(button, 1, x, y, 0));
        }

        [Fact]
        public void PencilPlacesThePrimaryTileWithTheLeftButtonAndTheSecondaryWithTheRight()
        {
            Pick("PencilButton");
            Mouse("OnMouseDown", MouseButtons.Left, 40, 10);
            Mouse("OnMouseDown", MouseButtons.Right, 10, 40);
            // The middle button lands on cell (2, 0), but PaintCell returns for any button other
            // than left or right, so that cell stays empty.
            Mouse("OnMouseDown", MouseButtons.Middle, 70, 10);

            Assert.Equal(new Point(1, 0), manager.TileLayer1[1, 0].Tile);
            Assert.Equal(new Point(0, 1), manager.TileLayer1[0, 1].Tile);
            Assert.Null(manager.TileLayer1[2, 0]);
            Assert.Equal(Color.Lime.ToArgb(), Ui.PixelOf(map, 45, 15).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), Ui.PixelOf(map, 15, 45).ToArgb());
        }

        [Fact]
        public void PencilIgnoresADragWhileBrushPaintsEveryCellItPasses()
        {
            Pick("PencilButton");
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            // Only Brush and Erase paint on MouseMove, so this drag into cell (1, 0) is ignored.
            Mouse("OnMouseMove", MouseButtons.Left, 40, 10);
            Assert.Null(manager.TileLayer1[1, 0]);

            Pick("BrushButton");
            Mouse("OnMouseDown", MouseButtons.Right, 10, 40);
            Mouse("OnMouseMove", MouseButtons.Right, 40, 40);
            // With no button held PaintCell returns, so cell (2, 1) stays empty although Brush is
            // still the tool.
            Mouse("OnMouseMove", MouseButtons.None, 70, 40);
            Assert.NotNull(manager.TileLayer1[0, 1]);
            Assert.Equal(new Point(0, 1), manager.TileLayer1[1, 1].Tile);
            Assert.Null(manager.TileLayer1[2, 1]);
        }

        [Fact]
        public void EraseEmptiesTheCellsItIsDraggedOver()
        {
            Pick("BrushButton");
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            Mouse("OnMouseMove", MouseButtons.Left, 40, 10);
            Pick("EraseButton");
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            Mouse("OnMouseMove", MouseButtons.Left, 40, 10);
            Assert.Null(manager.TileLayer1[0, 0]);
            Assert.Null(manager.TileLayer1[1, 0]);
        }

        [Fact]
        public void PaintingLandsOnTheLayerPickedWithTheSelectedRadios()
        {
            Pick("PencilButton");
            SelectNewLayerTwo();
            // SelectedLayer is now 2, so PaintCell writes into TileLayer2 and leaves layer 1
            // untouched.
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            Assert.NotNull(manager.TileLayer2[0, 0]);
            Assert.Null(manager.TileLayer1[0, 0]);
        }

        [Fact]
        public void TheLayerTwoSliderChangesHowThatLayerShows()
        {
            Pick("PencilButton");
            // Blue goes on layer 1 first; at full layer 2 alpha, the lime above hides it
            // completely.
            Mouse("OnMouseDown", MouseButtons.Right, 10, 10);
            SelectNewLayerTwo();
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            Assert.Equal(Color.Lime.ToArgb(), Ui.PixelOf(map, 15, 15).ToArgb());

            TrackBar slider = Ui.Find<TrackBar>(palette, "Layer2TransSlider");
            // A slider value of 10 is expected to give layer 2 half alpha, so lime over blue
            // blends to about 128 in both green and blue.
            slider.Value = 10;
            Ui.Raise(slider, "OnScroll", EventArgs.Empty);
            Color blend = Ui.PixelOf(map, 15, 15);
            Assert.InRange(blend.G, 100, 155);
            Assert.InRange(blend.B, 100, 155);
        }

        [Fact]
        public void TheMapIgnoresTheMouseWithNoToolAndOffItsCells()
        {
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            Assert.Null(manager.TileLayer1[0, 0]);

            Pick("BrushButton");
            Mouse("OnMouseDown", MouseButtons.Left, 20 * 32 + 5, 10);
            // Integer division turns -5 / 32 into column 0, so this point is refused by the check
            // on the negative pixel, not by the column.
            Mouse("OnMouseMove", MouseButtons.Left, -5, 10);
            // y = 485 gives row 15, one past the last of 15 rows, just as x = 645 above gives
            // column 20.
            Mouse("OnMouseMove", MouseButtons.Left, 10, 15 * 32 + 5);
            Assert.Null(manager.TileLayer1[0, 0]);
        }

        [Fact]
        public void PencilChangesNothingBeforeATilesetIsImported()
        {
            // This window has no tileset imported, so TileList is empty and PaintCell returns
            // before placing a tile.
            using (CaldeRixMain empty = Ui.Start())
            {
                Tools emptyPalette = Ui.Palette(empty);
                Ui.Find<RadioButton>(emptyPalette, "PencilButton").PerformClick();
                Ui.Raise(Ui.Find<Control>(empty, "MapPanel"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Assert.Null(Ui.Manager(emptyPalette).TileLayer1[0, 0]);
            }
        }

        [Fact]
        public void CollisionModeMarksAndClearsBlockedCellsUntilToggledBack()
        {
            ToolStripItem toggle = Ui.Find<ToolStrip>(palette, "ToolsStrip").Items["ToolCollisionToggle"];
            Color background = Ui.PixelOf(map, 15, 15);
            // In collision mode Pencil and Brush mark Blocked and Erase clears it, without
            // touching any layer.
            toggle.PerformClick();
            Pick("BrushButton");
            Mouse("OnMouseDown", MouseButtons.Left, 10, 10);
            Mouse("OnMouseMove", MouseButtons.Left, 40, 10);
            Pick("EraseButton");
            Mouse("OnMouseDown", MouseButtons.Left, 40, 10);
            Assert.True(manager.Blocked[0, 0]);
            Assert.False(manager.Blocked[1, 0]);
            Assert.Null(manager.TileLayer1[0, 0]);
            // The translucent red overlay on the blocked cell changes its pixel.
            Assert.NotEqual(background.ToArgb(), Ui.PixelOf(map, 15, 15).ToArgb());

            toggle.PerformClick();
            // Turning the mode off hides the overlay even though (0, 0) is still blocked, so the
            // pixel returns to its earlier colour.
            Assert.Equal(background.ToArgb(), Ui.PixelOf(map, 15, 15).ToArgb());
            Pick("PencilButton");
            Mouse("OnMouseDown", MouseButtons.Left, 40, 10);
            // Back in tile mode Pencil places a tile and leaves Blocked as it was.
            Assert.NotNull(manager.TileLayer1[1, 0]);
            Assert.False(manager.Blocked[1, 0]);
        }
    }
}
