/*
 * Converts numbers between the host's byte order and a fixed big- or little-endian order. A
 * GetBigEndian overload swaps the bytes only when BitConverter.IsLittleEndian is true, and a
 * GetLittleEndian overload swaps only when it is false; otherwise the value comes back unchanged.
 * The private swapByteOrder overloads do the swap, with masks and shifts for integers and a
 * reversed byte array for double and float. A swap done twice restores the value, so one call
 * converts into that order and back out.
 */
using System;

namespace LuaFramework {
    // 大小端转换
    public class Converter {
        /// <summary>
        /// The result's bytes, as laid out in memory, are in big-endian order; on a big-endian host
        /// the value already is, so it is returned as is.
        /// </summary>
        public static int GetBigEndian(int value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return swapByteOrder(value);
            }
            return value;
        }
        public static ushort GetBigEndian(ushort value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return swapByteOrder(value);
            }
            return value;
        }
        public static uint GetBigEndian(uint value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return swapByteOrder(value);
            }
            return value;
        }
        public static long GetBigEndian(long value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return swapByteOrder(value);
            }
            return value;
        }
        public static double GetBigEndian(double value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return swapByteOrder(value);
            }
            return value;
        }
        public static float GetBigEndian(float value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return swapByteOrder(value);
            }
            return value;
        }
        /// <summary>
        /// GetLittleEndian has overloads only for int, uint, ushort and double.
        /// </summary>
        public static int GetLittleEndian(int value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return value;
            }
            return swapByteOrder(value);
        }
        public static uint GetLittleEndian(uint value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return value;
            }
            return swapByteOrder(value);
        }
        public static ushort GetLittleEndian(ushort value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return value;
            }
            return swapByteOrder(value);
        }
        public static double GetLittleEndian(double value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return value;
            }
            return swapByteOrder(value);
        }
        private static int swapByteOrder(int value)
        {
            // Example: 0x12345678 becomes 0x78563412. The >> on int copies the sign bit, which the
            // 0xFF and 0xFF00 masks discard; the top byte is built in uint because 0xFF000000 does
            // not fit in an int, then cast back unchecked.
            int retVal = (0xFF & (value >> 24))
                         | (0xFF00 & (value >> 8))
                         | (0xFF0000 & (value << 8))
                         | unchecked((int)(0xFF000000 & ((uint)value << 24)));
            return retVal;
        }

        private static long swapByteOrder(long value)
        {
            // Working in ulong makes >> fill with zeros and lets the 64-bit masks apply; e.g.
            // 0x0102030405060708 becomes 0x0807060504030201.
            ulong v = (ulong)value;
            ulong retVal = (0xFF & (v >> 56))
                         | (0xFF00 & (v >> 40))
                         | (0xFF0000 & (v >> 24))
                         | (0xFF000000 & (v >> 8))
                        | (0xFF00000000 & (v << 8))
                        | (0xFF0000000000 & (v << 24))
                        | (0xFF000000000000 & (v << 40))
                        | (0xFF00000000000000 & (v << 56));


            return (long)retVal;
        }
        private static ushort swapByteOrder(ushort value)
        {
            // The ushort is widened to int for the shifts and the result is cut back to 16 bits;
            // 0x1234 becomes 0x3412.
            ushort retVal = (ushort)((0xFF & (value >> 8))
                         | (0xFF00 & (value << 8)));
            return retVal;
        }

        private static uint swapByteOrder(uint value)
        {
            uint retVal = (0xFF & (value >> 24))
                         | (0xFF00 & (value >> 8))
                         | (0xFF0000 & (value << 8))
                         | (0xFF000000 & (value << 24));
            return retVal;
        }


        private static double swapByteOrder(double value)
        {
            // Reverses the eight bytes, so the returned double is useful for its bytes, not as a
            // number.
            byte[] tmpbyte = BitConverter.GetBytes(value);
            Array.Reverse(tmpbyte, 0, tmpbyte.Length);
            return BitConverter.ToDouble(tmpbyte, 0);
        }

        private static float swapByteOrder(float value)
        {
            // Same reversal over the float's four bytes.
            byte[] tmpbyte = BitConverter.GetBytes(value);
            Array.Reverse(tmpbyte, 0, tmpbyte.Length);
            return BitConverter.ToSingle(tmpbyte, 0);
        }
    }
}
