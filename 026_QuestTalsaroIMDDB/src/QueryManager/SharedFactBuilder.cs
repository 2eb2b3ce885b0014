/*
 * Joins rows from several datasets into one list of SharedRow objects by matching them on the
 * values of the join columns they share. For each dataset, a caller first runs
 * InitializeSharedKeys, then feeds every row through one of the two Add overloads, then calls
 * Packup so that dataset's shared columns become join keys for the datasets that follow. Reduce
 * can then merge rows that have equal keys. Driver dataset rows always open new SharedRows, while
 * each later row finds candidate rows through sharedKeys or sharedKeysAllRows, which map column
 * values to row indices and are updated as rows are added or replicated. When a SharedRow matches
 * a second row of the same dataset it is replicated, and per-slot split counts record how many
 * joined rows its values were spread over.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Quest.Talsaro.IMDDB.QueryManager;
namespace Quest.Talsaro.IMDDB.QueryManager
{
    /// <summary>
    /// Holds the growing joined result plus per-dataset state: the current dataset, its shared key
    /// positions, and the key and measure slots it fills. The Add overloads read this state, and
    /// InitializeSharedKeys rebuilds it before each dataset.
    /// </summary>
    public class SharedFactBuilder
    {
        /// <summary>
        /// Length of each SharedRow key array; replaced by the view column count when intermediate
        /// keys are initialized.
        /// </summary>
        int _dimCount;
        /// <summary>
        /// Number of measure lists per SharedRow, counted in the constructor; set to zero for
        /// intermediate results.
        /// </summary>
        int _measCount;
        /// <summary>
        /// Rows from this dataset always start new SharedRows and never look up matches.
        /// </summary>
        string _driverDataset;
        /// <summary>
        /// Dataset whose rows are being added; set at the end of InitializeSharedKeys.
        /// </summary>
        string _currentDs;
        /// <summary>
        /// Inner drops non-driver rows that have no match; Outer keeps them as new rows flagged
        /// IsShared.
        /// </summary>
        JoinType _joinType;
        ResultType _resultType;
        /// <summary>
        /// Joined rows. Their positions are the row ids stored in sharedKeys and sharedKeysAllRows,
        /// so rows are only appended here, never removed or reordered.
        /// </summary>
        public List<SharedRow> sharedRowList = new List<SharedRow>();
        MirandaList<FactColumn> _viewfactColumns = new MirandaList<FactColumn>();
        public bool IsReduced;
        List<string> _requiredDatasets = new List<string>();
        /// <summary>
        /// Join column name (with a date option suffix for date and time parts) to key value to the
        /// sharedRowList indices of rows holding that value; read by the grouped Add.
        /// </summary>
        public Dictionary<string, Dictionary<string, HashSet<int>>> sharedKeys = new Dictionary<string, Dictionary<string, HashSet<int>>>();

        /// <summary>
        /// Same lookup for intermediate rows, keyed by raw double? values and plain column names.
        /// </summary>
        public Dictionary<string, Dictionary<double?, HashSet<int>>> sharedKeysAllRows = new Dictionary<string, Dictionary<double?, HashSet<int>>>();

        /// <summary>
        /// Dictionary of selected column to SharedRow index
        /// </summary>
        public Dictionary<int, int> coltoIndex = new Dictionary<int, int>();
        /// <summary>
        /// Position in the current dataset's row key to the shared column name read at that
        /// position; rebuilt per dataset.
        /// </summary>
        Dictionary<int, string> sharedDimIds = new Dictionary<int, string>();
        /// <summary>
        /// Names of the datasets initialized so far, in order; Count - 1 is the current dataset's
        /// index, which is compared against SharedRow.used.
        /// </summary>
        List<string> processedDatasets = new List<string>();
        /// <summary>
        /// Key slots in SharedRow.visiblekey that the current dataset fills.
        /// </summary>
        List<int> visibleIndices = new List<int>();
        /// <summary>
        /// Measure slots in SharedRow.List that the current dataset fills.
        /// </summary>
        List<int> visibleMeasIndices = new List<int>();

        //for multiple splitting
        public Dictionary<string, SharedRow> ReducedSet = new Dictionary<string, SharedRow>();

        /// <summary>
        /// Shared column names of datasets already packed up. Only these columns take part in
        /// matching, so a dataset's own new columns never filter its own rows.
        /// </summary>
        public List<string> sharedUsed = new List<string>();

        /// <summary>
        /// Numbers view columns in two separate runs: plain columns (or every column for
        /// intermediate results) get consecutive key slots, and aggregated columns get consecutive
        /// measure slots. For example, [Region, Sum(Sales), Year, Avg(Price)] in a grouped result
        /// gives coltoIndex {0:0, 1:0, 2:1, 3:1} and _measCount 2. The dimCount argument is stored
        /// as given.
        /// </summary>
        public SharedFactBuilder(int dimCount, MirandaList<FactColumn> viewColumns, string driverDs, JoinType joinType, List<string> requiredDS, ResultType resultType)
        {
            _dimCount = dimCount;
            _driverDataset = driverDs;
            _viewfactColumns = viewColumns;
            _joinType = joinType;
            _resultType = resultType;
            _requiredDatasets = requiredDS;
            int intIdx = 0;
            int floatIdx = 0;
            for (int i = 0; i < viewColumns.Count; i++)
            {
                if (viewColumns[i].Aggregate == AggregateType.None || _resultType == ResultType.Intermediate)
                {
                    coltoIndex.Add(i, intIdx);
                    intIdx++;
                }
                else
                {
                    coltoIndex.Add(i, floatIdx);
                    floatIdx++;
                }
            }
            _measCount = floatIdx;

        }

        /// <summary>
        /// Adds one grouped row whose key holds '|'-separated dimension values followed by date
        /// part values, with one value list per measure. It first collects the indices of existing
        /// rows that share every used join value. It then either opens a new SharedRow or writes
        /// this row's keys and measures into each match, replicating any match the current dataset
        /// has already filled.
        /// </summary>
        public void Add(string rowKey, List<LinkedList<double?>> rowValue, RawFactBuilder rfBuilder, List<KeyValuePair<FactColumn, int>> ds_FcMap)
        {
            string[] dimKeys = rowKey.Split('|');
            List<int> sharedIndices = new List<int>();

            foreach (var item in sharedDimIds)
            {
                // Candidates are gathered only for non-driver datasets and only on columns in
                // sharedUsed. The first such column seeds the list, each later one intersects it,
                // and the loop stops once the intersection is empty.
                if (sharedKeys[item.Value].ContainsKey(dimKeys[item.Key]))
                {
                    if (_currentDs != _driverDataset )
                    {
                        if (sharedIndices.Count == 0)
                            //a set of rows with the same first shared value
                        {
                            if (sharedUsed.Contains(item.Value))
                                sharedIndices.AddRange(sharedKeys[item.Value][dimKeys[item.Key]]);
                        }
                        else
                        {
                            if (sharedUsed.Contains(item.Value))
                            {
                                var temp = sharedKeys[item.Value][dimKeys[item.Key]];
                                if (sharedIndices.Count == 0)
                                    sharedIndices.AddRange(temp);
                                else
                                {
                                    sharedIndices = sharedIndices.Intersect(temp).ToList();
                                    if (sharedIndices.Count != 0)
                                        continue;
                                    else
                                        break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A value never seen on a used shared column rules out every row, so matching
                    // ends with no candidates.
                    if (sharedUsed.Contains(item.Value))
                    {
                        sharedIndices.Clear();
                        break;
                    }
                }
            }


            // Builds the visible key: each dimension that maps to a visible view column is written
            // to that column's key slot, and hidden ones stay null.
            string[] legs = new string[_dimCount];

            for (int i = 0; i < rfBuilder.dimensions.Count; i++)
            {
                KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[rfBuilder.dimcolumnOrderMapping[i]];
                int visibleIndex = visibleColumn.Value;

                if (visibleIndex != -1)
                {
                    int x = coltoIndex[visibleIndex];
                    legs[x] = dimKeys[i];
                }
            }

            int j = 0;
            foreach (var d in rfBuilder.datePartsOrdermappingNew)
            {
                // Date part values sit after all dimension values in the split key.
                string pos = dimKeys[j + rfBuilder.dimensions.Count];

                KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[d.ColIndex];
                int visibleIndex = visibleColumn.Value;
                if (visibleIndex != -1)
                {
                    int x = coltoIndex[visibleIndex];
                    legs[x] = pos;
                }
                j++;
            }

            // With no candidates, an inner join drops a non-driver row. Otherwise the row opens a
            // new SharedRow whose used marks the current dataset, and its shared values are
            // registered under the new index.
            if (sharedIndices.Count == 0)
            {
                if (_currentDs != _driverDataset && _joinType == JoinType.Inner)
                    return;

                SharedRow shRow = new SharedRow(_dimCount, _measCount);
                sharedRowList.Add(shRow);
                shRow.used = processedDatasets.Count - 1;

                shRow.AddKey(visibleIndices, legs);
                if (_currentDs != _driverDataset && _joinType == JoinType.Outer)
                    shRow.IsShared = true;

                AddValueToSharedDimKeys(dimKeys, sharedRowList.Count - 1);

                // A fresh row's measures are not split, so the split count is 1.
                AddMeasures(rfBuilder, shRow, rowValue, ds_FcMap, 1);
            }
            else
            {
                List<SharedRow> tempJoinedRows = new List<SharedRow>();
                foreach (var item in sharedIndices)
                {
                    if (_currentDs != _driverDataset)
                        sharedRowList[item].IsShared = true;

                    // A row already replicated at all of this dataset's key slots only gets its
                    // split counts reset to the number of matches plus one; no key or measures are
                    // added to it here.
                    if (sharedRowList[item].isReplicated(visibleIndices))
                    {
                        //If the SharedRow has already been replicated then we simply need to update the split Count 
                        //and add the values to the end of the lists in that shared row.
                        //This will only be called for mcds which are more than two
                        sharedRowList[item].UpdateSplitCount(visibleMeasIndices, (sharedIndices.Count + 1));
                        continue;
                    }
                    else if (sharedRowList[item].used == processedDatasets.Count - 2 || visibleIndices.Count == 0)
                    {
                        //If this is not true then we must make a duplicate
                        //This will only be called for mcds which are more than two
                        AddValueToSharedDimKeys(dimKeys, item);
                        // The row was last filled by the previous dataset (or this dataset shows
                        // no keys), so it is filled in place and used moves to the current
                        // dataset. Example: with two datasets processed, a matched row with used 0
                        // is reused and used becomes 1. A later row of the same dataset that
                        // matches it then sees used 1 and replicates it.
                        sharedRowList[item].used++; tempJoinedRows.Add(sharedRowList[item]);
                    }
                    else
                    {
                        // Here the match already holds this dataset's values, so a replica is
                        // made. Its shared values are registered under sharedRowList.Count, which
                        // is the index the replica receives on the next Add.
                        AddValueToSharedDimKeys(dimKeys, sharedRowList.Count);
                        SharedRow row = sharedRowList[item].Replicate(visibleIndices, visibleMeasIndices);

                        sharedRowList.Add(row);
                        tempJoinedRows.Add(row);
                    }
                }

                // Keys and measures are written only after all matches are settled. Measures carry
                // the number of rows this source row joined as their split count.
                foreach (SharedRow item in tempJoinedRows)
                {
                    item.AddKey(visibleIndices, legs);
                    AddMeasures(rfBuilder, item, rowValue, ds_FcMap, tempJoinedRows.Count);
                }
            }
        }

        /// <summary>
        /// Adds one intermediate row of raw double? values, one per column of rfbuilder.allColumns.
        /// It matches on sharedKeysAllRows the same way the grouped Add matches on sharedKeys.
        /// Every visible value becomes a key string, and no measures are stored.
        /// </summary>
        public void Add(double?[] intermediateRow, RawFactBuilder rfbuilder, List<KeyValuePair<FactColumn, int>> ds_FcMap)
        {
            List<int> sharedIndices = new List<int>();

            foreach (var item in sharedDimIds)
            {
                if (sharedKeysAllRows[item.Value].ContainsKey(intermediateRow[item.Key]))
                {
                    if (_currentDs != _driverDataset)
                    {
                        if (sharedIndices.Count == 0)
                        {
                            if (sharedUsed.Contains(item.Value))
                                sharedIndices.AddRange(sharedKeysAllRows[item.Value][intermediateRow[item.Key]]);
                        }
                        else
                        {
                            if (sharedUsed.Contains(item.Value))
                            {
                                sharedIndices = sharedIndices.Intersect(sharedKeysAllRows[item.Value][intermediateRow[item.Key]]).ToList();
                                if (sharedIndices.Count != 0)
                                    continue;
                                else
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    if (sharedUsed.Contains(item.Value))
                    {
                        sharedIndices.Clear();
                        break;
                    }
                }
            }
            //convert intermediate rows to legs
            string[] legs = new string[_dimCount];
            // Key slots come straight from ds_FcMap by column position, since intermediate rows
            // hold every column in order.
            for (int i = 0; i < rfbuilder.allColumns.Count; i++)
            {
                KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[i];
                int visibleIndex = visibleColumn.Value;

                if (visibleIndex != -1)
                {
                    int x = coltoIndex[visibleIndex];
                    legs[x] = intermediateRow[i].ToString();
                }
                else
                    continue;
            }

            // Unlike the grouped Add, the key is written before the row is appended, and no
            // measures follow.
            if (sharedIndices.Count == 0)
            {
                if (_currentDs != _driverDataset && _joinType == JoinType.Inner)
                    return;

                SharedRow shRow = new SharedRow(_dimCount, _measCount);
                shRow.AddKey(visibleIndices, legs);
                shRow.used = processedDatasets.Count - 1;
                sharedRowList.Add(shRow);
                if (_currentDs != _driverDataset && _joinType == JoinType.Outer)
                    shRow.IsShared = true;

                AddValueToSharedDimKeys(intermediateRow, sharedRowList.Count - 1);
            }
            else
            {
                foreach (var item in sharedIndices)
                {
                    if (_currentDs != _driverDataset)
                        sharedRowList[item].IsShared = true;

                    // Replicated rows are skipped entirely here, without any split count update.
                    if (sharedRowList[item].isReplicated(visibleIndices))
                        continue;
                    else
                    {
                        SharedRow currRow;
                        // A match is filled in place when its used is below the current dataset
                        // index or this dataset shows no key. Otherwise a replica takes the
                        // current dataset index as used and is registered after it is appended, at
                        // sharedRowList.Count - 1.
                        if (sharedRowList[item].used < processedDatasets.Count - 1 || visibleIndices.Count == 0)
                        {
                            currRow = sharedRowList[item];
                            currRow.used++;
                            AddValueToSharedDimKeys(intermediateRow, item);
                        }
                        else
                        {
                            currRow = sharedRowList[item].Replicate(visibleIndices, visibleMeasIndices);
                            currRow.used = processedDatasets.Count - 1;
                            sharedRowList.Add(currRow);
                            AddValueToSharedDimKeys(intermediateRow, sharedRowList.Count - 1);
                        }

                        // Keys are written to each match as soon as it is settled.
                        currRow.AddKey(visibleIndices, legs);
                    }
                }
            }
        }

        /// <summary>
        /// Records sharedRowID under each shared column's value in this row, creating the value's
        /// set the first time the value appears; each row id is stored once per value. sharedKeys
        /// must already hold an entry for every shared column name.
        /// </summary>
        private void AddValueToSharedDimKeys(string[] dimKeys, int sharedRowID)
        {
            foreach (var item in sharedDimIds)
            {
                if (sharedKeys[item.Value].ContainsKey(dimKeys[item.Key]))
                {
                    if (!sharedKeys[item.Value][dimKeys[item.Key]].Contains(sharedRowID))
                        sharedKeys[item.Value][dimKeys[item.Key]].Add(sharedRowID);
                }
                else
                    sharedKeys[item.Value].Add(dimKeys[item.Key], new HashSet<int> { sharedRowID });
            }
        }

        /// <summary>
        /// Same registration for intermediate rows, keyed by the raw double? value in
        /// sharedKeysAllRows.
        /// </summary>
        private void AddValueToSharedDimKeys(double?[] dimKeys, int sharedRowID)
        {
            foreach (var item in sharedDimIds)
            {
                if (sharedKeysAllRows[item.Value].ContainsKey(dimKeys[item.Key]))
                {
                    if (!sharedKeysAllRows[item.Value][dimKeys[item.Key]].Contains(sharedRowID))
                        sharedKeysAllRows[item.Value][dimKeys[item.Key]].Add(sharedRowID);
                }
                else
                    sharedKeysAllRows[item.Value].Add(dimKeys[item.Key], new HashSet<int> { sharedRowID });
            }
        }

        /// <summary>
        /// Appends each measure's value list to every visible view column it maps to, converting by
        /// data type. Numeric lists go in unchanged, string lists pass through
        /// DataAccess.LookUpDimValues with the measure's column, and date and time lists pass
        /// through their DataAccess converters. Other types add nothing, and each written slot's
        /// split count is replaced by splitCount.
        /// </summary>
        private void AddMeasures(RawFactBuilder rfBuilder, SharedRow shrow, List<LinkedList<double?>> rowValue, List<KeyValuePair<FactColumn, int>> ds_FcMap, int splitCount)
        {
            int j;

            for (j = 0; j < rowValue.Count; j++)
            {
                var itemDatatype = rfBuilder.measures[j].DataType;
                switch (itemDatatype)
                {
                    case DataType.Numeric:
                        foreach (var item in rfBuilder.mesurecolOrderMapping[j])
                        {
                            KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[item];
                            int visibleIndex = visibleColumn.Value;

                            if (visibleIndex != -1)
                            {
                                int x = coltoIndex[visibleIndex];
                                shrow.AddValue(x, rowValue[j], splitCount);
                            }
                        }
                        break;
                    case DataType.String:
                        // The string lookup takes the measure column itself, so the measure is
                        // cast to STSDBStringColumn.
                        var col = (STSDBStringColumn)rfBuilder.measures[j];
                        foreach (var item in rfBuilder.mesurecolOrderMapping[j])
                        {
                            KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[item];
                            int visibleIndex = visibleColumn.Value;

                            if (visibleIndex != -1)
                            {
                                int x = coltoIndex[visibleIndex];
                                shrow.AddValue(x, DataAccess.LookUpDimValues(rowValue[j], col), splitCount);
                            }
                        }
                        break;
                    case DataType.Date:
                        foreach (var item in rfBuilder.mesurecolOrderMapping[j])
                        {
                            KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[item];
                            int visibleIndex = visibleColumn.Value;

                            if (visibleIndex != -1)
                            {
                                int x = coltoIndex[visibleIndex];
                                shrow.AddValue(x, DataAccess.ToDateDimValues(rowValue[j]), splitCount);
                            }
                        }
                        break;
                    case DataType.Time:
                        foreach (var item in rfBuilder.mesurecolOrderMapping[j])
                        {
                            KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[item];
                            int visibleIndex = visibleColumn.Value;

                            if (visibleIndex != -1)
                            {
                                int x = coltoIndex[visibleIndex];
                                shrow.AddValue(x, DataAccess.ToTimeDimValues(rowValue[j]), splitCount);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Must run before a dataset's rows are added. It clears the previous dataset's shared
        /// positions and visible slots, gets the join columns from DataAccess, fills the lookup
        /// maps for the result type, then records the dataset as current. Result types other than
        /// Intermediate and GroupedResult leave the positions and slots empty.
        /// </summary>
        public void InitializeSharedKeys(RawFactBuilder rfbuilder, ViewJoinCollection joinSettings, List<KeyValuePair<FactColumn, int>> ds_FcMap, ResultType resultType)
        {
            sharedDimIds.Clear(); visibleIndices.Clear(); visibleMeasIndices.Clear();

            //List of FactColumns from the map only
            List<FactColumn> viewBoundFcs = ds_FcMap.Select(v => v.Key).ToList();

            //Non-dims will not be shared ids, therefore filtered
            MirandaList<FactColumn> joinfcs = DataAccess.GetJoinFactColumns(_requiredDatasets, joinSettings, rfbuilder.DSname, _viewfactColumns, viewBoundFcs);

            if (resultType == ResultType.Intermediate)
            {

                InitializeSharedKeysAllrows(rfbuilder, joinfcs, ds_FcMap);
            }
            else if (resultType == ResultType.GroupedResult)
            {
                InitializeSharedKeysGrouped(rfbuilder, joinfcs, ds_FcMap);
            }

            // Adding the name here makes processedDatasets.Count - 1 the current dataset's index
            // for the Add overloads.
            processedDatasets.Add(rfbuilder.DSname);
            _currentDs = rfbuilder.DSname;
        }

        /// <summary>
        /// Creates a value map for each join column, then records which key positions of this
        /// dataset are shared and which key and measure slots it fills.
        /// </summary>
        public void InitializeSharedKeysGrouped(RawFactBuilder rfbuilder, MirandaList<FactColumn> joinfcs, List<KeyValuePair<FactColumn, int>> ds_FcMap)
        {
            int i = 0;
            foreach (var item in joinfcs)
            {
                // Date columns shown with a date option, and time columns whose option is not
                // user_date_time, are keyed by name plus option, the same form given to date part
                // positions below. Other columns use the plain name.
                if (item.DataType == DataType.Date && item.DateViewOption != DateOptionView.None)
                {
                    if (!sharedKeys.ContainsKey(item.IMDBColumnName + item.DateViewOption.ToString()))
                    {
                        sharedKeys.Add(item.IMDBColumnName + item.DateViewOption.ToString(), new Dictionary<string, HashSet<int>>());
                    }
                }
                else if (item.DataType == DataType.Time && item.DateViewOption != DateOptionView.user_date_time)
                {
                    if (!sharedKeys.ContainsKey(item.IMDBColumnName + item.DateViewOption.ToString()))
                    {
                        sharedKeys.Add(item.IMDBColumnName + item.DateViewOption.ToString(), new Dictionary<string, HashSet<int>>());
                    }
                }
                else
                {
                    if (!sharedKeys.ContainsKey(item.IMDBColumnName))
                    {
                        sharedKeys.Add(item.IMDBColumnName, new Dictionary<string, HashSet<int>>());
                    }
                }
            }

            //i is index in the collection including both visible and non-visible columns
            i = 0;
            // Dimension positions use the plain column name as their shared id.
            foreach (var item in rfbuilder.dimensions)
            {
                if (joinfcs.FindByIMDBColumnName(item.IMDBColumnName) != null)
                {
                    sharedDimIds.Add(i, item.IMDBColumnName);
                }

                KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[rfbuilder.dimcolumnOrderMapping[i]];
                int visibleIndex = visibleColumn.Value;

                if (visibleIndex != -1)
                {
                    visibleIndices.Add(coltoIndex[visibleIndex]);
                }
                i++;
            }

            int p = 0;

            foreach (var datePart in rfbuilder.datePartsOrdermappingNew)
            {
                KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[datePart.ColIndex];
                int visibleIndex = visibleColumn.Value;

                // A date part is shared only when a join column has the same name and the same
                // date option; its position follows all dimensions.
                if (joinfcs.Find(f => f.IMDBColumnName == datePart.Col.IMDBColumnName && f.DateViewOption == datePart.DateOptionView) != null)
                {
                    sharedDimIds.Add(rfbuilder.dimensions.Count + p, datePart.Col.IMDBColumnName + datePart.DateOptionView.ToString());
                }

                if (visibleIndex != -1)
                {
                    int x = coltoIndex[visibleIndex];
                    visibleIndices.Add(x);
                }
                p++;
            }

            i = 0;
            // Each measure can feed several view columns. Every visible one is a measure slot this
            // dataset fills, and Replicate leaves these slots empty in the copy.
            foreach (var item in rfbuilder.measures)
            {
                foreach (var item1 in rfbuilder.mesurecolOrderMapping[i])
                {
                    KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[item1];
                    int visibleIndex = visibleColumn.Value;

                    if (visibleIndex != -1)
                    {
                        int x = coltoIndex[visibleIndex];
                        visibleMeasIndices.Add(x);
                    }
                }
                i++;
            }
        }
        /// <summary>
        /// For intermediate results every view column becomes a key slot and there are no measure
        /// slots, matching the constructor's mapping. Shared ids here are plain column names at
        /// their position in allColumns, with no date option suffix.
        /// </summary>
        public void InitializeSharedKeysAllrows(RawFactBuilder rfbuilder, MirandaList<FactColumn> joinfcs, List<KeyValuePair<FactColumn, int>> ds_FcMap)
        {
            _dimCount = _viewfactColumns.Count;
            _measCount = 0;

            foreach (var item in joinfcs)
            {
                if (!sharedKeysAllRows.ContainsKey(item.IMDBColumnName))
                {
                    sharedKeysAllRows.Add(item.IMDBColumnName, new Dictionary<double?, HashSet<int>>());
                }
            }

            //i is index in the collection including both visible and non-visible columns
            int i = 0;
            foreach (var item in rfbuilder.allColumns)
            {
                if (joinfcs.FindByIMDBColumnName(item.IMDBColumnName) != null)
                {
                    sharedDimIds.Add(i, item.IMDBColumnName);
                }

                KeyValuePair<FactColumn, int> visibleColumn = ds_FcMap[i];
                int visibleIndex = visibleColumn.Value;

                if (visibleIndex != -1)
                {
                    visibleIndices.Add(coltoIndex[visibleIndex]);
                }
                i++;
            }
        }
        
        /// <summary>
        /// Runs after a dataset's rows are added and moves its shared column names into sharedUsed,
        /// so later datasets match on them. Columns outside sharedUsed are registered in the
        /// lookups but never matched on.
        /// </summary>
        public void Packup()
        {
            foreach (var d in sharedDimIds)
            {

                if (!sharedUsed.Contains(d.Value))
                    sharedUsed.Add(d.Value);
            }

        }

        /// <summary>
        /// Groups rows by the hash of their visible key. The first row with a given hash stays in
        /// ReducedSet, and each later one appends its measure values to it and sets IsReduced. Kept
        /// rows are the same objects held in sharedRowList, so their lists grow in place, and keys
        /// and split counts of merged rows are not combined.
        /// </summary>
        public void Reduce()
        {
            foreach (SharedRow srow in sharedRowList)
            {
                string sKey = srow.GetKeyHash();
                if (ReducedSet.ContainsKey(sKey))
                {
                    ReducedSet[sKey].AppendValues(srow);
                    IsReduced = true;
                }
                else
                    ReducedSet[sKey] = srow;
            }
        }
    }

    /// <summary>
    /// One joined output row: visible key values by key slot, plus one list of values per measure
    /// slot.
    /// </summary>
    public class SharedRow
    {
        public List<List<object>> List = new List<List<object>>();
        /// <summary>
        /// Measure slot to the number of rows its values are split over; -1 marks a slot copied
        /// into a replica with no recorded count.
        /// </summary>
        public Dictionary<int, int> splitCount = new Dictionary<int, int>();
        /// <summary>
        /// Index in processedDatasets of the last dataset that filled this row.
        /// </summary>
        public int used = 0;
        /// <summary>
        /// Key slots marked when this row was produced by Replicate for the dataset that owns those
        /// slots.
        /// </summary>
        private bool[] isReplica;
        public string[] visiblekey;
        /// <summary>
        /// Set once a non-driver dataset matches the row, or for outer-join rows opened by a
        /// non-driver dataset.
        /// </summary>
        public bool IsShared;

        /// <summary>
        /// Key and replica arrays are sized by dimCount, and one empty list is made per measure
        /// slot.
        /// </summary>
        public SharedRow(int dimCount, int measCount)
        {
            visiblekey = new string[dimCount];
            isReplica = new bool[dimCount];
            for (int i = 0; i < measCount; i++)
            {
                List.Add(new List<object>());
            }
        }
        public void AddKey(int pos, string value)
        {
            visiblekey[pos] = value;
        }

        /// <summary>
        /// Replaces the whole key array with the given one, so later writes through either
        /// reference are seen by both.
        /// </summary>
        public void AddKey(string[] visKey)
        {
            visiblekey = visKey;
        }
        /// <summary>
        /// Copies only the listed slots, leaving the other key values as they were.
        /// </summary>
        public void AddKey(List<int> pos, string[] visKey)
        {
            foreach (var r in pos)
            {
                visiblekey[r] = visKey[r];
            }
        }

        /// <summary>
        /// Appends the values to the slot and overwrites its split count; the four overloads differ
        /// only in element type.
        /// </summary>
        public void AddValue(int pos, LinkedList<double?> valuelist, int splitCnt)
        {
            foreach (var item in valuelist)
            {
                List[pos].Add(item);
            }
            splitCount[pos] = splitCnt;
        }
        public void AddValue(int pos, IEnumerable<string> valuelist, int splitCnt)
        {
            foreach (var item in valuelist)
            {
                List[pos].Add(item);
            }
            splitCount[pos] = splitCnt;
        }
        public void AddValue(int pos, IEnumerable<DateTime?> valuelist, int splitCnt)
        {
            foreach (var item in valuelist)
            {
                List[pos].Add(item);
            }
            splitCount[pos] = splitCnt;
        }
        public void AddValue(int pos, List<object> valuelist, int splitCnt)
        {
            foreach (var item in valuelist)
            {
                List[pos].Add(item);
            }
            splitCount[pos] = splitCnt;
        }

        /// <summary>
        /// Appends the other row's measure lists slot by slot, so this row needs at least as many
        /// slots as the other row.
        /// </summary>
        public void AppendValues(SharedRow row)
        {
            for (int i = 0; i < row.List.Count; i++)
            {
                List[i].AddRange(row.List[i]);
            }
        }

        /// <summary>
        /// Sets the split count of every recorded slot not in the given list; slots with no
        /// recorded count stay unrecorded.
        /// </summary>
        public void UpdateSplitCount(List<int> visibleIntIndex, int count)
        {
            foreach (var item in splitCount.Keys.ToList())
            {
                if (!visibleIntIndex.Contains(item))
                {
                    splitCount[item] = count;
                }
            }
        }

        //Called when a replicate of a sharedrow needs to be made, usually with an increasing splitcount
        public SharedRow Replicate(List<int> pos, List<int> measPosition)
        {
            // The copy takes every key value. The current dataset's measure slots start empty for
            // its own values, while the other slots are copied with their split count, or -1 when
            // none was recorded.
            SharedRow retRow = new SharedRow(visiblekey.Length, List.Count);

            for (int i = 0; i < visiblekey.Length; i++)
                retRow.AddKey(i, visiblekey[i]);

            for (int i = 0; i < List.Count; i++)
            {
                if (measPosition.Contains(i))
                    retRow.List[i] = new List<object>();
                else if (splitCount.ContainsKey(i))
                    retRow.AddValue(i, List[i], splitCount[i]);
                else //This is a completely new row
                    retRow.AddValue(i, List[i], -1);
            }



            // Recorded counts for slots outside measPosition grow by one on the source row and are
            // then copied into the replica, so both rows end with equal counts. Example: {0:1,
            // 1:1} with measPosition [1] becomes {0:2, 1:1} on both rows, and the replica's slot 1
            // is empty.
            foreach (var item in splitCount.Keys.ToList())
            {
                if (!measPosition.Contains(item))
                    splitCount[item]++;
            }

            //This "foreach" just copies the values to retRow from the old SharedRow
            foreach (var item in splitCount)
                retRow.splitCount[item.Key] = item.Value;

            // The replica inherits used and IsShared and is marked as a replica at the current
            // dataset's key slots, which isReplicated checks later.
            retRow.used = used;
            foreach (var item in pos)
            {
                retRow.isReplica[item] = true;
            }

            retRow.IsShared = IsShared;
            return retRow;
        }

        /// <summary>
        /// Checks if the Shared Row is a replica
        /// </summary>
        /// <returns></returns>
        public bool isReplicated(List<int> visibleIndices)
        {
            // Returns true only when the list is non-empty and every listed slot is marked.
            bool rep = true;
            foreach (var item in visibleIndices)
            {
                if (!isReplica[item])
                    rep = false;
            }

            if (visibleIndices.Count == 0)
                return false;

            return rep;
        }

        /// <summary>
        /// Reduce groups rows on this value, so only the visible key decides which rows merge.
        /// </summary>
        public string GetKeyHash()
        {
            return DataAccess.GetKeyHash(visiblekey);
        }
        /// <summary>
        /// Shows the same key hash used for grouping.
        /// </summary>
        public override string ToString()
        {
            return DataAccess.GetKeyHash(visiblekey);
        }
    }
}
