// Stand-in for Oyster.Math.IntX (the "IntX" arbitrary-precision integer library), which can't be had
// here. Only the members the engine (004) calls, over System.Numerics.BigInteger. ToString() gives
// hexadecimal, because the engine parses key.ToString() back with IntX.Parse(s, 16).
using System;
using System.Globalization;
using System.Numerics;

namespace Oyster.Math
{
    /// <summary>
    /// Arbitrary-precision integer used as a page-key in the leaf page collections.
    /// </summary>
    [Serializable]
    public sealed class IntX : IComparable, IComparable<IntX>, IEquatable<IntX>
    {
        private readonly BigInteger m_value;

        private IntX(BigInteger p_value)
        {
            m_value = p_value;
        }

        /// <summary>
        /// Parses a number written in base 16 (the only base the engine uses) or base 10.
        /// </summary>
        public static IntX Parse(string p_strValue, uint p_uiNumberBase)
        {
            string strValue = p_strValue.Trim();
            bool bNegative = strValue.StartsWith("-");
            if (bNegative)
            {
                strValue = strValue.Substring(1);
            }
            BigInteger value = p_uiNumberBase == 16
                ? BigInteger.Parse("0" + strValue, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)
                : BigInteger.Parse(strValue, NumberStyles.None, CultureInfo.InvariantCulture);
            return new IntX(bNegative ? -value : value);
        }

        public static implicit operator IntX(int p_iValue)
        {
            return new IntX(p_iValue);
        }

        public static bool operator >=(IntX p_objLeft, IntX p_objRight)
        {
            return p_objLeft.m_value >= p_objRight.m_value;
        }

        public static bool operator <=(IntX p_objLeft, IntX p_objRight)
        {
            return p_objLeft.m_value <= p_objRight.m_value;
        }

        public int CompareTo(IntX p_objOther)
        {
            return p_objOther == null ? 1 : m_value.CompareTo(p_objOther.m_value);
        }

        public int CompareTo(object p_objOther)
        {
            return CompareTo(p_objOther as IntX);
        }

        public bool Equals(IntX p_objOther)
        {
            return p_objOther != null && m_value.Equals(p_objOther.m_value);
        }

        public override bool Equals(object p_objOther)
        {
            return Equals(p_objOther as IntX);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        /// <summary>
        /// The value in upper-case hexadecimal, without leading zeros ("-" before a negative one).
        /// </summary>
        public override string ToString()
        {
            BigInteger magnitude = BigInteger.Abs(m_value);
            string strHex = magnitude.ToString("X", CultureInfo.InvariantCulture).TrimStart('0');
            if (strHex.Length == 0)
            {
                strHex = "0";
            }
            return m_value.Sign < 0 ? "-" + strHex : strHex;
        }
    }
}
