// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    /// <summary>Reads a result held in a DataTable (a connected server result is never here).</summary>
    public class OracleDataReader : DbDataReader
    {
        private readonly DataTableReader reader;

        /// <summary>
        /// Rows come only from an in-memory DataTable; Devart reads a server result.
        /// </summary>
        internal OracleDataReader(DataTable table)
        {
            reader = table.CreateDataReader();
        }

        public override object this[int ordinal] => reader[ordinal];
        public override object this[string name] => reader[name];
        public override int Depth => reader.Depth;
        public override int FieldCount => reader.FieldCount;
        public override bool HasRows => reader.HasRows;
        public override bool IsClosed => reader.IsClosed;
        public override int RecordsAffected => reader.RecordsAffected;
        public override bool GetBoolean(int ordinal) => reader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        /// <summary>
        /// DataTableReader gives .NET type names such as Int32; Devart gives Oracle type names such
        /// as NUMBER.
        /// </summary>
        public override string GetDataTypeName(int ordinal) => reader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => reader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => reader.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => reader.GetEnumerator();
        public override Type GetFieldType(int ordinal) => reader.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => reader.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => reader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => reader.GetInt64(ordinal);
        public override string GetName(int ordinal) => reader.GetName(ordinal);
        public override int GetOrdinal(string name) => reader.GetOrdinal(name);
        public override DataTable GetSchemaTable() => reader.GetSchemaTable();
        public override string GetString(int ordinal) => reader.GetString(ordinal);
        public override object GetValue(int ordinal) => reader.GetValue(ordinal);
        public override int GetValues(object[] values) => reader.GetValues(values);
        public override bool IsDBNull(int ordinal) => reader.IsDBNull(ordinal);
        public override bool NextResult() => reader.NextResult();
        public override bool Read() => reader.Read();
        public override void Close() => reader.Close();

        /// <summary>
        /// Returns the plain stored value; Devart returns the provider type, such as OracleNumber.
        /// </summary>
        public object GetOracleValue(int i) => reader.GetValue(i);

        /// <summary>
        /// Converting through decimal throws OverflowException beyond about 7.9e28. For example, a
        /// stored double of 1e30 fails here, while Oracle NUMBER values reach far larger
        /// magnitudes.
        /// </summary>
        public OracleNumber GetOracleNumber(int i) => IsDBNull(i) ? OracleNumber.Null : new OracleNumber(Convert.ToDecimal(GetValue(i)));
        public OracleDate GetOracleDate(int i) => IsDBNull(i) ? OracleDate.Null : new OracleDate(Convert.ToDateTime(GetValue(i)));
        public OracleTimeStamp GetOracleTimeStamp(int i) => IsDBNull(i) ? OracleTimeStamp.Null : GetValue(i) is OracleTimeStamp ? (OracleTimeStamp)GetValue(i) : new OracleTimeStamp(Convert.ToDateTime(GetValue(i)));
        public OracleIntervalYM GetOracleIntervalYM(int i) => IsDBNull(i) ? OracleIntervalYM.Null : (OracleIntervalYM)GetValue(i);
        public OracleIntervalDS GetOracleIntervalDS(int i) => IsDBNull(i) ? OracleIntervalDS.Null : GetValue(i) is TimeSpan ? new OracleIntervalDS((TimeSpan)GetValue(i)) : (OracleIntervalDS)GetValue(i);
        public OracleString GetOracleString(int i) => IsDBNull(i) ? OracleString.Null : new OracleString(Convert.ToString(GetValue(i)));
        public OracleBinary GetOracleBinary(int i) => IsDBNull(i) ? OracleBinary.Null : new OracleBinary((byte[])GetValue(i));
        public OracleXml GetOracleXml(int i) => new OracleXml(IsDBNull(i) ? null : Convert.ToString(GetValue(i)));
        public OracleObject GetOracleObject(int i) => GetValue(i) as OracleObject;
        public OracleObject GetOracleObject(string name) => GetOracleObject(GetOrdinal(name));
        public OracleXml GetOracleXml(string name) => GetOracleXml(GetOrdinal(name));
        public OracleArray GetOracleArray(int i) => GetValue(i) as OracleArray;
        public OracleTable GetOracleTable(int i) => GetValue(i) as OracleTable;
        public OracleRef GetOracleRef(int i) => GetValue(i) as OracleRef;
        public OracleLob GetOracleLob(int i) => GetValue(i) as OracleLob;
        public OracleBFile GetOracleBFile(int i) => GetValue(i) as OracleBFile;
        public OracleCursor GetOracleCursor(int i) => GetValue(i) as OracleCursor;
        public TimeSpan GetTimeSpan(int i) => GetValue(i) is OracleIntervalDS ? ((OracleIntervalDS)GetValue(i)).Value : (TimeSpan)GetValue(i);
        public DateTimeOffset GetDateTimeOffset(int i) => GetValue(i) is DateTimeOffset ? (DateTimeOffset)GetValue(i) : new DateTimeOffset(Convert.ToDateTime(GetValue(i)));
        public NativeOracleArray GetNativeOracleArray(int i) => GetValue(i) as NativeOracleArray;
        public NativeOracleObject GetNativeOracleObject(int i) => GetValue(i) as NativeOracleObject;
        public NativeOracleTable GetNativeOracleTable(int i) => GetValue(i) as NativeOracleTable;
        public OracleAnyData GetOracleAnyData(int i) => GetValue(i) as OracleAnyData;
        /// <summary>The object type of a column of an object, array or table type; null for others.</summary>
        public OracleType GetObjectType(int i) => (GetValue(i) as OracleObject)?.ObjectType ?? (GetValue(i) as OracleArray)?.ObjectType;
    }
}
