/*
 * Checks the Tools palette on its own and beside the main window. The tests cover where the
 * palette is placed, how importing a tileset adds a tab, and how clicks in a tileset choose the
 * primary and secondary tiles. They also cover how the layer buttons, radios and transparency
 * sliders change the shared TileManager. Most tests open a window and take its palette. LayersTab
 * also selects the ToolTabs page that holds the layer controls, and the last test builds a palette
 * with no window to see it take on a manager's existing state.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tile_Editor.Tests
{
    public class PaletteTests
    {
        [Fact]
        public void StartPlacesThePaletteToTheRightOfTheMainWindow()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                Assert.True(palette.Visible);
                // The main window places the palette in its Shown handler; a 2-pixel gap to the
                // right with the tops aligned is expected.
                Assert.Equal(new Point(main.Right + 2, main.Top), palette.Location);
            }
        }

        [Fact]
        public void PaletteGoesLeftWhereTheRightSideWouldPassTheScreen()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                // Putting the main window flush with the right edge of the primary screen's
                // working area leaves no room on the right, so placing the palette again must put
                // it on the left with the same 2-pixel gap.
                main.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - main.Width, 10);
                palette.setBeginningPos();
                Assert.Equal(new Point(main.Left - palette.Width - 2, main.Top), palette.Location);
            }
        }

        [Fact]
        public void ImportAddsATabNamedAfterTheFileWithItsTileGrid()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                int repaints = 0;
                // Counts InvalidateTileMap events; the main window handles this event by resizing
                // its scroll area and repainting.
                palette.InvalidateTileMap += delegate { repaints++; };
                Ui.ImportTileset(palette);

                TabControl tabs = Ui.Find<TabControl>(palette, "TileTabs");
                // The tab text and the TileNames entry are both the file's name.
                Assert.Equal("tiles.png", tabs.TabPages[0].Text);
                Assert.Equal("tiles.png", Ui.Manager(palette).TileNames[0]);
                Assert.Equal(1, repaints);
                Control tileset = tabs.TabPages[0].Controls[0];
                // (40, 10) falls inside tile column 1, row 0, which is lime in the test tileset; x
                // = 32 is the edge between columns 0 and 1, where a black grid line is expected
                // over the image.
                Assert.Equal(Color.Lime.ToArgb(), Ui.PixelOf(tileset, 40, 10).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Ui.PixelOf(tileset, 32, 10).ToArgb());
            }
        }

        [Fact]
        public void ImportOfAFileThatIsNoImageAddsNoTab()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                string path = Path.Combine(Path.GetTempPath(), "notes.txt");
                // A plain text file is offered as a tileset; the import must leave the tabs and
                // both manager lists empty rather than adding an entry.
                File.WriteAllText(path, "not an image");
                Assert.Equal("Import tile set", Ui.Import(palette, path));

                Assert.Empty(Ui.Find<TabControl>(palette, "TileTabs").TabPages);
                Assert.Empty(Ui.Manager(palette).TileList);
                Assert.Empty(Ui.Manager(palette).TileNames);
            }
        }

        [Fact]
        public void ClicksInATilesetPickThePrimaryAndSecondaryTiles()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                Ui.ImportTileset(palette);
                Control tileset = Ui.Find<TabControl>(palette, "TileTabs").TabPages[0].Controls[0];
                Ui.Click(tileset, MouseButtons.Left, 40, 10);
                Ui.Click(tileset, MouseButtons.Right, 10, 40);
                // The middle click at (40, 40) must change neither pick, so (1, 0) stays primary
                // and (0, 1) stays secondary.
                Ui.Click(tileset, MouseButtons.Middle, 40, 40);

                TileManager manager = Ui.Manager(palette);
                Assert.Equal(new Point(1, 0), manager.CurrentTile);
                Assert.Equal(new Point(0, 1), manager.SecondaryTile);
                // The two preview panels show the picked tiles, lime for the primary and blue for
                // the secondary.
                Assert.Equal(Color.Lime.ToArgb(), Ui.PixelOf(Ui.Find<Control>(palette, "CurrentSelPanel"), 5, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), Ui.PixelOf(Ui.Find<Control>(palette, "SecSelPanel"), 5, 5).ToArgb());
            }
        }

        static Tools LayersTab(CaldeRixMain main)
        {
            Tools palette = Ui.Palette(main);
            // Index 1 is the page with the layer buttons, radios and sliders.
            Ui.Find<TabControl>(palette, "ToolTabs").SelectedIndex = 1;
            return palette;
        }

        [Fact]
        public void AddingAndDeletingLayerTwoSetsItsControlsAndTheSelection()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = LayersTab(main);
                TileManager manager = Ui.Manager(palette);
                Button add2 = Ui.Find<Button>(palette, "Add2ndLayerButton");
                RadioButton radio2 = Ui.Find<RadioButton>(palette, "Layer2Radio");
                // Once layer 2 is allocated, its button deletes instead of adding, its radio
                // becomes selectable and adding a third layer becomes possible.
                add2.PerformClick();
                Assert.NotNull(manager.TileLayer2);
                Assert.Equal("Delete Layer", Ui.Find<Label>(palette, "AddLayer2Label").Text);
                Assert.True(radio2.Enabled);
                Assert.True(Ui.Find<Button>(palette, "Add3rdLayerButton").Enabled);

                radio2.PerformClick();
                Assert.Equal(2, manager.SelectedLayer);
                // Deleting the selected layer sends painting back to layer 1 and checks its radio,
                // so SelectedLayer does not keep naming a layer that is now null.
                add2.PerformClick();
                Assert.Null(manager.TileLayer2);
                Assert.Equal("Add Layer", Ui.Find<Label>(palette, "AddLayer2Label").Text);
                Assert.False(radio2.Enabled);
                Assert.False(Ui.Find<Button>(palette, "Add3rdLayerButton").Enabled);
                Assert.Equal(1, manager.SelectedLayer);
                Assert.True(Ui.Find<RadioButton>(palette, "Layer1Radio").Checked);
            }
        }

        [Fact]
        public void LayerThreeOutlivesLayerTwoWhichIsAllocatedAgainFirst()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = LayersTab(main);
                TileManager manager = Ui.Manager(palette);
                Button add2 = Ui.Find<Button>(palette, "Add2ndLayerButton");
                Button add3 = Ui.Find<Button>(palette, "Add3rdLayerButton");
                add2.PerformClick();
                add3.PerformClick();
                MapTile[,] layer3 = manager.TileLayer3;
                Ui.Find<RadioButton>(palette, "Layer3Radio").PerformClick();
                Assert.Equal(3, manager.SelectedLayer);

                // Deleting layer 2 keeps layer 3 and its button enabled, yet the selection still
                // falls back to layer 1.
                add2.PerformClick();
                Assert.Null(manager.TileLayer2);
                Assert.True(add3.Enabled);
                Assert.Equal(1, manager.SelectedLayer);
                // AllocateNewLayer fills the lower null slot, so this click recreates layer 2 and
                // leaves the same layer 3 array in place.
                add2.PerformClick();
                Assert.NotNull(manager.TileLayer2);
                Assert.Same(layer3, manager.TileLayer3);
            }
        }

        [Fact]
        public void ARadioWhoseLayerIsMissingFallsBackToLayerOne()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = LayersTab(main);
                // Checking the radio directly when there is no layer 3 must be undone: the
                // selection stays at 1 and radio 1 is checked again.
                Ui.Find<RadioButton>(palette, "Layer3Radio").Checked = true;
                Assert.Equal(1, Ui.Manager(palette).SelectedLayer);
                Assert.True(Ui.Find<RadioButton>(palette, "Layer1Radio").Checked);
                Assert.False(Ui.Find<RadioButton>(palette, "Layer3Radio").Checked);
            }
        }

        [Fact]
        public void TransparencySlidersSetTheLayerAlphas()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = LayersTab(main);
                TileManager manager = Ui.Manager(palette);
                Ui.Find<Button>(palette, "Add2ndLayerButton").PerformClick();
                Ui.Find<Button>(palette, "Add3rdLayerButton").PerformClick();
                TrackBar slider2 = Ui.Find<TrackBar>(palette, "Layer2TransSlider");
                TrackBar slider3 = Ui.Find<TrackBar>(palette, "Layer3TransSlider");
                // Setting Value in code does not raise Scroll, so OnScroll is invoked after it;
                // values 10 and 5 are expected to give 0.5 and 0.25, compared to three decimal
                // places.
                slider2.Value = 10;
                Ui.Raise(slider2, "OnScroll", EventArgs.Empty);
                slider3.Value = 5;
                Ui.Raise(slider3, "OnScroll", EventArgs.Empty);
                Assert.Equal(0.5f, manager.Layer2Alpha, 3);
                Assert.Equal(0.25f, manager.Layer3Alpha, 3);
            }
        }

        [Fact]
        public void SetTileManagerShowsTheTilesetsAndLayersAManagerAlreadyHolds()
        {
            TileManager manager = new TileManager();
            manager.TileList.Add(new Bitmap(64, 64));
            manager.TileNames.Add("tiles.png");
            // The first call allocates layer 2 and the second allocates layer 3, before any
            // palette exists.
            manager.AllocateNewLayer();
            manager.AllocateNewLayer();
            using (Tools palette = new Tools())
            {
                // setTileManager must build the tabs and layer controls from what the manager
                // already holds, not only from later changes.
                palette.setTileManager(manager);
                TabControl tabs = Ui.Find<TabControl>(palette, "TileTabs");
                Assert.Equal(1, tabs.TabCount);
                Assert.Equal("tiles.png", tabs.TabPages[0].Text);
                Assert.True(Ui.Find<RadioButton>(palette, "Layer2Radio").Enabled);
                Assert.True(Ui.Find<RadioButton>(palette, "Layer3Radio").Enabled);
                Assert.True(Ui.Find<Button>(palette, "Add3rdLayerButton").Enabled);
                Assert.Equal("Delete Layer", Ui.Find<Label>(palette, "AddLayer3Label").Text);
            }
        }
    }
}
