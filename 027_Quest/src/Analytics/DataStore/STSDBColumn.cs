/*
 * Keeps a column's fact table in STSdb4, mapping each Int64 dimension key to a byte array of
 * packed 4-byte UInt32 row ids, and holds three in-memory buffers over it. Writing goes through
 * Open in write mode, then LoadValueFmr to gather rows per key, CommitTransaction to spill large
 * buffers to files, and Close to merge them into the table. Reading uses Cache to build a
 * row-to-key map, a key-to-rows buffer or a row-indexed key array, each from a forward scan of the
 * table. The dimension-value methods throw here, so a derived column must supply them.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using Quest.Analytics.Model.Enums;
using STSdb4.Database;
using STSdb4.Data;
using System.Text;
using Quest.Analytics.Utils;
using System.Collections;
using System.IO;

namespace Quest.Analytics.DataStore
{
    public abstract class STSDBColumn : Model.IMDBObject
    {
        /// <summary>
        /// Per dimension key, the rows gathered for it: a value convertible to UInt32 for a single
        /// row, or a MemoryStream or FileStream of packed 4-byte row ids; null outside write mode
        /// unless the cache fills it.
        /// </summary>
        public Dictionary<long, object> t_fmrbykey_buffer;
        /// <summary>
        /// Row id to dimension key, with the key held as a double; this is the inverse of the fact
        /// table.
        /// </summary>
        public Dictionary<uint, double?> t_existing_fmrbyrow_buffer;
        /// <summary>
        /// Dimension key per row, indexed by row id minus one; gaps hold null.
        /// </summary>
        public double?[] t_keys_buffer;

        protected uint CACHE_CAPACITY_WRITE_DEF = 64;
        protected uint CACHE_CAPACITY_READ_DEF = 64;

        /// <summary>
        /// Static, so Cache calls on every column instance run one at a time.
        /// </summary>
        private static readonly object _cachelock = new object();

        #region IMDBObject properties

        /// <summary>
        /// The cast yields null when the inherited DataStore is of another type, and the engine
        /// properties below then throw NullReferenceException.
        /// </summary>
        public STSDBConnector STSDBStore
        {
            get { return DataStore as STSDBConnector; }
        }

        public STSdb4.Database.IStorageEngine DimStorageEngine
        {
            get { return STSDBStore.dbDimStoreEngine; }
        }

        public STSdb4.Database.IStorageEngine FmrStorageEngine
        {
            get { return STSDBStore.dbFactStoreEngine; }
        }

        public STSdb4.Database.IStorageEngine ViewStorageEngine
        {
            get { return STSDBStore.dbViewStoreEngine; }
        }

        /// <summary>
        /// True only when both the dimension table and the fact table are present.
        /// </summary>
        public override Boolean ExistsInDB
        {
            get { return this.DimExistsInDB && this.FmrExistsInDB; }
        }

        public override Boolean DimExistsInDB
        {
            get
            {
                return STSDBStore.IsDimTablePresent(dimTableName);
            }
        }

        public override Boolean FmrExistsInDB
        {
            get
            {
                return STSDBStore.IsFactTablePresent(fmrTableName);
            }
        }
        #endregion

        /// <summary>
        /// Each stored value is a packed array of 4-byte row ids, so the count sums byte lengths
        /// divided by four; for example, values of 8 and 12 bytes give 5 rows. A missing table
        /// gives 0.
        /// </summary>
        public override int GetFMRRowCount()
        {
            XTable table = null;
            FmrStorageEngine.TryGet(fmrTableName, out table);
            int total = 0;

            try
            {
                if (table != null)
                {
                    foreach (KeyValuePair<IData, IData> item in table.Forward())
                    {
                        byte[] val = (item.Value as STSdb4.Data.Data<byte[]>).Value;
                        total += val.Length / sizeof(UInt32);
                    }
                }
            }
            catch (Exception ex)
            {
                string exerr = ex.ToString();
            }

            return total;
        }

        /// <summary>
        /// Scans every key's row list for the largest row id; with no table the result is 0.
        /// </summary>
        public override UInt32 GetLastFMRRowValue()
        {
            XTable table = null;
            FmrStorageEngine.TryGet(fmrTableName, out table);
            UInt32 maxRowVal = 0;

            if (table != null)
            {
                foreach (KeyValuePair<IData, IData> item in table.Forward())
                {
                    byte[] val = (item.Value as STSdb4.Data.Data<byte[]>).Value;
                    UInt32 rowMax = val.ReadUInt32All().Max();

                    if (maxRowVal < rowMax)
                    {
                        maxRowVal = rowMax;
                    }
                };
            }

            return maxRowVal;
        }

        #region STSDBColumn methods

        /// <summary>
        /// Write mode starts an empty per-key buffer and sets the next key one past the last one.
        /// Other modes leave the buffer null, so a later Close does nothing.
        /// </summary>
        public override void Open(OpenMode mode)
        {
            base.Open(mode);

            t_fmrbykey_buffer = null;

            if (mode == OpenMode.Write)
            {
                t_fmrbykey_buffer = new Dictionary<long, object>(DICTIONARY_BUFFER_INITIAL_CAPACITY);

                NextFmrRowKey = LastFmrRowKey + 1;
            }
        }

        /// <summary>
        /// Nothing happens unless a per-key buffer exists. With commitBuffers, entries are written
        /// in ascending key order: a stream's bytes are appended to any row list already stored
        /// under that key, and a scalar entry replaces the stored value with one 4-byte row.
        /// Without commitBuffers, streams are closed, their spill files are deleted and nothing is
        /// written. In both cases the buffer ends up null.
        /// </summary>
        public override void Close(Boolean commitBuffers)
        {
            if (t_fmrbykey_buffer != null)
            {
                byte[] temp;

                if (commitBuffers)
                {
                    ITable<Int64, byte[]> fmrctable = FmrStorageEngine.OpenXTable<Int64, byte[]>(fmrTableName);

                    // The sorted copy is taken before the buffer is cleared, so the loop below
                    // works from the copy alone.
                    SortedDictionary<Int64, object> sortDic = new SortedDictionary<Int64, object>(t_fmrbykey_buffer);

                    t_fmrbykey_buffer.Clear();

                    foreach (KeyValuePair<Int64, object> item in sortDic)
                    {
                        if (item.Value is Stream)
                        {
                            Stream writeStream = item.Value as Stream;
                            // Rewind, since the appends left the position at the end of the
                            // stream.
                            writeStream.Position = 0;

                            using (BinaryReader writeStreamReader = new BinaryReader(writeStream))
                            {
                                byte[] rowsBytes = writeStreamReader.ReadBytes((Int32)writeStream.Length);

                                if (fmrctable.TryGet(item.Key, out temp))
                                {
                                    temp = temp.append(rowsBytes);
                                    fmrctable[item.Key] = temp;
                                }
                                else
                                {
                                    fmrctable[item.Key] = rowsBytes;
                                }
                            }

                            writeStream.Close();

                            // A FileStream entry was spilled by CommitTransaction; its file is
                            // removed once its bytes are in the table.
                            if (item.Value is FileStream)
                            {
                                string fileName = (item.Value as FileStream).Name;
                                System.IO.File.Delete(String.Format(fileName, item.Key.ToString()));
                            }

                            writeStream.Dispose();
                        }
                        else
                        {
                            fmrctable[item.Key] = Convert.ToUInt32(item.Value).GetBytes();
                        }
                    }
                }
                else
                {
                    foreach (var item in t_fmrbykey_buffer)
                    {
                        byte[] recordValue = new byte[sizeof(UInt32)];

                        if (item.Value is Stream)
                        {
                            Stream writeStream = item.Value as Stream;

                            writeStream.Close();

                            if (item.Value is FileStream)
                            {
                                string fileName = (item.Value as FileStream).Name;
                                System.IO.File.Delete(String.Format(fileName, item.Key.ToString()));
                            }

                            writeStream.Dispose();
                        }
                    };
                }

                t_fmrbykey_buffer.Clear();
                t_fmrbykey_buffer = null;
            }
        }

        /// <summary>
        /// Memory buffers holding at least BUFFER_ROW_LIMIT rows (stream length divided by four)
        /// are moved to a file, and file buffers are flushed. The keys are collected first so the
        /// dictionary is not changed while it is being enumerated. The row-to-key map is dropped at
        /// the end. The per-key buffer must be non-null, as after Open in write mode.
        /// </summary>
        public override void CommitTransaction()
        {
            LinkedList<Int64> flushKeySet = new LinkedList<Int64>();

            // Move MemoryStreams to a file on disk.(FileStream)
            foreach (KeyValuePair<Int64, object> rowByKeyValue in t_fmrbykey_buffer)
            {
                Stream rowStream = (rowByKeyValue.Value as Stream);

                if (rowStream != null)
                {
                    if (rowByKeyValue.Value is FileStream)
                    {
                        rowStream.Flush();
                    }
                    else if (rowByKeyValue.Value is MemoryStream)
                    {
                        if ((rowStream.Length / sizeof(UInt32)) >= BUFFER_ROW_LIMIT)
                        {
                            flushKeySet.AddLast(rowByKeyValue.Key);
                        }
                    }
                }
            }

            foreach (Int64 key in flushKeySet)
            {
                string fileName = FmrKeyValueRowBufferFileName(key);
                FileStream writeRowStream = System.IO.File.Open(fileName, FileMode.OpenOrCreate);
                // OpenOrCreate may reuse an existing file, so it is truncated before the memory
                // contents are copied in.
                writeRowStream.SetLength(0);

                MemoryStream ms = t_fmrbykey_buffer[key] as MemoryStream;
                ms.WriteTo(writeRowStream);

                writeRowStream.Flush();
                ms.Close();
                ms.Dispose();

                // The file stream stays open as the key's buffer, so later LoadValueFmrByKey calls
                // append to the file.
                t_fmrbykey_buffer[key] = writeRowStream;
            }

            ClearFmrByRowBuffer();
        }

        public override void RollbackTransaction()
        {
        }

        public override void StartTransaction()
        {
        }

        public override void CreateFmrtable()
        {
            // RemoveFMRRowsByRowIDs calls this right after DropFmrTable and before it opens the
            // table again to write.
            ITable<long, byte[]> fmrctable = FmrStorageEngine.OpenXTable<Int64, byte[]>(fmrTableName);
        }

        public override void DropDimTable()
        {
            STSDBStore.DropDimTable(dimTableName);
        }

        public override void DropFmrTable()
        {
            STSDBStore.DropFactTable(fmrTableName);
        }

        public override void RenameTo(Model.IMDBObject newObject)
        {
        }

        /// <summary>
        /// Yields lazily the row ids held by one buffer entry: every 4-byte value of a stream, or
        /// the entry itself as a single row. A stream is consumed: after its last row it is closed
        /// and any spill file is deleted.
        /// </summary>
        public IEnumerable<uint> ReadRowsFromObject(Object value, string key)
        {
            if (value is Stream)
            {
                Stream readStream = value as Stream;
                readStream.Position = 0;

                using (BinaryReader sr = new BinaryReader(readStream))
                {
                    Byte[] readBytes = sr.ReadBytes((Int32)readStream.Length);

                    var rowValues = readBytes.ReadUInt32All();

                    foreach (uint roval in rowValues)
                    {
                        yield return roval;
                    }
                }

                readStream.Close();

                if (value is FileStream)
                {
                    string fileName = (value as FileStream).Name;
                    System.IO.File.Delete(String.Format(fileName, key));
                }

                readStream.Dispose();
            }
            else
            {
                yield return Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Lazy scan of the fact table in its forward order, yielding each key with its packed row
        /// bytes.
        /// </summary>
        private IEnumerable<KeyValuePair<Int64, byte[]>> GetFmrData()
        {
            var fmrctable = FmrStorageEngine.OpenXTable<Int64, byte[]>(fmrTableName);

            if (fmrctable != null)
            {
                foreach (KeyValuePair<Int64, byte[]> rec in fmrctable.Forward())
                {
                    yield return new KeyValuePair<Int64, byte[]>(rec.Key, rec.Value);
                }
            }
        }

        /// <summary>
        /// Yields only the keys, converted to double, in the table's forward order.
        /// </summary>
        public virtual IEnumerable<Double?> GetFmrKeyOnlyData()
        {
            var fmrctable = FmrStorageEngine.OpenXTable<Int64, byte[]>(fmrTableName);

            if (fmrctable != null)
            {
                foreach (KeyValuePair<Int64, byte[]> rec in fmrctable.Forward())
                {
                    yield return Convert.ToDouble(rec.Key);
                }
            }
        }

        /// <summary>
        /// Runs on first enumeration. It takes a key-sorted copy of the per-key buffer, empties the
        /// buffer, then yields each row with its key in ascending key order, consuming each stream
        /// as it goes.
        /// </summary>
        public virtual IEnumerable<KeyValuePair<UInt32, Int64>> GetFmrRowsFromBuffer()
        {
            SortedDictionary<Int64, object> sortDic = new SortedDictionary<Int64, object>(t_fmrbykey_buffer);
            t_fmrbykey_buffer.Clear();

            foreach (KeyValuePair<Int64, object> lv in sortDic)
            {
                foreach (uint rovalue in ReadRowsFromObject(lv.Value, lv.Key.ToString()))
                {
                    yield return new KeyValuePair<UInt32, Int64>(rovalue, lv.Key);
                }
            }

            sortDic.Clear();
        }

        /// <summary>
        /// Example: key 7 holding the scalar 3 receives row 5 and becomes a MemoryStream holding 3
        /// then 5 as 4-byte values. A new key always starts as a MemoryStream with one row. The
        /// per-key buffer must be non-null.
        /// </summary>
        public void LoadValueFmrByKey(uint rowValue, Int64 dimKey)
        {
            if (t_fmrbykey_buffer.ContainsKey(dimKey))
            {
                byte[] recordValue = BitConverter.GetBytes(rowValue);
                object storeObj = t_fmrbykey_buffer[dimKey];
                Stream writeStream = storeObj as Stream;

                // A non-stream entry is a single row; it is turned into a stream so that more rows
                // can follow.
                if (writeStream == null)
                {
                    MemoryStream ms = new MemoryStream();

                    byte[] initialBytes = BitConverter.GetBytes(Convert.ToUInt32(storeObj));
                    ms.Write(initialBytes, 0, initialBytes.Length);

                    ms.Write(recordValue, 0, recordValue.Length);

                    t_fmrbykey_buffer[dimKey] = ms;
                }
                else
                {
                    writeStream.Write(recordValue, 0, recordValue.Length);
                }
            }
            else
            {
                MemoryStream ms = new MemoryStream();
                byte[] recordValue = BitConverter.GetBytes(rowValue);
                ms.Write(recordValue, 0, recordValue.Length);

                t_fmrbykey_buffer.Add(dimKey, ms);
            }
        }

        /// <summary>
        /// Also records the row-to-key pair when that map exists; Dictionary.Add throws if the row
        /// id is already present.
        /// </summary>
        public void LoadValueFmr(uint rowValue, Int64 dimKey)
        {
            LoadValueFmrByKey(rowValue, dimKey);

            if (t_existing_fmrbyrow_buffer != null)
            {
                t_existing_fmrbyrow_buffer.Add(rowValue, dimKey);
            }
        }
        #endregion

        /// <summary>
        /// Drops this object's own tables, then renames the other object's fact and dimension
        /// tables to this object's names, so the old names no longer hold them.
        /// </summary>
        public virtual void QuickCopy(Model.IMDBObject oldDbCol)
        {
            STSDBStore.DropFactTable(this.fmrTableName);
            STSDBStore.RenameFactTable(oldDbCol.fmrTableName, this.fmrTableName);

            STSDBStore.DropDimTable(this.dimTableName);
            STSDBStore.RenameDimTable(oldDbCol.dimTableName, this.dimTableName);
        }

        #region Remove FMR_ methods

        public override IEnumerable<Double?> GetDimKeysInFmrTable()
        {
            foreach (var rowValue in GetFmrData())
            {
                yield return Convert.ToDouble(rowValue.Key);
            }
        }

        #endregion

        /// <summary>
        /// Decodes the packed 4-byte row ids and forwards them to the sequence overload, which
        /// throws in this class unless a derived class overrides it.
        /// </summary>
        public override void AddNewDimValue(object value, byte[] rows)
        {
            AddNewDimValue(value, rows.ReadUInt32All());
        }

        public override void AddDimValue(object value, IEnumerable<uint> rows)
        {
            throw new Exception("Invalid call to base method: AddDimValue");
        }

        public override void AddNewDimValue(object value, IEnumerable<uint> rows)
        {
            throw new Exception("Invalid call to base method: AddNewDimValue");
        }

        public override HashSet<UInt32> RemoveFMRRowsByDimValue(object value)
        {
            throw new Exception("Invalid call to base method: RemoveFMRRowsByDimValue");
        }

        /// <summary>
        /// Reloads the row-to-key map from the table, filters it, regroups the rows by key and
        /// rewrites the table from scratch. If keepRowIds is true, only the listed rows are kept;
        /// if false, they are removed. Example: rows 1 and 2 under key 10 and row 3 under key 20,
        /// with rowIds [2] and keepRowIds false, give key 10 holding row 1 and key 20 holding row
        /// 3.
        /// </summary>
        public override void RemoveFMRRowsByRowIDs(IEnumerable<uint> rowIds, bool keepRowIds)
        {
            CacheFmrByRowBuffer();

            List<uint> distinctRowIds;

            if (keepRowIds)
            {
                // These are the rows to remove from the map; Contains on rowIds is called once for
                // each cached row.
                distinctRowIds = t_existing_fmrbyrow_buffer.Keys.Where(r => !rowIds.Contains(r)).ToList();
            }
            else
            {
                distinctRowIds = t_existing_fmrbyrow_buffer.Keys.Where(r => rowIds.Contains(r)).ToList();
            }

            foreach (var item in distinctRowIds)
            {
                t_existing_fmrbyrow_buffer.Remove(item);
            }

            distinctRowIds.Clear();

            var fmrRowsByKeys = new Dictionary<Int64, MemoryStream>();

            foreach (var kv in t_existing_fmrbyrow_buffer)
            {
                // Keys come back from the map as double and are turned back into Int64 for the
                // table.
                var newKey = Convert.ToInt64(kv.Value);
                byte[] newRowContent = BitConverter.GetBytes(kv.Key);

                if (fmrRowsByKeys.ContainsKey(newKey))
                {
                    var newKeyRowStream = fmrRowsByKeys[newKey];
                    newKeyRowStream.Write(newRowContent, 0, newRowContent.Length);
                }
                else
                {
                    MemoryStream newKeyRowStream = new MemoryStream();
                    newKeyRowStream.Write(newRowContent, 0, newRowContent.Length);

                    fmrRowsByKeys.Add(newKey, newKeyRowStream);
                }
            }

            // The row-to-key map is left null afterwards; a later Cache call has to rebuild it.
            ClearFmrByRowBuffer();

            // The whole fact table is replaced, so only the regrouped keys and rows remain.
            DropFmrTable();
            CreateFmrtable();

            var fmrctable = FmrStorageEngine.OpenXTable<Int64, byte[]>(fmrTableName);

            foreach(KeyValuePair<Int64, MemoryStream> item in fmrRowsByKeys)
            {
                MemoryStream writeStream = item.Value;
                writeStream.Position = 0;

                using (BinaryReader writeStreamReader = new BinaryReader(writeStream))
                {
                    byte[] rowsBytes = writeStreamReader.ReadBytes((Int32)writeStream.Length);

                    fmrctable[item.Key] = rowsBytes;
                }
            }

            fmrRowsByKeys.Clear();
            fmrRowsByKeys = null;
        }

        public override object GetDimValueByRowId(UInt32 row)
        {
            throw new Exception("Invalid call to base method: GetDimValueByRowId");
        }

        public override void EditDimValue(Object oldValue, Object newValue, HashSet<uint> rowIds)
        {
            throw new Exception("Invalid call to base method: EditDimValue");
        }
        #region Cache

        /// <summary>
        /// The modes are flags and are handled in this order. The row-to-key map is loaded only
        /// when it is absent or empty, and the key array only when it is null. An
        /// OutOfMemoryException is rethrown as a general Exception that carries a resource message
        /// and keeps the original as its inner exception.
        /// </summary>
        public override void Cache(ColumnCacheMode mode)
        {
            lock (_cachelock)
            {
                try
                {
                    // Set simple key cache as first step
                    if (mode.HasFlag(ColumnCacheMode.SimpleReadBuffer))
                    {
                        // CacheLoadKeyBuffer has an empty body in this class.
                        CacheLoadKeyBuffer();
                    }

                    if (mode.HasFlag(ColumnCacheMode.FmrByRowReadBuffer))
                    {
                        if (t_existing_fmrbyrow_buffer == null || t_existing_fmrbyrow_buffer.Count == 0)
                        {
                            CacheFmrByRowBuffer();
                        }
                    }

                    if (mode.HasFlag(ColumnCacheMode.DimByKeyReadBuffer))
                    {
                        // Fills the per-key buffer with row streams, and only when that buffer is
                        // null or empty.
                        CacheFmrByKeyBuffer();
                    }

                    if (mode.HasFlag(ColumnCacheMode.FmrByKeyReadBuffer))
                    {
                        if (t_keys_buffer == null)
                        {
                            CacheFmrKeyOnlyBuffer();
                        }
                    }
                }
                catch (OutOfMemoryException memErr)
                {
                    Exception newMemErr = new Exception(StringResources.Res.STSDBColumnCacheFull_OOM_Error, memErr);
                    throw newMemErr;
                }
            }
        }

        /// <summary>
        /// The key-only array is dropped whatever the mode.
        /// </summary>
        public override void ClearCache(ColumnCacheMode mode)
        {
            if (mode.HasFlag(ColumnCacheMode.SimpleReadBuffer))
            {
                ClearKeyBuffer();
            }

            if (mode.HasFlag(ColumnCacheMode.FmrByRowReadBuffer))
            {
                ClearFmrByRowBuffer();
            }

            if (mode.HasFlag(ColumnCacheMode.DimByKeyReadBuffer))
            {
                ClearFmrByKeyBuffer();
            }

            ClearFmrKeyOnlyBuffer();
        }

        public override void CacheFmrByKeyBuffer()
        {
            if (t_fmrbykey_buffer == null || t_fmrbykey_buffer.Count == 0)
            {
                LoadFmrByKeyBuffer();
            }
        }

        /// <summary>
        /// Always reloads: the old map is discarded and a new one is presized to the table's row
        /// count.
        /// </summary>
        public override void CacheFmrByRowBuffer()
        {
            if (t_existing_fmrbyrow_buffer != null)
            {
                t_existing_fmrbyrow_buffer.Clear();
            }

            var rowCount = GetFMRRowCount();
            t_existing_fmrbyrow_buffer = rowCount > 0 ? new Dictionary<uint, double?>(rowCount) : new Dictionary<uint, double?>();
            LoadFmrByRowBuffer();
        }

        public void CacheFmrKeyOnlyBuffer()
        {
            LoadFmrOnlyKeyBuffer();        
        }

        public void ClearFmrKeyOnlyBuffer()
        {
            t_keys_buffer = null;
        }

        /// <summary>
        /// Each row id maps to the key it is stored under; if a row appears under two keys, the
        /// later key in forward order wins.
        /// </summary>
        public override void LoadFmrByRowBuffer()
        {
            if (t_existing_fmrbyrow_buffer == null)
            {
                t_existing_fmrbyrow_buffer = new Dictionary<uint, double?>();
            }
            else
            {
                t_existing_fmrbyrow_buffer.Clear();
            }

            foreach (var rowValue in GetFmrData())
            {
                var rowContent = rowValue.Value.ReadUInt32All();

                foreach (uint decUVal in rowContent)
                {
                    var currFmrKey = Convert.ToDouble(rowValue.Key);
                    t_existing_fmrbyrow_buffer[decUVal] = currFmrKey;
                }
            }
        }


        /// <summary>
        /// Each key's row bytes are copied into a new MemoryStream left positioned at its end,
        /// which is the form LoadValueFmrByKey appends to.
        /// </summary>
        public override void LoadFmrByKeyBuffer()
        {
            if (t_fmrbykey_buffer == null)
            {
                t_fmrbykey_buffer = new Dictionary<Int64, object>();
            }
            else
            {
                t_fmrbykey_buffer.Clear();
            }

            foreach (var rowValue in GetFmrData())
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(rowValue.Value, 0, rowValue.Value.Length);

                t_fmrbykey_buffer[rowValue.Key] = ms;
            }
        }

        /// <summary>
        /// Builds an array as long as the highest row id, where slot row minus one holds that row's
        /// key. Example: rows 1, 2 and 4 give a count of 3 and a highest row of 4, so the array has
        /// 4 slots and slot 2 is first set to MaxValue and then to null.
        /// </summary>
        public override void LoadFmrOnlyKeyBuffer()
        {
            t_keys_buffer = null;

            Int32 firstRow = GetFMRRowCount();
            UInt32 lastrow = GetLastFMRRowValue();

            // With no table the array is empty.
            t_keys_buffer = new double?[lastrow];

            // Rows differ from the highest number, so gaps exist; they are marked with MaxValue
            // and set to null afterwards.
            if (firstRow != lastrow)
            {
                for (int i = 0; i < lastrow; i++)
                {
                    t_keys_buffer[i] = double.MaxValue;
                }
            }

            foreach (var rowValue in GetFmrData())
            {
                var rowContent = rowValue.Value.ReadUInt32All();

                foreach (var rve in rowContent)
                {
                    int x = Convert.ToInt32(rve);
                    t_keys_buffer[x - 1] = Convert.ToDouble(rowValue.Key);
                }
            }

            if (firstRow != lastrow)
            {
                // Gaps are set to null in place, so positions still equal row numbers minus one.
                for (int i = 0; i < lastrow; i++)
                {
                    if (t_keys_buffer[i] == double.MaxValue)
                    {
                        t_keys_buffer[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the buffer to null rather than leaving it empty, so CacheFmrByKeyBuffer and Close
        /// both treat it as absent.
        /// </summary>
        public override void ClearFmrByKeyBuffer()
        {
            if (t_fmrbykey_buffer != null)
            {
                t_fmrbykey_buffer.Clear();
                t_fmrbykey_buffer = null;
            }
        }

        /// <summary>
        /// Sets the map to null rather than leaving it empty; CommitTransaction and
        /// RemoveFMRRowsByRowIDs rely on this to drop the row-to-key cache.
        /// </summary>
        public override void ClearFmrByRowBuffer()
        {
            if (t_existing_fmrbyrow_buffer != null)
            {
                t_existing_fmrbyrow_buffer.Clear();
                t_existing_fmrbyrow_buffer = null;
            }
        }

        /// <summary>
        /// Empty in this class; the SimpleReadBuffer mode has no storage here.
        /// </summary>
        public override void ClearKeyBuffer()
        {}

        public override void CacheLoadKeyBuffer()
        {}

        #endregion Cache
    }
}
