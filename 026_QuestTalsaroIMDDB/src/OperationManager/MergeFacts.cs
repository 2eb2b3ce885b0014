/*
 * Merges two datasets held as columns behind an STSDBConnector, by join, union, union-all or
 * symmetric difference. Each operation takes pairs of fact columns. The Key of a pair belongs to
 * the first dataset and receives the result, and the Value belongs to the second. Source columns
 * are cached, rows are matched by a hash of their composite key values, and results are streamed
 * into a column inside a transaction. Join builds one map from key hash to matching rows on each
 * side and replays it for every output column. Union and SymmetricDifference finish by
 * unregistering the first dataset's column and registering the new one in its place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.QueryManager;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    /// <summary>
    /// Holds no state of its own; each method works only through the connector and column objects
    /// passed in, caching source columns and clearing those caches when it is done with them.
    /// </summary>
    public static class MergeFacts
    {
        /// <summary>
        /// Builds the key map once, then rewrites every selected column of both datasets into
        /// dataset ds1Name. Output rows stay aligned because every column is produced by
        /// enumerating the same, unchanged joinMap.
        /// </summary>
        public static void Join(IIMDBInterface imdb, JoinType joinType, List<KeyValuePair<FactColumn, FactColumn>> joinColumnPairs, List<KeyValuePair<FactColumn, FactColumn>> joinKeyPairs, string ds1Name, string ds2FriendlyName, bool caseSensitive)
        {
            // The cast result is passed on without a null check, so the connector behind imdb must
            // be an STSDBConnector.
            STSDBConnector imdbconn = imdb.stsdbConnector as STSDBConnector;
            #region  Join Map

            // joinMap maps each composite key hash to two lists of 1-based row indexes, slot 0 for
            // the first dataset and slot 1 for the second.
            var joinMap = CreateJoinMap(imdbconn, joinType, joinKeyPairs, caseSensitive);
           

            #endregion

            #region  AddingColumns

            foreach (var column in joinColumnPairs)
            {
                // The left column is written as dsid 0 and never renamed.
                ProcessOutputColumn(imdb, imdbconn, column.Key, joinMap, joinType, 0, ds1Name, ds2FriendlyName, false, caseSensitive);
                // The right column is renamed when any left column in the output list shares its
                // internal name, or its friendly name compared in upper case. For example, both
                // sides having "Region" makes the right one "<ds2FriendlyName>:Region".
                FactColumn existingColumn = joinColumnPairs.Where(v => v.Key.InternalName == column.Value.InternalName || (v.Key.FriendlyName != null && column.Value.FriendlyName != null && v.Key.FriendlyName.ToUpper() == column.Value.FriendlyName.ToUpper())).Select(v=>v.Key).FirstOrDefault();
                ProcessOutputColumn(imdb, imdbconn, column.Value, joinMap, joinType, 1, ds1Name, ds2FriendlyName, existingColumn != null, caseSensitive);
            }

            #endregion

            // Dropping the only reference before the forced collection lets the row-index lists of
            // a large map be reclaimed.
            joinMap = null;
            GC.Collect();
        }

        /// <summary>
        /// Reads the first dataset's key columns, then the second's, and buckets row numbers by key
        /// hash. A hash seen on only one side keeps an empty list in the other slot;
        /// ProcessOutputColumn treats that empty list as unmatched.
        /// </summary>
        private static Dictionary<string, List<uint>[]> CreateJoinMap(STSDBConnector imdbconn, JoinType joinType, List<KeyValuePair<FactColumn, FactColumn>> joinKeyPairs, bool caseSensitive)
        {
            var joinMap = new Dictionary<string, List<uint>[]>();
            // With caseSensitive false, the hash strings are compared ordinally ignoring case, so
            // hashes that differ only in letter case share one bucket.
            if (!caseSensitive)
            {
                joinMap = new Dictionary<string, List<uint>[]>(StringComparer.OrdinalIgnoreCase);
            }
            var joinTableColumns1 = new List<STSDBColumn>();
            var joinTableColumns2 = new List<STSDBColumn>();
            GC.Collect();

            foreach (var k in joinKeyPairs)
            {
                var table1 = (STSDBColumn)imdbconn.GetOrAddCachedColumn(k.Key);
                table1.Cache(ColumnCacheMode.Cache_Existing_Values_And_Open);
                joinTableColumns1.Add(table1);
            }
            // Row count comes from the first key column only, so every key column of a dataset is
            // expected to have the same number of rows. An empty joinKeyPairs list fails here on
            // index 0.
            var keyCount = joinTableColumns1[0].t_keys_buffer.Length;
            for (var row = 0; row < keyCount; row++)
            {
                // Row numbers are stored 1-based; row 0 is recorded as 1, and ProcessOutputColumn
                // subtracts 1 again before indexing.
                var fmrIndex = Convert.ToUInt32(row + 1);
                var compKey = new List<object>();
                foreach (var t in joinTableColumns1)
                {
                    var column = joinKeyPairs.ElementAt(joinTableColumns1.IndexOf(t));
                    // String keys from differently named columns are compared by their text from
                    // the dimension buffer. Same-name columns and non-string columns are compared
                    // by the raw stored key.
                    if (!IsJoinOnSameNameColumn(column))
                    {
                        var key = Convert.ToInt64(t.t_keys_buffer[row]);
                        compKey.Add(((STSDBStringColumn)t).t_dimbykey_buffer[key]);
                    }
                    else
                    {
                        compKey.Add(t.t_keys_buffer[row]);
                    }
                }
                // Every key column of the row contributes to one hash, so rows match only when all
                // key parts match.
                var hashValue = DataAccess.GetKeyHash(compKey);
                // Duplicate keys within a dataset collect several row numbers in the same slot,
                // which later produces one output row per matching pair.
                if (joinMap.ContainsKey(hashValue))
                {
                    joinMap[hashValue][0].Add(fmrIndex);
                }
                else
                {
                    var s = new List<uint>[2];
                    s[0] = new List<uint>();
                    s[1] = new List<uint>();
                    s[0].Add(fmrIndex);
                    joinMap[hashValue] = s;
                }
            }

            var i1 = 0;
            foreach (var k in joinKeyPairs)
            {
                // Each first-dataset column is released before the matching second-dataset column
                // is cached, so only one side's key columns are held at a time.
                joinTableColumns1[i1].ClearCache();
                GC.Collect();
                var table2 = (STSDBColumn)imdbconn.GetOrAddCachedColumn(k.Value);
                table2.Cache(ColumnCacheMode.Cache_Existing_Values_And_Open);
                joinTableColumns2.Add(table2);
                i1++;
            }
            // The second dataset's row count is taken independently; the two sides may differ in
            // length.
            keyCount = joinTableColumns2[0].t_keys_buffer.Length;

            for (var row = 0; row < keyCount; row++)
            {
                var fmrIndex = Convert.ToUInt32(row + 1);
                var compKey = new List<object>();
                foreach (var t in joinTableColumns2)
                {
                    var column = joinKeyPairs.ElementAt(joinTableColumns2.IndexOf(t));
                    if (!IsJoinOnSameNameColumn(column))
                    {
                        var key = Convert.ToInt64(t.t_keys_buffer[row]);
                        compKey.Add(((STSDBStringColumn)t).t_dimbykey_buffer[key]);
                    }
                    else
                    {
                        compKey.Add(t.t_keys_buffer[row]);
                    }
                }
                var hashValue = DataAccess.GetKeyHash(compKey);
                // A hash already present from the first dataset gains a second-side row here and
                // becomes a matched key.
                if (joinMap.ContainsKey(hashValue))
                {
                    joinMap[hashValue][1].Add(fmrIndex);
                }
                else
                {
                    var s = new List<uint>[2];
                    s[0] = new List<uint>();
                    s[1] = new List<uint>();
                    s[1].Add(fmrIndex);
                    joinMap[hashValue] = s;
                }
            }
            // The returned map holds only row numbers, so no source column needs to stay cached
            // after this.
            foreach (var tableColumn in joinTableColumns2)
            {
                tableColumn.ClearCache();
            }
            GC.Collect();
            return joinMap;
        }

        /// <summary>
        /// Writes one output column for side dsid (0 = first dataset, 1 = second) by walking
        /// joinMap. For each key it emits this side's values in the order that pairs them with the
        /// other side, or fills with defaults when this side has no rows for a kept key.
        /// </summary>
        private static void ProcessOutputColumn(IIMDBInterface imdb, STSDBConnector imdbconn, FactColumn fc, Dictionary<string, List<uint>[]> joinMap, JoinType joinType, int dsid, 
            string ds1Name, string ds2FriendlyName, bool useNewName, bool caseSensitive)
        {
            var fcNew = (FactColumn)fc.Clone();
            // Every output column, including those from the second dataset, is attached to the
            // first dataset.
            fcNew.ParentFactName = ds1Name;
            uint n = 0;
            // A renamed column gets a catalog-valid internal name derived from the prefixed
            // friendly name.
            if (useNewName)
            {
                fcNew.FriendlyName = ds2FriendlyName + ":" + fc.FriendlyName;
                fcNew.InternalName = imdb.CatalogGetValidName(fcNew.FriendlyName);
            }
            // A pair side marked "UnselectedMergeColumn" produces no column at all.
            if (fc.InternalName != "UnselectedMergeColumn")
            {
                var newCol = (STSDBColumn)imdbconn.InitDBColumn(fcNew, caseSensitive);
                // A renamed column is registered up front; other columns are registered only after
                // the column they replace is unregistered below.
                if (useNewName)
                {
                    newCol.Register();
                }
                newCol.Open(OpenMode.Write);
                newCol.StartTransaction();
                var originalCol = (STSDBColumn)imdbconn.GetOrAddCachedColumn(fc);
                originalCol.Cache(ColumnCacheMode.Cache_Existing_Values_And_Open);
                // Both sides' calls enumerate this same dictionary with no changes between them,
                // so key groups come out in the same order for every column.
                foreach (var kp in joinMap)
                {
                    // cnt is the number of rows the other dataset has for this key; 0 means this
                    // side's rows are unmatched.
                    var cnt = kp.Value[1 - dsid].Count;
                    var data = new List<object>();
                    foreach (var index in kp.Value[dsid])
                    {
                        var intIndex = Convert.ToInt32(index) - 1;
                        var storedKey = originalCol.t_keys_buffer[intIndex];
                        object d = null;
                        // Values are decoded to display form before loading: strings through the
                        // dimension buffer, numbers as stored, and dates and times by zero-padding
                        // the stored number to 14 or 6 digits before parsing. A 5-digit time key
                        // therefore gets one leading zero.
                        switch (originalCol.DataType)
                        {
                            case DataType.String:
                                var k = Convert.ToInt64(storedKey);
                                d = ((STSDBStringColumn)originalCol).t_dimbykey_buffer[k];
                                break;
                            case DataType.Numeric:
                                d = storedKey;
                                break;
                            case DataType.Date:
                                var l = Convert.ToInt64(storedKey);
                                d = l.ToString().PadLeft(14, '0').DisplayDateToDateTime();
                                break;
                            case DataType.Time:
                                var m = Convert.ToInt64(storedKey);
                                d = m.ToString().PadLeft(6, '0').DisplayTimeToDateTime();
                                break;
                        }
                        data.Add(d);
                    }
                    // Unmatched rows are kept for a full outer join on both sides, for a left
                    // outer join only on the left, and for a right outer join only on the right.
                    // Any other join type drops them.
                    if (cnt == 0)
                    {
                        for (var i = 0; i < data.Count; i++)
                        {
                            switch (joinType)
                            {
                                case JoinType.FullOuterJoin:
                                    n++;
                                    newCol.LoadValue(data[i]);                                   
                                    break;
                                case JoinType.LeftOuterJoin:
                                    if (dsid == 0)
                                    {
                                        newCol.LoadValue(data[i]);                                       
                                    }
                                    break;
                                case JoinType.RightOuterJoin:
                                    if (dsid == 1)
                                    {
                                        newCol.LoadValue(data[i]);                                       
                                    }

                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Left and right use opposite loop orders to build the cross product. With
                        // left values a1,a2 and right b1,b2,b3, the left writes a1,a1,a1,a2,a2,a2
                        // and the right writes b1,b2,b3,b1,b2,b3, so each row pairs a different
                        // left/right combination.
                        if (dsid == 0)
                        {
                            for (var i = 0; i < data.Count; i++)
                            {
                                for (var j = 0; j < cnt; j++)
                                {
                                    newCol.LoadValue(data[i]);                                   
                                    n++;
                                }
                            }

                        }
                        else if (dsid == 1)
                        {
                            for (var i = 0; i < cnt; i++)
                            {
                                for (var j = 0; j < data.Count; j++)
                                {
                                    newCol.LoadValue(data[j]);                                   
                                    n++;
                                }
                            }                            
                        }

                    }
                    // Padding applies only to keys this side has no rows for; cnt then equals the
                    // other side's row count.
                    if (kp.Value[dsid].Count != 0) continue;
                    // Padding is written for a full outer join on either side, for a right outer
                    // join on the left side, and for a left outer join on the right side. These
                    // are exactly the cases in which the other side wrote its unmatched rows
                    // above.
                    if ((joinType != JoinType.FullOuterJoin) && ((dsid != 0 || joinType != JoinType.RightOuterJoin) && (dsid != 1 || joinType != JoinType.LeftOuterJoin)))
                        continue;
                    // One default per unmatched row of the other side keeps this column the same
                    // length and order as its partner: "" for strings, 0 for numbers,
                    // DateTime.MinValue for dates and times.
                    for (var j = 0; j < cnt; j++, n++)
                    {
                        switch (newCol.DataType)
                        {
                            case DataType.String:
                                newCol.LoadValue("");
                                break;
                            case DataType.Numeric:
                                newCol.LoadValue(0);
                                break;
                            case DataType.Date:
                                newCol.LoadValue(DateTime.MinValue);
                                break;
                            case DataType.Time:
                                newCol.LoadValue(DateTime.MinValue);
                                break;
                        }
                    }
                }
                newCol.CommitTransaction();
                originalCol.ClearCache();
                // On the left side the new column replaces the original, which is unregistered
                // with its dimension table retained.
                if (dsid == 0)
                {
                    originalCol.RetainDimTable = true;
                    originalCol.Unregister();
                    newCol.RetainDimTable = true;
                }
                else if ((dsid == 1) && !useNewName)
                {
                     // A right-side column that was not renamed replaces any registered column of
                     // the same name and type in the first dataset, found by the first match.
                     var lastCol =
                            (STSDBColumn)
                            (imdbconn.RegisteredDBObjects.Where(
                                x =>
                                    x.IMDBColumnName == fcNew.IMDBColumnName && x.DataSetName == fcNew.ParentFactName &&
                                    x.DataType == fcNew.DataType)).FirstOrDefault();
                        if (lastCol != null)
                        {
                            lastCol.RetainDimTable = true;
                            lastCol.Unregister();
                            newCol.RetainDimTable = true;
                        }
                 
                }
                // Register only non-renamed columns here, since renamed ones were registered
                // before writing.
                if (!useNewName)
                {
                    newCol.Register();
                }

                // The retain flag is reset after registration so later operations on this column
                // start from the default.
                newCol.RetainDimTable = false;
                newCol.Close(true);
            }

            GC.Collect();
        }

        /// <summary>
        /// Decides whether a key pair is compared by raw stored key. That is the case when both
        /// sides have the same internal name or the first side is not a string; otherwise the key
        /// is resolved to text.
        /// </summary>
        private static bool IsJoinOnSameNameColumn(this KeyValuePair<FactColumn, FactColumn> joinPair)
        {
            if (joinPair.Key.InternalName == joinPair.Value.InternalName ||
                   joinPair.Key.DataType != DataType.String)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends rows to the first dataset's registered columns (the pair Keys). Values come from
        /// the second dataset's columns (the pair Values), a global value, or a type default. All
        /// columns walk the same row keys, taken from the first real source column, so appended
        /// rows line up across columns.
        /// </summary>
        public static void UnionAll(STSDBConnector imdbconn, List<KeyValuePair<FactColumn, FactColumn>> list)
        {
            // The first Value that is a real column drives the row set; unselected and global
            // entries cannot supply rows.
            var output = list.Select(v => v.Value).Where(v => v.InternalName != "UnselectedMergeColumn" && v.InternalName != "GlobalVariable").FirstOrDefault();
            STSDBColumn outputCol = null;
            IEnumerable<uint> refKeys = null;
            var hasGlobal =
                list.Any(v => v.Value.InternalName == "GlobalVariable");
            if (output != null)
            {
                outputCol = (STSDBColumn)imdbconn.GetOrAddCachedColumn(output);
                outputCol.Cache(ColumnCacheMode.Cache_Existing_Values_Only);
                // refKeys is a lazy query over outputCol's buffer, so outputCol must stay cached
                // until every column has been written.
                refKeys = outputCol.t_existing_fmrbyrow_buffer.Select(r => r.Key);
            }
            foreach (var fcPair in list)
            {
                object val = null;
                if (fcPair.Value.InternalName == "GlobalVariable")
                {
                    // A global variable's sample data is converted to the target column's type and
                    // reused for every appended row.
                    val = fcPair.Value.SampleData.ValidateData(fcPair.Key.DataType);
                }
                var col = (STSDBColumn)imdbconn.GetRegisteredDBColumn(fcPair.Key);
                col.Open(OpenMode.Write);
                // Row numbering continues after the column's last existing row, so new rows are
                // appended rather than overwriting.
                col.NextFmrRowKey = col.GetLastFMRRowValue() + 1;
                col.StartTransaction();
                STSDBColumn refColumn = null;
                if (outputCol != null)
                {
                    if (fcPair.Value.InternalName != "UnselectedMergeColumn" && fcPair.Value.InternalName != "GlobalVariable")
                    {
                        refColumn = (STSDBColumn)imdbconn.GetOrAddCachedColumn(fcPair.Value);
                    }
                    if (refColumn != null)
                    {
                        refColumn.Cache(ColumnCacheMode.Cache_Existing_Values_Only);
                    }
                }
                else if (hasGlobal)
                {
                    refKeys = new List<uint>() { 1 };                  
                }
                // When there is neither a source column nor a global, refKeys stays null and the
                // column is opened and committed with nothing added.
                if (refKeys != null)
                {
                    foreach (var refKey in refKeys)
                    {
                        object d = null;
                        switch (col.DataType)
                        {
                            case DataType.String:
                                if (refColumn == null)
                                {
                                    // With no source column, the global value is used when
                                    // present, otherwise "" for strings, 0 for numbers and
                                    // DateTime.MinValue for dates and times.
                                    d = val == null ? string.Empty : val;
                                }
                                else
                                {
                                    // The same refKey indexes every source column, so all source
                                    // columns are expected to share outputCol's row keys.
                                    var key = Convert.ToInt64(refColumn.t_existing_fmrbyrow_buffer[refKey]);
                                    d = ((STSDBStringColumn)refColumn).t_dimbykey_buffer[key];
                                }
                                break;
                            case DataType.Numeric:
                                if (refColumn == null)
                                {
                                    d = val == null ? 0 : val;
                                }
                                else
                                {
                                    d = refColumn.t_existing_fmrbyrow_buffer[refKey];
                                }
                                break;
                            case DataType.Date:
                            case DataType.Time:
                                if (refColumn == null)
                                {
                                    d = val == null ? DateTime.MinValue : val;
                                }
                                else
                                {
                                    var key = Convert.ToInt64(refColumn.t_existing_fmrbyrow_buffer[refKey]);
                                    d = col.DataType == DataType.Time ? key.ToString().PadLeft(6, '0').DisplayTimeToDateTime() : key.ToString().PadLeft(14, '0').DisplayDateToDateTime();
                                }
                                break;
                        }
                        col.LoadValue(d);
                    }
                }
                col.CommitTransaction();
                // outputCol can be returned again as a pair's refColumn, so it is skipped here and
                // cleared only after the loop.
                if ((refColumn != null) && (refColumn != outputCol))
                {
                    refColumn.ClearCache();
                }
                col.Close(true);
            }
            if (outputCol != null)
            {
                outputCol.ClearCache();
            }
        }

        /// <summary>
        /// Rebuilds each pair's Key column from two passes over distinct composite keys held in a
        /// HashSet of hashes. Concatenation types write rows from both passes.
        /// IntersectCommonDuplicateElimination writes second-pass rows whose key was seen first.
        /// ReplaceFirstColumn reads the Values first and then writes first-dataset rows whose key
        /// the Values lack.
        /// </summary>
        public static void Union(STSDBConnector imdbconn, List<KeyValuePair<FactColumn, FactColumn>> list, UnionType unionType, bool caseSensitive)
        {
            var joinMap = new HashSet<string>();
            var inputCols = new List<STSDBColumn>();
            var referenceCols = new List<STSDBColumn>();
            var globalVariablesList = new List<KeyValuePair<int, object>>();
            var index = 0;
            foreach (var t in list)
            {
                // New output columns are created for the Key side and kept open in one transaction
                // until the end.
                var table2 = (STSDBColumn)imdbconn.InitDBColumn(t.Key, caseSensitive);
                table2.Open(OpenMode.Write);
                table2.StartTransaction();
                inputCols.Add(table2);
                if (t.Value.InternalName == "GlobalVariable")
                {
                    var val = t.Value.SampleData.ValidateData(t.Key.DataType);
                    // The index records which column position the global value fills, matching
                    // positions in inputCols.
                    globalVariablesList.Add(new KeyValuePair<int, object>(index, val));
                }
                STSDBColumn referenceCol = null;
                // ReplaceFirstColumn reverses the pass order: the first pass reads the second
                // dataset and the second pass reads the first.
                if (unionType == UnionType.ReplaceFirstColumn)
                {
                    if (t.Value.InternalName != "UnselectedMergeColumn" && t.Value.InternalName != "GlobalVariable")
                    {
                        referenceCol = GetSQLiteColumn(imdbconn, t.Value);
                    }
                }
                else
                {
                    referenceCol = GetSQLiteColumn(imdbconn, t.Key);
                }

                referenceCols.Add(referenceCol);
                index++;
            }
            // Row count comes from the first non-null source column; without any, a single row of
            // globals and defaults is produced.
            var firstReferenceColumn = referenceCols.Where(c => c != null).FirstOrDefault();
            var keyCount = 0;
            if (firstReferenceColumn != null)
            {
                keyCount = firstReferenceColumn.t_keys_buffer.Length;
            }
            else
            {
                keyCount = 1;
            }
            for (var row = 0; row < keyCount; row++)
            {
                var compKey = new List<object>();
                var hashKey = GetSharedKeyandFillValues(compKey, referenceCols, row, inputCols, globalVariablesList);
                // Duplicates within the first pass are skipped unless concatenating without
                // duplicate elimination.
                if (joinMap.Contains(hashKey) && unionType != UnionType.ConcatenateWithoutDuplicateElimination)
                    continue;
                joinMap.Add(hashKey);
                // Only the concatenation types write first-pass rows here; the other types
                // decide in the second pass whether a row is written.
                if (unionType != UnionType.ConcatenateWithDuplicateElimination && unionType != UnionType.ConcatenateWithoutDuplicateElimination)
                {
                    continue;
                }
                for (var i = 0; i < inputCols.Count; i++)
                {
                    inputCols[i].LoadValue(compKey[i]);                  
                }
            }
            // First-pass sources are released before the second pass caches its own columns.
            foreach (var tableColumn in referenceCols)
            {
                if (tableColumn != null)
                {
                    tableColumn.ClearCache();
                }               
            }
            GC.Collect();


            var t1Cols = new List<STSDBColumn>();
            foreach (var t in list)
            {
                STSDBColumn sqlColumn = null;
                // Unselected and global Values give null source columns, filled later from globals
                // or defaults.
                if (unionType != UnionType.ReplaceFirstColumn)
                {
                    if (t.Value.InternalName != "UnselectedMergeColumn" && t.Value.InternalName != "GlobalVariable")
                    {
                        sqlColumn = GetSQLiteColumn(imdbconn, t.Value);
                    }
                }
                else
                {
                    sqlColumn = GetSQLiteColumn(imdbconn, t.Key);
                }
                t1Cols.Add(sqlColumn);


            }
            // The second pass counts rows the same way, from its first non-null source or as one
            // row.
            firstReferenceColumn = t1Cols.Where(c => c != null).FirstOrDefault();
            keyCount = 0;
            if (firstReferenceColumn != null)
            {
                keyCount = firstReferenceColumn.t_keys_buffer.Length;
            }
            else
            {
                keyCount = 1;
            }
            for (var row = 0; row < keyCount; row++)
            {
                var compKey = new List<object>();
                var hashKey = GetSharedKeyandFillValues(compKey, t1Cols, row, inputCols, globalVariablesList);
                // A row new to the set is written for both concatenation types and for
                // ReplaceFirstColumn; ConcatenateWithoutDuplicateElimination writes every
                // second-pass row.
                if (!joinMap.Contains(hashKey) || unionType == UnionType.ConcatenateWithoutDuplicateElimination)
                {
                    switch (unionType)
                    {
                        case UnionType.ConcatenateWithDuplicateElimination:
                        case UnionType.ConcatenateWithoutDuplicateElimination:
                        // Adding a hash already in the set, as happens for repeated keys without
                        // elimination, leaves the set unchanged.
                        case UnionType.ReplaceFirstColumn:                     
                            {
                                joinMap.Add(hashKey);
                                for (var i = 0; i < inputCols.Count; i++)
                                {
                                    inputCols[i].LoadValue(compKey[i]);                                   
                                }
                            }
                            break;
                    }
                }
                else if (unionType == UnionType.IntersectCommonDuplicateElimination)
                {
                    // An intersecting row is written once per key; removing the hash stops later
                    // second-pass duplicates from being written again.
                    for (var i = 0; i < inputCols.Count; i++)
                    {
                        inputCols[i].LoadValue(compKey[i]);                        
                    }
                    joinMap.Remove(hashKey);
                }
            }
            var col2Index = 0;
            foreach (var tableColumn in inputCols)
            {
                // In both branches refColumn is the column read from the pair's Key, which the new
                // output column replaces in the registry. That column must exist, because
                // ClearCache is called on it without a null check.
                var refColumn = unionType == UnionType.ReplaceFirstColumn ? t1Cols[col2Index] : referenceCols[col2Index];
                tableColumn.CommitTransaction();
                refColumn.ClearCache();
                refColumn.RetainDimTable = true;
                refColumn.Unregister();
                tableColumn.RetainDimTable = true;
                tableColumn.Register();
                tableColumn.RetainDimTable = false;
                tableColumn.Close(true);
                col2Index++;
            }
            GC.Collect();
        }

        /// <summary>
        /// Fills dimValues with one display value per column position and returns the hash of a
        /// parallel list of comparison keys. Types come from the output columns so that null
        /// sources can still be given a typed default.
        /// </summary>
        private static string GetSharedKeyandFillValues(List<object> dimValues, List<STSDBColumn> oldColumnList, int rkey, List<STSDBColumn> newColumnList, List<KeyValuePair<int, object>> globalVarValue)
        {
            var key = new List<object>();
            var colCount = 0;
            foreach (var sqlitecol in oldColumnList)
            {
                DataType columntype = newColumnList[colCount].DataType;
                switch (columntype)
                {
                    case DataType.String:
                        if (sqlitecol == null)
                        {
                            // For a null source at this position, a recorded global value is used;
                            // otherwise a type default such as "" is used.
                            if (globalVarValue.Any(kp => kp.Key == colCount))
                            {
                                var val = globalVarValue.SingleOrDefault(kp => kp.Key == colCount).Value;
                                dimValues.Add(val);
                                key.Add(val);
                            }
                            else
                            {
                                dimValues.Add(string.Empty);
                                key.Add(string.Empty);
                            }
                        }
                        else
                        {
                            var k = Convert.ToInt64(sqlitecol.t_keys_buffer[rkey]);
                            dimValues.Add(((STSDBStringColumn)sqlitecol).t_dimbykey_buffer[k]);
                            key.Add(((STSDBStringColumn)sqlitecol).t_dimbykey_buffer[k]);
                        }
                        break;
                    case DataType.Numeric:
                        if (sqlitecol == null)
                        {
                            if (globalVarValue.Any(kp => kp.Key == colCount))
                            {
                                var val = globalVarValue.SingleOrDefault(kp => kp.Key == colCount).Value;
                                dimValues.Add(val);
                                // A numeric global enters the hash as its string form, while a
                                // numeric column contributes its stored value.
                                key.Add(val.ToString());
                            }
                            else
                            {
                                dimValues.Add(0);
                                key.Add(0);
                            }
                        }
                        else
                        {
                            dimValues.Add(sqlitecol.t_keys_buffer[rkey]);
                            key.Add(sqlitecol.t_keys_buffer[rkey]);
                        }
                        break;
                    case DataType.Date:
                        if (sqlitecol == null)
                        {
                            if (globalVarValue.Any(kp => kp.Key == colCount))
                            {
                                var val = globalVarValue.SingleOrDefault(kp => kp.Key == colCount).Value;
                                dimValues.Add(val);
                                // A date global is hashed through toSmartKeyString, while a date
                                // column contributes its stored key directly.
                                key.Add(Convert.ToDateTime(val).toSmartKeyString());
                            }
                            else
                            {
                                dimValues.Add(DateTime.MinValue);
                                key.Add(DateTime.MinValue.toSmartKeyString());
                            }                         
                        }
                        else
                        {
                            var k = Convert.ToInt64(sqlitecol.t_keys_buffer[rkey]);
                            dimValues.Add(k.ToString().PadLeft(14, '0').DisplayDateToDateTime());
                            // The display value is parsed from the 14-digit padded key, but the
                            // hash uses the raw stored key.
                            key.Add(sqlitecol.t_keys_buffer[rkey]);
                        }
                        break;
                    case DataType.Time:
                        if (sqlitecol == null)
                        {
                            if (globalVarValue.Any(kp => kp.Key == colCount))
                            {
                                var val = globalVarValue.SingleOrDefault(kp => kp.Key == colCount).Value;
                                dimValues.Add(val);
                                key.Add(Convert.ToDateTime(val).toSmartTimeKeyString());
                            }
                            else
                            {
                                dimValues.Add(DateTime.MinValue);
                                key.Add(DateTime.MinValue.toSmartTimeKeyString());
                            }
                        }
                        else
                        {
                            var k = Convert.ToInt64(sqlitecol.t_keys_buffer[rkey]);
                            dimValues.Add(k.ToString().PadLeft(6, '0').DisplayTimeToDateTime());
                            key.Add(sqlitecol.t_keys_buffer[rkey]);
                        }
                        break;
                }
                colCount++;
            }
            // The hash covers all positions, so two rows collide only when every column matches.
            var hashKey = DataAccess.GetKeyHash(key);
            return hashKey;
        }

        /// <summary>
        /// Returns null for "UnselectedMergeColumn"; callers screen out "GlobalVariable"
        /// themselves.
        /// </summary>
        private static STSDBColumn GetSQLiteColumn(STSDBConnector imdbconn, FactColumn factColumn)
        {
            if (factColumn.InternalName != "UnselectedMergeColumn")
            {
                var col = (STSDBColumn) imdbconn.GetOrAddCachedColumn(factColumn);
                col.Cache(ColumnCacheMode.Cache_Existing_Values_And_Open);
                return col;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds each Key column with the rows whose composite key occurs in only one dataset.
        /// Second-dataset-only rows are written first, then first-dataset-only rows. The map value
        /// 1 means the key was seen in the first dataset, and 2 means it was also found in the
        /// second.
        /// </summary>
        public static void SymmetricDifference(STSDBConnector imdbconn, List<KeyValuePair<FactColumn, FactColumn>> list)
        {
            var joinMap = new Dictionary<string, int>();
            var fdbOpColList = new List<STSDBColumn>();
            var fdbList1 = new List<STSDBColumn>();
            foreach (var t in list)
            {
                // The output column is created from the same Key whose existing values are cached
                // next as the first dataset's source.
                var table1 = (STSDBColumn)imdbconn.InitDBColumn(t.Key);
                table1.Open(OpenMode.Write);
                table1.StartTransaction();
                fdbOpColList.Add(table1);
                var table2 = (STSDBColumn)imdbconn.GetOrAddCachedColumn(t.Key);
                table2.Cache(ColumnCacheMode.Cache_Existing_Values_Only);
                fdbList1.Add(table2);
            }

            // Rows are taken from the first column's existing row keys, and the same row key
            // indexes every other column.
            foreach (var kp in fdbList1[0].t_existing_fmrbyrow_buffer)
            {
                var compKey = new List<object>();
                foreach (var col in fdbList1)
                {
                    switch (col.DataType)
                    {
                        case DataType.String:
                            {
                                var key = Convert.ToInt64(col.t_existing_fmrbyrow_buffer[kp.Key]);
                                compKey.Add(((STSDBStringColumn)col).t_dimbykey_buffer[key]);
                            }
                            break;
                        case DataType.Numeric:
                            {
                                compKey.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                        case DataType.Date:
                        case DataType.Time:
                            {
                                compKey.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                    }
                }
                var hashValue = DataAccess.GetKeyHash(compKey);
                // Repeated first-dataset keys are recorded once; the value stays 1 until a
                // second-dataset match raises it to 2.
                if (!joinMap.ContainsKey(hashValue))
                {
                    joinMap[hashValue] = 1;
                }
            }
            var fdbList2 = new List<STSDBColumn>();
            foreach (var t in list)
            {
                var table2 = (STSDBColumn)imdbconn.GetOrAddCachedColumn(t.Value);
                table2.Cache(ColumnCacheMode.Cache_Existing_Values_Only);
                fdbList2.Add(table2);
            }
            // Second-dataset rows are hashed the same way as in the first pass (strings by text,
            // others by stored key), so equal values produce equal hashes.
            foreach (var kp in fdbList2[0].t_existing_fmrbyrow_buffer)
            {
                var byKeys = new List<object>();
                var realKeys = new List<object>();
                foreach (var col in fdbList2)
                {
                    var ky = col.t_existing_fmrbyrow_buffer[kp.Key];
                    switch (col.DataType)
                    {
                        case DataType.String:
                            {
                                var key = Convert.ToInt64(ky);
                                realKeys.Add(((STSDBStringColumn)col).t_dimbykey_buffer[key]);
                                byKeys.Add(((STSDBStringColumn)col).t_dimbykey_buffer[key]);
                            }
                            break;
                        case DataType.Numeric:
                            {
                                realKeys.Add(ky);
                                byKeys.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                        case DataType.Date:
                            {
                                var key = Convert.ToInt64(ky);
                                realKeys.Add(key.ToString().PadLeft(14, '0').DisplayDateToDateTime());
                                byKeys.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                        case DataType.Time:
                            {
                                var key = Convert.ToInt64(ky);
                                realKeys.Add(key.ToString().PadLeft(6, '0').DisplayTimeToDateTime());
                                byKeys.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                    }
                }
                var hashValue = DataAccess.GetKeyHash(byKeys);
                // A key present in both datasets is marked and its second-dataset rows are not
                // written.
                if (joinMap.ContainsKey(hashValue))
                {
                    joinMap[hashValue] = 2;
                }
                else
                {
                    // Every second-dataset row with an unseen key is written, duplicates included,
                    // using decoded display values.
                    for (var i = 0; i < fdbOpColList.Count; i++)
                    {
                        fdbOpColList[i].LoadValue(realKeys[i]);                       
                    }
                }
            }
            // Revisits the first dataset; every key here was added in the first pass, so the
            // indexer lookup below always finds it.
            foreach (var kp in fdbList1[0].t_existing_fmrbyrow_buffer)
            {
                var byKeys = new List<object>();
                var realKeys = new List<object>();
                foreach (var col in fdbList1)
                {
                    var ky = col.t_existing_fmrbyrow_buffer[kp.Key];
                    switch (col.DataType)
                    {
                        case DataType.String:
                            {
                                var key = Convert.ToInt64(ky);
                                realKeys.Add(((STSDBStringColumn)col).t_dimbykey_buffer[key]);
                                byKeys.Add(((STSDBStringColumn)col).t_dimbykey_buffer[key]);
                            }
                            break;
                        case DataType.Numeric:
                            {
                                realKeys.Add(ky);
                                byKeys.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                        case DataType.Date:
                            {
                                var key = Convert.ToInt64(ky);
                                realKeys.Add(key.ToString().PadLeft(14, '0').DisplayDateToDateTime());
                                byKeys.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                        case DataType.Time:
                            {
                                var key = Convert.ToInt64(ky);
                                realKeys.Add(key.ToString().PadLeft(6, '0').DisplayTimeToDateTime());
                                byKeys.Add(col.t_existing_fmrbyrow_buffer[kp.Key]);
                            }
                            break;
                    }
                }
                var hashValue = DataAccess.GetKeyHash(byKeys);
                // First-dataset rows are written, duplicates included, unless their key was marked
                // as present in both datasets.
                if (joinMap[hashValue] != 2)
                {
                    for (var i = 0; i < fdbOpColList.Count; i++)
                    {
                        fdbOpColList[i].LoadValue(realKeys[i]);                       
                    }
                }
            }
            var col2Index = 0;
            // Each new column replaces its first-dataset source in the registry, keeping the
            // dimension table across the swap.
            foreach (var tableColumn in fdbOpColList)
            {
                var refColumn = fdbList1[col2Index];
                tableColumn.CommitTransaction();
                refColumn.ClearCache();
                refColumn.RetainDimTable = true;
                refColumn.Unregister();
                tableColumn.RetainDimTable = true;
                tableColumn.Register();
                tableColumn.RetainDimTable = false;
                tableColumn.Close(true);
                col2Index++;
            }

        }

    }
}
