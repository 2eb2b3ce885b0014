// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    /// <summary>An Oracle NUMBER held as a decimal; BinData is its 16-byte decimal image.</summary>
    [Serializable]
    public struct OracleNumber : IComparable
    {
        /// <summary>
        /// A .NET decimal holds about 28 to 29 significant digits and magnitudes below about
        /// 7.9e28. Oracle NUMBER allows 38 digits and exponents up to about 1e125, so larger values
        /// overflow when converted into this stub.
        /// </summary>
        private readonly decimal value;
        private readonly bool notNull;

        public static readonly OracleNumber Null = new OracleNumber();

        public OracleNumber(decimal value)
        {
            this.value = value;
            notNull = true;
        }

        public OracleNumber(int value) : this((decimal)value) { }

        public OracleNumber(long value) : this((decimal)value) { }

        public OracleNumber(double value) : this((decimal)value) { }

        public OracleNumber(byte[] binData)
        {
            int[] bits = new int[4];
            for (int i = 0; i < 4; i++)
                bits[i] = BitConverter.ToInt32(binData, i * 4);
            value = new decimal(bits);
            notNull = true;
        }

        public bool IsNull => !notNull;

        public decimal Value
        {
            get
            {
                if (IsNull) throw new InvalidOperationException("Value is null.");
                return value;
            }
        }

        public byte[] BinData
        {
            get
            {
                byte[] result = new byte[16];
                int[] bits = decimal.GetBits(value);
                for (int i = 0; i < 4; i++)
                    BitConverter.GetBytes(bits[i]).CopyTo(result, i * 4);
                return result;
            }
        }

        public static OracleNumber Parse(string s)
        {
            return new OracleNumber(decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        public static OracleNumber Parse(string s, string format)
        {
            // The format argument is ignored and the text is parsed as an invariant-culture
            // decimal. The real class reads the text by the Oracle number format.
            return Parse(s);
        }

        public double ToDouble() => (double)Value;
        public int ToInt32() => (int)Value;
        public long ToInt64() => (long)Value;

        public static explicit operator decimal(OracleNumber n) => n.Value;
        public static implicit operator OracleNumber(decimal d) => new OracleNumber(d);

        public int CompareTo(object obj)
        {
            OracleNumber other = obj is OracleNumber ? (OracleNumber)obj : Null;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        public override string ToString() => IsNull ? "" : value.ToString(CultureInfo.CurrentCulture);
        public string ToString(IFormatProvider provider) => IsNull ? "" : value.ToString(provider);
        /// <summary>The number in an Oracle number format (e.g. 999G999D99), converted to a .NET one.</summary>
        public string ToString(string format) => IsNull ? "" : string.IsNullOrEmpty(format) ? ToString() : value.ToString(OracleFormat.ToNetFormat(format), CultureInfo.CurrentCulture);
    }
}
