/*
 * Builds and spreads chart filters, forwards dataset changes to the default session, sets up the
 * drop zones and places fact columns on the chart. InsertFilter writes one entry per column key
 * into the filter's IncludeExclude, FilterValue, ExpressionValue, AggregationValue and
 * FilterValueSelectionType maps, then hands the filter to IMDDB and calls
 * UpdateFiltersOnFilterAdd. That method copies the entries to the other datasets that share the
 * column, then walks the join pairs to reach connected datasets. The AddFactColumn overloads
 * choose between adding a drop column to an area through AddColumn and adding the column on color
 * to each series of an axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.FactColumnFilters;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        /// <summary>
        /// Applies a value-list filter on one column and returns the filter that was changed. An
        /// operator of "!=" means exclude; any other operator means include. With ForViewDetails
        /// the work is done on a clone, and the IMDDB update and the spreading to other datasets
        /// are both skipped.
        /// </summary>
        protected Filter InsertFilter(FactColumn FilterColumn, List<string> FilterVal, string stroperator, bool ForViewDetails = false)
        {
            // A column under the "Shared" parent is swapped for the matching column of a real
            // dataset, so the key and filter instance belong to that dataset.
            FilterColumn = VerifyFactColumnForFilter(FilterColumn);
            string strKey = FilterColumn.FilterKeyName();

            Filter objFilter = null;
            if (ForViewDetails == false)
            {
                // The true argument is passed when the live filter is needed here;
                // UpdateFiltersOnFilterAdd reads a source filter with false.
                objFilter = GetFilterInstance(FilterColumn, true);
            }
            else
            {
                // View details builds on a copy, so the view's own filter is left unchanged.
                objFilter = (Filter)GetFilterInstance(FilterColumn, true).Clone();
            }
            // Two entries: the first is "True" for exclude and "False" for include, and the second
            // is always "False". The first entry later sets the quick filter view and, in
            // UpdateFiltersOnFilterAdd, picks "NOT IN" over "IN".
            List<string> includeExclude = new List<string>();
            if (stroperator == "!=") includeExclude.Add("True");
            else includeExclude.Add("False");
            includeExclude.Add("False");
            // Each map is cleared of the key before Add, so filtering the same column again
            // replaces the old entry instead of adding a second one.
            if (objFilter.IncludeExclude.ContainsKey(strKey))
            {
                objFilter.IncludeExclude.Remove(strKey);
            }
            // A "Wildcard" include/exclude entry is dropped whenever a value-list filter is set.
            if (objFilter.IncludeExclude.ContainsKey("Wildcard"))
            {
                objFilter.IncludeExclude.Remove("Wildcard");
            }
            objFilter.IncludeExclude.Add(strKey, includeExclude);

            //// Adding/replacing filter columns in filter object /////
            List<string> expressionFilterValueList = new List<string>();
            List<string> aggregationFilterValueList = new List<string>();
            // String columns keep the raw values as filter values, with the expression "All" and
            // the aggregation "None".
            if (FilterColumn.FilterDataType == DataType.String)
            {
                expressionFilterValueList.Add("All");
                aggregationFilterValueList.Add("None");
                AddReplaceFilterConditions(objFilter, FilterColumn, stroperator, FilterVal, expressionFilterValueList, aggregationFilterValueList);
            }
            else if (FilterColumn.FilterDataType == DataType.Numeric || FilterColumn.FilterDataType == DataType.Date || FilterColumn.FilterDataType == DataType.Time)
            {

                // Numeric, date and time columns keep "All" as the filter value and put the real
                // condition into expression strings built from the key.
                expressionFilterValueList.Add("All");

                List<string> exp_filtervallist = new List<string>();
                // One empty value means a null test. For example, [""] with "!=" gives "[key] is
                // not null", and the list is cleared so no IN clause follows.
                if ((FilterVal.Count == 1 && String.IsNullOrEmpty(FilterVal[0])))
                {
                    if (stroperator == "!=")
                        exp_filtervallist.Add("[" + strKey + "] is not null");
                    else
                        exp_filtervallist.Add("[" + strKey + "] is null");
                    FilterVal.Clear();
                }

                // Checked after the clear, so it is true only when an empty value sits among other
                // values, such as ["5",""].
                bool any = FilterVal.Any(s => string.IsNullOrEmpty(s));
                // Values are joined with commas and no quoting. For example, ["1","2"] with "="
                // gives "[key] IN (1,2)", and with "!=" gives "[key] NOT IN (1,2)".
                if (FilterVal.Count != 0)
                {
                    if (stroperator == "!=")
                        exp_filtervallist.Add("[" + strKey + "] NOT IN " + string.Format("({0})", string.Join<string>(",", FilterVal.ToArray())));
                    else
                        exp_filtervallist.Add("[" + strKey + "] IN " + string.Format("({0})", string.Join<string>(",", FilterVal.ToArray())));
                }

                // Both branches store FilterValue ["All"] and the same expression set. Only this
                // branch swaps the list handed to IMDDB for the expression strings.
                if (!any)
                {
                    if (objFilter.ExpressionValue.ContainsKey(strKey))
                    {
                        objFilter.ExpressionValue.Remove(strKey);
                    }
                    Dictionary<string, ExpressionType> exptypeList = new Dictionary<string, ExpressionType>();
                    foreach (var exp in exp_filtervallist)
                        exptypeList.Add(exp, ExpressionType.Value);
                    ExpressionValue expressionValueList = new ExpressionValue(exptypeList);
                    objFilter.ExpressionValue.Add(strKey, expressionValueList);


                    if (objFilter.FilterValue.ContainsKey(strKey))
                    {
                        objFilter.FilterValue.Remove(strKey);
                    }
                    objFilter.FilterValue.Add(strKey, expressionFilterValueList.ToArray());
                    // From here GetActiveFilterFact receives the built expressions instead of the
                    // "All" placeholder.
                    expressionFilterValueList = exp_filtervallist;
                }
                else
                {
                    if (objFilter.FilterValue.ContainsKey(strKey))
                    {
                        objFilter.FilterValue.Remove(strKey);
                    }
                    objFilter.FilterValue.Add(strKey, expressionFilterValueList.ToArray());
                    if (objFilter.ExpressionValue.ContainsKey(strKey))
                    {
                        objFilter.ExpressionValue.Remove(strKey);
                    }

                    // In the branch with an empty value, the expressions are still stored on the
                    // filter, but IMDDB is given "All".
                    Dictionary<string, ExpressionType> exptypeList = new Dictionary<string, ExpressionType>();
                    foreach (var exp in exp_filtervallist)
                        exptypeList.Add(exp, ExpressionType.Value);
                    ExpressionValue expressionValueList = new ExpressionValue(exptypeList);
                    objFilter.ExpressionValue.Add(strKey, expressionValueList);

                }
                // Numeric, date and time filters use no aggregation condition.
                aggregationFilterValueList.Add("None");
                if (objFilter.AggregationValue.ContainsKey(strKey))
                {
                    objFilter.AggregationValue.Remove(strKey);
                }
                objFilter.AggregationValue.Add(strKey, aggregationFilterValueList);

                if (objFilter.FilterValueSelectionType.ContainsKey(strKey))
                {
                    objFilter.FilterValueSelectionType.Remove(strKey);
                }
                objFilter.FilterValueSelectionType.Add(strKey, ValueSelectionType.valueList);

                // Filtering columns are matched by FriendlyName, so each column is listed once
                // however often it is filtered.
                if (objFilter.FilteringFactColumns.Find(f => f.FriendlyName == FilterColumn.FriendlyName) == null)
                {
                    objFilter.FilteringFactColumns.Add(FilterColumn);
                }
            }

            var quickFilter = new QuickFilterState();
            // An open quick filter is found by its trimmed name against the filter key, and its
            // view follows the first include/exclude entry.
            quickFilter = objFilter.OpenQuickFilters.FirstOrDefault(f => f.QFName.Trim() == FilterColumn.FilterKeyName());
            if (quickFilter != null)
                quickFilter.QFView = Convert.ToBoolean(includeExclude[0]) ? QuickFilterCurrentView.ExcludeSelectedValues : QuickFilterCurrentView.IncludeSelectedValues;


            // The selected chart columns and the filter are set on IMDDB before it is asked for
            // the active filter fact; the change is then spread to shared and joined datasets.
            if (ForViewDetails == false)
            {
                IMDDB.SelectedColumns(Chart.GetSelectedFactColumns());
                IMDDB.SetObjClassFilter(objFilter);
                IMDDB.GetActiveFilterFact(FilterColumn, stroperator, FilterVal, expressionFilterValueList, aggregationFilterValueList, ValueSelectionType.valueList);
                UpdateFiltersOnFilterAdd(ValueSelectionType.valueList, FilterColumn);
            }

            return objFilter;
        }

        /// <summary>
        /// For a shared column under the "Shared" parent, returns the column with the same filter
        /// key in the first dataset that GetDatasetsWithSharedColumn lists. In every other case, or
        /// when that lookup finds nothing, the input column comes back unchanged. The list indexer
        /// throws if no dataset is returned.
        /// </summary>
        public virtual FactColumn VerifyFactColumnForFilter(FactColumn fc)
        {
            FactColumn sharedColumn = null;
            if (fc.isSharedColumn(CurrentWorkbook.DataSheet) && fc.ParentFactName == "Shared")
            {
                List<DataSetFact> datasetList = ViewJoinSettingColl.GetDatasetsWithSharedColumn(fc);
                sharedColumn = GetFactColumnByDataset(datasetList[0], fc.FilterKeyName());
            }
            if (sharedColumn == null)
                sharedColumn = fc;

            return sharedColumn;
        }
        /// <summary>
        /// Writes all five per-key entries for a string column in one pass. FilterValue holds the
        /// raw values, ExpressionValue is built from the caller's expression list (which
        /// InsertFilter fills with "All"), and the aggregation list is stored as given.
        /// </summary>
        private void AddReplaceFilterConditions(Filter objFilter, FactColumn fc, string strOperator, List<string> FilterVal,
                                                        List<string> ExpressionFilterValueList, List<string> AggregationFilterValueList)
        {
            string strKey = fc.FilterKeyName();

            List<string> includeExclude = new List<string>();
            if (strOperator == "!=") includeExclude.Add("True");
            else includeExclude.Add("False");

            if (objFilter.IncludeExclude.ContainsKey("Wildcard"))
            {
                objFilter.IncludeExclude.Remove("Wildcard");
            }
            // The second entry is always "False", the same as the list built in InsertFilter.
            includeExclude.Add("False");
            if (objFilter.IncludeExclude.ContainsKey(strKey))
            {
                objFilter.IncludeExclude.Remove(strKey);
            }
            objFilter.IncludeExclude.Add(strKey, includeExclude);

            if (objFilter.FilterValue.ContainsKey(strKey))
            {
                objFilter.FilterValue.Remove(strKey);
            }
            // The raw selected values become the filter values, unlike the numeric path, which
            // stores "All".
            objFilter.FilterValue.Add(strKey, FilterVal.ToArray());

            if (objFilter.ExpressionValue.ContainsKey(strKey))
            {
                objFilter.ExpressionValue.Remove(strKey);
            }
            Dictionary<string, ExpressionType> exptypeList = new Dictionary<string, ExpressionType>();
            foreach (var exp in ExpressionFilterValueList)
                exptypeList.Add(exp, ExpressionType.Value);
            ExpressionValue expressionValueList = new ExpressionValue(exptypeList);
            objFilter.ExpressionValue.Add(strKey, expressionValueList);

            if (objFilter.AggregationValue.ContainsKey(strKey))
            {
                objFilter.AggregationValue.Remove(strKey);
            }
            objFilter.AggregationValue.Add(strKey, AggregationFilterValueList);

            if (objFilter.FilterValueSelectionType.ContainsKey(strKey))
            {
                objFilter.FilterValueSelectionType.Remove(strKey);
            }
            objFilter.FilterValueSelectionType.Add(strKey, ValueSelectionType.valueList);

            if (objFilter.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName) == null)
            {
                objFilter.FilteringFactColumns.Add(fc);
            }

        }

        /// <summary>
        /// Spreads a newly added filter in two phases. First, every other dataset that shares the
        /// column gets a copy of the source filter entries and has its active fact rebuilt. Then,
        /// from each root dataset, every related dataset not yet visited has its filter facts
        /// updated with the values reachable through the join columns.
        /// </summary>
        public override void UpdateFiltersOnFilterAdd(ValueSelectionType selectionType, FactColumn filterOnFc)
        {
            // When a default session exists, it does all the work and nothing below runs.
            if (DefaultDBSession != null)
            {
                DefaultDBSession.UpdateFiltersOnFilterAdd(selectionType, filterOnFc);
                return;
            }

            if (DataSets.Count == 0)
                return;

            // The source filter is read with false here, while the datasets that receive entries
            // use true.
            Filter filterToMatch = GetFilterInstance(filterOnFc, false);
            List<DataSetFact> orderdListOfDs = ViewJoinSettingColl.GetDatasetsWithSharedColumn(filterOnFc); //shared columns
            List<string> topDatasetList = new List<string>();
            // Tracks datasets already handled. The column's own dataset is listed first so neither
            // phase touches it again.
            topDatasetList.Add(filterOnFc.ParentFactName);

            string filterKey = filterOnFc.FilterKeyName();
            //to update local dataset filter
            foreach (var sharedDs in orderdListOfDs)
            {
                // The source dataset already holds the filter, so copying onto it would be
                // redundant.
                if (sharedDs.Name == filterOnFc.ParentFactName)
                    continue;

                // Each sharing dataset is given its own column with the same filter key, so its
                // filter refers to its own column.
                FactColumn localCol = GetFactColumnByDataset(sharedDs, filterKey);
                Filter filterOfLocalDs = GetFilterInstance(localCol, true);

                if (filterOfLocalDs.FilterValue.ContainsKey(filterKey))
                    filterOfLocalDs.FilterValue.Remove(filterKey);
                filterOfLocalDs.FilterValue.Add(filterKey, filterToMatch.FilterValue[filterKey]);

                if (filterOfLocalDs.ExpressionValue.ContainsKey(filterKey))
                    filterOfLocalDs.ExpressionValue.Remove(filterKey);
                filterOfLocalDs.ExpressionValue.Add(filterKey, filterToMatch.ExpressionValue[filterKey]);

                if (filterOfLocalDs.AggregationValue.ContainsKey(filterKey))
                    filterOfLocalDs.AggregationValue.Remove(filterKey);
                filterOfLocalDs.AggregationValue.Add(filterKey, filterToMatch.AggregationValue[filterKey]);

                if (filterOfLocalDs.IncludeExclude.ContainsKey(filterKey))
                    filterOfLocalDs.IncludeExclude.Remove(filterKey);
                filterOfLocalDs.IncludeExclude.Add(filterKey, filterToMatch.IncludeExclude[filterKey]);

                if (filterOfLocalDs.FilterValueSelectionType.ContainsKey(filterKey))
                    filterOfLocalDs.FilterValueSelectionType.Remove(filterKey);
                // The selection type comes from the argument and is not copied from the source
                // filter.
                filterOfLocalDs.FilterValueSelectionType.Add(filterKey, selectionType);

                // The operator is read back from the copied include/exclude entry,
                // case-insensitively: "True" gives "NOT IN".
                string incExcOp = "IN";
                if (filterOfLocalDs.IncludeExclude[filterKey][0].ToUpper() == "TRUE")
                    incExcOp = "NOT IN";

                if (filterOfLocalDs.FilteringFactColumns.FindByFriendlyName(localCol) == null)
                    filterOfLocalDs.FilteringFactColumns.Add(localCol);

                // A referenced aggregation column is added only if the local filter lacks one and
                // the source has one. It is looked up in the local dataset by the source column's
                // FriendlyName.
                if (!filterOfLocalDs.ReferrencedAggregationFactColumns.ContainsKey(filterKey))
                {
                    if (filterToMatch.ReferrencedAggregationFactColumns.ContainsKey(filterKey))
                    {
                        FactColumn Temp = GetFactColumnByDataset(sharedDs, filterToMatch.ReferrencedAggregationFactColumns[filterKey].FriendlyName);
                        filterOfLocalDs.ReferrencedAggregationFactColumns.Add(filterKey, Temp);
                    }
                }

                // The filter is set on IMDDB and its remove state cleared before the active fact
                // is rebuilt from the local column, values, evaluated expression and aggregation.
                IMDDB.SetObjClassFilter(filterOfLocalDs);
                IMDDB.SetFilterRemoveState(false);
                IMDDB.GetActiveFilterFact(localCol, incExcOp, filterOfLocalDs.FilterValue[filterKey].ToList(), IMDDB.GetEvaluatedExp(filterOfLocalDs, localCol), filterOfLocalDs.AggregationValue[filterKey], selectionType);
                topDatasetList.Add(sharedDs.Name);
            }

            // With no sharing datasets, the column's own dataset becomes the single root for the
            // join walk.
            if (orderdListOfDs.Count == 0)
                orderdListOfDs.Add(AllDatasets.FindByName(filterOnFc.ParentFactName));

            // Criteria tag passed to every shared-filter update, made from parent, internal name
            // and date view option. For example, "Sales", "OrderDate" and None give
            // "Sales_OrderDate_None".
            string newCriteria = filterOnFc.ParentFactName + "_" + filterOnFc.InternalName + "_" + filterOnFc.DateViewOption;

            foreach (var rootConnSharedDs in orderdListOfDs)
            {
                //each filter column should be updated with new values
                List<DataSetFact> matchableDatasets = ViewJoinSettingColl.GetAllRelatedDatasetsByDataset(rootConnSharedDs);
                string selectingItemKeyName = filterKey;
                FactColumn rootColumn = GetFactColumnByDataset(rootConnSharedDs, selectingItemKeyName);
                // The root dataset's filter supplies the ViewFilterFact that limits which join
                // values are carried across.
                Filter rootFilter = GetFilterInstance(rootConnSharedDs.Name, false);
                foreach (var otherConnectedDs in matchableDatasets)
                {
                    // Sharing datasets handled in phase one, and datasets already reached from an
                    // earlier root, are skipped, so each dataset is updated at most once.
                    if (topDatasetList.Contains(otherConnectedDs.Name))
                        continue;

                    // The join pair between the root and the connected dataset supplies the
                    // columns used to carry values across.
                    DatasetJoinPair rootJP = ViewJoinSettingColl.GetJoinPairByDatasets(rootConnSharedDs, otherConnectedDs);

                    foreach (var pkfk in rootJP.JoinColumns)
                    {
                        FactColumn fcLocalColumn = null;

                        // A join column from the other side is mapped to the connected dataset's
                        // column with the same key. One that already belongs to the connected
                        // dataset is used as it is.
                        if (pkfk.ParentFactName != otherConnectedDs.Name)
                        {
                            fcLocalColumn = GetFactColumnByDataset(otherConnectedDs, pkfk.FilterKeyName());
                        }
                        else
                        {
                            fcLocalColumn = pkfk;
                        }

                        // IMDDB returns the values of the root-side join column under the root
                        // filter, and these become the values filtered on the connected dataset's
                        // column.
                        List<string> expValues = IMDDB.GetSharedDimValuesByFilter(filterOnFc, GetFactColumnByDataset( rootConnSharedDs, pkfk.FilterKeyName()), fcLocalColumn, rootFilter.ViewFilterFact);

                        Filter filter = GetFilterInstance(otherConnectedDs.Name, true);
                        IMDDB.UpdateSharedFilterFacts(filter, fcLocalColumn, expValues, newCriteria, false);

                    }
                    topDatasetList.Add(otherConnectedDs.Name);
                }
            }
        }

        /// <summary>
        /// Removal is handled entirely by the default session, with no local fallback like the one
        /// in the add path.
        /// </summary>
        public override void UpdateFiltersOnFilterRemove(FactColumn filterColumn)
        {
            DefaultDBSession.UpdateFiltersOnFilterRemove(filterColumn);
        }

        public override void AddDataset(DataSetFact ds)
        {
            // The base view's dataset list is updated first, then the session, keeping the two in
            // step.
            base.AddDataset(ds);
            DefaultDBSession.AddDataset(ds);
        }

        public override void AddDataset(DataSetFact ds, DatasetJoinPair dsjoinpair)
        {
            base.AddDataset(ds, dsjoinpair);
            DefaultDBSession.AddDataset(ds, dsjoinpair);
        }

        /// <summary>
        /// The base view drops the dataset before the session does, in the same order as the add
        /// overloads.
        /// </summary>
        public override void RemoveDataset(DataSetFact dsRemoved)
        {
            base.RemoveDataset(dsRemoved);
            DefaultDBSession.RemoveDataset(dsRemoved);
        }

        public override void UpdateFiltersOnDatasetAdd(DataSetFact dsNew)
        {
            DefaultDBSession.UpdateFiltersOnDatasetAdd(dsNew);
        }

        public override List<FactColumn> UpdateFiltersOnDatasetRemove(DataSetFact dsRemoved)
        {
            return DefaultDBSession.UpdateFiltersOnDatasetRemove(dsRemoved);
        }
        /// <summary>
        /// Removes chart columns from the removed dataset, and columns under "Shared" that the
        /// session's join settings no longer treat as shared.
        /// </summary>
        public override void UpdateViewMetaDataOnDatasetRemove(DataSetFact dsRemoved)
        {
            List<DropColumn> droppedChartColumns = Chart.GetAllDropColumns();
            foreach (var dc in droppedChartColumns)
            {
                if (dc.Column.ParentFactName == dsRemoved.Name)
                    RemoveColumn(dc);
                else if (dc.Column.ParentFactName == "Shared" && DefaultDBSession.JoinSettings.IsFactColumnShared(dc.Column) == false)
                    RemoveColumn(dc);

            }
        }

        /// <summary>
        /// Looks in the dataset's own columns first, then falls back to a lookup by dataset name.
        /// The result can still be null.
        /// </summary>
        public override FactColumn GetFactColumnByDataset(DataSetFact ds, string fcName)
        {
            FactColumn fcolumn = ds.FactColumns.findColumnByName(fcName);
            if (fcolumn == null)
            {
                fcolumn = GetFactColumnByNameForDataset(ds.Name, fcName);
            }
            return fcolumn;
        }

        /// <summary>
        /// Refills the three zone lists from the display axis. A vertical axis puts measures on Y
        /// and DualY, dimensions on X, and splits on AddY; any other axis uses the mirror set.
        /// MeasureDropCondition and DimDropCondition read these lists, so they reflect the axis as
        /// of the last call.
        /// </summary>
        protected void InitDropZone()
        {
            MeasureColumnsDropZone.Clear();
            DimColumnsDropZone.Clear();
            SplitColumnsDropZone.Clear();
            switch (Property.DisplayAxis)
            {
                case ChartDisplayAxis.Vertical:
                    MeasureColumnsDropZone.Add(ChartDropArea.Y);
                    MeasureColumnsDropZone.Add(ChartDropArea.DualY);
                    DimColumnsDropZone.Add(ChartDropArea.X);
                    SplitColumnsDropZone.Add(ChartDropArea.AddY);
                    break;

                default :
                    MeasureColumnsDropZone.Add(ChartDropArea.X);
                    MeasureColumnsDropZone.Add(ChartDropArea.DualX);
                    DimColumnsDropZone.Add(ChartDropArea.Y);
                    SplitColumnsDropZone.Add(ChartDropArea.AddX);
                    break;
            }
        }

        /// <summary>
        /// Each call attaches the handlers again, so calling it twice makes every handler run twice
        /// per add or remove.
        /// </summary>
        public virtual void SubscribeEvents()
        {
            this.DimColumns.ItemAdded += new MirandaListEvents(DimColumns_ItemAdded);
            this.DimColumns.ItemRemoved += new MirandaListEvents(DimColumns_ItemRemoved);
            this.MeasureColumns.ItemAdded += new MirandaListEvents(MeasureColumns_ItemAdded);
            this.MeasureColumns.ItemRemoved += new MirandaListEvents(MeasureColumns_ItemRemoved);
        }

        /// <summary>
        /// Adds a column with a date range. If a dimension with the same internal and parent name
        /// is already dropped and no axis is given, that column is replaced by a new one with the
        /// new range. Measures that are not date or time go straight to AddColumn without date
        /// settings.
        /// </summary>
        public virtual DropColumn AddFactColumn(FactColumn fc, ChartDropArea DropArea, ChartAxis OnAxis, DateOptionView StartFromDVO, DateOptionView ExpandUpToDVO)
        {
            DropColumn dc = this.dropColumnInit(fc, DropArea);
            // DimColumns is searched by key. When nothing matches, FirstOrDefault gives a default
            // pair whose Key is null.
            DropColumn fcFound = DimColumns.Where(f => f.Key.Column.InternalName == dc.Column.InternalName && f.Key.Column.ParentFactName == dc.Column.ParentFactName).FirstOrDefault().Key;
            if (fcFound != null && OnAxis == null)
            {
                RemoveColumn(fcFound);
                dc.StartDateOptionView = StartFromDVO;
                dc.ExpandUpto = ExpandUpToDVO;
                dc.SetExpandLevel();
                dc.ColumnAggregation = fc.Aggregate;   
                dc.Alias = fc.EditableName;
                dc.Column.IsTreatAsDim = fc.IsTreatAsDim;
                if (AddColumn(dc, OnAxis))
                    return dc;
                else
                    return null;

            }
            else
            {
                // Counted date and time columns pass IsMesureColumn but are sent down the date
                // path here instead.
                if (IsMesureColumn(dc.Column) && dc.Column.DataType != DataType.Date  && dc.Column.DataType != DataType.Time)
                {
                    if (AddColumn(dc, OnAxis))
                        return dc;
                    else
                        return null;
                }
                else
                {
                    dc.StartDateOptionView = StartFromDVO;
                    dc.ExpandUpto = ExpandUpToDVO;
                    dc.SetExpandLevel();
                    dc.ColumnAggregation = fc.Aggregate;
                    dc.Alias = fc.EditableName;
                    dc.Column.IsTreatAsDim = fc.IsTreatAsDim;

                    // With an axis, the column goes on color to every series on that axis. The
                    // last result is returned, or null if no series matches.
                    if (OnAxis != null)
                    {
                        DropColumn lastDroppedColumn = null;
                        foreach (ChartSeries saxis in Series.Where(f => f.OnAxis == OnAxis).Select(f => f))
                        {
                            dc.Column.DateViewOption = ExpandUpToDVO;
                            // A group root GUID is taken from the date component for the target
                            // level only when none is set and a level is chosen.
                            if (ExpandUpToDVO != DateOptionView.None)
                                if (dc.Column.GroupRootGuid == Guid.Empty)
                                    dc.Column.GroupRootGuid = dc.Column.DateComponents[ExpandUpToDVO].GroupRootGuid;

                            // The lower-case level name is appended to the editable name only
                            // once, because every series iteration changes the same column.
                            if (!String.IsNullOrEmpty(dc.Column.EditableName) && !dc.Column.EditableName.EndsWith(ExpandUpToDVO.ToString().ToLower()))
                                dc.Column.EditableName = dc.Column.EditableName + " " + ExpandUpToDVO.ToString().ToLower();

                            lastDroppedColumn = this.Chart.AddColumnOnColor(dc.Column, saxis, true);

                        }

                        return lastDroppedColumn;
                    }
                    else
                        if (AddColumn(dc, OnAxis))
                        return dc;
                    else
                        return null;
                }

            }

        }

        /// <summary>
        /// Drops a custom hierarchy root through the three-argument overload, then sets the drop
        /// level by internal name and adds the hierarchy sort column. Returns null if the root
        /// could not be added.
        /// </summary>
        public DropColumn AddFactColumn(FactColumn CustomHierarchyRootNode, ChartDropArea dropArea, ChartAxis OnAxis, string DropColumnInternalName, bool fullhierachy = true)
        {
            DropColumn dc = AddFactColumn(CustomHierarchyRootNode, dropArea, OnAxis);
            if (dc != null)
            {
                dc.SetDropLevelinHierarchy(DropColumnInternalName, fullhierachy);
                AddSortColumnforCustomHierachy(dc);
                return dc;
            }
            return null;
        }

        /// <summary>
        /// Like the overload above, but the hierarchy start and end are the columns named in the
        /// dropped column's parent dataset. The result is returned even when it is null.
        /// </summary>
        public DropColumn AddFactColumn(FactColumn CustomHierarchyRootNode, ChartDropArea dropArea, ChartAxis OnAxis, string expandFromColumn, string expandUpToColumn)
        {
            DropColumn dc = AddFactColumn(CustomHierarchyRootNode, dropArea, OnAxis);
            if (dc != null)
            {
                DataSetFact dsFact = Chart.AllDatasets.getDatasetByName(dc.Column.ParentFactName);
                dc.StartofHierarchy = dsFact.FactColumns.findColumnByName(expandFromColumn);
                dc.DropLevelInhierarchy = dsFact.FactColumns.findColumnByName(expandUpToColumn);

                AddSortColumnforCustomHierachy(dc);
            }
            return dc;
        }

        /// <summary>
        /// Removes every dropped column whose raw column GUID matches a child of the hierarchy.
        /// Returns true if any removed child is a string or is treated as a dimension.
        /// </summary>
        public bool RemoveAlreadyDropeedColumn(HierarchyFactColumn hfc)
        {
            bool isDimOrTreatAsDim = false;
            foreach (var childFc in hfc.GroupedColumnList)
            {
                DropColumn dc = Chart.GetAllDropColumns().FirstOrDefault(d => d.RawFactColumn.GUID == childFc.GUID);
                if (dc != null)
                {
                    if (childFc.DataType == DataType.String || childFc.IsTreatAsDim == true)
                    {
                        isDimOrTreatAsDim = true;
                    }
                    RemoveColumn(dc);
                }
            }

            return isDimOrTreatAsDim;
        }
        /// <summary>
        /// Same as the four-argument overload with SetTreatAsDim false.
        /// </summary>
        public virtual DropColumn AddFactColumn(FactColumn fc, ChartDropArea DropArea, ChartAxis OnAxis)
        {
            return AddFactColumn(fc, DropArea, OnAxis, false);
        }

        /// <summary>
        /// Dimension-like columns (string, date, time, treated as a dimension, or forced by the
        /// flag) that are not counted go on color to each series of the given axis. Anything else
        /// becomes a new drop column in DropArea through AddColumn, and null is returned on
        /// failure.
        /// </summary>
        public virtual DropColumn AddFactColumn(FactColumn fc, ChartDropArea DropArea, ChartAxis OnAxis, bool SetTreatAsDim)
        {
            DropColumn dc = null;
            if ((fc.DataType == DataType.String || fc.DataType == DataType.Date || fc.DataType == DataType.Time || fc.IsTreatAsDim || SetTreatAsDim) && OnAxis != null && fc.Aggregate != AggregateType.Count && fc.Aggregate != AggregateType.CountDistinct)
            {
                DropColumn lastDropColumn = null;
                foreach (var saxis in Series.Where(f => f.OnAxis == OnAxis).Select(f => f))
                {
                    lastDropColumn = this.Chart.AddColumnOnColor(fc, saxis, true);
                }
                // If no series is on that axis, the loop never runs and null is returned.
                dc = lastDropColumn;
            }
            else
            {
                DropColumn newdc = this.dropColumnInit(fc, DropArea, SetTreatAsDim);
                if (AddColumn(newdc, OnAxis))
                    dc = newdc;
                else
                    return null;
            }
            return dc;
        }

        /// <summary>
        /// Adds the column with no axis.
        /// </summary>
        public virtual bool AddColumn(DropColumn DroppedColumn)
        {
            return AddColumn(DroppedColumn, null);
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||. True for numeric columns not treated as dimensions, or
        /// non-numeric columns counted with Count or CountDistinct. For example, a string with
        /// Count is true, while a numeric column treated as a dimension is false even with Count.
        /// </summary>
        protected bool IsMesureColumn(FactColumn Column)
        {
            return (Column.DataType == DataType.Numeric && !Column.IsTreatAsDim || Column.DataType != DataType.Numeric && (Column.Aggregate == AggregateType.Count || Column.Aggregate == AggregateType.CountDistinct));
        }
        /// <summary>
        /// True when the area is a measure zone or a split zone from InitDropZone. Split zones
        /// accept both measures and dimensions.
        /// </summary>
        protected bool MeasureDropCondition(FactColumn Column, ChartDropArea DropArea)
        {
            return MeasureColumnsDropZone.IndexOf(DropArea) != -1 || SplitColumnsDropZone.IndexOf(DropArea) != -1;
        }
        /// <summary>
        /// True when the area is a dimension zone or a split zone, mirroring the measure check.
        /// </summary>
        protected bool DimDropCondition(FactColumn Column, ChartDropArea DropArea)
        {
            return DimColumnsDropZone.IndexOf(DropArea) != -1 || SplitColumnsDropZone.IndexOf(DropArea) != -1;
        }

    }
}
