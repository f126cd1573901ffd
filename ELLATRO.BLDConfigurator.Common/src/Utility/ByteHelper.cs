using System;
using System.Collections.Generic;

namespace ELLATRO.Utility
{
    /// <summary>
    /// Turns values into the drive's byte layout.
    /// </summary>
    public static class ByteHelper
    {
        /// <summary>
        /// One byte a character, cut or padded with spaces to byteCount.
        /// </summary>
        public static List<byte> String2ByteList(string s, int byteCount)
        {
            List<byte> bytes = new List<byte>();
            string text = s.PadRight(byteCount);
            for (int i = 0; i < byteCount; i++)
            {
                bytes.Add((byte)text[i]);
            }
            return bytes;
        }

        /// <summary>
        /// The value rounded to an integer, as its lowest byteCount bytes, high byte first; a
        /// negative value in two's complement. Example: 1000 in 2 bytes is 0x03, 0xE8.
        /// </summary>
        public static List<byte> Value2ByteList(double value, int byteCount)
        {
            long number = Convert.ToInt64(value);
            List<byte> bytes = new List<byte>();
            for (int i = byteCount - 1; i >= 0; i--)
            {
                bytes.Add((byte)(number >> (8 * i)));
            }
            return bytes;
        }
    }
}
