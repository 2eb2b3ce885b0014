/*
 * Reads rows from a result set through `Toad64Client.Instance.Invoke`, fetching them in serialized
 * batches instead of row by row. A background thread fetches the next batch into a one-slot buffer
 * (`_nextCachedValues`) while Read deserializes rows from the current batch (`_cachedValues`), one
 * value per column, using the column types from GetColumns. `_readLock` keeps batch fetches,
 * result switching and Close from overlapping. `_readSync` with `Monitor.Wait`/`Pulse` hands
 * batches, end of data and errors between the two threads. Each `Actual*` handler locks the
 * implementation's `LockObject` around its call. The typed getters convert values from the current
 * row.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Quest.FastData;
using Quest.Toad.Db.ConnectionProxy.Implementation;

namespace Quest.Toad.Db.ConnectionProxy
{
    /// <summary>
    /// Serialization writes only `objectId` and `_disposed`. Everything else is local reader state.
    /// </summary>
    [Serializable]
    public class ProxyConnectionReader<TCommand, TParameter>: IProxyConnectionReader
        where TCommand: ProxyConnectionCommand<TParameter>
        where TParameter: ProxyConnectionParameter
    {
        [NonSerialized]
        private bool _original;

        /// <summary>
        /// Null until GetColumns loads it. A ReadLobs change resets it to null. Methods that index
        /// it directly need FieldCount, GetColumns or Read to have run first.
        /// </summary>
        [NonSerialized]
        private FastColumn[] _columns;

        [NonSerialized]
        private object[] _currentRow;

        /// <summary>
        /// A one-slot handoff. The background thread fills it, and Read takes it and resets it to
        /// null. Null means empty, or end of data once the thread has stopped.
        /// </summary>
        [NonSerialized]
        private BinaryReader _nextCachedValues;

        /// <summary>
        /// The batch that rows are being deserialized from. It counts as used up when its stream
        /// position reaches the stream length.
        /// </summary>
        [NonSerialized]
        private BinaryReader _cachedValues;

        private int objectId = -1;

        [NonSerialized]
        private TCommand _command;

        [NonSerialized]
        private bool _readLobs = true;

        [NonSerialized]
        private Thread _backgroundReader;

        [NonSerialized]
        private bool _closed;

        /// <summary>
        /// Held while fetching a batch, switching results or closing, so these calls never
        /// interleave.
        /// </summary>
        [NonSerialized]
        private object _readLock = new object();

        /// <summary>
        /// The monitor on which the background thread and Read wait for and signal each other.
        /// </summary>
        [NonSerialized]
        private object _readSync = new object();

        /// <summary>
        /// Set by the background thread when a fetch throws. Read takes it, clears it and rethrows
        /// it on the caller's thread.
        /// </summary>
        [NonSerialized]
        private Exception _readException;

        private bool _disposed;

        private ReaderImplementation GetReader()
        {
            return (ReaderImplementation) ConnectionImplementation.GetObject(objectId);
        }

        public ProxyConnectionReader(int objectId, TCommand command)
        {
            _original = true;
            this.objectId = objectId;
            _command = command;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Closing first also ends a background thread waiting on a prefetched batch.
                    Close();
                    Toad64Client.Instance.Invoke(new System.Threading.ThreadStart(ActualDispose), null);
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        ~ProxyConnectionReader()
        {
            if (_original)
            {
                Dispose(false);
            }
        }

        private void ActualDispose()
        {
            if (_disposed)
                return;

            // This call looks up the implementation a second time, inside the lock taken on its
            // `LockObject`.
            lock (GetReader().LockObject)
            {
                try
                {
                    GetReader().Dispose();
                }
                catch
                {
                }
            }
        }

        public string GetName(int i)
        {
            return _columns[i].ColumnName;
        }

        public string GetDataTypeName(int i)
        {
            // Uses the provider's native type name when the column has one, otherwise the CLR type
            // name, such as "Int32".
            string nativeDataType = (string) _columns[i].ExtendedProperties["NativeDataType"];

            if (string.IsNullOrEmpty(nativeDataType))
            {
                nativeDataType = _columns[i].DataType.Name;
            }

            return nativeDataType;
        }

        public Type GetFieldType(int i)
        {
            return _columns[i].DataType;
        }

        public object GetValue(int i)
        {
            return _currentRow[i];
        }

        public int GetValues(object[] values)
        {
            if (_currentRow == null)
            {
                return 0;
            }

            // Copies no more than the smaller of the two lengths. For example, a 3-slot array over
            // a 5-column row gets the first 3 values, and the method returns 3.
            int count = Math.Min(values.Length, _currentRow.Length);
            Array.Copy(_currentRow, values, count);

            return count;
        }

        protected object[] CurrentRow => _currentRow;

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < _columns.Length; i++)
            {
                // Matching ignores case and uses the invariant culture. The first match wins, and
                // -1 means no column has that name.
                if (String.Compare(_columns[i].ColumnName, name, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        public bool GetBoolean(int i)
        {
            return Convert.ToBoolean(_currentRow[i]);
        }

        public byte GetByte(int i)
        {
            return Convert.ToByte(_currentRow[i]);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // The cell must hold a `byte[]`. A null buffer returns the total length, so callers
            // can size their buffer first.
            byte[] bytes = (byte[]) _currentRow[i];
            if (buffer == null)
            {
                return bytes.Length;
            }
            // Copies the smallest of three limits: bytes left after `fieldOffset`, the requested
            // `length`, and room left in `buffer`. For example, 10 bytes, offset 4, length 8 and a
            // 5-byte buffer at offset 2 give min(6, 8, 3) = 3.
            long actual = Math.Min(Math.Min(bytes.Length - fieldOffset, length), buffer.Length - bufferoffset);
            Array.Copy(bytes, fieldOffset, buffer, bufferoffset, actual);
            return actual;
        }

        public char GetChar(int i)
        {
            return Convert.ToChar(_currentRow[i]);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            string str = Convert.ToString(_currentRow[i]);
            if (buffer == null)
            {
                return str.Length;
            }
            // The same three-way limit as GetBytes, applied to the value's string form.
            long actual = Math.Min(Math.Min(str.Length - fieldoffset, length), buffer.Length - bufferoffset);
            for (int j = 0; j < actual; j++)
            {
                buffer[j + bufferoffset] = str[(int) (j + fieldoffset)];
            }
            return actual;
        }

        public Guid GetGuid(int i)
        {
            // Accepts a stored Guid, a `byte[]` (which the Guid constructor requires to be 16
            // bytes long), or any value whose string form parses as a Guid.
            if (_currentRow[i] is Guid)
            {
                return (Guid) _currentRow[i];
            }

            byte[] value = _currentRow[i] as byte[];
            if (value != null)
            {
                return new Guid(value);
            }
            return new Guid(Convert.ToString(_currentRow[i]));
        }

        public short GetInt16(int i)
        {
            return Convert.ToInt16(_currentRow[i]);
        }

        public int GetInt32(int i)
        {
            return Convert.ToInt32(_currentRow[i]);
        }

        public long GetInt64(int i)
        {
            return Convert.ToInt64(_currentRow[i]);
        }

        public float GetFloat(int i)
        {
            // Converts through double and then narrows to float.
            return (float) Convert.ToDouble(_currentRow[i]);
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(_currentRow[i]);
        }

        public string GetString(int i)
        {
            return Convert.ToString(_currentRow[i]);
        }

        public decimal GetDecimal(int i)
        {
            return Convert.ToDecimal(_currentRow[i]);
        }

        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(_currentRow[i]);
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public bool IsDBNull(int i)
        {
            object value = _currentRow[i];
            // Null, `DBNull` and any `INullable` that reports `IsNull` all count as database null.
            if (value == null || value is DBNull)
            {
                return true;
            }

            System.Data.SqlTypes.INullable nullableValue = value as System.Data.SqlTypes.INullable;

            return nullableValue != null && nullableValue.IsNull;
        }

        public virtual int FieldCount
        {
            get
            {
                if (_columns == null)
                {
                    GetColumns();
                }

                return _columns.Length;
            }
        }

        object IDataRecord.this[int i]
        {
            get { return GetValue(i); }
        }

        object IDataRecord.this[string name]
        {
            // An unknown name makes GetOrdinal return -1, and the array index then throws
            // `IndexOutOfRangeException`.
            get { return GetValue(GetOrdinal(name)); }
        }

        public void Close()
        {
            // `_closed` is set while holding `_readLock`, so any batch fetch in progress finishes
            // before the implementation closes.
            lock (_readLock)
            {
                _closed = true;
                Toad64Client.Instance.Invoke(new ThreadStart(ActualClose), null);
            }

            lock (_readSync)
            {
                // Wakes every waiter: the background thread sees `_closed` and exits, and a
                // blocked Read resumes.
                Monitor.PulseAll(_readSync);
            }
        }

        private void ActualClose()
        {
            try
            {
                ReaderImplementation readerImplementation = GetReader();

                lock (readerImplementation.LockObject)
                {
                    readerImplementation.Close();
                }
            }
            catch
            {
            }
        }

        public DataTable GetSchemaTable()
        {
            throw new NotSupportedException();
        }

        public bool ReadLobs
        {
            get { return _readLobs; }
            set
            {
                if (_readLobs !=  value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetReadLobs), new object[] {new object[] {value}});
                    _readLobs = value;
                    // Resets the column definitions so the next GetColumns, FieldCount or Read
                    // fetches them again under the new setting.
                    _columns = null;
                }
            }
        }

        private object ActualSetReadLobs(object[] pars)
        {
            try
            {
                ReaderImplementation implementation = this.GetReader();
                lock (implementation.LockObject)
                {
                    implementation.ReadLobs = (bool) pars[0];
                }
            }
            catch
            {
            }
            return null;
        }

        public virtual FastColumn[] GetColumns()
        {
            // Fetches the definitions once and keeps them until ReadLobs or NextResult replaces
            // them.
            return _columns ?? (_columns = (FastColumn[]) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualFetchColumnDefinition), null));
        }

        public bool NextResult()
        {
            bool nextResult;
            // Under `_readLock`, moves the implementation to the next result, reloads its columns
            // if there is one, and drops both local batches so that no row from the previous
            // result is read.
            lock (_readLock)
            {
                nextResult = (bool)Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualNextResult), null);
                if (nextResult)
                {
                    _columns = (FastColumn[])Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualFetchColumnDefinition), null);
                }
                _cachedValues = null;
                _nextCachedValues = null;
            }
            
            lock (_readSync)
            {
                // Wakes a background thread waiting on a full slot. Because the slot is now empty,
                // it goes on to fetch from the new result.
                Monitor.Pulse(_readSync);
                // Starts a fetcher only when another result exists and no thread is running.
                if (_backgroundReader == null && nextResult)
                {
                    _backgroundReader = new Thread(BackgroundReader);
                    _backgroundReader.Name = "ProxyConnectionReader.BackgroundReader";
                    _backgroundReader.Start();
                }
            }
            return nextResult;
        }

        private object ActualNextResult()
        {
            ReaderImplementation imp = GetReader();
            lock (imp.LockObject)
            {
                return imp.NextResult();
            }
        }

        private void BackgroundReader()
        {
            // Runs until the data ends, the reader closes, or a fetch throws. Each of those paths
            // clears `_backgroundReader`, except the close path.
            for (;;)
            {
                try
                {
                    lock (_readSync)
                    {
                        // While the slot still holds a batch, the thread waits for Read,
                        // NextResult or Close to pulse.
                        if (_nextCachedValues != null && !_closed)
                        {
                            Monitor.Wait(_readSync);
                        }
                        if (_closed)
                        {
                            break;
                        }
                    }

                    // The fetch happens outside `_readSync`, so Read can keep deserializing the
                    // current batch meanwhile.
                    lock (_readLock)
                    {
                        byte[] value = (byte[])Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualFetchCachedValues), null);
                        // A null batch means the data is exhausted. The thread then ends and
                        // Read returns false.
                        if (value != null)
                        {
                            _nextCachedValues = new BinaryReader(new MemoryStream(value));
                        }
                        else
                        {
                            _nextCachedValues = null;
                        }
                    }

                    lock (_readSync)
                    {
                        // Wakes a Read that is waiting for the next batch, or for the news that
                        // there are no more.
                        Monitor.Pulse(_readSync);
                        if (_nextCachedValues == null)
                        {
                            _backgroundReader = null;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    lock (_readSync)
                    {
                        // The exception is stored and Read is woken so that it can rethrow it.
                        _readException = ex;
                        Monitor.Pulse(_readSync);
                        _backgroundReader = null;
                        break;
                    }
                }
            }
        }

        public virtual bool Read()
        {
            if (_columns == null)
            {
                GetColumns();
            }

            // A new batch is needed only when there is no current batch or the current one is used
            // up.
            if (_cachedValues == null || _cachedValues.BaseStream.Position == _cachedValues.BaseStream.Length)
            {
                lock (_readSync)
                {
                    // Starts the fetcher on first use, and again after an earlier thread ended at
                    // the end of a result or after an error.
                    if (_backgroundReader == null)
                    {
                        _backgroundReader = new Thread(BackgroundReader);
                        _backgroundReader.Name = "ProxyConnectionReader.BackgroundReader";
                        _backgroundReader.Start();
                    }

                    if (_nextCachedValues == null)
                    {
                        // This is a single wait, not a loop. After waking, the slot may still be
                        // null because of end of data, close or an error, and Read then returns
                        // false or throws.
                        Monitor.Wait(_readSync);
                    }

                    _cachedValues = _nextCachedValues;
                    _nextCachedValues = null;
                    // The slot is now empty, so this pulse lets the background thread fetch the
                    // next batch while the current one is being read.
                    Monitor.Pulse(_readSync);

                    if (_readException != null)
                    {
                        Exception exception = _readException;
                        _readException = null;
                        throw exception;
                    }
                }
            }

            if (_cachedValues != null)
            {
                // Deserializes exactly one value per column, in column order, using the serializer
                // for that column's type. For example, a batch holding 3 rows of 2 columns is used
                // up after the third Read, and the fourth Read takes the next batch.
                _currentRow = new object[_columns.Length];
                for (int i = 0; i < _columns.Length; i++)
                {
                    _currentRow[i] = FastSerialize.GetSerializer(_columns[i].DataType).Deserialize(_cachedValues);
                }
                return true;
            }
            else
            {
                _currentRow = null;
                return false;
            }
        }

        /// <summary>
        /// Errors are passed on to the background thread, which hands them to Read to rethrow.
        /// </summary>
        private object ActualFetchCachedValues()
        {
            ReaderImplementation i = GetReader();
            lock (i.LockObject)
            {
                return i.FetchCachedValues();
            }
        }

        private object ActualFetchColumnDefinition()
        {
            ReaderImplementation i = GetReader();
            lock (i.LockObject)
            {
                return i.GetColumnDefinition();
            }
        }

        public virtual int Depth => 0;

        public bool IsClosed
        {
            get
            {
                // Reports closed only when no buffered rows remain locally and the implementation
                // says it is closed, so rows already fetched keep the reader open.
                return (_cachedValues == null || _cachedValues.BaseStream.Position == _cachedValues.BaseStream.Length) &&
                    (bool) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualIsClosed), null);
            }
        }

        private object ActualIsClosed()
        {
            ReaderImplementation imp = this.GetReader();
            lock (imp.LockObject)
            {
                return imp.IsClosed;
            }
        }

        public int RecordsAffected
        {
            // No value is cached; every read is an `Invoke` call.
            get { return (int) Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(ActualGetRecordsAffects), null); }
        }

        private object ActualGetRecordsAffects()
        {
            ReaderImplementation impl = GetReader();
            lock (impl.LockObject)
            {
                return impl.RecordsAffected;
            }
        }

        protected virtual object GetProperty([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            return Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualGetProperty), new object[] { new object[] { name } });
        }

        private object ActualGetProperty(object[] pars)
        {
            ReaderImplementation implementation = GetReader();
            lock (implementation.LockObject)
            {
                return implementation.GetProperty((string) pars[0]);
            }
        }

        protected virtual void SetProperty(string name, object value)
        {
            Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualSetProperty), new object[] {new object[] {name, value}});
        }

        private object ActualSetProperty(object[] pars)
        {
            ReaderImplementation implementation = GetReader();
            lock (implementation.LockObject)
            {
                implementation.SetProperty((string) pars[0], pars[1]);
            }
            return null;
        }
    }
}
