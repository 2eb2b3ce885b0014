/*
 * Wraps a provider IDataReader so the proxy side can drive it by id. Most members pass straight
 * through, while FetchCachedValues pulls rows in batches and serialises each batch into one byte
 * array. The column layout comes from ProcessInputCommand and is cached. The cache is dropped
 * whenever ReadLobs changes or NextResult moves on, because both change the columns, so
 * ProcessInputCommand must be set before the first fetch. The object registers with
 * ConnectionImplementation on construction and unregisters on Dispose.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Quest.FastData;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
    /// <summary>
    /// Wraps a provider reader under a registry id. Rows go to the proxy reader in batches: each row
    /// is one value per column, in column order, written with the serializer of the column's type.
    /// </summary>
    internal class ReaderImplementation : IDataReader, IDisposable, ITransferableObject
    {
        /// <summary>
        /// Rows per batch handed back by FetchCachedValues.
        /// </summary>
        private const int BatchRows = 100;

        private readonly IDataReader _actualReader;
        private FastColumn[] _columns;
        /// <summary>
        /// Whether large-object columns are read; passed to the command both when the layout is
        /// built and when each row is read.
        /// </summary>
        private bool _readLobs = true;
        private bool _disposed;

        public CommandImplementation CommandImplementation { get; }

        /// <summary>
        /// The proxy command that executed this reader; it decides the column layout and reads the
        /// rows.
        /// </summary>
        public IProxyConnectionCommand ProcessInputCommand { get; set; }

        public ReaderImplementation(CommandImplementation commandImplementation, IDataReader reader)
        {
            _actualReader = reader;
            CommandImplementation = commandImplementation;
            ConnectionImplementation.RegisterObject(this);
        }

        public int ObjectId { get; set; }

        /// <summary>
        /// Calls into one reader are serialised on its command wrapper.
        /// </summary>
        public object LockObject => CommandImplementation;

        public IDataReader ActualReader => _actualReader;

        public bool ReadLobs
        {
            get { return _readLobs; }
            set
            {
                // Setting the same value keeps the cached layout; a change clears it, so the next
                // call rebuilds the layout with the new setting.
                if (_readLobs != value)
                {
                    _readLobs = value;
                    _columns = null;
                }
            }
        }

        public FastColumn[] GetColumnDefinition()
        {
            // Built once per result set and reused by every batch until cleared.
            return _columns ?? (_columns = ProcessInputCommand.GetColumnDefinition(_actualReader, _readLobs));
        }

        /// <summary>
        /// Reads up to BatchRows rows and returns them serialised; null once no row is left.
        /// </summary>
        public byte[] FetchCachedValues()
        {
            FastColumn[] columns = GetColumnDefinition();
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    int rows = 0;
                    // The loop ends after 100 rows, on cancellation, or when the reader runs out.
                    // Cancellation is checked before each Read, so no row is read and then
                    // dropped. For example, 250 rows give batches of 100, 100 and 50, and then
                    // null.
                    while (rows < BatchRows && !CommandImplementation.Cancelled && _actualReader.Read())
                    {
                        object[] values = ProcessInputCommand.ReadRow(_actualReader, columns, _readLobs);
                        for (int i = 0; i < columns.Length; i++)
                        {
                            // Values are written in column order with no row or column markers, so
                            // splitting the bytes back into rows takes the same column layout.
                            FastSerialize.GetSerializer(columns[i].DataType).Serialize(writer, values[i]);
                        }
                        rows++;
                    }
                    writer.Flush();
                    // A batch with no rows, whether from end of data or from cancellation before
                    // the first row, is returned as null rather than as an empty array.
                    if (rows == 0)
                        return null;
                }
                // ToArray still works after the writer has closed the stream, which MemoryStream
                // allows.
                return stream.ToArray();
            }
        }

        public bool NextResult()
        {
            // The next result set can have different columns, so the cached layout is cleared.
            _columns = null;
            return _actualReader.NextResult();
        }

        public void Close()
        {
            _actualReader.Close();
        }

        public bool Read()
        {
            // Advances the same reader that FetchCachedValues uses, so a row read here is missing
            // from the next batch.
            return _actualReader.Read();
        }

        public int Depth => _actualReader.Depth;

        public bool IsClosed => _actualReader.IsClosed;

        public int RecordsAffected => _actualReader.RecordsAffected;

        public DataTable GetSchemaTable()
        {
            return _actualReader.GetSchemaTable();
        }

        public object GetProperty(string fieldName)
        {
            // Looks up a public property of the provider's own reader type by name; an unknown
            // name gives a null PropertyInfo, and the next call then throws.
            PropertyInfo property = _actualReader.GetType().GetProperty(fieldName);
            return property.GetValue(_actualReader, null);
        }

        public void SetProperty(string fieldName, object value)
        {
            PropertyInfo property = _actualReader.GetType().GetProperty(fieldName);
            property.SetValue(_actualReader, value, null);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the reader and unregisters; the finalizer path
            // just marks the object disposed, and later calls do nothing.
            if (!_disposed && disposing)
            {
                _actualReader.Dispose();
                ConnectionImplementation.UnregisterObject(this);
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ReaderImplementation()
        {
            Dispose(false);
        }

        #region IDataRecord

        /// <summary>
        /// The IDataRecord members forward to the provider reader's current row.
        /// </summary>
        public int FieldCount => _actualReader.FieldCount;
        public object this[int i] => _actualReader[i];
        public object this[string name] => _actualReader[name];
        public bool GetBoolean(int i) => _actualReader.GetBoolean(i);
        public byte GetByte(int i) => _actualReader.GetByte(i);
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => _actualReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        public char GetChar(int i) => _actualReader.GetChar(i);
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => _actualReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        public IDataReader GetData(int i) => _actualReader.GetData(i);
        public string GetDataTypeName(int i) => _actualReader.GetDataTypeName(i);
        public DateTime GetDateTime(int i) => _actualReader.GetDateTime(i);
        public decimal GetDecimal(int i) => _actualReader.GetDecimal(i);
        public double GetDouble(int i) => _actualReader.GetDouble(i);
        public Type GetFieldType(int i) => _actualReader.GetFieldType(i);
        public float GetFloat(int i) => _actualReader.GetFloat(i);
        public Guid GetGuid(int i) => _actualReader.GetGuid(i);
        public short GetInt16(int i) => _actualReader.GetInt16(i);
        public int GetInt32(int i) => _actualReader.GetInt32(i);
        public long GetInt64(int i) => _actualReader.GetInt64(i);
        public string GetName(int i) => _actualReader.GetName(i);
        public int GetOrdinal(string name) => _actualReader.GetOrdinal(name);
        public string GetString(int i) => _actualReader.GetString(i);
        public object GetValue(int i) => _actualReader.GetValue(i);
        public int GetValues(object[] values) => _actualReader.GetValues(values);
        public bool IsDBNull(int i) => _actualReader.IsDBNull(i);

        #endregion
    }
}
