// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 ROWID value (its bytes) or the SQL null.</summary>
    [Serializable]
    public struct DB2RowId : System.Data.SqlTypes.INullable
    {
        private readonly byte[] value;

        public DB2RowId(byte[] value) { this.value = value; }

        public static readonly DB2RowId Null = new DB2RowId();

        public bool IsNull { get { return value == null; } }

        public byte[] Value
        {
            get
            {
                if (value == null)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public override string ToString() { return value == null ? "NULL" : BitConverter.ToString(value).Replace("-", ""); }
    }
}
