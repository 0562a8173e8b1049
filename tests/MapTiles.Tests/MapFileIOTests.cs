/*
 * Checks MapFileIO against hand-built TileGrid maps and files written to disk. Load is tested from
 * bytes written field by field, which fixes the format: five Int32 header values, one offset per
 * section with 0 marking an absent section, then 15-byte tile records. Save is checked by reading
 * the file back with LoadMap and by reading its offset table. The other tests cover the two
 * exports, bitmap rendering, code listing and replacement, mark-bit clearing and region
 * extraction, including how each handles null tiles.
 */
using System;
using System.Drawing;
using System.IO;
using MapTiles;
using Xunit;

namespace MapTiles.Tests
{
    public class MapFileIOTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty temporary
        /// file.
        /// </summary>
        private readonly String path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// A map whose tile at index i has Id i, Attributes i, PrimaryCode i + 10 and pixels i.
        /// </summary>
        private static TileGrid Grid(Int32 width, Int32 height, Int32 sectionWidth, Int32 sectionHeight)
        {
            TileGrid grid = new TileGrid(width, height, sectionWidth, sectionHeight);
            for (Int32 i = 0; i < width * height; ++i)
            {
                // The cast to Byte wraps past 255, so the distinct-value pattern holds only for
                // grids of at most 256 tiles; all grids here are smaller.
                Byte b = (Byte)i;
                grid[i] = new Tile { Id = i, Attributes = (Int16)i, PrimaryCode = (Byte)(i + 10), SecondaryCode = b, FillValue = b, Extra = (Int16)(-i), Pixels = new Byte[,] { { b, b }, { b, b } } };
            }
            return grid;
        }

        private static Object[] Fields(Tile tile)
        {
            // Listed in the order the record fields are stored on disk, so a comparison lines up
            // with the bytes LoadMap reads.
            return new Object[] { tile.Id, tile.SecondaryCode, tile.Extra, tile.FillValue, tile.Attributes, tile.PrimaryCode };
        }

