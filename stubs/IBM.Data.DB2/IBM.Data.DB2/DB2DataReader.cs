// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>Reads the rows of a result held in a DataTable (a command only gets one from an open connection).</summary>
    public partial class DB2DataReader : DbDataReader
    {
        private readonly DataTableReader _inner;
        /// <summary>
        /// Reads a DataTable handed to it rather than a result streamed from the server as the IBM
        /// client's reader does, so its rows are whatever that table holds.
        /// </summary>
        public DB2DataReader(DataTable table) { _inner = table.CreateDataReader(); }
        public override object this[int ordinal] { get { return _inner[ordinal]; } }
        public override object this[string name] { get { return _inner[name]; } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        /// <summary>
        /// Fixed at -1 here, whereas the IBM client reports the rows changed by an INSERT, UPDATE
        /// or DELETE.
        /// </summary>
        public override int RecordsAffected { get { return -1; } }
        public override bool GetBoolean(int i) { return _inner.GetBoolean(i); }
        public override byte GetByte(int i) { return _inner.GetByte(i); }
        public override long GetBytes(int i, long o, byte[] b, int bo, int l) { return _inner.GetBytes(i, o, b, bo, l); }
        public override char GetChar(int i) { return _inner.GetChar(i); }
        public override long GetChars(int i, long o, char[] b, int bo, int l) { return _inner.GetChars(i, o, b, bo, l); }
        public override string GetDataTypeName(int i) { return _inner.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return _inner.GetDateTime(i); }
        public override decimal GetDecimal(int i) { return _inner.GetDecimal(i); }
        public override double GetDouble(int i) { return _inner.GetDouble(i); }
        public override IEnumerator GetEnumerator() { return _inner.GetEnumerator(); }
        public override Type GetFieldType(int i) { return _inner.GetFieldType(i); }
        public override float GetFloat(int i) { return _inner.GetFloat(i); }
        public override Guid GetGuid(int i) { return _inner.GetGuid(i); }
        public override short GetInt16(int i) { return _inner.GetInt16(i); }
        public override int GetInt32(int i) { return _inner.GetInt32(i); }
        public override long GetInt64(int i) { return _inner.GetInt64(i); }
        public override string GetName(int i) { return _inner.GetName(i); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
        public override string GetString(int i) { return _inner.GetString(i); }
        public override object GetValue(int i) { return _inner.GetValue(i); }
        public override int GetValues(object[] values) { return _inner.GetValues(values); }
        public override bool IsDBNull(int i) { return _inner.IsDBNull(i); }
        public override bool NextResult() { return _inner.NextResult(); }
        public override bool Read() { return _inner.Read(); }
        public override void Close() { _inner.Close(); }
    }
}
