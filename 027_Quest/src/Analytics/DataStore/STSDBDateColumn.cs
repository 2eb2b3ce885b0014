/*
 * Stores a nullable-date column in two STSdb tables: a dim table that maps consecutive long keys
 * to dates, and an fmr table that maps each date to the row ids holding it, packed as 4-byte
 * unsigned integers. Writes go through in-memory buffers that Open(OpenMode.Write) creates and
 * fills with the stored dates. LoadValue and AddDimValue then add dates and row ids,
 * CommitTransaction moves large row lists from memory into files, and Close(true) writes both
 * buffers to the tables. The row buffer keeps each row id with its date as a number from
 * ConvertToDouble, and GetDateTimeFromDimValue turns that number back into a date for CopyFrom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Analytics.StringResources;
using System.IO;
using STSdb4.Data;
using STSdb4.Database;

namespace Quest.Analytics.DataStore
{
    /// <summary>
    /// STSDB Date correspond .NET types of nulllable DateTime
    /// </summary>
    public partial class STSDBDateColumn : STSDBColumn
    {
        /// <summary>
        /// Distinct dates seen while writing, in order of first arrival. Close writes them to the
        /// dim table under consecutive keys starting at NextDimKey. It is null outside write mode,
        /// and LoadValue, AddDimValue and getKeyByDimValue use it without a null check.
        /// </summary>
        public List<DateTime?> t_dimbykey_buffer;
        
        /// <summary>
        /// Row ids for each date. A value is a MemoryStream of packed 4-byte row ids, a FileStream
        /// once CommitTransaction has spilled it to disk, or a plain number that CloseFMR stores as
        /// one row id.
        /// </summary>
        public SortedDictionary<KeyNullableDateTime, object> t_Datetime_fmrbykey_buffer;
        
        /// <summary>
        /// Next long key for the dim table. Open(OpenMode.Write) resets it to 0, so each Close
        /// rewrites the dim entries from key 0.
        /// </summary>
        private long NextDimKey = 0;
        public void InsertDimData(IEnumerable<DateTime?> data)
        {
            var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);

            foreach (DateTime? key in data)
            {
                // Each call continues numbering from where the previous call stopped. The cancel
                // flag is checked after every write, so a cancelled load leaves the dates already
                // written in the table.
                dimTable[NextDimKey++] = key;

                if (IMDBFact.CancelDataLoad)
                {
                    throw new Exception("Refresh process cancelled by user");
                }
            }
        }

        public override void CreateFmrtable()
        {
            try
            {
                // Opening with DateTime? keys throws when the stored table has a different key
                // type. The catch block then migrates it.
                OpenTable(fmrTableName);
            }
            catch (Exception e)
            {
                // The old table is renamed before the typed table is opened, which frees the
                // original name. Each long key is rendered as text and parsed as a display date,
                // and its row bytes are copied unchanged. The renamed copy is deleted afterwards.
                var tn = fmrTableName + "_old";
                var face = FmrStorageEngine.OpenXTable<long, byte[]>(fmrTableName);
                FmrStorageEngine.Rename(fmrTableName, tn);
                var faceDate = OpenTable(fmrTableName);
                foreach (var record in face.Forward())
                {
                    var dt = StringExtensions.DisplayDateToDateTime(record.Key.ToString());                    
                    faceDate[dt] = record.Value;

                }
                FmrStorageEngine.Delete(tn);

                var msg = e.Message;
            }

        }

        private ITable<DateTime?, byte[]> OpenTable(string tableName)
        {
            var table = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(tableName);
            // A comparer is installed only when the table has none yet. NullableDataComparer gives
            // the null-date key a place in the key order.
            if (table.Descriptor.KeyComparer == null)
                table.Descriptor.KeyComparer = (IComparer<IData>)new NullableDataComparer<DateTime>();
            return table;
        }

        public override void Close(bool commitBuffers)
        {
            if (t_dimbykey_buffer != null)
            {
                // The field is cleared and set to null before the insert. If the insert throws,
                // for example on cancel, the buffer is already gone. The dim buffer is written
                // whether or not commitBuffers is true; only the fmr buffer depends on the flag.
                var retainingBuffer = new List<DateTime?>(t_dimbykey_buffer);
                t_dimbykey_buffer.Clear();
                t_dimbykey_buffer = null;
                InsertDimData(retainingBuffer);
                retainingBuffer.Clear();
            }
            CloseFMR(commitBuffers);
        }

        private void CloseFMR(bool commitBuffers)
        {
            if (t_Datetime_fmrbykey_buffer != null)
            {
                if (commitBuffers)
                {
                    var fmrtable = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(fmrTableName);
                    SortedDictionary<KeyNullableDateTime, object> orderfmrbykey_buffer = null;
                    try
                    {
                        // The loop runs over a copy, so the original buffer can be emptied first.
                        // The copy is also what the catch block disposes.
                        orderfmrbykey_buffer = new SortedDictionary<KeyNullableDateTime, object>(t_Datetime_fmrbykey_buffer);
                        t_Datetime_fmrbykey_buffer.Clear();

                        foreach (var record in orderfmrbykey_buffer)
                        {
                            if (record.Value is Stream)
                            {
                                Stream ms = record.Value as Stream;
                                // The stream is rewound because writing leaves its position at the
                                // end. All of its bytes are read as one array.
                                ms.Position = 0;
                                using (BinaryReader br = new BinaryReader(ms))
                                {
                                    Byte[] val = br.ReadBytes((int)ms.Length);

                                    // A date that already has stored rows gets the new bytes
                                    // appended to the old ones, so rows from earlier closes are
                                    // kept.
                                    if (fmrtable.TryGet(record.Key.Value, out byte[] existVal))
                                    {
                                        existVal = existVal.append(val);
                                        fmrtable[record.Key.Value] = existVal;
                                    }
                                    else
                                    {
                                        fmrtable[record.Key.Value] = val;
                                    }
                                }
                                ((Stream)ms).Close();
                                // A FileStream is the spill file made by CommitTransaction. The
                                // file is removed once its rows are in the table.
                                if (ms is FileStream)
                                {
                                    var fileName = (ms as FileStream).Name;
                                    File.Delete(string.Format(fileName, record.Key));
                                }
                                ((Stream)ms).Dispose();
                            }
                            else
                            {
                                // A non-stream value is a single row id. It replaces any bytes
                                // already stored under that date instead of being appended.
                                fmrtable[record.Key.Value] = Convert.ToUInt32(record.Value).GetBytes();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure during commit releases the buffered streams and is
                        // passed on to the caller.
                        string excep = ex.ToString();
                        if (orderfmrbykey_buffer != null)
                            foreach (var record in orderfmrbykey_buffer)
                                (record.Value as Stream)?.Dispose();
                        throw;
                    }
                }
                else
                {
                    // Without commit, no row ids are written. Streams are only closed, and their
                    // spill files deleted.
                    foreach (var record in t_Datetime_fmrbykey_buffer)
                    {
                        Byte[] val = new Byte[4];
                        //careful if value is longer than 4 bytes = index to file name
                        //if the row is repeated less times than the disk block required it will not be devisible by 4,
                        //so we need a 4 byte buffer.
                        if (record.Value is Stream)
                        {
                            
                            Stream ms = record.Value as Stream;
                            ((Stream)ms).Close();
                            if (record.Value is FileStream)
                            {
                                var fileName = (record.Value as FileStream).Name;
                                File.Delete(string.Format(fileName, record.Key));
                            }
                                    
                            (ms).Dispose();
                        }
                    }
                }
                // This is reached on both paths, unless the commit path rethrows first. After it,
                // the fmr buffer is null until the next Open(OpenMode.Write) or load.
                t_Datetime_fmrbykey_buffer.Clear();
                t_Datetime_fmrbykey_buffer = null;
            }
        }

        public override void ClearKeyBuffer()
        {
            // Drops the buffered dates without writing them. After this, Close writes nothing to
            // the dim table.
            if (t_dimbykey_buffer != null)
            {
                t_dimbykey_buffer.Clear();
                t_dimbykey_buffer = null;
            }
        }

        public override void ClearFmrByKeyBuffer()
        {
            // Drops the buffered row lists without writing them. Streams held in the buffer are
            // not closed here.
            if (t_Datetime_fmrbykey_buffer != null)
            {
                t_Datetime_fmrbykey_buffer.Clear();
                t_Datetime_fmrbykey_buffer = null;
            }
        }

        public override void LoadFmrByRowBuffer()
        {
            // Builds a map from row id to numeric date by reading every stored date and each row
            // id packed in its value. If the same row id appears under two dates, the later date
            // in key order wins.
            if (t_existing_fmrbyrow_buffer == null)
                t_existing_fmrbyrow_buffer = new Dictionary<uint, double?>();
            else
                t_existing_fmrbyrow_buffer.Clear();

            foreach (var record in GetFmrData())
            {

                foreach (var row in record.Value.ReadUInt32All())
                {
                    
                    t_existing_fmrbyrow_buffer[row] = ConvertToDouble(record.Key as DateTime?);
                }
            }
        }

        public double? ConvertToDouble(DateTime? dt)
        {
            // A null date stays null. Any other date becomes the integer parsed from its smart key
            // string, so the result carries no fractional part.
            if (dt == null)
            {
                return null;
            }
            else
            {
                //no decimals for time
                return Convert.ToInt64(dt.Value.toSmartKeyString());
            }
        }

        private IEnumerable<KeyValuePair<DateTime?, byte[]>> GetFmrData()
        {
            // Because this is an iterator, the table opens only when enumeration starts. Records
            // come in the table's forward key order.
            var fmrtable = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(fmrTableName);

           
            if (fmrtable != null)
                foreach (var record in fmrtable.Forward())
                {
                    yield return new KeyValuePair<DateTime?, byte[]>(record.Key, record.Value);

                }
        }

        public override void CacheLoadKeyBuffer()
        {
            // Reloads only when the buffer is null or empty, so a buffer that is legitimately
            // empty is read from storage again on every call.
            if ((t_dimbykey_buffer == null) || (t_dimbykey_buffer.Count == 0))
            {
                LoadKeyBuffer();
            }
        }

        public override void CacheFmrByKeyBuffer()
        {
            if ((t_Datetime_fmrbykey_buffer == null) || (t_Datetime_fmrbykey_buffer.Count == 0))
            {
                LoadFmrByKeyBuffer();
            }
        }

        public override void LoadFmrByKeyBuffer()
        {
            // Each stored value is copied into a new MemoryStream. Writing leaves the position at
            // the end, so LoadValueFmrByKey appends new row ids after the stored ones.
            if (t_Datetime_fmrbykey_buffer == null)
                t_Datetime_fmrbykey_buffer = new SortedDictionary<KeyNullableDateTime, object>(new KeyNullableDateTimeComparer());
            else
                t_Datetime_fmrbykey_buffer.Clear();

            foreach (var record in GetFmrData())
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(record.Value.ToArray(), 0, record.Value.Length);
                t_Datetime_fmrbykey_buffer[new KeyNullableDateTime(record.Key)] = ms;
            }
        }

        private void LoadKeyBuffer()
        {
            // Refills the list in the dim table's key order, keeping the existing list object when
            // there is one.
            if (t_dimbykey_buffer == null)
                t_dimbykey_buffer = new List<DateTime?>();
            else
                t_dimbykey_buffer.Clear();

            var data = GetDimData();

            foreach (var record in data)
            {
                t_dimbykey_buffer.Add(record.Value);
            }
        }

        public IEnumerable<KeyValuePair<long, DateTime?>> GetDimData()
        {

            var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);
            foreach (var record in dimTable.Forward())
            {
                yield return new KeyValuePair<long, DateTime?>(record.Key, record.Value);
            }
        }

        public override void Open(OpenMode mode)
        {
            base.Open(mode);

            // Both buffers are reset first, so read mode leaves them null. Write mode preloads the
            // stored dates so the Contains checks in LoadValue and AddDimValue see them.
            t_dimbykey_buffer = null;
            t_Datetime_fmrbykey_buffer = null;
            if (mode == OpenMode.Write)
            {
                t_dimbykey_buffer = new List<DateTime?>(DICTIONARY_BUFFER_INITIAL_CAPACITY);
                t_Datetime_fmrbykey_buffer = new SortedDictionary<KeyNullableDateTime, object>();
                LoadKeyBuffer();
                NextDimKey = 0;
            }
        }

        public override void CreateDimtable()
        {
            // Opening the dim table is the method's only effect.
            var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);
        }

        public DateTime? GetDateSmartKey(object value)
        {
            DateTime? d;
            d = new DateTime?();
            // Null input gives a null date. Any other value goes through Convert.ToDateTime, which
            // throws when the value cannot be converted.
            if (value != null)
                d = new DateTime?(Convert.ToDateTime(value));
            return d;
        }

        public double? GetDoubleSmartKey(object value)
        {
            return ConvertToDouble(GetDateSmartKey(value));
        }

        public uint GetTimeSmartKey(object value)
        {
            try
            {
                // Any conversion failure falls back to the time key of NullValue.
                return Convert.ToUInt32(Convert.ToDateTime(value).toSmartTimeKeyString());
            }
            catch
            {
                return Convert.ToUInt32(Convert.ToDateTime(NullValue).toSmartTimeKeyString());
            }
        }

        public DateTime GetDateTime(object value)
        {
            try
            {
                // An unconvertible value returns NullValue as a date instead of throwing, unless
                // NullValue itself cannot be converted.
                return Convert.ToDateTime(value);
            }
            catch
            {
                return Convert.ToDateTime(NullValue);
            }
        }

        /// <summary>
        /// Convert a numeric value to an display date
        /// </summary>
        /// <param name="value"></param>
        /// <returns>date, or null if no value</returns>
        public DateTime? GetDateTimeFromDimValue(double? value)
        {
            if (value != null)
            {
                // The number is left-padded with zeros to 14 characters before parsing. For
                // example, 123 becomes "00000000000123". This is how CopyFrom reverses
                // ConvertToDouble.
                return value.ToString().PadLeft(14, '0').DisplayDateToDateTime();
            }
            return null;
        }

        public override void LoadValue(object value)
        {
            // The row id comes from NextFmrRowKey, so every loaded value gets the next sequential
            // row. The Contains check is a linear scan of the date list.
            base.LoadValue(value);

            DateTime? dimKey = GetDateSmartKey(value);

            //insert ordered dim value
            if (!t_dimbykey_buffer.Contains(dimKey))
            {
                t_dimbykey_buffer.Add(dimKey);   
            }

            //load FMR record
            LoadValueFmr(NextFmrRowKey, dimKey);
            // The counter advances only after the row is buffered. A throw in LoadValueFmr, such
            // as a duplicate row id, leaves it unchanged.
            NextFmrRowKey++;
        }
        public override void CommitTransaction()
        {
            LinkedList<DateTime?> cleanUpBufferKeys = new LinkedList<DateTime?>();

            // Keys are collected first because the buffer cannot be changed while it is being
            // enumerated.
            foreach (var record in t_Datetime_fmrbykey_buffer)
            {
                //check buffer content type
                Stream ms = record.Value as Stream;

                if (ms != null)
                {

                    // save to disk when memory buffer is too large

                    // file streams are already saved to disk by design
                    if (record.Value is FileStream)
                    {
                        // Spilled rows are already written to their file, so flushing is enough.
                        ms.Flush();
                    }
                    else if (record.Value is MemoryStream)
                    {
                        // Length divided by 4 is the row count. With a limit of 1000, for example,
                        // a 4000-byte stream holds 1000 rows and is spilled.
                        if ((ms.Length/4) >= BUFFER_ROW_LIMIT)
                        {
                            cleanUpBufferKeys.AddLast(record.Key.Value);
                        }
                    }
                }
            }

            foreach (var key in cleanUpBufferKeys)
            {
                var fileName = FmrKeyValueRowBufferFileName(key);
                // The file is truncated before the memory contents are copied in. Its name comes
                // from FmrKeyValueRowBufferFileName for that date.
                FileStream fs = File.Open(fileName, FileMode.OpenOrCreate);
                fs.SetLength(0);//reset counter
                KeyNullableDateTime keyV = new KeyNullableDateTime(key);
                // The entry is found by a linear scan with CompareTo, and its key object is reused
                // for the replacement.
                var kv = t_Datetime_fmrbykey_buffer.FirstOrDefault(kvp => kvp.Key.CompareTo(keyV) == 0);
                var memoryStream = kv.Value as MemoryStream;
                memoryStream.WriteTo(fs);
                fs.Flush();
                memoryStream.Close();
                memoryStream.Dispose();                
                // The FileStream stays open with its position at the end, so later
                // LoadValueFmrByKey writes append to the file. CloseFMR closes it and deletes the
                // file.
                t_Datetime_fmrbykey_buffer[kv.Key] = fs;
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
        /// Rebuilds a new STSDB record
        /// </summary>
        /// <param name="value">new DimensionValue</param>
        /// <param name="rows">Rows array</param>
        public override void AddDimValue(object value, IEnumerable<uint> rows)
        {
            //translate to localized dim value object type
            DateTime? dimKey = GetDateSmartKey(value);

            //insert ordered dim value
            if (!t_dimbykey_buffer.Contains(dimKey))
            {
                t_dimbykey_buffer.Add(dimKey);
            }

            // Unlike LoadValue, the row ids are supplied by the caller and NextFmrRowKey is not
            // advanced. Every row is filed under the same date.
            foreach (uint rowValue in rows)
            {
                LoadValueFmr(rowValue, dimKey);
            }
        }

        public override void AddNewDimValue(object value, IEnumerable<uint> rows)
        {
            // A null fmr buffer means the column is not in write mode. Open(OpenMode.Write) also
            // resets the date buffer and reloads it from storage.
            if (t_Datetime_fmrbykey_buffer == null)
                Open(OpenMode.Write);

            AddDimValue(value, rows);
        }

        public override double? getKeyByDimValue(object value)
        {
            DateTime? dimKey = GetDateSmartKey(value);

            // Only dates in the write buffer are found, so outside write mode the buffer is null.
            // A miss returns -1.
            if (t_dimbykey_buffer.Contains(dimKey))
            {
                return ConvertToDouble(dimKey);
            }
            else
            {
                return -1;
            }
        }

        public override void CopyFrom(IMDBObject oldCol)
        {
            STSDBDateColumn stsCol = oldCol as STSDBDateColumn;
            // When other registered objects relate to this column, the copy is rebuilt row by row
            // so that row ids are kept. Otherwise QuickCopy copies the source directly.
            if (this.DataStore.RelatedRegisteredObjects(this).Count() > 0)
            {
                stsCol.CacheFmrByRowBuffer();

                // The copy continues the source's row numbering; an empty source keeps the
                // current value.
                if (stsCol.t_existing_fmrbyrow_buffer.Any())
                    LastFmrRowKey = stsCol.t_existing_fmrbyrow_buffer.Max(kv => kv.Key);
                this.Register();
                this.Open(OpenMode.Write);
                try
                {
                    this.StartTransaction();
                    foreach (var value in stsCol.t_existing_fmrbyrow_buffer)
                    {
                        // Each old numeric value is turned back into a date and stored under
                        // the row's old id.
                        AddDimValue(stsCol.GetDateTimeFromDimValue(value.Value), new uint[] { value.Key });
                    }
                    // Commit spills large row lists to files, then Close(true) writes both
                    // buffers. On failure, Close(false) discards the row buffers before the
                    // exception is rethrown.
                    this.CommitTransaction();
                    this.Close(true);
                }
                catch (Exception ex)
                {
                    this.Close(false);
                    throw;
                }

                // The source row buffer is released only after a successful copy.
                stsCol.ClearFmrByRowBuffer();
            }
            else
            {
                this.Register();
                QuickCopy(stsCol);
            }

        }

        public override void RemoveOrphanDimKeys()
        {
            var regobjs = this.DataStore.RelatedRegisteredObjects(this);
            if (regobjs.Count() > 0)
            {
                var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);
                if (dimTable == null)
                    return;

                // Collects every dim key referenced by any related object's fmr table. Then only
                // dim entries whose long key, cast to double?, is not in that set are deleted.
                HashSet<double?> inUseDimKeys = new HashSet<double?>();

                foreach (var regobj in regobjs)
                {
                    inUseDimKeys.UnionWith(regobj.GetDimKeysInFmrTable());
                }

                // The keys are copied into a list before deleting, so the table is not changed
                // during enumeration. If no related objects exist, nothing is removed.
                var keysToRemove = dimTable.Where(p => !inUseDimKeys.Contains((double?)p.Key)).Select(k=> k.Key).ToList();

                foreach (var key in keysToRemove)
                    dimTable.Delete(key);

            }
        }

        public void LoadValueFmr(uint rowValue, DateTime? dimKey)
        {
            // Files the row under its date, then records the row's numeric date. Dictionary.Add
            // throws if the row id is already in the row buffer.
            LoadValueFmrByKey(rowValue, dimKey);

            if (t_existing_fmrbyrow_buffer == null)
                t_existing_fmrbyrow_buffer = new Dictionary<uint, double?>();

            t_existing_fmrbyrow_buffer.Add(rowValue, ConvertToDouble(dimKey));

        }

        public void LoadValueFmrByKey(uint rowValue, DateTime? dimKey)
        {
            
            var key = new KeyNullableDateTime(dimKey);
            // For rows 5 then 9 under one date, the stream ends up holding 8 bytes, 05 00 00 00 09
            // 00 00 00 on a little-endian machine.
            var exists = t_Datetime_fmrbykey_buffer.TryGetValue(key, out object value);
            if (exists)
            {
                byte[] rowBytes = BitConverter.GetBytes(rowValue);

                if (value is Stream ms)
                {
                    ms.Write(rowBytes, 0, rowBytes.Length);
                }
                else
                {
                    //append
                    var newMs = new MemoryStream();
                    // A plain number stored for this date counts as one row id. It becomes the
                    // first 4 bytes of a new stream, followed by the new row.
                    var bytesVal = BitConverter.GetBytes(Convert.ToUInt32(value));
                    newMs.Write(bytesVal, 0, bytesVal.Length);
                    newMs.Write(rowBytes, 0, rowBytes.Length);
                    t_Datetime_fmrbykey_buffer[key] = newMs;
                }
            }
            else
            {
                MemoryStream ms = new MemoryStream();
                byte[] bits = BitConverter.GetBytes(rowValue);
                ms.Write(bits, 0, bits.Length);
                t_Datetime_fmrbykey_buffer.Add(key, ms);
            }
        }

        public IEnumerable<KeyValuePair<DateTime?, object>> GetKeys()
        {
            // Lazily yields the buffered dates with their stream or number. It fails at
            // enumeration time if the buffer is null.
            foreach (var record in t_Datetime_fmrbykey_buffer)
            {
                yield return new KeyValuePair<DateTime?, object>(record.Key.Value, record.Value);
            }
        
        }

        public HashSet<uint> RemoveFMRRowsByDatePartValue(object value, DateOptionView datePart, int startOfYear)
        {
            HashSet<uint> rowIds = new HashSet<uint>();

            var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);
            var fmrTable = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(fmrTableName);

            // Walks the stored dates. A null date matches only a null value; any other date is
            // compared on the chosen part, converted with startOfYear where the part depends on
            // it.
            foreach (var k in dimTable.Forward())
            {
                bool removeKey = false;
                if ((k.Value == null))
                {
                    removeKey = (value == null);
                }
                else
                {
                    switch (datePart)
                    {
                        case DateOptionView.Day:
                            removeKey = ((k.Value.Value.Day == Convert.ToInt32(value)));
                            break;
                        case DateOptionView.Hour:
                            removeKey = ((k.Value.Value.Hour == Convert.ToInt32(value)));
                            break;
                        case DateOptionView.Minute:                            
                            removeKey = (k.Value.Value.Minute == Convert.ToInt32(value));
                            break;
                        case DateOptionView.Month:                            
                            removeKey = (k.Value.Value.Month.GetVirtualMonth(startOfYear) == Convert.ToInt32(value));
                            break;
                        case DateOptionView.Second:                              
                            removeKey = (k.Value.Value.Second == Convert.ToInt32(value));
                            break;
                        case DateOptionView.Year:
                            removeKey = (k.Value.Value.Year.GetYear(k.Value.Value.Month, startOfYear) == Convert.ToInt32(value)); 
                            break;
                        case DateOptionView.Quarter:
                            // For example, a virtual month of 5 gives (4/3)+1 = 2, so the date
                            // matches only the value "Q2".
                            var q = "Q" + (((k.Value.Value.Month.GetVirtualMonth(startOfYear) - 1)/3) + 1);
                            removeKey = (q == value.ToString());
                            break;
                        default:                            
                            break;
                    }
                }

                if (removeKey)
                {
                    // The first match against an empty fmr table stops the whole scan.
                    if (fmrTable.Count() == 0)
                    {
                        break;
                    }
                    if (fmrTable.Exists(k.Value))
                    {
                        var val = fmrTable[k.Value];
                        foreach (var row in val.ReadUInt32All())
                        {
                            rowIds.Add(row);
                        }

                        // The date's fmr entry is removed, but its dim table entry stays. The
                        // returned set joins the rows of every removed date.
                        fmrTable.Delete(k.Value);
                    }
                }
            }

            return rowIds;
        }

        public double GetNumericValue(object value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return Convert.ToDouble(NullValue);
            }
        }

        public override HashSet<uint> RemoveFMRRowsByDimValue(object value)
        {
            HashSet<uint> rowIds = new HashSet<uint>();
            // The "as" cast turns anything that is not a boxed DateTime into null, so such values
            // look up the null-date entry.
            var key = value as DateTime?;            
            var fmrTable = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(fmrTableName);
            if (fmrTable.Exists(key))
            {
                var val = fmrTable[key];
                foreach (var row in val.ReadUInt32All())
                {
                    rowIds.Add(row);
                }
                fmrTable.Delete(key);
            }
            return rowIds;
        }

        public override void EditDimValue(object oldValue, object newValue, HashSet<uint> rowIds)
        {
            var oldKey = GetValue(oldValue);
            var newKey = GetValue(newValue);

            var fmrTable = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(fmrTableName);
            var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);


            var rowIdsOldVal = new HashSet<uint>();
            // An empty dim table gets the new date under key 0. Otherwise the dim table is not
            // changed here.
            if (!dimTable.Any())
            {
                dimTable[0] = newKey;
            }


            // Nothing changes in the fmr table unless the old date has a stored entry.
            if (fmrTable.Exists(oldKey))
            {
                var val = fmrTable[oldKey];

                foreach (var row in val.ReadUInt32All())
                {
                    rowIdsOldVal.Add(row);
                }

                // Removal runs over a copy because a HashSet cannot be changed while it is being
                // enumerated.
                var tempres = new HashSet<uint>();

                rowIdsOldVal.ToList().ForEach(f => tempres.Add(f));

                foreach (var rowold in tempres)
                {
                    if (rowIds.Contains(rowold))
                    {
                        rowIdsOldVal.Remove(rowold);
                    }
                }

                // Old rows {1,2,3} with rowIds {2,7} leave {1,3} under the old date, which is
                // rewritten even when it ends up empty. All of rowIds, including 7, goes under the
                // new date ahead of that date's existing bytes.
                val = rowIdsOldVal.SelectMany(BitConverter.GetBytes).ToArray();

                var newFmrRowsBin = rowIds.SelectMany(BitConverter.GetBytes).ToArray();

                fmrTable[oldKey] = val;
                if (fmrTable.Exists(newKey))
                {
                    newFmrRowsBin = newFmrRowsBin.append(fmrTable[newKey]);
                    fmrTable[newKey] = newFmrRowsBin;
                }
                else
                {
                    fmrTable[newKey] = newFmrRowsBin;
                }
            }
        }

        public DateTime? GetValue(object value)
        {
            DateTime? d;
            d = new DateTime?();
            if (value != null)
            {
                d = new DateTime?(Convert.ToDateTime(value));
            }
            return d;
        }

        public override object GetDimValueByRowId(uint row)
        {
            // MinValue is the no-table sentinel. When no record holds the row, SingleOrDefault
            // gives a null key, which differs from MinValue, so the dim lookup then searches for a
            // null date.
            var matchKey = (DateTime?)DateTime.MinValue;
            var fmrTable = FmrStorageEngine.OpenXTable<DateTime?, byte[]>(fmrTableName);
            if (fmrTable != null)
                matchKey = fmrTable.AsEnumerable().SingleOrDefault(rec => rec.Value.ReadUInt32All().Contains(row)).Key;

            var value = (object)null;
            if (matchKey != DateTime.MinValue)
            {
                var dimTable = DimStorageEngine.OpenXTable<long, DateTime?>(dimTableName);
                if (dimTable != null)
                    value = dimTable.AsEnumerable().SingleOrDefault(rec => rec.Value == matchKey).Value;
            }

            return value;
        }
    }
}
