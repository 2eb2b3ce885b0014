/*
 * Stores a string column as a dictionary encoding: each distinct string gets a long dim key in a
 * dim table that maps key to string. Rows are recorded against those keys through the base
 * column's fmr storage, where each record holds a key's row ids as packed 4-byte unsigned
 * integers. Opening for write loads the whole dim table into two in-memory maps, key to string and
 * string to key, and sets the next free key. LoadValue and AddDimValue then reuse or assign keys
 * and note new ones in an append map, which Close writes back before the base class closes. Edit,
 * removal and lookup-by-row methods work on the stored tables instead of the maps.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using STSdb4.Database;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.DataStore
{
    public class STSDBStringColumn : STSDBColumn
    {
        /// <summary>
        /// In-memory copy of the dim table, key to string, plus any keys assigned since it was
        /// loaded; null means nothing is buffered, which Close checks before flushing.
        /// </summary>
        public Dictionary<long, string> t_dimbykey_buffer;
        /// <summary>
        /// Reverse map used to find an existing key for a value; its comparer is fixed when it is
        /// created, so case handling follows EnableCaseSensitivity at that moment.
        /// </summary>
        public Dictionary<string, long> t_dimbyvalue_buffer;

        /// <summary>
        /// Keys assigned since the last load and not yet in the dim table; only the keys are used,
        /// and Close writes exactly these entries.
        /// </summary>
        public Dictionary<long, bool> t_dim_append_buffer;

        /// <summary>
        /// Last value seen by LoadValue, paired with LastDimKey so a run of identical values skips
        /// the dictionary lookup.
        /// </summary>
        private string lastValue;
        /// <summary>
        /// Next free dim key: one above the largest loaded key, or 1 when the dim table is empty.
        /// </summary>
        private long NextDimKey;

        /// <summary>
        /// Must be set before Open or LoadKeyBuffer, because it only takes effect when the value
        /// map is created and in EditDimValue's matching.
        /// </summary>
        public bool EnableCaseSensitivity=false;

        /// <summary>
        /// Upsert data into DIM table
        /// </summary>
        /// <param name="data"></param>
        public void InsertDimData(IEnumerable<KeyValuePair<long, string>> data)
        {
            // Each row overwrites any entry with the same key, which is what makes this an upsert.
            ITable<long, string> dimTable = DimStorageEngine.OpenXTable<long, string>(dimTableName);
            foreach (var row in data)
            {
                dimTable[row.Key] = row.Value;
                // The cancel flag is checked after every write, so rows written before it was seen
                // are already in the table when the exception leaves.
                if (IMDBFact.CancelDataLoad) throw new Exception("Refresh process cancelled by user");
            }
        }

        public override void Close(bool commitBuffers)
        {
            // Expects the append map that Open or AddNewDimValue creates alongside the key map.
            if (t_dimbykey_buffer != null) //stuff buffered, sort and put in data store
            {
                SortedDictionary<long, string> tempstoreold = new SortedDictionary<long, string>();

                // Only newly assigned keys are copied, in ascending order; for example, with keys
                // 1 to 4 loaded and "x" and "y" added as 5 and 6, just 5 and 6 are written.
                foreach (var p in t_dim_append_buffer.OrderBy(x => x.Key))
                {
                    tempstoreold[p.Key] = t_dimbykey_buffer[p.Key];
                }
                t_dimbykey_buffer.Clear();
                t_dimbykey_buffer = null;
                t_dim_append_buffer.Clear();
                t_dim_append_buffer = null;

                InsertDimData(tempstoreold);

                tempstoreold.Clear();

            }
            base.Close(commitBuffers);
        }

        public override void Open(OpenMode mode)
        {
            base.Open(mode);
            // The value map is not reset here, so it keeps whatever state the last load left.
            t_dimbykey_buffer = null;//see as clean. this is nullonly in retrieve mode
            if (mode == OpenMode.ForWrite)
            {
                t_dimbykey_buffer = new Dictionary<long, string>(DICTIONARY_BUFFER_INITIAL_CAPACITY);
                if (EnableCaseSensitivity)
                {
                    t_dimbyvalue_buffer = new Dictionary<string, long>(DICTIONARY_BUFFER_INITIAL_CAPACITY);
                }
                else
                {
                    t_dimbyvalue_buffer = new Dictionary<string, long>(DICTIONARY_BUFFER_INITIAL_CAPACITY,StringComparer.OrdinalIgnoreCase);
                }
                t_dim_append_buffer= new Dictionary<long, bool>();
                // LoadKeyBuffer clears rather than replaces these two maps, so the comparer chosen
                // above survives the load.
                LoadKeyBuffer();
            }

        }

        public override void CreateDimtable()
        {
            // Opening the table by name through OpenXTable creates it when absent; the handle is
            // not kept.
            ITable<long, string> dimTable = DimStorageEngine.OpenXTable<long, string>(dimTableName);

        }

        public override void LoadValue(object value)
        {
            base.LoadValue(value);

            string _v = Convert.ToString(value);
            long t_k = long.MinValue;

            // This check uses ordinal ==, so a repeat that differs only in case, with case
            // sensitivity off, falls through to the map, which still finds the same key.
            if (lastValue == _v) {
                t_k = LastDimKey;
            } else if (t_dimbyvalue_buffer.ContainsKey(_v))
            {
                t_k = t_dimbyvalue_buffer[_v];
            }
            else
            {
                // New value: take the next key, record it in both maps and mark it for Close to
                // write. For example, "a", "b", "a" on an empty table give keys 1, 2, 1.
                t_dimbyvalue_buffer[_v] = NextDimKey;
                t_dimbykey_buffer[NextDimKey] = _v;
                t_dim_append_buffer[NextDimKey] = true;

                t_k = NextDimKey;
                NextDimKey++;
            }

            // Rows get consecutive ids from NextFmrRowKey, so loading order defines row ids.
            LoadValueFmr(NextFmrRowKey, t_k);

            NextFmrRowKey++;

            LastDimKey = t_k;// to avoid lookup owhen value is repeated
            lastValue = _v;
        }

        public override void CommitTransaction()
        {
            base.CommitTransaction();
        }

        public override void RollbackTransaction()
        {
            base.RollbackTransaction();
        }

        public override void RenameTo(IMDBObject newObject)
        {
            base.RenameTo(newObject);
        }

        public override void CacheLoadKeyBuffer()
        {
            // A column whose dim table is empty is reread on every call, since an empty map counts
            // as not loaded.
            if (t_dimbykey_buffer == null || t_dimbykey_buffer.Count == 0)
            {
                LoadKeyBuffer();
            }
        }

        private void LoadKeyBuffer()
        {
            if (t_dimbykey_buffer == null)
            {
                t_dimbykey_buffer = new Dictionary<long, string>();
            }
            else
            {
                t_dimbykey_buffer.Clear();
            }

            if (t_dimbyvalue_buffer == null)
            {
                t_dimbyvalue_buffer = EnableCaseSensitivity ? new Dictionary<string, long>() : new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                t_dimbyvalue_buffer.Clear();
            }

            // Entries arrive in ascending key order, so when two stored values are equal under the
            // comparer, the value map keeps the lower key.
            foreach (var kv in GetDimData())
            {
                t_dimbykey_buffer[kv.Key] = kv.Value;
                if (!t_dimbyvalue_buffer.ContainsKey(kv.Value))
                {
                    t_dimbyvalue_buffer[kv.Value] = kv.Key;
                }
            }

            // Restarting from the stored maximum means keys are never reused while the table's
            // highest entry stays.
            NextDimKey = 1;
            if (t_dimbykey_buffer.Any())
            {
                NextDimKey = t_dimbykey_buffer.Keys.Max() + 1;
            }
        }

        public IEnumerable<KeyValuePair<long, string>> GetDimData()
        {

            ITable<long, string> dimTable = DimStorageEngine.OpenXTable<long, string>(dimTableName);

            if (dimTable == null)
            {
                dimTable = DimStorageEngine.OpenXTable<long, string>(dimTableName);
            }

            foreach (var kv in dimTable.Forward())
            {
                // Lazy: the table is opened and read only when the caller starts enumerating.
                yield return new KeyValuePair<long, string>(kv.Key, kv.Value);
            }
        }

        public override void ClearKeyBuffer()
        {
            // Only the two key maps are dropped; the append map and NextDimKey stay as they are.
            if (t_dimbykey_buffer != null)
            {
                t_dimbykey_buffer.Clear();
                t_dimbykey_buffer = null;
            }

            if (t_dimbyvalue_buffer != null)
            {
                t_dimbyvalue_buffer.Clear();
                t_dimbyvalue_buffer = null;
            }
        }

        /// <summary>
        /// Same reuse-or-assign step as LoadValue, without the last-value shortcut, and the caller
        /// supplies the row ids; NextFmrRowKey is not advanced. The maps must already be loaded.
        /// </summary>
        public override void AddDimValue(object value, IEnumerable<uint> rows)
        {
            string t_value = Convert.ToString(value);

            long t_k = long.MinValue;

            if (t_dimbyvalue_buffer.ContainsKey(t_value))
            {
                t_k = t_dimbyvalue_buffer[t_value];
            }
            else
            {
                t_dimbyvalue_buffer[t_value] = NextDimKey;
                t_dimbykey_buffer[NextDimKey] = t_value;
                t_dim_append_buffer[NextDimKey] = true;

                t_k = NextDimKey;
                NextDimKey++;
            }

            foreach (var rowId in rows)
            {
                LoadValueFmr(rowId, t_k);
            }
        }

        public override void AddNewDimValue(object value, IEnumerable<uint> rows)
        {
            // For a new dim just only load key and value buffer. the exsting dim columns will remain unchanged. 
            if (t_fmrbykey_buffer == null) base.Open(OpenMode.ForWrite);
            // Reloads both maps from the dim table, so lookups see every stored value before the
            // new one is added.
            LoadKeyBuffer();
            if (t_dim_append_buffer == null) t_dim_append_buffer = new Dictionary<long, bool>();

            AddDimValue(value, rows);
        }

        public override double? getKeyByDimValue(object value)
        {
            string t_value = Convert.ToString(value);

            // The lookup follows the value map's comparer; a missing value or an unloaded column
            // yields -1 rather than null.
            if (t_dimbyvalue_buffer.ContainsKey(t_value))
            {
                return t_dimbyvalue_buffer[t_value];
            }

            return -1;
        }

        public override void CopyFrom(IMDBObject oldCol)
        {
            var c = oldCol as STSDBStringColumn;


            // With related objects registered, values are re-added row by row, so this column
            // assigns its own dim keys while keeping each source row id.
            if (DataStore.RelatedRegisteredObjects(this).Count() > 0)//fill fmr buffer
            {
                c.LoadKeyBuffer();
                c.CacheFmrByRowBuffer();
                if (c.t_existing_fmrbyrow_buffer.Any())
                    LastFmrRowKey = c.t_existing_fmrbyrow_buffer.Max(kv=>kv.Key);

                Register();
                Open(OpenMode.ForWrite);
                try
                {


                    StartTransaction();

                    // The source row value is read as a dim key and looked up in the source
                    // column's buffer, which LoadKeyBuffer filled from its dim table; each row
                    // keeps its old id.
                    foreach (var rowkeyval in c.t_existing_fmrbyrow_buffer)
                        AddDimValue(c.t_dimbykey_buffer[(long)rowkeyval.Value], new uint[] { rowkeyval.Key });

                    CommitTransaction();

                    Close(true);
                }
                catch
                {
                    // On failure the buffers are closed without committing and the error is
                    // rethrown, so the source buffers below are cleared only on success.
                    Close(false);
                    throw;
                }


                c.ClearKeyBuffer();//remove load of master rows
                c.ClearFmrByRowBuffer();
            }
            else
            {
                Register();
                this.QuickCopy(c);
            }

        }

        public override void RemoveOrphanDimKeys()
        {
            var objs = DataStore.RelatedRegisteredObjects(this);

            if (objs.Count() > 0)
            {
                var t_dimtable = DimStorageEngine.OpenXTable<long, string>(dimTableName);

                if (t_dimtable == null) return;

                // Holds the dim keys that related objects still reference in their fmr tables; the
                // long keys are compared as double? values.
                var inUseDimKeys = new HashSet<double?>();//the dim key list in fmr

                foreach (var oldobj in objs)//table.old columns
                {
                    inUseDimKeys.UnionWith(oldobj.GetDimKeysInFmrTable());
                }

                // The list is built before deleting so the table is not changed while it is being
                // enumerated.
                var notInUseDimKeys=t_dimtable.Where(p => !inUseDimKeys.Contains(p.Key)).Select(k => k.Key).ToList();

                foreach(var orphan in notInUseDimKeys)
                {
                    t_dimtable.Delete(orphan);
                }
            }
        }

        public override HashSet<uint> RemoveFMRRowsByDimValue(object value)
        {
            HashSet<uint> rowstodelete = new HashSet<uint>();

            string _v = Convert.ToString(value);

            var t_dimtable = DimStorageEngine.OpenXTable<long, string>(dimTableName);
            var t_fmrtable = FmrStorageEngine.OpenXTable<long, byte[]>(fmrTableName);

            long t_k = -1;

            // Linear scan with ordinal ==, regardless of EnableCaseSensitivity; the first matching
            // key wins.
            foreach (var p in t_dimtable.Forward())
            {
                if (p.Value == _v)
                {
                    t_k = p.Key;
                    break;
                }
            }

            // When no value matched, t_k stays -1, and the returned set is empty unless a record
            // exists under that key.
            if (t_fmrtable.Exists(t_k))
            {
                var rowsbytes = t_fmrtable[t_k];

                foreach (var entry in rowsbytes.ReadUInt32All())
                {
                    rowstodelete.Add(entry);
                }

                // Only the fmr record goes; the dim entry stays until RemoveOrphanDimKeys finds it
                // unused.
                t_fmrtable.Delete(t_k);
            }

            return rowstodelete;
        }

        public override void EditDimValue(object oldValue, object newValue, HashSet<uint> rowIds)
        {
            //Assumed that a change in DIM value is only scenario for editing.
            //For storage engines with reference counted dim values, specific edit dim flow should be implemented.

            string _vold = Convert.ToString(oldValue);
            string _vnew = Convert.ToString(newValue);

            HashSet<uint> temprows = new HashSet<uint>();

            var dimTable = DimStorageEngine.OpenXTable<long, string>(dimTableName);
            var fmrTable = FmrStorageEngine.OpenXTable<long, byte[]>(fmrTableName);

            long oldDimKey = -1;
            long newdimKey = -1;

            long maxDimKey = -1;

            // One pass finds the highest key and the keys of both values. With else-if, a value
            // matching both is taken as the old one, as in a case-insensitive edit of "abc" to
            // "ABC".
            foreach (var item in dimTable.Forward())
            {
                if (maxDimKey < item.Key) maxDimKey = item.Key;

                if (EnableCaseSensitivity)
                {
                    if (item.Value == _vold)
                    {
                        oldDimKey = item.Key;
                    }
                    else if (item.Value == _vnew)
                    {
                        newdimKey = item.Key;
                    }
                }
                else
                {
                    if (item.Value.Equals(_vold,StringComparison.OrdinalIgnoreCase))
                    {
                        oldDimKey = item.Key;
                    }
                    else if (item.Value.Equals(_vnew, StringComparison.OrdinalIgnoreCase))
                    {
                        newdimKey = item.Key;
                    }
                }
            }

            // A new value gets the stored maximum plus one; for example, keys 1 to 4 give 5, and
            // an empty table gives 0. The in-memory maps are not updated.
            if (newdimKey == -1)
            {
                newdimKey = maxDimKey + 1;

                dimTable[newdimKey] = _vnew;//default case sensitivity should be based on how the PK of the table determines uniqueness
            }

            // When the old value has no fmr record, no rows move, although a new dim entry may
            // already have been written above.
            if (fmrTable.Exists(oldDimKey))
            {
                var fmrRecValue = fmrTable[oldDimKey];

                foreach (var rowId in fmrRecValue.ReadUInt32All())
                {
                    temprows.Add(rowId);
                }

                // remove current rows
                HashSet<uint> tempres = new HashSet<uint>();

                // Removal works from a copy because a HashSet cannot be changed while it is
                // enumerated.
                temprows.ToList().ForEach(f => { tempres.Add(f); });

                foreach (var currRowId in tempres)
                {
                    if (rowIds.Contains(currRowId))
                    {
                        temprows.Remove(currRowId);
                    }
                }

                fmrRecValue = temprows.SelectMany(BitConverter.GetBytes).ToArray(); ;
                // Every requested row id goes to the new key as 4 bytes from BitConverter, even
                // ids that were not under the old key.
                var newDimValue = rowIds.SelectMany(BitConverter.GetBytes).ToArray();

                fmrTable[oldDimKey] = fmrRecValue;

                if (fmrTable.Exists(newdimKey))
                {
                    // Existing rows under the new key are kept by combining the record with the
                    // new bytes through append.
                    newDimValue = newDimValue.append(fmrTable[newdimKey]);
                    fmrTable[newdimKey] = newDimValue;
                }
                else
                {
                    fmrTable[newdimKey] = newDimValue;
                }
            }
        }

        public override object GetDimValueByRowId(uint row)
        {
            long matchKey = -1;

            var fmrTable = this.FmrStorageEngine.OpenXTable<long, byte[]>(fmrTableName);

            if (fmrTable != null)
            {
                // Scans every fmr record; SingleOrDefault throws if more than one record lists the
                // row.
                var fmrRec = fmrTable.AsEnumerable().SingleOrDefault(rec => rec.Value.ReadUInt32All().Contains(row));

                // When no record holds the row, the default pair gives key 0, which passes the
                // check below and is looked up like any other key.
                matchKey = fmrRec.Key;
            }

            object returnValue = null;

            if (matchKey > -1)
            {
                var dimTable = this.DimStorageEngine.OpenXTable<long, string>(dimTableName);

                if (dimTable != null)
                {
                    // An absent key yields the default pair, so the method returns null.
                    returnValue = dimTable.AsEnumerable().SingleOrDefault(rec => rec.Key == matchKey).Value;
                }
            }

            return returnValue;
        }
    }
}
