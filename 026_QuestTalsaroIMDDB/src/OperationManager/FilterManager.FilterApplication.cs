/*
 * Applies filters to fact rows, which are held as uint row ids, and stores the results as filter
 * fact tables through _stsdbConnector. GetActiveFilterFact caches one column's buffers into
 * dbFilterColumn and lets ApplyFilter pick a per-type filter. It loads the matching rows into that
 * column's filter table, merges all column and shared entries into an effective set, narrows it by
 * aggregation in GetSecondPassFilterFact, and rewrites the view filter fact table. Shared filters
 * take a parallel path: UpdateSharedFilterFacts records a table per key and intersects it with any
 * rows already stored, and RemoveSharedFilter drops a filter's tables and rebuilds the other
 * filters' view tables. The per-type filters read the dbFilterColumn field, so CacheDimFmrBuffers
 * must run before them, and the RemoveFilter field picks removal for one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.IMDDB.QueryManager;
using Quest.Talsaro.Logger;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Keeps one shared entry of objFilter in step with filterValues, then rebuilds the
        /// filter's view fact from its column and shared entries. keySharedCFF is both the
        /// dictionary key and, through GetSharedCFFTableName, the source of the table name.
        /// </summary>
        public void UpdateSharedFilterFacts(Filter objFilter, FactColumn sharedFc, List<string> filterValues, string keySharedCFF, bool IsRemoveFilter)
        {
            if (!IsRemoveFilter)
            {
                // The casts below expect this to return the column subclass that matches
                // sharedFc.DataType.
                STSDBColumn DbSharedCol = CacheDimFmrBuffers(sharedFc);
                string sharedFilterName = objFilter.GetSharedCFFTableName(keySharedCFF);
                //// Update this shared CFF into filter
                objFilter.SharedFilterFacts.Remove(keySharedCFF);
                objFilter.SharedFilterFacts.Add(keySharedCFF, sharedFilterName);

                // The Where/Select queries below are lazy, so they read the cached buffers only
                // when AddUpdateSharedFilterFactRows enumerates them.
                IEnumerable<uint> rows = null;
                if (sharedFc.DataType == DataType.String)
                {
                    STSDBStringColumn sharedCol = DbSharedCol as STSDBStringColumn;
                    // An empty value list selects every row in the buffer rather than none.
                    if (filterValues.Count != 0)
                    {
                        // t_dimbykey_buffer maps dimension key to text, so the texts become keys
                        // first. If "North" and "East" have keys 4 and 7, every row whose stored
                        // value is 4 or 7 is kept.
                        List<long> values = sharedCol.t_dimbykey_buffer.Where(d => filterValues.Contains(d.Value)).Select(d => d.Key).ToList();
                        rows = sharedCol.t_existing_fmrbyrow_buffer.Where(f => values.Contains((long)f.Value)).Select(f => f.Key);
                    }
                    else
                        rows = new HashSet<uint>(sharedCol.t_existing_fmrbyrow_buffer.Keys.ToList());
                }
                else if (sharedFc.DataType == DataType.Numeric)
                {
                    STSDBNumericColumn sharedCol = DbSharedCol as STSDBNumericColumn;
                    if (filterValues.Count != 0)
                    {
                        List<double?> vals = filterValues.Select(v => (double?)Convert.ToDouble(v)).ToList();
                        rows = sharedCol.t_existing_fmrbyrow_buffer.Where(f => vals.Contains(f.Value)).Select(f => f.Key);
                    }
                    else
                        rows = new HashSet<uint>(sharedCol.t_existing_fmrbyrow_buffer.Keys.ToList());
                }
                else if (sharedFc.DataType == DataType.Date)
                {
                    // Full dates match on the stored numeric key, while year and other views pull
                    // a part out of that key and compare it as text.
                    if (sharedFc.DateViewOption == DateOptionView.DateValue_FullDate)
                    {
                        STSDBDateColumn dbSharedCol = DbSharedCol as STSDBDateColumn;
                        if (filterValues.Count != 0)
                        {
                            // Each filter text is turned into the same double key the buffer
                            // holds, using the column's own GetDoubleSmartKey.
                            List<double> vals = filterValues.Select(v => (double)dbSharedCol.GetDoubleSmartKey(v)).ToList();
                            rows = dbSharedCol.t_existing_fmrbyrow_buffer.Where(f => vals.Contains(f.Value.Value)).Select(f => f.Key);
                        }
                        else
                            rows = new HashSet<uint>(dbSharedCol.t_existing_fmrbyrow_buffer.Keys.ToList());
                    }
                    else if (sharedFc.DateViewOption == DateOptionView.DateValue_Year)
                    {
                        STSDBDateColumn dbSharedCol = DbSharedCol as STSDBDateColumn;
                        if (filterValues.Count != 0)
                        {
                            List<string> vals = filterValues.Select(v => Convert.ToString(v)).ToList();
                            // The year part of each row's key is turned into text and looked up
                            // among the filter strings.
                            rows = dbSharedCol.t_existing_fmrbyrow_buffer.Where(f => vals.Contains(Convert.ToString(DataAccess.getDatePartfromKey(f.Value.Value, DateOptionView.DateValue_Year)))).Select(f => f.Key);
                        }
                        else
                            rows = new HashSet<uint>(dbSharedCol.t_existing_fmrbyrow_buffer.Keys.ToList());
                    }
                    else
                    {
                        STSDBDateColumn dbSharedCol = DbSharedCol as STSDBDateColumn;
                        if (filterValues.Count != 0)
                        {
                            List<string> vals = filterValues.Select(v => Convert.ToString(v)).ToList();
                            // Every other date part is extracted with the column's own view option
                            // and compared as text, the form the shared values are listed in (a
                            // quarter reads "Q1").
                            rows = dbSharedCol.t_existing_fmrbyrow_buffer.Where(f => vals.Contains(Convert.ToString(DataAccess.getDatePartfromKey(f.Value.Value, sharedFc.DateViewOption)))).Select(f => f.Key);
                        }
                        else
                            rows = new HashSet<uint>(dbSharedCol.t_existing_fmrbyrow_buffer.Keys.ToList());
                    }
                }
                else if (sharedFc.DataType == DataType.Time)
                {
                    STSDBTimeColumn dbSharedCol = DbSharedCol as STSDBTimeColumn;
                    if (filterValues.Count != 0)
                    {
                        List<string> vals = filterValues.Select(v => Convert.ToString(v)).ToList();
                        // Time parts are read from the HHmmss key with the column's own view option
                        // and compared as text, the form the shared values are listed in.
                        rows = dbSharedCol.t_existing_fmrbyrow_buffer.Where(f => vals.Contains(Convert.ToString(FilterExtensions.getTimePartfromKey(f.Value, sharedFc.DateViewOption)))).Select(f => f.Key);
                    }
                    else
                        rows = new HashSet<uint>(dbSharedCol.t_existing_fmrbyrow_buffer.Keys.ToList());
                }

                // Narrows an existing shared table or creates a new one from these rows.
                AddUpdateSharedFilterFactRows(rows, sharedFilterName);
            }
            else
            {
                ///removed shared filter
                if(objFilter.SharedFilterFacts.ContainsKey(keySharedCFF))
                {
                    //// Remove this Filter's SCFF
                    string removeSharedFactName = objFilter.SharedFilterFacts[keySharedCFF];
                    // The table name is read from the entry, so the table is dropped before its
                    // key is removed.
                    STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, removeSharedFactName);
                    objFilter.SharedFilterFacts.Remove(keySharedCFF);
                    //// Remove other filter's SCFF's filter
                    List<string> sharedFactList = new List<string>();
                    // Other keys can point at the same table name. They are collected first and
                    // removed in a second loop because a Dictionary cannot change while it is
                    // being enumerated.
                    foreach (KeyValuePair<string, string> SFF in objFilter.SharedFilterFacts)
                    {
                        if (SFF.Value == removeSharedFactName)
                        {
                            sharedFactList.Add(SFF.Key);
                        }
                    }
                    foreach (string rmKey in sharedFactList)
                    {
                        objFilter.SharedFilterFacts.Remove(rmKey);
                    }
                }
            }

            // Runs on both the add and remove paths, so the view fact matches the current entries
            // even when no key was found to remove.
            UpdateViewFilterFact(objFilter.ColumnFilterFacts, objFilter.SharedFilterFacts, objFilter.ViewFilterFact);
        }

        /// <summary>
        /// Repeated application narrows a shared table: stored rows {1,2,3} with new rows {2,3,4}
        /// leave {2,3}. A missing table is created from rows as given.
        /// </summary>
        public void AddUpdateSharedFilterFactRows(IEnumerable<uint> rows, string sharedFilterFactTableName)
        {
            bool isTableExists = true;
            //Check whether table exists
            isTableExists = _stsdbConnector.IsViewTablePresent(sharedFilterFactTableName);

            if (isTableExists)
            {
                HashSet<uint> tableRows = ReadFromFilterFactTable(sharedFilterFactTableName);
                tableRows.IntersectWith(rows);
                LoadIntoColumnFactTable(tableRows, sharedFilterFactTableName);
            }
            else
            {
                LoadIntoColumnFactTable(rows, sharedFilterFactTableName);
            }
        }

        /// <summary>
        /// Drops every column, shared and listed table of the removed filter and its view table,
        /// then rebuilds the view fact of each remaining filter.
        /// </summary>
        public void RemoveSharedFilter(Filter removedFilter, Dictionary<string, Filter> existingFilters, List<string> removeSCFFTableList)
        {
            foreach (KeyValuePair<string, string> CFF in removedFilter.ColumnFilterFacts)
            {
                STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, CFF.Value);
            }

            foreach (KeyValuePair<string, string> SCFF in removedFilter.SharedFilterFacts)
            {
                STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, SCFF.Value);
            }

            foreach (string table in removeSCFFTableList)
            {
                STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, table);
            }

            STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, removedFilter.ViewFilterFact);

            foreach (KeyValuePair<string, Filter> filter in existingFilters)
            {
                // Filters that share the removed filter's view table name, the removed filter
                // included if it is still in existingFilters, are skipped because that table is
                // gone.
                if (filter.Value.ViewFilterFact != removedFilter.ViewFilterFact)
                {
                    UpdateViewFilterFact(filter.Value.ColumnFilterFacts, filter.Value.SharedFilterFacts, filter.Value.ViewFilterFact);
                }
            }
        }

        /// <summary>
        /// Applies or removes one column's filter on ObjFilterClass, then rebuilds the view fact
        /// from all entries. RemoveFilter is reset to false at the end, so a removal request covers
        /// a single call.
        /// </summary>
        public void GetActiveFilterFact(FactColumn factColumn, string Operator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            MirandaLogger.LogDebug("OperationManager.GetActiveFilterFact() [Start]");
            string keyFilterName = ObjFilterClass.getCFFKey(factColumn);
            HashSet<uint> VFilterfact = new HashSet<uint>();
            HashSet<uint> EffectiveFilterFact = new HashSet<uint>();
            if (RemoveFilter)
            {
                if (ObjFilterClass.ColumnFilterFacts.ContainsKey(keyFilterName))
                {
                    // The name comes from the dictionary, so the table is dropped before the key
                    // is removed.
                    _stsdbConnector.DropViewTable(ObjFilterClass.ColumnFilterFacts[keyFilterName]);
                    ObjFilterClass.ColumnFilterFacts.Remove(keyFilterName);
                }
            }
            else
            {
                // ApplyFilter and the per-type filters read dbFilterColumn, so this caching must
                // come first.
                dbFilterColumn = CacheDimFmrBuffers(factColumn);

                // Now apply filter
                HashSet<uint> rows = ApplyFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);
                string columnFilterFactName = ObjFilterClass.GetCFFTableName(factColumn);

                // Load fact rows in HashSet object into Column Filter Fact Table
                LoadIntoColumnFactTable(rows, columnFilterFactName);

                // Remove then Add replaces any earlier table name for this column key.
                if (ObjFilterClass.ColumnFilterFacts.ContainsKey(keyFilterName))
                {
                    ObjFilterClass.ColumnFilterFacts.Remove(keyFilterName);
                }
                ObjFilterClass.ColumnFilterFacts.Add(keyFilterName, columnFilterFactName);
            }

            // Recomputed from every entry on both paths, so removing one column filter widens the
            // view again.
            EffectiveFilterFact = GetEffectiveFilterFact(ObjFilterClass.ColumnFilterFacts, ObjFilterClass.SharedFilterFacts);

            VFilterfact = GetSecondPassFilterFact(EffectiveFilterFact);

            UpdateViewFilterFact(VFilterfact);

            // ApplyFilterAggregation reassigns dbFilterColumn, so after an aggregation pass the
            // column uncached here is the last aggregated one. On the remove path it is whatever
            // the field held before this call.
            UnCacheBuffers(dbFilterColumn);

            RemoveFilter = false;
            MirandaLogger.LogDebug("OperationManager.GetActiveFilterFact() [End]");
        }

        /// <summary>
        /// Narrows the effective rows by each filtering column whose aggregation list is present
        /// and does not start with "None". With no such column the input set itself is returned.
        /// </summary>
        public HashSet<uint> GetSecondPassFilterFact(HashSet<uint> EffectiveFilterFact)
        {
            // Both names refer to one set until index 0 replaces it.
            HashSet<uint> FilterFactByAggregation = EffectiveFilterFact;
            for (int i = 0; i < ObjFilterClass.FilteringFactColumns.Count; i++)
            {
                FactColumn column = ObjFilterClass.FilteringFactColumns[i];
                if (ObjFilterClass.AggregationValue.ContainsKey(column.FilterKeyName()))
                {
                    List<string> aggregationValues = ObjFilterClass.AggregationValue[column.FilterKeyName()];
                    // Only the first entry is checked; an empty aggregation list means no
                    // aggregation filter.
                    if (aggregationValues.Count > 0 && !aggregationValues[0].Equals("None"))
                    {
                        if (i == 0)
                        {
                            // At index 0 the aggregation result replaces the set. Column 0 giving
                            // {1,2,3} and column 2 giving {2,3,4} end with {2,3}.
                            FilterFactByAggregation = ApplyFilterAggregation(column, "", aggregationValues, EffectiveFilterFact);
                        }
                        else
                        {
                            // If nothing has replaced the set yet, this intersection changes
                            // EffectiveFilterFact itself, and later aggregation calls receive the
                            // narrowed input.
                            FilterFactByAggregation.IntersectWith(ApplyFilterAggregation(column, "", aggregationValues, EffectiveFilterFact));
                        }
                    }
                }
            }
            return FilterFactByAggregation;
        }

        /// <summary>
        /// Dropping and recreating replaces the table's contents. A null set leaves the view fact
        /// table absent.
        /// </summary>
        private void UpdateViewFilterFact(HashSet<uint> VFilterfact)
        {
            STSDBFilterHelper.DropFilterFactTable(_stsdbConnector, ObjFilterClass.ViewFilterFact);
            if (VFilterfact != null)
            {
                STSDBFilterHelper.NewFilterFactTable(_stsdbConnector, ObjFilterClass.ViewFilterFact);
                STSDBFilterHelper.ExecuteBulkInsert(_stsdbConnector, VFilterfact, ObjFilterClass.ViewFilterFact);
            }
        }

        /// <summary>
        /// Caches the column into dbFilterColumn. Only string and numeric columns are aggregated,
        /// and any other type returns the input set unchanged.
        /// </summary>
        private HashSet<uint> ApplyFilterAggregation(FactColumn factColumn, string Operator,List<string> aggregationValues, HashSet<uint> EffectivefilterFact)
        {
            HashSet<uint> rows = EffectivefilterFact;
            dbFilterColumn = CacheDimFmrBuffers(factColumn);
            if (factColumn.DataType == DataType.String)
            {
                STSDBStringColumn stsdbcol = dbFilterColumn as STSDBStringColumn;
                rows = ApplyStringFilterAggregation(stsdbcol, Operator, aggregationValues, EffectivefilterFact);
            }
            else if (factColumn.DataType == DataType.Numeric)
            {
                STSDBNumericColumn stsdbcol = dbFilterColumn as STSDBNumericColumn;
                rows = ApplyNumericFilterAggregation(stsdbcol, aggregationValues, EffectivefilterFact);
            }

            return rows;
        }

        /// <summary>
        /// Runs the same filter as the add path of GetActiveFilterFact and returns the rows,
        /// without writing tables or changing ObjFilterClass entries. The buffers are uncached
        /// before returning.
        /// </summary>
        public HashSet<uint> FetchFilterFact(FactColumn factColumn, string Operator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            MirandaLogger.LogDebug("OperationManager.GetActiveFilterFact() [Start]");

            dbFilterColumn = CacheDimFmrBuffers(factColumn);

            // Now apply filter
            HashSet<uint> rows = ApplyFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);

            MirandaLogger.LogDebug("OperationManager.GetActiveFilterFact() [End]");
            UnCacheBuffers(dbFilterColumn);
            return rows;
        }


        /// <summary>
        /// Normalizes the selection first, then dispatches on data type and view option. The Clear
        /// calls empty the caller's own selectedValues list.
        /// </summary>
        public HashSet<uint> ApplyFilter(FactColumn factColumn, string Operator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            HashSet<uint> rows = new HashSet<uint>();
            if (selectedValues.Count == 1)
            {
                // A lone "All" means no value restriction. An expression selection keeps its type
                // so its expressions still apply.
                if (selectedValues[0] == "All")
                {
                    selectedValues.Clear();
                    if (selectionType != ValueSelectionType.EXPRESSION)
                        selectionType = ValueSelectionType.ALL_VALUES;
                }
                else if (selectionType == ValueSelectionType.ALL_VALUES)
                {
                    selectedValues.Clear();
                }
            }
            else if (selectedValues.Count == 0 && selectionType == ValueSelectionType.VALUE_LIST)
            {
                // An empty list under VALUE_LIST is treated as no restriction.
                selectionType = ValueSelectionType.ALL_VALUES;
            }

            if (factColumn.DataType == DataType.String)
            {
                rows = ApplyStringFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);
                return rows;
            }
            else if (factColumn.DataType == DataType.Numeric)
            {
                // Numeric filtering does not receive selectedValues, only expressions, aggregation
                // values and the selection type.
                rows = ApplyNumericFilter(factColumn, Operator, expressionValues, aggregationValues, selectionType);
                return rows;
            }
            else if (factColumn.DataType == DataType.Date && (factColumn.DateViewOption == DateOptionView.DateValue_FullDate || factColumn.DateViewOption == DateOptionView.None))
            {
                // A None view option is filtered as a full date.
                rows = ApplyDateFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);
                return rows;
            }
            else if (factColumn.DataType == DataType.Date && factColumn.DateViewOption != DateOptionView.DateValue_FullDate)
            {
                // Reached by every date view option other than full date and None.
                rows = ApplyDatePartFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);
                return rows;
            }
            else if (factColumn.DataType == DataType.Time && factColumn.DateViewOption == DateOptionView.TimeValue_FulTime)
            {
                rows = ApplyTimeFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);
                return rows;
            }
            else if (factColumn.DataType == DataType.Time && factColumn.DateViewOption != DateOptionView.TimeValue_FulTime)
            {
                rows = ApplyTimePartFilter(factColumn, Operator, selectedValues, expressionValues, aggregationValues, selectionType);
                return rows;
            }

            // Only data types outside the branches above get here. The call just re-caches the
            // column into dbFilterColumn, and the caller receives null.
            ApplyFilterAggregation(factColumn, Operator, aggregationValues, rows);
            return null;
        }

        /// <summary>
        /// Returns null when all three sets are null. v is intersected with e, and a is used only
        /// when v is null and e is not, so a alone also yields null.
        /// </summary>
        private HashSet<uint> GetFilterFactByIntersect(HashSet<uint> v, HashSet<uint> e, HashSet<uint> a)
        {
            HashSet<uint> FilterFact = null;
            if (v == null && e == null && a == null)
            {
                return FilterFact;
            }
            if (v != null)
            {
                FilterFact = v;
                if (e != null)
                {
                    // IntersectWith changes v in place: v {1,2,3} with e {2,3,5} returns v holding
                    // {2,3}.
                    FilterFact.IntersectWith(e);
                }
            }
            else if (e != null)
            {
                FilterFact = e;
                if (a != null)
                {
                    FilterFact.IntersectWith(a);
                }
            }
            return FilterFact;
        }

        /// <summary>
        /// Reads the string column cached in dbFilterColumn, so CacheDimFmrBuffers must have run
        /// for factColumn.
        /// </summary>
        public HashSet<uint> ApplyStringFilter(FactColumn factColumn, string Operator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            STSDBStringColumn DBCol = dbFilterColumn as STSDBStringColumn;
            bool StartWith = false;
            bool EndWith = false;
            if (ObjFilterClass.IncludeExclude.ContainsKey(factColumn.FilterKeyName()))
            {
                // The IncludeExclude entry needs at least two items. Item 0 set to "TRUE" in any
                // case sets EndWith, and item 1 sets StartWith for the expressions.
                if (ObjFilterClass.IncludeExclude[factColumn.FilterKeyName()][0].ToUpper().Equals("TRUE"))
                {
                    EndWith = true;
                }
                if (ObjFilterClass.IncludeExclude[factColumn.FilterKeyName()][1].ToUpper().Equals("TRUE"))
                {
                    StartWith = true;
                }
            }

            // The Operator argument is always overwritten here, so a caller's value has no effect.
            if (EndWith)
                Operator = "NOT IN";
            else
                Operator = "IN";

            HashSet<uint> filterFactByValues = ApplyStringFilterValueList(DBCol, Operator, selectedValues, selectionType);
            HashSet<uint> filterFactByExpression = ApplyStringFilterExpressions(DBCol, StartWith, expressionValues);
            // Aggregation is not applied here, so the result is the value rows intersected with
            // the expression rows.
            HashSet<uint> filterFactByAggregation = null;
            return GetFilterFactByIntersect(filterFactByValues, filterFactByExpression, filterFactByAggregation);
        }


    }
}
