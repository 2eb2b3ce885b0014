// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>The reader a connection's Query hands back: the provider's reader (DataReader) behind IDataReader.</summary>
    public partial class ProxyDataReader : IDataReader
    {
        public ProxyDataReader(IDataReader dataReader) { DataReader = dataReader; }

        /// <summary>A reader that calls closed once when it is closed (its session's lock handed back).</summary>
        public ProxyDataReader(IDataReader dataReader, Action closed) { DataReader = dataReader; this.closed = closed; }

        private Action closed;

        /// <summary>The provider's own reader.</summary>
        public IDataReader DataReader { get; private set; }

        public object this[int i] { get { return DataReader[i]; } }
        public object this[string name] { get { return DataReader[name]; } }
        public int Depth { get { return DataReader.Depth; } }
        public bool IsClosed { get { return DataReader.IsClosed; } }
        public int RecordsAffected { get { return DataReader.RecordsAffected; } }
        public int FieldCount { get { return DataReader.FieldCount; } }
        public void Close() { DataReader.Close(); Closed(); }
        public void Dispose() { DataReader.Dispose(); Closed(); }

        private void Closed() { Action action = closed; closed = null; action?.Invoke(); }
        public DataTable GetSchemaTable() { return DataReader.GetSchemaTable(); }
        public bool NextResult() { return DataReader.NextResult(); }
        public bool Read() { return DataReader.Read(); }
        public bool GetBoolean(int i) { return DataReader.GetBoolean(i); }
        public byte GetByte(int i) { return DataReader.GetByte(i); }
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return DataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
        public char GetChar(int i) { return DataReader.GetChar(i); }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return DataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
        public IDataReader GetData(int i) { return DataReader.GetData(i); }
        public string GetDataTypeName(int i) { return DataReader.GetDataTypeName(i); }
        public DateTime GetDateTime(int i) { return DataReader.GetDateTime(i); }
        public decimal GetDecimal(int i) { return DataReader.GetDecimal(i); }
        public double GetDouble(int i) { return DataReader.GetDouble(i); }
        public Type GetFieldType(int i) { return DataReader.GetFieldType(i); }
        public float GetFloat(int i) { return DataReader.GetFloat(i); }
        public Guid GetGuid(int i) { return DataReader.GetGuid(i); }
        public short GetInt16(int i) { return DataReader.GetInt16(i); }
        public int GetInt32(int i) { return DataReader.GetInt32(i); }
        public long GetInt64(int i) { return DataReader.GetInt64(i); }
        public string GetName(int i) { return DataReader.GetName(i); }
        public int GetOrdinal(string name) { return DataReader.GetOrdinal(name); }
        /// <summary>The text of the column (null for a NULL value, as the host's readers give it).</summary>
        public string GetString(int i) { return DataReader.IsDBNull(i) ? null : DataReader.GetString(i); }
        public object GetValue(int i) { return DataReader.GetValue(i); }
        public int GetValues(object[] values) { return DataReader.GetValues(values); }
        public bool IsDBNull(int i) { return DataReader.IsDBNull(i); }
    }
}
