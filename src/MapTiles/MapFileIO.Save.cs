/*
 * Writes a TileGrid to three binary formats. One is a per-tile attribute file, and one packs each
 * pixel's mark bit. The third is the full map file whose layout LoadMap reads back. Every writer
 * uses FileMode.Create, so an existing file is overwritten.
 */
using System;
using System.Linq;
using System.IO;

namespace MapTiles
{
    public partial class MapFileIO
    {
        /// <summary>
        /// Writes width and height as Int32, then 3 bytes per tile: Int16 Attributes and Byte
        /// PrimaryCode. Tiles go section by section, row by row inside each section. A null tile is
        /// written as zeros so that later records keep their position. A 32 by 32 grid gives 8 +
        /// 1024 * 3 = 3080 bytes.
        /// </summary>
        static public void ExportAttributeFile(String path, TileGrid grid)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(grid.Width);
                writer.Write(grid.Height);
                for (Int32 sectionRow = 0; sectionRow < grid.SectionRows; ++sectionRow)
                {
                    for (Int32 sectionColumn = 0; sectionColumn < grid.SectionColumns; ++sectionColumn)
                    {
                        for (Int32 cellRow = 0; cellRow < grid.SectionHeight; ++cellRow)
                        {
                            for (Int32 cellColumn = 0; cellColumn < grid.SectionWidth; ++cellColumn)
                            {
                                Tile tile = grid[sectionColumn, sectionRow, cellColumn, cellRow];
                                if (tile == null)
                                {
                                    writer.Write((Int16)0);
                                    writer.Write((Byte)0);
                                }
                                else
                                {
                                    writer.Write(tile.Attributes);
                                    writer.Write(tile.PrimaryCode);
                                }
                            }
                        }
                    }
                }
            }
        }
        static public void ExportBlockFile(String path, TileGrid grid)
        {
            try
            {
                // One bit per pixel of the 2W by 2H image; the integer division drops a trailing
                // part byte. A 3 by 3 grid has 36 pixels, giving 4 bytes.
                Int32 count = grid.Width * 2 * grid.Height * 2 / 8;
                Byte[] bits = new Byte[count];
                for (Int32 i = 0; i < count; ++i)
                {
                    Byte value = 0;
                    for (Int32 bit = 0; bit < 8; ++bit)
                    {
                        // Bit 7 of each pixel is shifted right by its place, so the first of the
                        // eight pixels lands in the top bit and the last in bit 0.
                        value = (Byte)(value | ((grid.Accessor[i * 8 + bit] & 128) >> bit));
                    }
                    bits[i] = value;
                }
                // The bits are gathered before the file is opened, so a failure while reading
                // pixels leaves no file written.
                using (FileStream stream = new FileStream(path, FileMode.Create))
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The stored dimensions are in pixels, twice the tile counts.
                    writer.Write(grid.Width * 2);
                    writer.Write(grid.Height * 2);
                    writer.Write(bits);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and not rethrown, so the caller gets no sign
                // of failure.
                System.Windows.Forms.MessageBox.Show("Failed to generate .blk file: " + ex.Message);
            }
        }
        static public void SaveMapBinary(String path, TileGrid grid)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // After the first value, five Int32 values follow, making the 20-byte header that
                // ReadHeader expects.
                writer.Write(780627);
                writer.Write(grid.Width);
                writer.Write(grid.Height);
                writer.Write(grid.SectionWidth);
                writer.Write(grid.SectionHeight);
                // 15 bytes per tile: Int32 Id, Byte, Int16, Byte, Int16, Byte, and four pixel
                // bytes. A 16 by 16 section takes 3840 bytes, and with 12 sections the first data
                // starts at 20 + 48 = 68.
                Int32 recordSize = 15;
                Int32 sectionBytes = recordSize * (grid.SectionWidth * grid.SectionHeight);
                Int32 sectionCount = grid.SectionRows * grid.SectionColumns;
                Int32 offset = 20 + sectionCount * 4;
                // Any section whose first tile is null gets offset 0 and no data. This pass and
                // the data pass must use the same test, or the offsets will not match where the
                // data lands.
                for (Int32 row = 0; row < grid.SectionRows; ++row)
                {
                    for (Int32 column = 0; column < grid.SectionColumns; ++column)
                    {
                        if (grid[column, row, 0, 0] == null)
                        {
                            writer.Write(0);
                        }
                        else
                        {
                            writer.Write(offset);
                            offset += sectionBytes;
                        }
                    }
                }
                for (Int32 row = 0; row < grid.SectionRows; ++row)
                {
                    for (Int32 column = 0; column < grid.SectionColumns; ++column)
                    {
                        if (grid[column, row, 0, 0] != null)
                        {
                            for (Int32 cellRow = 0; cellRow < grid.SectionHeight; ++cellRow)
                            {
                                for (Int32 cellColumn = 0; cellColumn < grid.SectionWidth; ++cellColumn)
                                {
                                    // Only tile (0,0) decides whether a section is present, so
                                    // every other tile in that section must be non-null here.
                                    Tile tile = grid[column, row, cellColumn, cellRow];
                                    // The field order must match ReadTile exactly.
                                    writer.Write(tile.Id);
                                    writer.Write(tile.SecondaryCode);
                                    writer.Write(tile.Extra);
                                    writer.Write(tile.FillValue);
                                    writer.Write(tile.Attributes);
                                    writer.Write(tile.PrimaryCode);
                                    writer.Write(tile.Pixels[0, 0]);
                                    writer.Write(tile.Pixels[0, 1]);
                                    writer.Write(tile.Pixels[1, 0]);
                                    writer.Write(tile.Pixels[1, 1]);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
