using System;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// Reads fields out of a de-armoured AIS payload, held as one 6-bit value per byte. Bit ranges
    /// are inclusive on both ends and counted from the first bit of the payload; bits past the end
    /// of the payload read as 0.
    /// </summary>
    public static class StringHelper
    {
        private static ulong GetBits(byte[] msgBytes, int start, int end)
        {
            ulong value = 0;
            for (int bit = start; bit <= end; bit++)
            {
                value = (value << 1) | (ulong)GetBit(msgBytes, bit);
            }
            return value;
        }

        private static int GetBit(byte[] msgBytes, int bit)
        {
            int index = bit / 6;
            if (bit < 0 || index >= msgBytes.Length)
            {
                return 0;
            }
            return (msgBytes[index] >> (5 - bit % 6)) & 1;
        }

        public static byte GetByte(byte[] msgBytes, int start, int end)
        {
            return (byte)GetBits(msgBytes, start, end);
        }

        public static uint GetUInt(byte[] msgBytes, int start, int end)
        {
            return (uint)GetBits(msgBytes, start, end);
        }

        public static ulong GetULong(byte[] msgBytes, int start, int end)
        {
            return GetBits(msgBytes, start, end);
        }

        /// <summary>
        /// A signed field in two's complement: the first bit of the range is the sign.
        /// </summary>
        public static int GetInt(byte[] msgBytes, int start, int end)
        {
            int length = end - start + 1;
            long value = (long)GetBits(msgBytes, start, end);
            if (GetBit(msgBytes, start) == 1)
            {
                value -= 1L << length;
            }
            return (int)value;
        }

        private static string GetText(byte[] msgBytes, int start, int end)
        {
            StringBuilder text = new StringBuilder();
            for (int bit = start; bit + 5 <= end; bit += 6)
            {
                int c = (int)GetBits(msgBytes, bit, bit + 5);
                text.Append((char)(c < 32 ? c + 64 : c));
            }
            return text.ToString();
        }

        /// <summary>
        /// Text in the 6-bit AIS character set; the '@' and space padding at the end of a fixed
        /// field is dropped.
        /// </summary>
        public static string GetString(byte[] msgBytes, int start, int end)
        {
            return GetText(msgBytes, start, end).TrimEnd('@', ' ');
        }

        /// <summary>
        /// Text that runs up to the end of the payload: the characters stop before the fill bits.
        /// </summary>
        public static string GetString(byte[] msgBytes, int start, int end, int fillBits)
        {
            return GetText(msgBytes, start, Math.Min(end, msgBytes.Length * 6 - fillBits - 1));
        }

        /// <summary>
        /// The bits of the range packed eight to a byte, first bit highest; a last byte that is
        /// not full is padded with 0 bits.
        /// </summary>
        public static byte[] GetRawData(byte[] msgBytes, int start, int end)
        {
            int length = Math.Max(end - start + 1, 0);
            byte[] data = new byte[(length + 7) / 8];
            for (int i = 0; i < length; i++)
            {
                data[i / 8] |= (byte)(GetBit(msgBytes, start + i) << (7 - i % 8));
            }
            return data;
        }

        /// <summary>
        /// The range as 8-bit values, e.g. ASCII text carried in binary data.
        /// </summary>
        public static byte[] GetRawData8Bit(byte[] msgBytes, int start, int end)
        {
            return GetRawData(msgBytes, start, end);
        }
    }
}
