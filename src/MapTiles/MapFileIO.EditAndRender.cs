/*
 * Holds grid operations on TileGrid that change or read tiles in memory. One copies whole sections
 * into a new grid, and two list the distinct codes in use. One draws tiles as a 2 by 2 pixel
 * bitmap, and two rewrite one code value across every tile. FileHeader carries the parsed file
 * header that ReadHeader fills and LoadMap consumes in the loading part of this class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;

namespace MapTiles
{
    public partial class MapFileIO
    {
        /// <summary>
        /// Converts tile coordinates to the whole sections that hold them, rounding both down;
        /// both are then inclusive. With 16-wide sections, fromX 20 and toX 40 give columns 1 to 2,
        /// which is tiles 16 to 47.
        /// </summary>
        static public TileGrid ExtractTileRegion(TileGrid grid, Int32 fromX, Int32 fromY, Int32 toX, Int32 toY)
        {
            Int32 fromColumn = (Int32)Math.Floor((Double)fromX / grid.SectionWidth);
            Int32 fromRow = (Int32)Math.Floor((Double)fromY / grid.SectionHeight);
            Int32 toColumn = (Int32)Math.Floor((Double)toX / grid.SectionWidth);
            Int32 toRow = (Int32)Math.Floor((Double)toY / grid.SectionHeight);
            return CopyRegion(grid, fromColumn, fromRow, toColumn, toRow);
        }
        /// <summary>
        /// Columns and rows are whole sections and both ends are inclusive; the result keeps the
        /// source section size. Source section (fromColumn + column, fromRow + row) lands at result
        /// section (column, row), so columns 1 to 2 of 16-wide sections give a 32-tile-wide result.
        /// </summary>
        static public TileGrid CopyRegion(TileGrid grid, Int32 fromColumn, Int32 fromRow, Int32 toColumn, Int32 toRow)
        {
            Int32 columns = toColumn - fromColumn + 1;
            Int32 rows = toRow - fromRow + 1;
            TileGrid result = new TileGrid(columns * grid.SectionWidth, rows * grid.SectionHeight, grid.SectionWidth, grid.SectionHeight);
            for (Int32 column = 0; column < columns; ++column)
            {
                for (Int32 row = 0; row < rows; ++row)
                {
                    for (Int32 x = 0; x < grid.SectionWidth; ++x)
                    {
                        for (Int32 y = 0; y < grid.SectionHeight; ++y)
                        {
                            result[column, row, x, y] = grid[fromColumn + column, fromRow + row, x, y];
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the distinct nonzero primary codes of all non-null tiles, sorted ascending.
        /// Codes 5, 0, 3, 5 give [3, 5]. The capacity of 256 covers every possible Byte value.
        /// </summary>
        static public List<Byte> CollectPrimaryCodes(TileGrid grid)
        {
            List<Byte> codes = new List<Byte>(256);
            Int32 count = grid.Width * grid.Height;
            for (Int32 i = 0; i < count; ++i)
            {
                Tile tile = grid[i];
                if (tile != null && !codes.Contains(tile.PrimaryCode) && tile.PrimaryCode != 0)
                {
                    codes.Add(tile.PrimaryCode);
                }
            }
            codes.Sort();
            return codes;
        }
        /// <summary>
        /// Works like CollectPrimaryCodes on SecondaryCode: null tiles and code 0 are skipped,
        /// duplicates are dropped and the list is sorted.
        /// </summary>
        static public List<Byte> CollectSecondaryCodes(TileGrid grid)
        {
            List<Byte> codes = new List<Byte>(256);
            Int32 count = grid.Width * grid.Height;
            for (Int32 i = 0; i < count; ++i)
            {
                Tile tile = grid[i];
                if (tile != null && !codes.Contains(tile.SecondaryCode) && tile.SecondaryCode != 0)
                {
                    codes.Add(tile.SecondaryCode);
                }
            }
            codes.Sort();
            return codes;
        }
        /// <summary>
        /// Each tile becomes a 2 by 2 pixel block, so the bitmap is twice the grid size in each
        /// direction. A null tile is filled with DarkBlue when colored and Red otherwise. A tile is
        /// DarkGreen for land or Blue for sea when colored, and Gray otherwise.
        /// </summary>
        static public Bitmap RenderMapBitmap(TileGrid grid, bool colored, bool highlightMarked, bool useAlpha, bool reserved)
        {
            PixelFormat format = useAlpha ? PixelFormat.Format32bppArgb : PixelFormat.Format16bppRgb555;
            Bitmap bitmap = new Bitmap(grid.Width * 2, grid.Height * 2, format);
            for (Int32 y = 0; y < grid.Height; ++y)
            {
                for (Int32 x = 0; x < grid.Width; ++x)
                {
                    Int32 pixelX = x * 2;
                    Int32 pixelY = y * 2;
                    Tile tile = grid[x, y];
                    Color color = colored ? Color.DarkBlue : Color.Red;
                    if (tile != null)
                    {
                        if (colored)
                        {
                            color = tile.IsLand() ? Color.DarkGreen : Color.Blue;
                        }
                        else
                        {
                            color = Color.Gray;
                        }
                        for (Int32 i = 0; i < 2; ++i)
                        {
                            for (Int32 j = 0; j < 2; ++j)
                            {
                                // The first Pixels index is used as the horizontal offset and the
                                // second as the vertical one.
                                Byte pixel = tile.Pixels[i, j];
                                // With useAlpha the low 7 bits set the opacity, forced into 128 to
                                // 255; pixel 5 gives alpha 133. Without it every pixel is opaque.
                                Int32 alpha = useAlpha ? (128 | (pixel & 127)) : 255;
                                // Bit 7 marks a pixel; when highlighting, a marked pixel is drawn
                                // Magenta whatever its colour or alpha.
                                if (highlightMarked && (pixel & 128) != 0)
                                {
                                    bitmap.SetPixel(pixelX + i, pixelY + j, Color.Magenta);
                                }
                                else
                                {
                                    bitmap.SetPixel(pixelX + i, pixelY + j, Color.FromArgb(alpha, color));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing tile's whole block takes the background colour at full
                        // opacity.
                        bitmap.SetPixel(pixelX, pixelY, color);
                        bitmap.SetPixel(pixelX, pixelY + 1, color);
                        bitmap.SetPixel(pixelX + 1, pixelY, color);
                        bitmap.SetPixel(pixelX + 1, pixelY + 1, color);
                    }
                }
            }
            LogMemory("After actual pixel writing");
            return bitmap;
        }
        /// <summary>
        /// Writes the process's private memory to the console in whole megabytes, truncated by
        /// integer division. The Process object is disposed after the read.
        /// </summary>
        static private void LogMemory(String label)
        {
            Process process = Process.GetCurrentProcess();
            Console.Out.WriteLine("==> Mem Status [" + label + "] " + process.PrivateMemorySize64 / 1048576L + "Mb");
            process.Dispose();
        }
        /// <summary>
        /// Changes matching tiles in place and returns how many matched. Null tiles are skipped.
        /// Setting newCode to 0 removes those tiles from CollectPrimaryCodes.
        /// </summary>
        static public Int32 ReplacePrimaryCode(TileGrid grid, Byte oldCode, Byte newCode)
        {
            Int32 count = grid.Width * grid.Height;
            Int32 replaced = 0;
            for (Int32 i = 0; i < count; ++i)
            {
                Tile tile = grid[i];
                if (tile != null && tile.PrimaryCode == oldCode)
                {
                    tile.PrimaryCode = newCode;
                    ++replaced;
                }
            }
            return replaced;
        }
        /// <summary>
        /// Works like ReplacePrimaryCode on SecondaryCode and returns the number of tiles changed.
        /// </summary>
        static public Int32 ReplaceSecondaryCode(TileGrid grid, Byte oldCode, Byte newCode)
        {
            Int32 count = grid.Width * grid.Height;
            Int32 replaced = 0;
            for (Int32 i = 0; i < count; ++i)
            {
                Tile tile = grid[i];
                if (tile != null && tile.SecondaryCode == oldCode)
                {
                    tile.SecondaryCode = newCode;
                    ++replaced;
                }
            }
            return replaced;
        }
        /// <summary>
        /// Fields follow the file order: five Int32 values, then one offset per section in
        /// row-major order. Columns and Rows are derived from the sizes, and an offset of 0 marks a
        /// section that has no data.
        /// </summary>
        private struct FileHeader
        {
            public Int32 Format;
            public Int32 TotalWidth;
            public Int32 TotalHeight;
            public Int32 SectionWidth;
            public Int32 SectionHeight;
            public Int32 Columns;
            public Int32 Rows;
            public List<Int32> Offsets;
        }
    }
}
