/*
 * Loads a map file into a TileGrid and edits its pixel bytes. LoadMap reads the header and builds
 * a grid sized from it. It then follows each nonzero offset to read that section's tiles. Sections
 * can lie anywhere in the file, because each one is reached by seeking to its absolute offset.
 * ApplyTileMask later rewrites the pixel bytes of every tile in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MapTiles
{
    public partial class MapFileIO
    {
        static public TileGrid LoadMap(String path)
        {
            using (FileStream stream = File.OpenRead(path))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                FileHeader header = ReadHeader(reader);
                TileGrid grid = new TileGrid(header.TotalWidth, header.TotalHeight, header.SectionWidth, header.SectionHeight);
                ReadSections(header, grid, reader);
                // Forces a full garbage collection before the grid is returned.
                System.GC.Collect();
                return grid;
            }
        }
        static private void ReadSections(FileHeader header, TileGrid grid, BinaryReader reader)
        {
            // Every table entry, zeros included, is counted, so each section index stays equal to
            // its position in the offset table.
            Int32 section = 0;
            foreach (Int32 offset in header.Offsets)
            {
                if (offset != 0)
                {
                    // Offsets count from the start of the file, as SaveMapBinary writes them.
                    reader.BaseStream.Seek(offset, SeekOrigin.Begin);
                    ReadSection(section, grid, reader);
                }
                ++section;
            }
        }
        static private FileHeader ReadHeader(BinaryReader reader)
        {
            FileHeader header = new FileHeader();
            reader.BaseStream.Seek(0L, SeekOrigin.Begin);
            header.Format = reader.ReadInt32();
            header.TotalWidth = reader.ReadInt32();
            header.TotalHeight = reader.ReadInt32();
            header.SectionWidth = reader.ReadInt32();
            header.SectionHeight = reader.ReadInt32();
            // Integer division; a SectionWidth or SectionHeight of 0 throws DivideByZeroException.
            // For example, 64 by 48 tiles in 16 by 16 sections gives 4 columns, 3 rows and 12
            // offsets.
            header.Columns = header.TotalWidth / header.SectionWidth;
            header.Rows = header.TotalHeight / header.SectionHeight;
            Int32 count = header.Columns * header.Rows;
            header.Offsets = new List<Int32>(count);
            for (Int32 i = 0; i < count; ++i)
            {
                header.Offsets.Add(reader.ReadInt32());
            }
            return header;
        }
        /// <summary>
        /// Reads SectionHeight rows of SectionWidth tiles, row by row, into the given section. This
        /// order matches the nested loops in SaveMapBinary.
        /// </summary>
        static private void ReadSection(Int32 section, TileGrid grid, BinaryReader reader)
        {
            for (Int32 i = 0; i < grid.SectionHeight; ++i)
            {
                for (Int32 j = 0; j < grid.SectionWidth; ++j)
                {
                    grid[section, j, i] = ReadTile(reader);
                }
            }
        }
        /// <summary>
        /// Reads one 15-byte record in little-endian order, as BinaryReader does. A truncated file
        /// throws EndOfStreamException.
        /// </summary>
        static private Tile ReadTile(BinaryReader reader)
        {
            Tile tile = new Tile();
            tile.Id = reader.ReadInt32();
            tile.SecondaryCode = reader.ReadByte();
            tile.Extra = reader.ReadInt16();
            tile.FillValue = reader.ReadByte();
            tile.Attributes = reader.ReadInt16();
            tile.PrimaryCode = reader.ReadByte();
            tile.Pixels = new Byte[2, 2];
            tile.Pixels[0, 0] = reader.ReadByte();
            tile.Pixels[0, 1] = reader.ReadByte();
            tile.Pixels[1, 0] = reader.ReadByte();
            tile.Pixels[1, 1] = reader.ReadByte();
            return tile;
        }
        /// <summary>
        /// Clears bit 7, the mark bit, in every pixel of every non-null tile, so RenderMapBitmap
        /// and ExportBlockFile see nothing marked. With useFillValue all four pixels take
        /// FillValue's low 7 bits instead: 200 becomes 72. Otherwise each pixel keeps its own low
        /// bits, so 133 becomes 5.
        /// </summary>
        static public void ApplyTileMask(TileGrid grid, bool useFillValue)
        {
            Int32 count = grid.Width * grid.Height;
            for (Int32 i = 0; i < count; ++i)
            {
                Tile tile = grid[i];
                if (tile != null)
                {
                    if (useFillValue)
                    {
                        tile.Pixels[0, 0] = (Byte)(tile.FillValue & 127);
                        tile.Pixels[0, 1] = (Byte)(tile.FillValue & 127);
                        tile.Pixels[1, 0] = (Byte)(tile.FillValue & 127);
                        tile.Pixels[1, 1] = (Byte)(tile.FillValue & 127);
                    }
                    else
                    {
                        tile.Pixels[0, 0] = (Byte)(tile.Pixels[0, 0] & 127);
                        tile.Pixels[0, 1] = (Byte)(tile.Pixels[0, 1] & 127);
                        tile.Pixels[1, 0] = (Byte)(tile.Pixels[1, 0] & 127);
                        tile.Pixels[1, 1] = (Byte)(tile.Pixels[1, 1] & 127);
                    }
                }
            }
        }
    }
}
