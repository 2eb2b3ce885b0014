// Own code: the data readers the loaders read catalog rows through (live or replayed from a snapshot).
using System;
using System.Data;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>A reader of rows that can tell whether a column is in its result.</summary>
    public abstract class CNSDataReaderBase : IDataReader
    {
        /// <summary>
        /// Derived readers supply these five members; both indexers, the typed getters and the name
        /// lookup are built only on them.
        /// </summary>
        public abstract int FieldCount { get; }
        public abstract string GetName(int i);
        public abstract object GetValue(int i);
        public abstract Type GetFieldType(int i);
        public abstract bool Read();
        /// <summary>
        /// Defaults for a reader with nothing to release: it is never closed, and Dispose just
        /// calls Close.
        /// </summary>
        public virtual bool IsClosed { get { return false; } }
        public virtual void Close() { }
        public virtual void Dispose() { Close(); }

        /// <summary>True when the result has a column of that name (case ignored).</summary>
        public bool ContainsField(string name)
        {
            // Never throws, unlike GetOrdinal, so a caller can probe for an optional column first.
            return GetOrdinalOrMinus(name) >= 0;
        }

        private int GetOrdinalOrMinus(string name)
        {
            // Scans columns in order and returns the first case-insensitive match; for example,
            // columns ID, Name, name give 1 for NAME, and no match gives -1.
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public virtual int GetOrdinal(string name)
        {
            int i = GetOrdinalOrMinus(name);
            // An IndexOutOfRangeException carrying the name is what IDataRecord callers expect for
            // an unknown column.
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }

        public object this[int i] { get { return GetValue(i); } }
        /// <summary>
        /// Goes through the virtual GetOrdinal, so it throws for an unknown name and follows a
        /// derived reader's lookup.
        /// </summary>
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public int Depth { get { return 0; } }
        public virtual int RecordsAffected { get { return -1; } }
        public virtual bool NextResult() { return false; }
        public virtual DataTable GetSchemaTable() { return null; }
        /// <summary>
        /// Null counts as a database null as well as DBNull.
        /// </summary>
        public bool IsDBNull(int i) { var v = GetValue(i); return v == null || v is DBNull; }
        public string GetDataTypeName(int i) { return GetFieldType(i).Name; }
        /// <summary>
        /// Fills the shorter of the array and the row and returns that count; extra array slots
        /// keep their values.
        /// </summary>
        public int GetValues(object[] values) { int n = Math.Min(values.Length, FieldCount); for (int i = 0; i < n; i++) values[i] = GetValue(i); return n; }
        /// <summary>
        /// The getters convert with Convert rather than cast, so a decimal 3.7 read by GetInt32
        /// gives 4 and DBNull throws; GetGuid alone casts.
        /// </summary>
        public bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public Guid GetGuid(int i) { return (Guid)GetValue(i); }
        public short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public IDataReader GetData(int i) { throw new NotSupportedException(); }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            var bytes = (byte[])GetValue(i);
            if (buffer == null) return bytes.Length;
            // A null buffer asks for the total length; otherwise up to length bytes are copied
            // from fieldOffset, so 10 bytes with offset 6 and length 8 copy 4.
            int n = (int)Math.Min(length, bytes.Length - fieldOffset);
            Array.Copy(bytes, fieldOffset, buffer, bufferoffset, n);
            return n;
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            var s = GetString(i);
            if (buffer == null) return s.Length;
            // Follows the same contract over the field's string, counted in chars, so 5 chars with
            // offset 2 and length 10 copy 3.
            int n = (int)Math.Min(length, s.Length - fieldoffset);
            s.CopyTo((int)fieldoffset, buffer, bufferoffset, n);
            return n;
        }
    }

    /// <summary>A live reader seen through CNSDataReaderBase.</summary>
    public class CNSDataReader : CNSDataReaderBase
    {
        /// <summary>
        /// Every override forwards to this reader; Dispose reaches it through the base Dispose
        /// calling the overridden Close.
        /// </summary>
        private readonly IDataReader m_reader;

        public CNSDataReader(IDataReader reader)
        {
            m_reader = reader;
        }

        public override int FieldCount { get { return m_reader.FieldCount; } }
        public override string GetName(int i) { return m_reader.GetName(i); }
        public override object GetValue(int i) { return m_reader.GetValue(i); }
        public override Type GetFieldType(int i) { return m_reader.GetFieldType(i); }
        public override bool Read() { return m_reader.Read(); }
        public override bool IsClosed { get { return m_reader.IsClosed; } }
        public override void Close() { m_reader.Close(); }
        /// <summary>
        /// GetOrdinal and the name indexer use the wrapped reader's own lookup, while ContainsField
        /// keeps the base case-insensitive scan over GetName.
        /// </summary>
        public override int GetOrdinal(string name) { return m_reader.GetOrdinal(name); }
    }
}
