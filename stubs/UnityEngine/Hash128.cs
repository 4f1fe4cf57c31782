// Stand-in for Unity's UnityEngine.Hash128: a 128-bit value kept as two 64-bit halves, written and parsed
// as 32 hex digits.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Hash128 : IComparable, IComparable<Hash128>, IEquatable<Hash128>
    {
        private ulong m_U64_0;
        private ulong m_U64_1;

        public Hash128(ulong u64_0, ulong u64_1) { m_U64_0 = u64_0; m_U64_1 = u64_1; }

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            m_U64_0 = ((ulong)u32_1 << 32) | u32_0;
            m_U64_1 = ((ulong)u32_3 << 32) | u32_2;
        }

        public bool isValid { get { return m_U64_0 != 0 || m_U64_1 != 0; } }

        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").Trim();
            if (s.Length > 32) s = s.Substring(0, 32);
            s = s.PadRight(32, '0');
            ulong a, b;
            if (!ulong.TryParse(s.Substring(0, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out a) ||
                !ulong.TryParse(s.Substring(16, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                return new Hash128();
            return new Hash128(a, b);
        }

        public override string ToString() { return m_U64_0.ToString("x16") + m_U64_1.ToString("x16"); }

        public int CompareTo(Hash128 rhs)
        {
            int c = m_U64_0.CompareTo(rhs.m_U64_0);
            return c != 0 ? c : m_U64_1.CompareTo(rhs.m_U64_1);
        }

        public int CompareTo(object obj)
        {
            if (!(obj is Hash128)) return 1;
            return CompareTo((Hash128)obj);
        }

        public bool Equals(Hash128 obj) { return m_U64_0 == obj.m_U64_0 && m_U64_1 == obj.m_U64_1; }

        public override bool Equals(object obj) { return obj is Hash128 && Equals((Hash128)obj); }

        public override int GetHashCode() { return m_U64_0.GetHashCode() ^ m_U64_1.GetHashCode(); }

        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }

        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }

        public static bool operator <(Hash128 a, Hash128 b) { return a.CompareTo(b) < 0; }

        public static bool operator >(Hash128 a, Hash128 b) { return a.CompareTo(b) > 0; }
    }
}
