/*
 * Presents the grid as a flat, row-major run of pixel bytes over the 2W by 2H image. Each index is
 * mapped to its section, its cell and the position inside the tile's 2 by 2 block. A null tile
 * reads as 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace MapTiles
{
    public class PixelAccessor
    {
        private TileGrid grid;

        public PixelAccessor(TileGrid grid)
        {
            this.grid = grid;
        }

        public Byte this[Int32 index]
        {
            get
            {
                // With Width 4 and 2 by 2 sections, rowLength is 8. Index 13 then gives sectionRow
                // 0, sectionColumn 1, cellY 0, cellX 0, subRow 1 and subColumn 1.
                Int32 rowLength = grid.Width * 2;
                Int32 sectionRow = index / (grid.Width * 4 * grid.SectionHeight);
                Int32 sectionColumn = index % rowLength / 2 / grid.SectionWidth;
                Int32 cellY = index / (grid.Width * 4) % grid.SectionHeight;
                Int32 cellX = index % rowLength / 2 % grid.SectionWidth;
                Int32 subRow = index / rowLength % 2;
                Int32 subColumn = index % rowLength % 2;
                Tile tile = grid[sectionColumn, sectionRow, cellX, cellY];
                if (tile == null)
                {
                    return 0;
                }
                return tile.Pixels[subRow, subColumn];
            }
        }
    }
}
