/*
 * Stores a numeric column in two STSdb4 tables: a dimension table that maps a running long key to
 * each distinct double? value, and a row table that maps each value to a byte array of packed
 * 4-byte uint row ids. Loading starts with Open(Append), which reads the existing values and the
 * next free key. LoadValue or AddDimValue then runs per row, collecting distinct values in a set
 * and appending row ids to one stream per value. CommitTransaction moves large in-memory streams
 * to files, and Close writes only unseen values to the dimension table and merges each stream into
 * the row table. Other methods rebuild, edit, prune or look up these tables directly.
 */
using Quest.Analytics.Utils;
using STSdb4.Data;
using STSdb4.Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.DataStore
{

    /// <summary>
    /// Open(OpenMode.Append) or the cache methods must run before loading, since LoadValue,
    /// AddDimValue and getKeyByDimValue use the buffers without null checks.
    /// </summary>
    public class STSDBNumericColumn : STSDBColumn
    {
        /// <summary>
        /// Holds the distinct values seen so far, both those read from the dimension table and
        /// those newly loaded; Close writes the new ones and sets this to null.
        /// </summary>
        public HashSet<double?> t_dimbykey_buffer;

        /// <summary>
        /// Per-value buffer of row ids. Each entry holds either a Stream of consecutive 4-byte row
        /// ids (a MemoryStream, or a FileStream once CommitTransaction has spilled it) or a single
        /// row id as a plain object.
        /// </summary>
        private SortedDictionary<KeyNullableDouble, object> t_numeric_fmrbykey_buffer;
        /// <summary>
        /// Key for the next dimension row; after LoadKeyBuffer it is one past the largest existing
        /// key.
        /// </summary>
        long NextDimKey;

        public STSDBNumericColumn()
            : base()
        { }



        /// <summary>
        /// Writes the values in the given order under consecutive keys from NextDimKey, which stays
        /// advanced for later calls.
        /// </summary>
        public void InsertDimData(IEnumerable<double?> data)
        {
            ITable<long, double?> dimtable = DimStorageEngine.OpenXTable<long, double?>(this.dimTableName);
            foreach (double? _data in data)
            {
                dimtable[NextDimKey++] = _data;

                // The cancel flag is checked after each write, so rows written before the throw
                // stay in the table.
                if (IMDBFact.CancelDataLoad)
                {
                    throw new Exception("Refresh process cancelled by user");
                }
            }
        }

        /// <summary>
        /// The distinct-value set is flushed before the row buffers. Passing false discards
        /// buffered rows but still writes new dimension values.
        /// </summary>
        public override void Close(bool commitBuffers)
        {

            if (t_dimbykey_buffer != null)
            {
                // Only values missing from the dimension table are inserted. For example, a set
                // {1.5, 2, null} against stored {2} yields {null, 1.5} after sorting (null sorts
                // first), keyed NextDimKey and NextDimKey+1.
                List<double?> _data = new List<double?>(this.t_dimbykey_buffer.Except(this.GetDimData().Select(d => d.Value)));
                _data.Sort();
                this.t_dimbykey_buffer.Clear();
                this.t_dimbykey_buffer = null;
                this.InsertDimData(_data);
                _data.Clear();
            }


            this.CloseFMR(commitBuffers);

        }


        /// <summary>
        /// Runs lazily: the copy and the clearing of the shared buffer happen only when enumeration
        /// starts, after which each value yields one pair per stored row id.
        /// </summary>
        IEnumerable<KeyValuePair<uint, double?>> GetFmrRowsFromBufferNumeric()
        {


            // Enumerating a copy lets the live buffer be cleared up front.
            SortedDictionary<KeyNullableDouble, object> sortDic = new SortedDictionary<KeyNullableDouble, object>(t_numeric_fmrbykey_buffer);
            this.t_numeric_fmrbykey_buffer.Clear();

            foreach (KeyValuePair<KeyNullableDouble, object> kv in sortDic)
            {

                foreach (uint fmrRow in ReadRowsFromObject(kv.Value, kv.Key.ToString()))
                    yield return new KeyValuePair<uint, double?>(fmrRow, kv.Key.Value);
            }

            sortDic.Clear();

        }

        /// <summary>
        /// Gives a new row table a comparer for nullable double keys; an existing comparer is left
        /// as it is.
        /// </summary>
        public override void CreateFmrtable()
        {
            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(fmrTableName);
            if (fmrtable.Descriptor.KeyComparer == null)
                fmrtable.Descriptor.KeyComparer = new NullableDataComparer<double>();
        }

        /// <summary>
        /// With commitBuffers true, each buffered value's row ids are appended after any bytes
        /// already stored under that value; otherwise streams are only closed and their files
        /// removed. Either way the buffer ends null.
        /// </summary>
        private void CloseFMR(bool commitBuffers)
        {
            if (this.t_numeric_fmrbykey_buffer != null)
            {

                if (commitBuffers)
                {
                    ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(fmrTableName);

                    try
                    {

                        // The copy is iterated so the shared buffer can be emptied first.
                        SortedDictionary<KeyNullableDouble, object> sortDic = new SortedDictionary<KeyNullableDouble, object>(t_numeric_fmrbykey_buffer);
                        this.t_numeric_fmrbykey_buffer.Clear();

                        foreach (KeyValuePair<KeyNullableDouble, object> kv in sortDic)
                        {
                            // A non-stream entry is a single row id and is written as one 4-byte
                            // array, replacing any bytes stored under that value.
                            if (kv.Value is Stream)
                            {
                                Stream stream = kv.Value as Stream;
                                // Rewinds because writers leave the position at the end; ReadBytes
                                // then takes the whole stream.
                                stream.Position = 0;
                                using (BinaryReader br = new BinaryReader(stream))
                                {
                                    byte[] bytes = br.ReadBytes((int)stream.Length);

                                    byte[] temp;

                                    // Appending keeps rows from earlier loads, e.g. stored [1,2]
                                    // plus buffered [7] becomes [1,2,7].
                                    if (fmrtable.TryGet(kv.Key.Value, out temp))
                                    {
                                        temp = temp.append(bytes);
                                        fmrtable[kv.Key.Value] = temp;
                                    }
                                    else
                                        fmrtable[kv.Key.Value] = bytes;
                                }
                                stream.Close();
                                // A FileStream entry came from a spill in CommitTransaction, so
                                // its file is deleted after being read back.
                                if (kv.Value is FileStream)
                                {
                                    string filename = (kv.Value as FileStream).Name;
                                    File.Delete(string.Format(filename, kv.Key.ToString()));//clean up old temp file
                                }

                                stream.Dispose();
                            }
                            else
                                fmrtable[kv.Key.Value] = Convert.ToUInt32(kv.Value).GetBytes();
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    // Nothing is written to the row table on this path.
                    foreach (KeyValuePair<KeyNullableDouble, object> kv in t_numeric_fmrbykey_buffer)
                    {
                        if (kv.Value is Stream)
                        {
                            Stream stream = kv.Value as Stream;
                            stream.Close();
                            if (kv.Value is FileStream)
                            {
                                string filename = (kv.Value as FileStream).Name;
                                File.Delete(string.Format(filename, kv.Key.ToString()));//clean up old temp file
                            }
                            stream.Dispose();
                        }
                    }
                }


                // Drops the buffer, so later loads need a fresh Open or CacheFmrByKeyBuffer.
                this.t_numeric_fmrbykey_buffer.Clear();
                this.t_numeric_fmrbykey_buffer = null;
            }

        }


        /// <summary>
        /// Any mode resets both buffers to null; only Append recreates them and reloads the
        /// distinct values and NextDimKey from the dimension table.
        /// </summary>
        public override void Open(OpenMode mode)
        {
            base.Open(mode);
            this.t_dimbykey_buffer = null;
            this.t_numeric_fmrbykey_buffer = null;
            if (mode == OpenMode.Append)
            {
                this.t_dimbykey_buffer = new HashSet<double?>();
                this.t_numeric_fmrbykey_buffer = new SortedDictionary<KeyNullableDouble, object>();
                this.LoadKeyBuffer();
            }
        }


        /// <summary>
        /// Gives a new dimension table a key comparer only when none is set.
        /// </summary>
        public override void CreateDimtable()
        {
            ITable<long, double?> dimtable = DimStorageEngine.OpenXTable<long, double?>(this.dimTableName);
            if (dimtable.Descriptor.KeyComparer == null)
                dimtable.Descriptor.KeyComparer = new Comparer<IData>(null);
        }


        public double? GetValue(object value)
        {
            double? _value = null;
            if (value != null)
                _value = Convert.ToDouble(value);

            return _value;
        }

        /// <summary>
        /// The row id used is the current NextFmrRowKey, advanced by one afterwards, so consecutive
        /// calls assign consecutive rows.
        /// </summary>
        public override void LoadValue(object value)
        {
            base.LoadValue(value);
            double? _value = this.GetValue(value);

            if (!this.t_dimbykey_buffer.Contains(_value))
                this.t_dimbykey_buffer.Add(_value);


            LoadValueFmr(this.NextFmrRowKey, _value);

            this.NextFmrRowKey += 1;

        }


        /// <summary>
        /// Runs in two passes because the sorted buffer cannot be changed while it is enumerated:
        /// first FileStreams are flushed and oversized MemoryStreams are noted, then those are
        /// copied to files.
        /// </summary>
        public override void CommitTransaction()
        {
            LinkedList<double?> itemsToRemove = new LinkedList<double?>();

            foreach (KeyValuePair<KeyNullableDouble, object> kv in t_numeric_fmrbykey_buffer)
            {
                Stream rowStream = kv.Value as Stream;
                if (rowStream != null)
                {
                    if ((kv.Value is FileStream))
                    {
                        rowStream.Flush();
                    }
                    else if ((kv.Value is MemoryStream))
                    {
                        // Length / 4 is the row count, since each id takes 4 bytes; e.g. 4000
                        // bytes is 1000 rows.
                        if ((rowStream.Length / 4) >= BUFFER_ROW_LIMIT)
                        {
                            itemsToRemove.AddLast(kv.Key.Value);
                        }
                    }
                }
            }

            foreach (var item in itemsToRemove)
            {
                string FmrKeyValueRowBufferFileName = this.FmrKeyValueRowBufferFileName(item);
                // OpenOrCreate followed by SetLength(0) truncates a file left from an earlier run.
                FileStream file = System.IO.File.Open(
            FmrKeyValueRowBufferFileName, FileMode.OpenOrCreate);
                file.SetLength(0);

                KeyNullableDouble key = new KeyNullableDouble(item);

                var kvpnew = t_numeric_fmrbykey_buffer.FirstOrDefault(kvp => kvp.Key.CompareTo(key) == 0);

                MemoryStream memstream = kvpnew.Value as MemoryStream;

                // WriteTo copies the whole buffer regardless of position. The file is left open at
                // its end, so later row ids written by LoadValueFmrByKey follow on after them.
                memstream.WriteTo(file);
                file.Flush();
                memstream.Close();
                memstream.Dispose();
                // Replacing the entry with the FileStream keeps later appends on disk; CloseFMR
                // reads and deletes the file.
                this.t_numeric_fmrbykey_buffer[kvpnew.Key] = file;

            }
        }

        public override void RollbackTransaction()
        {
            base.RollbackTransaction();

        }


        public override void RenameTo(IMDBObject newObject)
        {
            base.RenameTo(newObject);
        }

        /// <summary>
        /// After this, LoadValue and AddDimValue fail until the set is reloaded.
        /// </summary>
        public override void ClearKeyBuffer()
        {
            if (this.t_dimbykey_buffer != null)
            {
                this.t_dimbykey_buffer.Clear();
                this.t_dimbykey_buffer = null;
            }
        }

        /// <summary>
        /// An empty set also triggers a reload, so a column with no values rereads the dimension
        /// table on each call.
        /// </summary>
        public override void CacheLoadKeyBuffer()
        {
            if ((this.t_dimbykey_buffer == null) || (this.t_dimbykey_buffer.Count == 0))
            {
                this.LoadKeyBuffer();
            }
        }


        /// <summary>
        /// Sets NextDimKey one past the largest stored key: keys 0, 3 and 7 give 8. An empty table
        /// gives 1, because the counter starts at 0 before the increment.
        /// </summary>
        private void LoadKeyBuffer()
        {
            if (this.t_dimbykey_buffer == null)
                this.t_dimbykey_buffer = new HashSet<double?>();
            else
                this.t_dimbykey_buffer.Clear();

            //load dictionary
            this.NextDimKey = 0;
            foreach (KeyValuePair<long, double?> data in GetDimData())
            {
                if (NextDimKey < data.Key)
                    NextDimKey = data.Key;
                this.t_dimbykey_buffer.Add(data.Value);
            }
            this.NextDimKey++;
        }

        /// <summary>
        /// Lazy and in key order; the table is opened when enumeration begins, and each enumeration
        /// reads it again.
        /// </summary>
        public IEnumerable<KeyValuePair<long, double?>> GetDimData()
        {
            ITable<long, double?> dimtable = DimStorageEngine.OpenXTable<long, double?>(this.dimTableName);
            foreach (var kvp in dimtable.Forward())
            {
                yield return new KeyValuePair<long, double?>(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Unlike LoadValue, rows are given by the caller and NextFmrRowKey is not advanced.
        /// </summary>
        public override void AddDimValue(object value, IEnumerable<uint> rows)
        {

            double? _value = this.GetValue(value);

            if (!this.t_dimbykey_buffer.Contains(_value))
                this.t_dimbykey_buffer.Add(_value);

            foreach (uint rowValue in rows)
                this.LoadValueFmr(rowValue, _value);
        }

        /// <summary>
        /// Opens in Append mode only when the row buffer is absent, which also reloads the distinct
        /// values.
        /// </summary>
        public override void AddNewDimValue(object value, IEnumerable<uint> rows)
        {
            if (this.t_numeric_fmrbykey_buffer == null)
                this.Open(OpenMode.Append);
            this.AddDimValue(value, rows);
        }

        /// <summary>
        /// The value is its own key in the row table, so a known value is returned unchanged and an
        /// unknown one gives -1.
        /// </summary>
        public override double? getKeyByDimValue(object value)
        {
            double? _value = this.GetValue(value);
            if (this.t_dimbykey_buffer.Contains(_value))
                return _value;

            return -1;
        }


        /// <summary>
        /// When other registered objects relate to this column, rows are copied one by one through
        /// the buffers so each row id keeps its value; otherwise QuickCopy is used.
        /// </summary>
        public override void CopyFrom(IMDBObject oldCol)
        {
            STSDBNumericColumn column = oldCol as STSDBNumericColumn;

            if (this.DataStore.RelatedRegisteredObjects(this as IMDBObject).Count() > 0)
            {
                    //slow migration way
                    column.CacheFmrByRowBuffer();
                    // An empty source row buffer keeps the current last row key.
                    if (column.t_existing_fmrbyrow_buffer.Any())
                        this.LastFmrRowKey = column.t_existing_fmrbyrow_buffer.Max(kv => kv.Key);
                    this.Register();
                    this.Open(OpenMode.Append);
                    try
                    {
                        this.StartTransaction();
                        // Each source row goes in under its own id, e.g. row 12 with 3.5 is added
                        // as AddDimValue(3.5, [12]).
                        foreach (KeyValuePair<uint, double?> kv in column.t_existing_fmrbyrow_buffer)
                            this.AddDimValue(kv.Value, new uint[] { kv.Key });
                        this.CommitTransaction();
                        this.Close(true);
                    }
                    catch
                    {
                        // A failure discards the buffered rows before rethrowing, though new
                        // dimension values are still written by Close.
                        this.Close(false);
                        throw;
                    }
                    // Releases the source's row map only after a successful copy.
                    column.ClearFmrByRowBuffer();
            }
            else
            {
                    this.Register();
                    this.QuickCopy(column as IMDBObject);
            }


        }



        /// <summary>
        /// Handles three cases. An existing stream gets the 4-byte id appended; an existing single
        /// id becomes a MemoryStream holding the old id and then the new one; an absent value gets
        /// a new MemoryStream with just this id.
        /// </summary>
        public void LoadValueFmrByKey(uint rowValue, double? dimKey)
        {

            //work on records by DimKeys
            KeyNullableDouble nkey = new KeyNullableDouble(dimKey);

            object storedEntry;
            bool keyExists;

            keyExists = t_numeric_fmrbykey_buffer.TryGetValue(nkey, out storedEntry);


            if (keyExists)
            {
                // BitConverter uses machine byte order; on a little-endian machine row 5 becomes
                // 05 00 00 00.
                byte[] values = BitConverter.GetBytes(rowValue);
                object value = storedEntry;
                Stream stream = storedEntry as Stream;
                if (stream != null)
                    stream.Write(values, 0, values.Length);
                else
                {
                    MemoryStream mem = new MemoryStream();
                    byte[] bytes = BitConverter.GetBytes(Convert.ToUInt32(value));
                    mem.Write(bytes, 0, bytes.Length);
                    mem.Write(values, 0, values.Length);
                    this.t_numeric_fmrbykey_buffer[nkey] = mem;

                }
            }
            else
            {
                MemoryStream memstream = new MemoryStream();
                byte[] bytes = BitConverter.GetBytes(rowValue);
                memstream.Write(bytes, 0, bytes.Length);
                this.t_numeric_fmrbykey_buffer.Add(nkey, memstream);
            }


        }

        /// <summary>
        /// Lazy view of the buffer as pairs of value and entry; the buffer must not change while it
        /// is enumerated.
        /// </summary>
        public IEnumerable<KeyValuePair<double?, object>> GetKeys()
        {
            foreach (var kv in t_numeric_fmrbykey_buffer)
                yield return new KeyValuePair<double?, object>(kv.Key.Value, kv.Value);
        }

        /// <summary>
        /// Also records the row in the by-row map; Dictionary.Add throws if the same row id is
        /// loaded twice.
        /// </summary>
        public void LoadValueFmr(uint rowValue, double? dimKey)
        {
            //work on records by DimKeys
            LoadValueFmrByKey(rowValue, dimKey);


            if (this.t_existing_fmrbyrow_buffer == null)
                    this.t_existing_fmrbyrow_buffer = new Dictionary<uint, double?>();
                this.t_existing_fmrbyrow_buffer.Add(rowValue, dimKey);
        }


        /// <summary>
        /// Reloads from the row table only when the buffer is missing or empty, so pending rows are
        /// never overwritten.
        /// </summary>
        public override void CacheFmrByKeyBuffer()
        {
            if (this.t_numeric_fmrbykey_buffer == null || this.t_numeric_fmrbykey_buffer.Count == 0)
            {
                this.LoadFmrByKeyBuffer();
            }
        }

        /// <summary>
        /// Yields nothing when the table cannot be opened; otherwise yields pairs in key order.
        /// </summary>
        IEnumerable<KeyValuePair<double?, byte[]>> GetFmrData()
        {
            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(this.fmrTableName);
            if (fmrtable != null)
                foreach (var kvp in fmrtable.Forward())
                {
                    yield return new KeyValuePair<double?, byte[]>(kvp.Key, kvp.Value);
                }
        }


        public override IEnumerable<double?> GetFmrKeyOnlyData()
        {
            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(this.fmrTableName);
            if (fmrtable != null)
                foreach (var kvp in fmrtable.Forward())
                {
                    yield return kvp.Key;
                }
        }

        /// <summary>
        /// Each stored array is copied into a MemoryStream whose position stays at the end, so new
        /// row ids for that value are appended after the stored ones.
        /// </summary>
        public override void LoadFmrByKeyBuffer()
        {
            if (this.t_numeric_fmrbykey_buffer == null)
                this.t_numeric_fmrbykey_buffer = new SortedDictionary<KeyNullableDouble, object>(new KeyNullableDoubleComparer());
            else
                this.t_numeric_fmrbykey_buffer.Clear();


            foreach (var data in this.GetFmrData())
            {
                MemoryStream memstream = new MemoryStream();
                memstream.Write(data.Value, 0, data.Value.Length);
                this.t_numeric_fmrbykey_buffer[new KeyNullableDouble(data.Key)] = memstream;
            }

        }

        /// <summary>
        /// Inverts the row table into a map from row id to value; if a row id appears under two
        /// values, the later value in key order wins.
        /// </summary>
        public override void LoadFmrByRowBuffer()
        {
            if (this.t_existing_fmrbyrow_buffer == null)
                this.t_existing_fmrbyrow_buffer = new Dictionary<uint, double?>();
            else
                this.t_existing_fmrbyrow_buffer.Clear();

            foreach (var data in this.GetFmrData())
            {
                foreach (uint row in data.Value.ReadUInt32All())
                {
                    double? key = data.Key;
                    this.t_existing_fmrbyrow_buffer[row] = key;
                }
            }
        }

        public override void ClearFmrByKeyBuffer()
        {
            if (this.t_numeric_fmrbykey_buffer != null)
            {
                this.t_numeric_fmrbykey_buffer.Clear();
                this.t_numeric_fmrbykey_buffer = null;
            }
        }


        /// <summary>
        /// Yields the values that have at least one row in the row table; RemoveOrphanDimKeys
        /// collects these from related objects.
        /// </summary>
        public override IEnumerable<double?> GetDimKeysInFmrTable()
        {
            foreach (var data in this.GetFmrData())
            {
                yield return data.Key;
            }
        }

        public override void LoadFmrOnlyKeyBuffer()
        {
            if (this.t_keys_buffer != null)
                this.t_keys_buffer = null;

            uint lastRowCount = this.GetLastFMRRowValue();

            // The array is sized by the highest row id, with row n stored at index n-1, e.g. rows
            // 1, 2 and 4 need an array of length 4; the hole at index 2 stays null.
            this.t_keys_buffer = new double?[lastRowCount];

            foreach (var data in this.GetFmrData())
            {
                foreach (uint row in data.Value.ReadUInt32All())
                {
                    int rownum = Convert.ToInt32(row);
                    // Row 0 would index -1, and a row above lastRowCount would index past the end;
                    // both throw.
                    this.t_keys_buffer[rownum - 1] = data.Key;
                }
            }
        }


        /// <summary>
        /// Runs only when related registered objects exist. A dimension entry is kept if its value
        /// appears in the row table of at least one of them.
        /// </summary>
        public override void RemoveOrphanDimKeys()
        {
            IEnumerable<IMDBObject> referencedColumns = this.DataStore.RelatedRegisteredObjects(this as IMDBObject);
            if (referencedColumns.Count() > 0)
            {
                ITable<long, double?> dimtable = DimStorageEngine.OpenXTable<long, double?>(this.dimTableName);
                if (dimtable == null)
                    return;

                HashSet<double?> inUseDimKeys = new HashSet<double?>();
                foreach (IMDBObject referencedColumn in referencedColumns)
                {
                    inUseDimKeys.UnionWith(referencedColumn.GetDimKeysInFmrTable());
                }

                // ToList materialises the keys before deleting, so the table is not changed during
                // its own enumeration.
                var dimKeys = dimtable.Where(p => !inUseDimKeys.Contains(p.Value)).Select(k => k.Key).ToList();

                foreach (var key in dimKeys)
                {
                    dimtable.Delete(key);
                }
            }
        }

        /// <summary>
        /// keepRowIds true keeps only the given ids, and false removes them; the row table is then
        /// rebuilt from what remains. E.g. rows {1:2.5, 2:3.0, 3:2.5} with ids {2}: false leaves
        /// 2.5 → [1,3], true leaves 3.0 → [2].
        /// </summary>
        public override void RemoveFMRRowsByRowIDs(IEnumerable<uint> rowIds, bool keepRowIds)
        {
            this.CacheFmrByRowBuffer();

            List<uint> cleanRows = null;

            if (keepRowIds)
                cleanRows = this.t_existing_fmrbyrow_buffer.Keys.Where(r => !rowIds.Contains(r)).ToList();
            else
                cleanRows = this.t_existing_fmrbyrow_buffer.Keys.Where(r => rowIds.Contains(r)).ToList();

            foreach (var row in cleanRows)
                this.t_existing_fmrbyrow_buffer.Remove((uint)row);

            cleanRows.Clear();

            // Groups the remaining rows by value, packing each value's ids into one stream in the
            // order the map yields them.
            Dictionary<double?, MemoryStream> dic = new Dictionary<double?, MemoryStream>();
            foreach (var rowEntry in this.t_existing_fmrbyrow_buffer)
            {
                double? key = rowEntry.Value;
                byte[] values = BitConverter.GetBytes(rowEntry.Key);
                if (!dic.ContainsKey(key))
                {
                    MemoryStream mem = new MemoryStream();
                    mem.Write(values, 0, values.Length);
                    dic.Add(key, mem);
                }
                else
                {
                    MemoryStream mem = dic[key];
                    mem.Write(values, 0, values.Length);
                }
            }


            // Dropping and recreating empties the row table, so values whose rows were all removed
            // disappear from it; the dimension table is not touched.
            this.ClearFmrByRowBuffer();

            this.DropFmrTable();
            this.CreateFmrtable();

            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(this.fmrTableName);
            foreach (var d in dic)
            {
                MemoryStream mem = d.Value;
                mem.Position = 0;

                using (BinaryReader br = new BinaryReader(mem))
                {
                    byte[] bytes = br.ReadBytes((int)mem.Length);

                    fmrtable[d.Key] = bytes;
                }
            }
            dic.Clear();
            dic = null;
        }

        /// <summary>
        /// Returns the row ids stored under the value and deletes that entry; an absent value gives
        /// an empty set. Dimension entries stay.
        /// </summary>
        public override HashSet<uint> RemoveFMRRowsByDimValue(object value)
        {
            HashSet<uint> rowids = new HashSet<uint>();

            double? nsValue = GetValue(value);

            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(this.fmrTableName);


            if (fmrtable.Exists(nsValue))
            {
                byte[] bytes = fmrtable[nsValue];

                foreach (uint row in bytes.ReadUInt32All())
                    rowids.Add(row);

                fmrtable.Delete(nsValue);
            }
            return rowids;
        }

        /// <summary>
        /// Moves the given rows from the old value to the new one. E.g. old 2.5 with [1,3,4],
        /// rowIds {3}, new 7.0 with [9]: old becomes [1,4] and new becomes [3,9], with the moved
        /// ids first.
        /// </summary>
        public override void EditDimValue(object oldValue, object newValue, HashSet<uint> rowIds)
        {
            double? nsOldValue = GetValue(oldValue);
            double? nsnewvalue = GetValue(newValue);


            ITable<long, double?> dimtable = DimStorageEngine.OpenXTable<long, double?>(this.dimTableName);
            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(this.fmrTableName);

            var allrowids = new HashSet<uint>();
            long nextkey = -1;
            // A new value not yet in the dimension table is added under the next free key.
            if (!this.GetDimData().Any(d => d.Value == nsnewvalue))
            {
                // E.g. keys 0 to 4 give 5; an empty table gives -1 + 1 = 0.
                nextkey = this.GetDimData().Select(d => d.Key).DefaultIfEmpty(-1).Max() + 1;
                dimtable[nextkey] = nsnewvalue;

            }

            // Nothing is moved when the old value has no row entry, though the new value may
            // already have been added to the dimension table above.
            if (fmrtable.Exists(nsOldValue))
            {
                byte[] bytes = fmrtable[nsOldValue];

                foreach (uint row in bytes.ReadUInt32All())
                    allrowids.Add(row);


                HashSet<uint> tempres = new HashSet<uint>();
                // Removal walks a copy, because a HashSet cannot change while it is enumerated.
                allrowids.ToList().ForEach(f => tempres.Add(f));

                foreach (uint f in tempres)
                {
                    if (rowIds.Contains(f))
                        allrowids.Remove(f);
                }


                bytes = allrowids.SelectMany(value => BitConverter.GetBytes(value)).ToArray();

                byte[] newvalues = rowIds.SelectMany(value => BitConverter.GetBytes(value)).ToArray();

                // The old entry is rewritten even when empty, so the value stays as a key with no
                // rows; its dimension entry is kept.
                fmrtable[nsOldValue] = bytes;

                if (fmrtable.Exists(nsnewvalue))
                {
                    newvalues = newvalues.append(fmrtable[nsnewvalue]);
                    fmrtable[nsnewvalue] = newvalues;
                }
                else
                {
                    fmrtable[nsnewvalue] = newvalues;
                }

            }

        }


        /// <summary>
        /// Scans every row-table entry for the row. SingleOrDefault throws if the row is stored
        /// under more than one value, and a missing row yields a null key and a null result.
        /// </summary>
        public override object GetDimValueByRowId(uint row)
        {
            // Stays -1 when the row table cannot be opened, and is then looked up as a value.
            double? matchKey = -1;

            ITable<double?, byte[]> fmrtable = FmrStorageEngine.OpenXTable<double?, byte[]>(this.fmrTableName);
            object dimvalue;
            if (fmrtable != null)
            {
                KeyValuePair<double?, byte[]> iEntry = fmrtable.AsEnumerable().SingleOrDefault(rec => rec.Value.ReadUInt32All().Contains(row));
                matchKey = iEntry.Key;
            }

            dimvalue = null;

            if (matchKey.HasValue)
            {
                ITable<long, double?> dimtable = DimStorageEngine.OpenXTable<long, double?>(this.dimTableName);
                if (dimtable != null)
                {
                    // The value found in the row table is looked up among the dimension values.
                    KeyValuePair<long, double?> iEntry = dimtable.AsEnumerable().FirstOrDefault(rec => rec.Value == matchKey);
                    // The result equals the found value, or null when the dimension table lacks
                    // it.
                    dimvalue = iEntry.Value;
                }
            }


            return dimvalue;
        }

    }


}
