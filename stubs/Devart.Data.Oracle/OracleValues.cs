// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Devart.Data.Oracle
{
    [Serializable]
    public struct OracleBinary
    {
        private readonly byte[] value;

        public static readonly OracleBinary Null = new OracleBinary();

        public OracleBinary(byte[] value) { this.value = value; }

        public bool IsNull => value == null;
        public byte[] Value => value;
        public int Length => value?.Length ?? 0;

        public override string ToString() => IsNull ? "" : BitConverter.ToString(value).Replace("-", "");
    }

    [Serializable]
    public struct OracleString
    {
        private readonly string value;

        public static readonly OracleString Null = new OracleString();

        public OracleString(string value) { this.value = value; }

        public bool IsNull => value == null;
        public string Value => value;

        public override string ToString() => value ?? "";
    }

    [Serializable]
    public class OracleQueueMessageId
    {
        public OracleQueueMessageId() { }

        public OracleQueueMessageId(byte[] value) { Value = value; }

        public byte[] Value { get; }

        public override string ToString() => Value == null ? "" : BitConverter.ToString(Value).Replace("-", "");
    }

    /// <summary>A LOB read into memory.</summary>
    public class OracleLob : Stream
    {
        private readonly MemoryStream data;

        public OracleLob(OracleDbType lobType) : this(lobType, new byte[0]) { }

        public OracleLob(OracleDbType lobType, byte[] value)
        {
            LobType = lobType;
            data = new MemoryStream();
            data.Write(value, 0, value.Length);
            data.Position = 0;
        }

        public OracleDbType LobType { get; }
        /// <summary>
        /// A LOB is never null in this stub. The real class reports whether the database value is a
        /// null LOB.
        /// </summary>
        public bool IsNull => false;
        public bool IsEmpty => data.Length == 0;

        public object Value => LobType == OracleDbType.Blob ? (object)data.ToArray() : Text;

        public string Text => LobType == OracleDbType.Blob ? null : System.Text.Encoding.Unicode.GetString(data.ToArray());

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => true;
        public override long Length => data.Length;
        public override long Position { get => data.Position; set => data.Position = value; }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) => data.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => data.Seek(offset, origin);
        public override void SetLength(long value) => data.SetLength(value);
        public override void Write(byte[] buffer, int offset, int count) => data.Write(buffer, offset, count);
    }

    public class OracleBFile : OracleLob
    {
        public OracleBFile() : base(OracleDbType.BFile) { }

        public string DirectoryName { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// This is always false here. The real BFile checks whether the file exists on the server.
        /// </summary>
        public bool FileExists => false;
    }

    public class OracleXml
    {
        public OracleXml(string value) { Value = value; }

        public string Value { get; }
        public bool IsNull => Value == null;

        public override string ToString() => Value ?? "";
    }

    public class OracleType
    {
        public OracleType(string name) { Name = name; }

        public string Name { get; }
        public OracleDbType DbType { get; set; } = OracleDbType.Object;
        public List<OracleAttribute> Attributes { get; } = new List<OracleAttribute>();
        public OracleType ItemObjectType { get; set; }

        /// <summary>
        /// This always throws, whatever the connection state. The real method reads the type
        /// description from an open connection.
        /// </summary>
        public static OracleType GetObjectType(string typeName, OracleConnection connection)
        {
            throw new InvalidOperationException("Connection must be opened.");
        }
    }

    public class OracleAttribute
    {
        public OracleAttribute(string name, OracleDbType dbType)
        {
            Name = name;
            DbType = dbType;
        }

        public string Name { get; }
        public OracleDbType DbType { get; }
        public OracleType ObjectType { get; set; }
    }

    /// <summary>An object value: attribute values by name.</summary>
    public class OracleObject : IEnumerable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public OracleObject() { }

        public OracleObject(OracleType objectType) { ObjectType = objectType; }

        public OracleType ObjectType { get; }
        public bool IsNull { get; set; }

        public object this[string name]
        {
            get { object v; return values.TryGetValue(name, out v) ? v : DBNull.Value; }
            set { values[name] = value; }
        }

        public object GetOracleValue(string name) => this[name];
        public object GetOracleValue(OracleAttribute attribute) => this[attribute.Name];

        public IEnumerator GetEnumerator() => values.GetEnumerator();
    }

    /// <summary>A VARRAY value.</summary>
    public class OracleArray : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public OracleArray() { }

        public OracleArray(OracleType objectType) { ObjectType = objectType; }

        public OracleType ObjectType { get; }
        public bool IsNull { get; set; }
        public int Count => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public void Add(object value) => items.Add(value);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A nested table value.</summary>
    public class OracleTable : OracleArray
    {
        public OracleTable() { }

        public OracleTable(OracleType objectType) : base(objectType) { }
    }

    public class OracleRef
    {
        public OracleRef(string hexValue) { HexValue = hexValue; }

        public string HexValue { get; }
        public bool IsNull => HexValue == null;
        /// <summary>
        /// This is always null here. The real reference fetches the object it points to.
        /// </summary>
        public OracleObject Value => null;

        public override string ToString() => HexValue ?? "";
    }

    public class OracleCursor
    {
        /// <summary>
        /// This is always true, and GetDataReader always throws. The real cursor returns a reader
        /// over the rows of the REF CURSOR.
        /// </summary>
        public bool IsNull => true;

        public OracleDataReader GetDataReader()
        {
            throw new InvalidOperationException("Connection must be opened.");
        }
    }

    public class OracleAnyData
    {
        public object Value { get; set; }
        public bool IsNull => Value == null;

        public override string ToString() => Value?.ToString() ?? "";
    }

    public class OracleArrayDataReader : OracleDataReader
    {
        internal OracleArrayDataReader(DataTable table) : base(table) { }
    }

    public class NativeOracleArray { }

    public class NativeOracleObject { }

    public class NativeOracleTable { }
}
