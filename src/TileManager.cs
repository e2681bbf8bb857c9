using System;
using System.Collections.Generic;
using System.Drawing;

namespace Tile_Editor
{
    /// <summary>
    /// One cell of a layer: a tile's column and row in the tileset TileList[TileSet].
    /// </summary>
    public class MapTile
    {
        public int TileSet;
        public Point Tile;

        public MapTile(int aTileSet, Point aTile)
        {
            TileSet = aTileSet;
            Tile = aTile;
        }
    }

    /// <summary>
    /// The map shared by the main window and the palette. Layers are indexed [column, row] and a
    /// null cell is empty. Only TileSize and MapSize are properties, so the palette's PropertyGrid
    /// lists them alone; everything else is a public field.
    /// </summary>
    public class TileManager
    {
        public List<Bitmap> TileList = new List<Bitmap>();
        public List<string> TileNames = new List<string>();

        public Point CurrentTile;
        public int CurrentTileSet;
        public Point SecondaryTile;
        public int SecondaryTileSet;

        public MapTile[,] TileLayer1;
        public MapTile[,] TileLayer2;
        public MapTile[,] TileLayer3;
        public bool[,] Blocked;

        public int SelectedLayer = 1;// 1-based number of the layer painting goes to
        public float Layer2Alpha = 1.0f;
        public float Layer3Alpha = 1.0f;

        Size tileSize = new Size(32, 32);
        Size mapSize = new Size(20, 15);

        public TileManager()
        {
            TileLayer1 = new MapTile[mapSize.Width, mapSize.Height];
            Blocked = new bool[mapSize.Width, mapSize.Height];
        }

        /// <summary>
        /// Pixels of one tile, in the tilesets and on the map.
        /// </summary>
        public Size TileSize
        {
            get { return tileSize; }
            set { tileSize = CheckSize(value, "TileSize"); }
        }

        /// <summary>
        /// Columns and rows of the map. A new size resizes every layer and the blocked flags,
        /// keeping the cells that still fit.
        /// </summary>
        public Size MapSize
        {
            get { return mapSize; }
            set
            {
                Size old = mapSize;
                mapSize = CheckSize(value, "MapSize");
                TileLayer1 = Resize(TileLayer1, old);
                TileLayer2 = Resize(TileLayer2, old);
                TileLayer3 = Resize(TileLayer3, old);
                Blocked = Resize(Blocked, old);
            }
        }

        static Size CheckSize(Size value, string name)
        {
            if (value.Width < 1 || value.Height < 1)
            {
                throw new ArgumentOutOfRangeException(name, name + " needs a width and height of at least 1.");
            }
            return value;
        }

        T[,] Resize<T>(T[,] layer, Size old)
        {
            if (layer == null)
            {
                return null;
            }
            T[,] resized = new T[mapSize.Width, mapSize.Height];
            for (int x = 0; x < Math.Min(old.Width, mapSize.Width); x++)
            {
                for (int y = 0; y < Math.Min(old.Height, mapSize.Height); y++)
                {
                    resized[x, y] = layer[x, y];
                }
            }
            return resized;
        }

        /// <summary>
        /// Layer 1, 2 or 3 by its 1-based number, as SelectedLayer names it.
        /// </summary>
        public MapTile[,] Layer(int number)
        {
            if (number == 2)
                return TileLayer2;
            if (number == 3)
                return TileLayer3;
            return TileLayer1;
        }

        /// <summary>
        /// Allocates the lower of layers 2 and 3 that is null.
        /// </summary>
        public void AllocateNewLayer()
        {
            if (TileLayer2 == null)
                TileLayer2 = new MapTile[mapSize.Width, mapSize.Height];
            else if (TileLayer3 == null)
                TileLayer3 = new MapTile[mapSize.Width, mapSize.Height];
        }

        public void DestroyLayer(int number)
        {
            if (number == 2)
                TileLayer2 = null;
            else if (number == 3)
                TileLayer3 = null;
        }
    }
}
