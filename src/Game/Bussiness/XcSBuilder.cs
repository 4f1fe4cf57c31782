/*
 * Adds StringBuilder extension methods that append signed integers as digits in a chosen base
 * without calling ToString on the number. Each AppendValue overload writes '-' for a negative
 * input, converts the value to its unsigned magnitude with Abs and passes it to Append. Append
 * either takes the base-10 path or a general loop; both fill a stack buffer with digits lowest
 * first, then append them in reverse. Every method returns the same builder, so calls can be
 * chained.
 */
using System;
using System.Text;

namespace Game.Bussiness
{
    public static class XcSBuilder
    {
        const int MAX_DIGITS_ULONG = 20;
        const int MAX_DIGITS_INT = 10;
        
        /// <summary>
        /// Branch-free absolute value: x is 0 for a non-negative a and -1 for a negative a, and (a
        /// + x) ^ x then equals -a. For example, with a = -5, x is -1 and -6 ^ -1 = 5. For
        /// long.MinValue the unchecked sum wraps to long.MaxValue, the xor gives back
        /// long.MinValue, and the ulong cast is 2^63, the correct magnitude.
        /// </summary>
        private static ulong Abs(long a)
        {
            var x = a >> 63; //suppose arithmetic shift right of 64-bit signed
            return (ulong) ((a + x) ^ x);
        }

        /// <summary>
        /// int, short and sbyte values widen to long for Abs, so even their MinValue gets the right
        /// magnitude; int.MinValue appends "-2147483648".
        /// </summary>
        public static StringBuilder AppendValue(this StringBuilder sb, int val, byte baseV = 10)
        {
            if (val < 0)
            {
                sb.Append('-');
                return Append(sb, Abs(val), baseV);
            }
            return Append(sb, (ulong)val, baseV);
        }

        public static StringBuilder AppendValue(this StringBuilder sb, long val, byte baseV = 10)
        {
            if (val < 0)
            {
                sb.Append('-');
                return Append(sb, Abs(val), baseV);
            }
            return Append(sb, (ulong)val, baseV);
        }
        public static StringBuilder AppendValue(this StringBuilder sb, short val, byte baseV = 10)
        {
            if (val < 0)
            {
                sb.Append('-');
                return Append(sb, Abs(val), baseV);
            }
            return Append(sb, (ulong)val, baseV);
        }

        public static StringBuilder AppendValue(this StringBuilder sb, sbyte val, byte baseV = 10)
        {
            if (val < 0)
            {
                sb.Append('-');
                return Append(sb, Abs(val), baseV);
            }
            return Append(sb, (ulong)val, baseV);
        }

        /// <summary>
        /// Zero is handled first because the digit loops would write nothing for it. baseV must be
        /// at least 2: a base of 0 throws DivideByZeroException, and a base of 1 never shrinks val,
        /// so the index runs past the buffer.
        /// </summary>
        private static StringBuilder Append(StringBuilder sb, ulong val, byte baseV = 10)
        {
            if (val == 0)
            {
                return sb.Append('0');
            }

            // MAX_DIGITS_INT is 10, so this check sends decimal output to AppendBase10.
            if (baseV == MAX_DIGITS_INT)
            {
                return AppendBase10(sb, val);
            }
            // 20 slots are enough for a ulong in base 10 or higher; base 2 needs up to 64 digits,
            // so the buffer has one slot per bit of a ulong.
            Span<char> span = stackalloc char[sizeof(ulong) * 8];
            int index = 0;
            while (val > 0)
            {
                var r = val % baseV;
                // Remainders of 10 and up become letters, so base 16 uses A to F; 255 stores F, F
                // and then appends "FF".
                span[index++] = (char) ((r < 10 ? r + '0' : r - 10 + 'A'));
                val /= baseV;
            }

            for (int i = index - 1; i > -1; i--)
            {
                sb.Append(span[i]);
            }

            return sb;
        }

        private static StringBuilder AppendBase10(StringBuilder sb, ulong val)
        {
            // Twenty slots fit the largest ulong, 18446744073709551615, which has 20 decimal
            // digits.
            Span<char> span = stackalloc char[MAX_DIGITS_ULONG];
            int index = 0;
            while (val > 0)
            {
                var r = val % 10;
                span[index++] = (char) (r  + '0');
                val /= 10;
            }

            // Digits were stored lowest first, so they are appended from the last filled slot back
            // to slot 0.
            for (int i = index - 1; i > -1; i--)
            {
                sb.Append(span[i]);
            }

            return sb;
        }
    }
}
