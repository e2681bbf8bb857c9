/*
 * Checks the palette's PropertyGrid view of the TileManager and the size rules behind it. Only the
 * two size properties are listed, edits resize the layers and the scroll area, sizes below 1 are
 * refused, and a resize keeps the cells that still fit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Tile_Editor.Tests
{
    public class PropertiesTests
    {
        [Fact]
        public void ThePropertiesTabListsOnlyTheMapsOwnSettings()
        {
            using (Tools palette = new Tools())
            {
                palette.setTileManager(new TileManager());
                GridItem item = Ui.Find<PropertyGrid>(palette, "TileMapProperties").SelectedGridItem;
                // Walks up from the selected row to the grid's root; the root's first child is the
                // category that holds the manager's properties.
                while (item.Parent != null)
                {
                    item = item.Parent;
                }
                GridItemCollection rows = item.GridItems[0].GridItems;
                // Only TileSize and MapSize are properties, so none of the public fields appear.
                Assert.Equal(2, rows.Count);
                Assert.NotNull(rows["MapSize"]);
                Assert.NotNull(rows["TileSize"]);
            }
        }

        [Fact]
        public void EditingTheSizesResizesTheMapAndItsScrollingArea()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                TileManager manager = Ui.Manager(palette);
                Assert.True(Ui.EditProperty(palette, "MapSize", "30, 20"));
                Assert.True(Ui.EditProperty(palette, "TileSize", "16, 16"));
                Assert.Equal(30, manager.TileLayer1.GetLength(0));
                Assert.Equal(20, manager.Blocked.GetLength(1));
                // The scroll area is map size times tile size plus one: 30 x 16 + 1 = 481 wide and
                // 20 x 16 + 1 = 321 high.
                Assert.Equal(new Size(30 * 16 + 1, 20 * 16 + 1), Ui.Find<ScrollableControl>(main, "MapPanel").AutoScrollMinSize);
            }
        }

        [Fact]
        public void ASizeBelowOneIsRefused()
        {
            using (CaldeRixMain main = Ui.Start())
            {
                Tools palette = Ui.Palette(main);
                // CheckSize throws for a width of 0, so the edit is expected to fail and TileSize
                // keeps its 32 by 32 default.
                Assert.False(Ui.EditProperty(palette, "TileSize", "0, 32"));
                Assert.Equal(new Size(32, 32), Ui.Manager(palette).TileSize);
                Assert.Throws<ArgumentOutOfRangeException>(() => Ui.Manager(palette).MapSize = new Size(5, 0));
            }
        }

        [Fact]
        public void AResizeKeepsTheCellsThatStillFit()
        {
            TileManager manager = new TileManager();
            manager.AllocateNewLayer();
            manager.TileLayer1[1, 1] = new MapTile(0, new Point(1, 0));
            manager.TileLayer2[2, 3] = new MapTile(0, new Point(0, 1));
            manager.Blocked[4, 2] = true;
            manager.Blocked[15, 10] = true;

            // At 10 by 5 only cells with x below 10 and y below 5 are copied, so (1, 1), (2, 3)
            // and (4, 2) survive and (15, 10) is dropped.
            manager.MapSize = new Size(10, 5);
            Assert.NotNull(manager.TileLayer1[1, 1]);
            Assert.NotNull(manager.TileLayer2[2, 3]);
            Assert.True(manager.Blocked[4, 2]);
            Assert.Equal(10, manager.TileLayer2.GetLength(0));
            // Resize returns null for a null layer, so resizing does not create layer 3.
            Assert.Null(manager.TileLayer3);

            manager.MapSize = new Size(20, 15);
            // Growing back builds fresh arrays, so the flag dropped at (15, 10) comes back false.
            Assert.False(manager.Blocked[15, 10]);
            Assert.True(manager.Blocked[4, 2]);
        }
    }
}
