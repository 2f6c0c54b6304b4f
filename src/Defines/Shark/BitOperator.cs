namespace Shark
{
    /// <summary>
    /// Flags kept as bits: bit n of an integer, or bit n % 8 of byte n / 8 of a byte array (the
    /// function-open and mount flags the server sends). GetBitFlag also reads as a method of the
    /// flags themselves.
    /// </summary>
    public static class BitOperator
    {
        public static bool GetBitFlag(this int nFlags, int nBit)
        {
            return nBit >= 0 && nBit < 32 && (nFlags & (1 << nBit)) != 0;
        }

        public static bool GetBitFlag(this long nFlags, int nBit)
        {
            return nBit >= 0 && nBit < 64 && (nFlags & (1L << nBit)) != 0;
        }

        public static bool GetBitFlag(this byte[] flags, int nBit)
        {
            if (flags == null || nBit < 0 || nBit / 8 >= flags.Length)
            {
                return false;
            }
            return (flags[nBit / 8] & (1 << (nBit % 8))) != 0;
        }

        /// <summary>
        /// Sets the bit.
        /// </summary>
        public static int SetBitFlag(int nFlags, int nBit)
        {
            return SetBitFlag(nFlags, nBit, true);
        }

        public static int SetBitFlag(int nFlags, int nBit, bool bSet)
        {
            if (nBit < 0 || nBit >= 32)
            {
                return nFlags;
            }
            return bSet ? (nFlags | (1 << nBit)) : (nFlags & ~(1 << nBit));
        }

        /// <summary>
        /// Sets the bit in place; false when the array has no such bit.
        /// </summary>
        public static bool SetBitFlag(byte[] flags, int nBit, bool bSet)
        {
            if (flags == null || nBit < 0 || nBit / 8 >= flags.Length)
            {
                return false;
            }
            if (bSet)
            {
                flags[nBit / 8] |= (byte)(1 << (nBit % 8));
            }
            else
            {
                flags[nBit / 8] &= (byte)~(1 << (nBit % 8));
            }
            return true;
        }
    }
}
