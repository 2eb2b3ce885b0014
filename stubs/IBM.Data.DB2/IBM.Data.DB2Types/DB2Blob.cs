// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 BLOB value or the SQL null.</summary>
    [Serializable]
    public sealed class DB2Blob : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly byte[] value;
        private readonly bool hasValue;

        private DB2Blob() { }

        public DB2Blob(byte[] value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Blob Null = new DB2Blob();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public byte[] Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Blob Parse(string s)
        {
            return new DB2Blob(Convert.FromBase64String(s));
        }

        public static explicit operator byte[](DB2Blob x) { return x.Value; }
        public static implicit operator DB2Blob(byte[] x) { return new DB2Blob(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Blob) || obj == null) return 1;
            DB2Blob other = (DB2Blob)obj;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            int length = Math.Min(value.Length, other.value.Length);
            for (int i = 0; i < length; i++)
                if (value[i] != other.value[i])
                    return value[i].CompareTo(other.value[i]);
            return value.Length.CompareTo(other.value.Length);
        }

        private string Format() { return BitConverter.ToString(value).Replace("-", string.Empty); }

        public override string ToString()
        {
            return hasValue ? Format() : "Null";
        }
    }
}