        [Fact]
        public void LoadMapReadsSectionsAndLeavesAbsentOnesEmpty()
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // 4 by 2 tiles in 2 by 2 sections: section 0 absent, section 1 right after the table.
                foreach (Int32 value in new[] { 780627, 4, 2, 2, 2, 0, 28 })
                {
                    writer.Write(value);
                }
                // Each record is 4+1+2+1+2+1+4 = 15 bytes; t runs along section 1's rows, so t = 1
                // lands at (3,0) and t = 2 at (2,1).
                for (Int32 t = 0; t < 4; ++t)
                {
                    writer.Write(100 + t);
                    writer.Write((Byte)7);
                    writer.Write((Int16)(-3));
                    writer.Write((Byte)9);
                    writer.Write((Int16)513);
                    writer.Write((Byte)(20 + t));
                    writer.Write(new Byte[] { 1, 2, 3, 4 });
                }
            }
            TileGrid grid = MapFileIO.LoadMap(path);
            // SectionColumns is 4 / 2 = 2 and SectionRows is 2 / 2 = 1.
            Assert.Equal(new[] { 4, 2, 2, 2, 2, 1 }, new[] { grid.Width, grid.Height, grid.SectionWidth, grid.SectionHeight, grid.SectionColumns, grid.SectionRows });
            Assert.Null(grid[0, 0]);
            Assert.Null(grid[1, 1]);
            Tile tile = grid[3, 1];
            Assert.Equal(new Object[] { 103, (Byte)7, (Int16)(-3), (Byte)9, (Int16)513, (Byte)23 }, Fields(tile));
            // The four pixel bytes fill the 2 by 2 array with the first index varying slowest.
            Assert.Equal(new Byte[,] { { 1, 2 }, { 3, 4 } }, tile.Pixels);
            Assert.Equal(101, grid[3, 0].Id);
            Assert.Equal(102, grid[2, 1].Id);
        }

        [Fact]
        public void SaveMapBinaryIsReadBackByLoadMap()
        {
            TileGrid grid = Grid(4, 4, 2, 2);
            grid[0, 0, 0, 0] = null;
            MapFileIO.SaveMapBinary(path, grid);
            TileGrid loaded = MapFileIO.LoadMap(path);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // Skipping the five header Int32 values lands on the offset table: 36 = 20 + 4
                // offsets × 4 bytes, and each stored section adds 4 records × 15 = 60 bytes.
                reader.BaseStream.Seek(20, SeekOrigin.Begin);
                Assert.Equal(new[] { 0, 36, 36 + 60, 36 + 120 }, new[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() });
            }
            // After the null assignment, the first offset is 0 and that section loads back absent.
            Assert.Null(loaded[1, 1]);
            for (Int32 i = 0; i < 16; ++i)
            {
                // Flat index i is x = i % 4 and y = i / 4, so this skips the first section's tiles
                // (x < 2, y < 2).
                if (i % 4 < 2 && i < 8)
                {
                    continue;
                }
                Tile a = grid[i];
                Tile b = loaded[i];
                Assert.Equal(Fields(a), Fields(b));
                Assert.Equal(a.Pixels, b.Pixels);
            }
        }

        [Fact]
        public void ExportAttributeFileWritesAttributesAndAreaInSectionOrder()
        {
            TileGrid grid = Grid(4, 2, 2, 2);
            grid[2, 1] = null;
            MapFileIO.ExportAttributeFile(path, grid);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // Width and height come first, then one Int16 attribute and one Byte primary code
                // per tile.
                Assert.Equal(4, reader.ReadInt32());
                Assert.Equal(2, reader.ReadInt32());
                // Tiles run section by section, row by row within each: section 0 holds 0, 1, 4, 5
                // and section 1 holds 2, 3, 6, 7. The null tile at (2,1), index 6, is written as
                // zeros.
                foreach (Int32 i in new[] { 0, 1, 4, 5, 2, 3, 6, 7 })
                {
                    Assert.Equal(i == 6 ? 0 : i, reader.ReadInt16());
                    Assert.Equal(i == 6 ? 0 : i + 10, reader.ReadByte());
                }
                // The file ends after the 8 header bytes plus 8 tiles × 3 bytes.
                Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
            }
        }

        [Fact]
        public void ExportBlockFilePacksMarkBitsFirstPixelHigh()
        {
            TileGrid grid = Grid(4, 2, 2, 2);
            for (Int32 i = 0; i < 8; ++i)
            {
                grid[i].Pixels = new Byte[,] { { 127, 127 }, { 127, 127 } };
            }
            // 127 has the 0x80 mark bit clear; 128 and 255 have it set.
            grid[1, 0].Pixels[0, 0] = 128;
            grid[2, 1].Pixels[1, 1] = 255;
            MapFileIO.ExportBlockFile(path, grid);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // 8 by 4 is the map size in pixels (4 × 2 by 2 × 2); asking for 100 bytes checks
                // that the file ends after 4.
                Assert.Equal(8, reader.ReadInt32());
                Assert.Equal(4, reader.ReadInt32());
                // One byte per 8-pixel row. Tile (1,0) pixel [0,0] is column 2 of row 0, bit 0x80
                // >> 2 = 0x20; tile (2,1) pixel [1,1] is column 5 of row 3, bit 0x80 >> 5 = 0x04.
                Assert.Equal(new Byte[] { 0x20, 0, 0, 0x04 }, reader.ReadBytes(100));
            }
        }

        [Fact]
        public void RenderMapBitmapWithHeightColoursLandSeaMarksAndMissingTiles()
        {
            TileGrid grid = Grid(3, 1, 1, 1);
            grid[0].Attributes = 1;
            grid[0].Pixels = new Byte[,] { { 5, 5 }, { 5, 133 } };
            grid[1].Attributes = 0;
            grid[2] = null;
            Bitmap bitmap = MapFileIO.RenderMapBitmap(grid, true, true, true, false);
            // Each tile adds 2 by 2 pixels, so 3 by 1 tiles give 6 by 2.
            Assert.Equal(new Size(6, 2), bitmap.Size);
            // With the three true flags, nonzero Attributes draws DarkGreen and zero draws Blue,
            // each with alpha pixel + 128 (5 → 133, 1 → 129). Pixel 133 carries the mark bit and
            // draws Magenta, and the null tile fills DarkBlue.
            Assert.Equal(Color.FromArgb(133, Color.DarkGreen).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Magenta.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
            Assert.Equal(Color.FromArgb(129, Color.Blue).ToArgb(), bitmap.GetPixel(2, 0).ToArgb());
            Assert.Equal(Color.DarkBlue.ToArgb(), bitmap.GetPixel(5, 1).ToArgb());
            // With the first two flags false, the pixel value becomes the alpha of Gray, and a
            // null tile fills Red.
            Bitmap plain = MapFileIO.RenderMapBitmap(grid, false, false, true, false);
            Assert.Equal(Color.FromArgb(133, Color.Gray).ToArgb(), plain.GetPixel(1, 1).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), plain.GetPixel(4, 0).ToArgb());
        }

        [Fact]
        public void CollectCodesListsEachNonZeroCodeOnceSorted()
        {
            TileGrid grid = Grid(2, 2, 1, 1);
            Byte[] codes = { 9, 0, 3, 9 };
            for (Int32 i = 0; i < 4; ++i)
            {
                grid[i].PrimaryCode = codes[i];
                grid[3 - i].SecondaryCode = codes[i];
            }
            grid[2] = null;
            // Nulling tile 2 drops primary 3 and secondary 0, leaving primaries 9, 0, 9 and
            // secondaries 9, 3, 9; zeros and repeats are left out.
            Assert.Equal(new Byte[] { 9 }, MapFileIO.CollectPrimaryCodes(grid));
            Assert.Equal(new Byte[] { 3, 9 }, MapFileIO.CollectSecondaryCodes(grid));
        }

        [Fact]
        public void ReplaceCodesCountsAndChangesOnlyMatchingTiles()
        {
            TileGrid grid = Grid(2, 2, 1, 1);
            grid[3] = null;
            // Primaries are 10, 11 and 12 with tile 3 null, so only tile 1 matches.
            Assert.Equal(1, MapFileIO.ReplacePrimaryCode(grid, 11, 50));
            Assert.Equal(new Byte[] { 10, 50, 12 }, new[] { grid[0].PrimaryCode, grid[1].PrimaryCode, grid[2].PrimaryCode });
            grid[0].SecondaryCode = 2;
            // Secondaries are now 2, 1, 2, which gives two replacements.
            Assert.Equal(2, MapFileIO.ReplaceSecondaryCode(grid, 2, 7));
            Assert.Equal(new Byte[] { 7, 1, 7 }, new[] { grid[0].SecondaryCode, grid[1].SecondaryCode, grid[2].SecondaryCode });
        }

        [Fact]
        public void ApplyTileMaskClearsOnlyTheMarkBit()
        {
            TileGrid grid = Grid(2, 1, 1, 1);
            grid[0].Pixels = new Byte[,] { { 200, 72 }, { 255, 128 } };
            grid[1] = null;
            // Only bit 0x80 is cleared: 200 → 72, 255 → 127, 128 → 0, and 72 keeps its value; the
            // null tile passes without an exception.
            MapFileIO.ApplyTileMask(grid, false);
            Assert.Equal(new Byte[,] { { 72, 72 }, { 127, 0 } }, grid[0].Pixels);
        }

        [Fact]
        public void ExtractTileRegionKeepsTheSectionsThatHoldBothCorners()
        {
            TileGrid grid = Grid(12, 12, 4, 4);
            // Assert.Same shows the result shares Tile objects with the source instead of copying
            // them.
            TileGrid whole = MapFileIO.ExtractTileRegion(grid, 0, 0, 11, 11);
            Assert.Equal(new[] { 12, 12 }, new[] { whole.Width, whole.Height });
            Assert.Same(grid[11, 11], whole[11, 11]);
            // With 4-tile sections, corners (5,5) and (6,9) fall in section column 1 and section
            // rows 1 and 2. The result therefore covers tiles 4–7 by 4–11, which is 4 by 8.
            TileGrid inner = MapFileIO.ExtractTileRegion(grid, 5, 5, 6, 9);
            Assert.Equal(new[] { 4, 8, 4, 4 }, new[] { inner.Width, inner.Height, inner.SectionWidth, inner.SectionHeight });
            Assert.Same(grid[4, 4], inner[0, 0]);
            Assert.Same(grid[7, 11], inner[3, 7]);
        }
    }
}
