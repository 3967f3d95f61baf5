using System;
using System.Globalization;
using System.Text;

namespace GALNONIX.Common.Sys
{
    public static class ByteArray
    {
        /// <summary>
        /// The first length bytes (all of them when the array is shorter).
        /// </summary>
        public static byte[] Trim(byte[] data, int length)
        {
            var result = new byte[Math.Min(length, data.Length)];
            Array.Copy(data, result, result.Length);
            return result;
        }

        /// <summary>
        /// An unsigned value from length (1 to 4) bytes at start, most significant byte first when
        /// bigEndian, else least significant first.
        /// </summary>
        public static uint ToUInt32(byte[] data, int start, int length, bool bigEndian)
        {
            if (length < 1 || length > 4) throw new ArgumentOutOfRangeException(nameof(length));
            uint value = 0;
            for (int i = 0; i < length; i++)
            {
                byte b = data[bigEndian ? start + i : start + length - 1 - i];
                value = (value << 8) | b;
            }
            return value;
        }

        public static string ToAsciiString(byte[] data, int start, int length)
        {
            return Encoding.ASCII.GetString(data, start, length);
        }

        /// <summary>
        /// Two hex digits per byte, e.g. "ADBCCBDA" gives AD BC CB DA.
        /// </summary>
        public static byte[] FromHexString(string hex)
        {
            if (hex.Length % 2 != 0) throw new FormatException("Odd number of hex digits");
            var result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return result;
        }
    }
}
