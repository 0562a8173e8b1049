/*
 * Holds one map cell as MapFileIO reads and writes it: codes, identifiers, a 2 by 2 block of pixel
 * bytes and an Attributes bit field. The methods each test one bit of Attributes.
 */
using System;

namespace MapTiles
{
    public class Tile
    {
        public byte PrimaryCode;
        public byte SecondaryCode;
        public byte FillValue;
        public int Id;
        public Int16 Extra;
        /// <summary>
        /// Pixels is null until assigned; ReadTile creates it as 2 by 2. Bit 7 of each byte is the
        /// mark bit, and the low 7 bits feed the render alpha.
        /// </summary>
        public byte[,] Pixels;
        public Int16 Attributes;

        /// <summary>
        /// Each test is true only when its bit is set; Attributes 9 makes both IsLand and HasFlag8
        /// true.
        /// </summary>
        public bool HasFlag8()
        {
            return (Attributes & 8) == 8;
        }

        /// <summary>
        /// Flag 1 marks land, which coloured renders draw green; sea is drawn blue.
        /// </summary>
        public bool IsLand()
        {
            return (Attributes & 1) == 1;
        }

        public bool HasFlag32()
        {
            return (Attributes & 32) == 32;
        }

        public bool HasFlag16()
        {
            return (Attributes & 16) == 16;
        }

        public bool HasFlag4()
        {
            return (Attributes & 4) == 4;
        }

        public bool HasFlag64()
        {
            return (Attributes & 64) == 64;
        }

        public bool HasFlag2()
        {
            return (Attributes & 2) == 2;
        }
    }
}
