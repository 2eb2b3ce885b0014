// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;
using System.Xml.Schema;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    public partial class DB2DataReader
    {
        /// <summary>An Informix DATETIME column.</summary>
        public DB2DateTime GetDB2DateTime(int i) { return IsDBNull(i) ? DB2DateTime.Null : new DB2DateTime(GetDateTime(i)); }

        public DB2RowId GetDB2RowId(int i) { return IsDBNull(i) ? DB2RowId.Null : new DB2RowId((byte[])GetValue(i)); }

        public DB2Xml GetDB2Xml(int i) { return new DB2Xml(IsDBNull(i) ? null : Convert.ToString(GetValue(i))); }

        /// <summary>An XML column as it is returned to the client (its serialized text).</summary>
        public DB2Xml GetDB2XmlForReturn(int i) { return GetDB2Xml(i); }

        public DB2XsrObjectId GetDB2XsrObjectId(int i) { return IsDBNull(i) ? DB2XsrObjectId.Null : new DB2XsrObjectId(Convert.ToInt64(GetValue(i))); }

        /// <summary>The schema documents the XML column is validated with; none are registered without a server.</summary>
        public XmlSchemaSet GetXmlSchemaSet(int i) { return new XmlSchemaSet(); }

        /// <summary>The column as its DB2 type (DB2Int32, DB2String, ...); DBNull for a null.</summary>
        public object GetDB2Value(int i)
        {
            if (IsDBNull(i))
                return DBNull.Value;
            object value = GetValue(i);
            if (value is short) return new DB2Int16((short)value);
            if (value is int) return new DB2Int32((int)value);
            if (value is long) return new DB2Int64((long)value);
            if (value is decimal) return new DB2Decimal((decimal)value);
            if (value is double) return new DB2Double((double)value);
            if (value is float) return new DB2Real((float)value);
            if (value is string) return new DB2String((string)value);
            if (value is DateTime) return new DB2TimeStamp((DateTime)value);
            if (value is TimeSpan) return new DB2Time((TimeSpan)value);
            if (value is byte[]) return new DB2Binary((byte[])value);
            return value;
        }
    }
}
