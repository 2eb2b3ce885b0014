/*
 * Extension methods on chart and view models that turn the columns a user dropped onto chart areas
 * into query-ready fact columns, run grouped queries against the view's default DB session, and
 * rearrange series, axes, colour marks and stack options when a chart is stacked or split into
 * trellis panes. preparedFactColumn and its callers clone each drop column's fact column and
 * either suffix its friendly name with the drop column GUID or expand dates into level components.
 * The getDataFromIMDDB overloads and getDistinctValues pass those lists to DBQuery.
 * FormStackChart, checkDimColumnStack, FormTrellisChart and ChangeStackOption change the chart's
 * Series, Axis, drop columns and UnboundColumnsNew in place, with DecideStackOptions and
 * GetAxisMarkType choosing a stack mode per axis. The colour, marks, trendline and filter helpers
 * update series state from palettes, template marks, query results or JSON input.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using static Quest.Analytics.Model.ChartViewBase;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Holds no fields; every method works only on the objects passed in, and most of them change
    /// those objects in place.
    /// </summary>
    public static class ChartViewBaseExtensions
    {
        //Check the Given Factcolumn is exists in the view FactColumns
        public static bool isColumnInView(this ChartViewBase Chart, FactColumn fc)
        {
            // Gathers the fact column behind every drop column in every area, so a column dropped
            // in several areas appears several times.
            List<FactColumn> results = Chart.GetAllDropColumns().Select(v => v.Column).ToList<FactColumn>();
            // The match is by GUID only, so a clone of the column, or the same column with another
            // aggregate, also counts as being in the view.
            if (results.findColumnByGuid(fc.GUID) != null)
            {
                return true;
            }
            return false;

        }

        //Check if the chart is blank. 
        //If the chart is blank then whe should show infopage and backup different.
        public static bool IsChartBlank(this ChartViewBase Chart)
        {
            // Only the drop columns decide this; a chart with series, axes or containers but no
            // dropped column still counts as blank.
            if (Chart.GetAllDropColumns().Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //Check the given facetcolumn can be replacewith the oldcolumn in the view
        //This method checks the references in the view before replacing the column
        public static bool validateReplace(this ChartViewBase Chart, FactColumn oldcolumn, FactColumn newColumn, bool replacereferences)
        {
            // A separate working list lets the check simulate the replacement without touching the
            // chart's own drop columns.
            MirandaList<FactColumn> Columns = new MirandaList<FactColumn>();
            Columns.AddRange(Chart.GetAllDropColumns().Select(v => v.Column).ToList<FactColumn>());

            // The GUID lookup runs again inside the branch to find the index, so the first column
            // with the old GUID is the one replaced.
            if (Columns.findColumnByGuid(oldcolumn.GUID) != null)
            {
                // The new column is appended at the end rather than put at the old position; the
                // consistency check only sees the resulting set.
                Columns.RemoveAt(Columns.IndexOf(Columns.findColumnByGuid(oldcolumn.GUID)));
                Columns.Add(newColumn);
                // CheckViewConsistency with the Replace action gives the final answer once the old
                // column is swapped for the new one.
                return Chart.CheckViewConsistency(Columns, CheckAction.Replace);
            }
            else
            {
                // When the old column is not in the view, nothing is checked and the caller's
                // replacereferences flag becomes the result.
                if (replacereferences)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        public static MirandaList<FactColumn> preparedFactColumns(this ChartViewBase ch)
        {
            // Passing None for both areas means every drop area is included and none is ignored.
            return preparedFactColumns(ch, ChartDropArea.None, ChartDropArea.None);
        }
        public static MirandaList<FactColumn> preparedFactColumns(this ChartViewBase ch, ChartDropArea DropArea, ChartDropArea IgnoreDropArea = ChartDropArea.None)
        {
            MirandaList<FactColumn> retcolumn = new MirandaList<FactColumn>();
            // In the filter, None is a wildcard for DropArea and means "ignore nothing" for
            // IgnoreDropArea; for example DropArea None with IgnoreDropArea MarkColor gives every
            // column except those on colour.
            foreach (DropColumn dropColumn in ch.GetAllDropColumns().Where(f => (f.DropArea == DropArea || DropArea == ChartDropArea.None) && (f.DropArea != IgnoreDropArea || IgnoreDropArea == ChartDropArea.None)))
            {
                // Unbound grid columns are left out of the selected list; the query methods
                // receive unbound columns through a separate UnboundColumns list instead.
                if (dropColumn.Column.CalcType != CalculationTypes.UnboundGridColumn)
                {
                    // One drop column can yield several fact columns, such as custom hierarchy
                    // parts or one column per date level, so AddRange is used.
                    retcolumn.AddRange(ch.preparedFactColumn(dropColumn));
                }

            }
            return retcolumn;
        }

        /// <summary>
        /// Maps one drop column to the fact columns a query should select. Most branches suffix the
        /// clone's friendly name with "_" plus the drop column GUID, so the same field dropped
        /// twice gives two distinct result columns. updateMarkShowHide and updateMarkShapeValues
        /// later find a drop column's result column by searching for that GUID in FastTable column
        /// names.
        /// </summary>
        public static MirandaList<FactColumn> preparedFactColumn(this ChartViewBase ch, DropColumn dc)
        {
            MirandaList<FactColumn> retcolumn = new MirandaList<FactColumn>();
            // Custom hierarchy children are replaced by the component columns the drop column
            // reports, with no renaming.
            if (dc.Column.IsCustomHierarchyChildColumn())
            {
                retcolumn.AddRange(dc.GetCustomHierarchyComponent());
            }
            else
            {
                if (dc.Column.DataType == DataType.Date)
                {
                    // On the colour area a date stays one column named with the drop GUID, so each
                    // date value becomes its own colour value rather than being split into levels.
                    if (dc.DropArea == ChartDropArea.MarkColor)
                    {
                        FactColumn NewColumn = (FactColumn)dc.Column.Clone();
                        NewColumn.FriendlyName = NewColumn.FriendlyName + "_" + dc.GUID.ToString();
                        retcolumn.Add(NewColumn);
                    }
                    else
                    {

                        // A single column is possible only when both the drop column and its fact
                        // column stop at the full Date level; any other combination is expanded
                        // into level components.
                        if (dc.ExpandUpto == DateOptionView.Date && dc.Column.DateViewOption == DateOptionView.Date)
                        {
                            // Count and CountDistinct on a full date keep one column, named from
                            // DisplayName rather than FriendlyName; for example DisplayName "Order
                            // Date" gives "Order Date_" followed by the drop GUID.
                            if (dc.Column.Aggregate == AggregateType.Count || dc.Column.Aggregate == AggregateType.CountDistinct)
                            {
                                FactColumn NewColumn = (FactColumn)dc.Column.Clone();
                                NewColumn.FriendlyName = NewColumn.DisplayName + "_" + dc.GUID.ToString();
                                retcolumn.Add(NewColumn);
                            }
                            else
                            {
                                // Other aggregates on a full date still go through
                                // GetDateGroupColumns(true), which supplies the component columns
                                // for the drop column's level range.
                                retcolumn.AddRange(dc.GetDateGroupColumns(true));
                            }
                        }
                        else
                        {
                            retcolumn.AddRange(dc.GetDateGroupColumns(true));
                        }
                    }


                }
                else if (dc.Column.DataType == DataType.Time)
                {
                    // Time columns follow the same rules as dates, with the Time level taking the
                    // place of the Date level.
                    if (dc.DropArea == ChartDropArea.MarkColor)
                    {
                        FactColumn NewColumn = (FactColumn)dc.Column.Clone();
                        NewColumn.FriendlyName = NewColumn.FriendlyName + "_" + dc.GUID.ToString();
                        retcolumn.Add(NewColumn);
                    }
                    else
                    {

                        if (dc.ExpandUpto == DateOptionView.Time && dc.Column.DateViewOption == DateOptionView.Time)
                        {
                            if (dc.Column.Aggregate == AggregateType.Count || dc.Column.Aggregate == AggregateType.CountDistinct)
                            {
                                FactColumn NewColumn = (FactColumn)dc.Column.Clone();
                                NewColumn.FriendlyName = NewColumn.DisplayName + "_" + dc.GUID.ToString();
                                retcolumn.Add(NewColumn);
                            }
                            else
                            {
                                retcolumn.AddRange(dc.GetDateGroupColumns(true));
                            }
                        }
                        else
                        {
                            retcolumn.AddRange(dc.GetDateGroupColumns(true));
                        }
                    }
                }
                else
                {
                    // Working on a clone keeps dc.Column's own name, type and aggregate unchanged
                    // when they are adjusted below.
                    FactColumn NewColumn = (FactColumn)dc.Column.Clone();
                    // Unbound grid columns keep their friendly name without the drop GUID suffix.
                    if (NewColumn.CalcType != CalculationTypes.UnboundGridColumn)
                    {
                        NewColumn.FriendlyName = NewColumn.FriendlyName + "_" + dc.GUID.ToString();
                    }
                    // dropColumnInit turns treat-as-dimension columns into String and keeps the
                    // real type in FactColumnActualDataType; restoring it here lets the query see
                    // the original type. Both branches set the aggregate from the drop column,
                    // since the user can change it per drop.
                    if (dc.TreatAsDim)
                    {
                        NewColumn.DataType = dc.FactColumnActualDataType;
                        NewColumn.Aggregate = dc.ColumnAggregation;
                    }
                    else
                    {
                        NewColumn.Aggregate = dc.ColumnAggregation;
                    }
                    retcolumn.Add(NewColumn);
                }
            }
            return retcolumn;
        }

        /// <summary>
        /// A variant of the preparation used when sending columns elsewhere: unbound grid columns
        /// are dropped in the filter, columns with the same GUID and aggregate are added once, and
        /// date levels sharing one root column are merged into one continuous level range.
        /// </summary>
        public static MirandaList<FactColumn> preparedFactColumnForSendTo(this ChartViewBase ch, ChartDropArea DropArea)
        {
            MirandaList<FactColumn> retcolumn = new MirandaList<FactColumn>();
            foreach (DropColumn dropColumn in ch.GetAllDropColumns().Where(f => (f.DropArea == DropArea || DropArea == ChartDropArea.None) && !f.Column.CalcType.Equals(CalculationTypes.UnboundGridColumn)))
            {
                if (dropColumn.Column.IsCustomHierarchyChildColumn())
                {
                    retcolumn.AddRange(dropColumn.GetCustomHierarchyComponent());
                }
                else if (dropColumn.Column.DataType == DataType.Date || dropColumn.Column.DataType == DataType.Time)
                {
                    // Components are computed up front; the colour branch ignores them and the
                    // other branch may replace them after merging ranges.
                    List<FactColumn> dateComponants = dropColumn.GetDateGroupColumns(true);
                    if (dropColumn.DropArea == ChartDropArea.MarkColor)
                    {
                        FactColumn NewColumn = (FactColumn)dropColumn.Column.Clone();
                        NewColumn.FriendlyName = NewColumn.FriendlyName + "_" + dropColumn.GUID.ToString();
                        // A colour date is added only if no column already collected has the same
                        // GUID and an aggregate equal to this drop's aggregation.
                        if (!retcolumn.Any(f => f.GUID == dropColumn.Column.GUID && f.Aggregate == dropColumn.ColumnAggregation))
                        {
                            retcolumn.Add(NewColumn);
                        }
                    }
                    else
                    {
                        // With no components, a plain clone stands in so that dateComponants[0]
                        // below always exists.
                        if (dateComponants.Count == 0)
                        {
                            dateComponants.Add((FactColumn)dropColumn.Column.Clone());
                        }
                        // Only partial levels (neither full Date nor None) are checked for merging
                        // with levels from earlier drops of the same root date.
                        if (dropColumn.Column.DateViewOption != DateOptionView.Date && dropColumn.Column.DateViewOption != DateOptionView.None)
                        {
                            DateOptionView startingOption = DateOptionView.None;
                            DateOptionView endingOption = DateOptionView.None;
                            // Collects the columns already added that come from the same root
                            // date, in the order they were added.
                            var datecol = retcolumn.Where(f => f.GroupRootGuid == dropColumn.Column.GroupRootGuid);
                            if (datecol.Count() > 0 && datecol.LastOrDefault().DateViewOption != dropColumn.Column.DateViewOption)
                            {
                                // The range is widened on one side only. Example with level
                                // values: existing first 2 and last 3 and a new level 1 give start
                                // 1 and end 3; a new level 4 gives start 2 and end 4; a new level
                                // 2 between them leaves both None.
                                if (datecol.LastOrDefault().DateViewOption > dropColumn.Column.DateViewOption && datecol.FirstOrDefault().DateViewOption > dropColumn.Column.DateViewOption)
                                {
                                    startingOption = dropColumn.Column.DateViewOption;
                                    endingOption = datecol.LastOrDefault().DateViewOption;
                                }
                                else if (datecol.LastOrDefault().DateViewOption < dropColumn.Column.DateViewOption)
                                {
                                    startingOption = datecol.FirstOrDefault().DateViewOption;
                                    endingOption = dropColumn.Column.DateViewOption;
                                }
                                // Both ends must be set, otherwise the components computed earlier
                                // are used unchanged.
                                if (startingOption != DateOptionView.None && endingOption != DateOptionView.None)
                                {
                                    // The root column is looked up by group root GUID and dataset
                                    // name, and both it and the drop column are cloned so the
                                    // chart's objects keep their level settings.
                                    FactColumn fc = ch.getFactColumnFromGuidAndParentName(dropColumn.Column.GroupRootGuid, dropColumn.Column.ParentFactName);
                                    if (fc != null)
                                    {
                                        FactColumn newFactColumn = (FactColumn)fc.Clone();
                                        DropColumn newDC = (DropColumn)dropColumn.Clone();
                                        newDC.StartDateOptionView = startingOption;
                                        newDC.ExpandUpto = endingOption;
                                        // SetExpandLevel must run after the start and end levels
                                        // are set and before GetDateGroupColumns reads them.
                                        newDC.SetExpandLevel();
                                        newDC.Column = newFactColumn;
                                        dateComponants = newDC.GetDateGroupColumns(true);
                                    }
                                }
                            }
                        }
                        //  Introduced why not to send fc with date option or expand upto option is date
                        if (dateComponants.Count > 1)
                        {
                            retcolumn.RemoveAll(f => f.GroupRootGuid == dateComponants[0].GroupRootGuid);
                            retcolumn.AddRange(dateComponants);
                        }
                        else if (!retcolumn.Any(f => f.GUID == dateComponants[0].GUID))
                        {
                            retcolumn.AddRange(dateComponants);
                        }


                    }
                }
                else
                {
                    // Non-date columns get the drop GUID suffix like in preparedFactColumn,
                    // including unbound grid columns, which the filter above has already excluded.
                    FactColumn NewColumn = (FactColumn)dropColumn.Column.Clone();
                    NewColumn.FriendlyName = NewColumn.FriendlyName + "_" + dropColumn.GUID.ToString();

                    if (dropColumn.TreatAsDim)
                    {
                        NewColumn.DataType = dropColumn.FactColumnActualDataType;
                        NewColumn.Aggregate = dropColumn.ColumnAggregation;
                    }
                    else
                    {
                        NewColumn.Aggregate = dropColumn.ColumnAggregation;
                    }
                    // Whether the drop is on a mark area or tied to an unbound column, the column
                    // is added only when no column with the same GUID and aggregate exists; for
                    // example Sales as Sum on X and Sales as Sum on colour give one column, while
                    // Sales as Average adds a second.
                    if (ch.UnboundColumnsNew.Any(ubc => ubc.DCGUID == dropColumn.GUID.ToString()) || dropColumn.DropArea == ChartDropArea.MarkColor || dropColumn.DropArea == ChartDropArea.MarkLabel || dropColumn.DropArea == ChartDropArea.MarkShape || dropColumn.DropArea == ChartDropArea.MarkSize || dropColumn.DropArea == ChartDropArea.MarkText)
                    {
                        if (!retcolumn.Any(f => f.GUID == dropColumn.Column.GUID && f.Aggregate == dropColumn.ColumnAggregation))
                        {
                            retcolumn.Add(NewColumn);
                        }
                    }
                    else if (!retcolumn.Any(f => f.GUID == dropColumn.Column.GUID && f.Aggregate == dropColumn.ColumnAggregation))
                    {
                        retcolumn.Add(NewColumn);
                    }
                }
            }
            return retcolumn;
        }
        ///<summary>
        ///Gets Factcolumn corresponding to given FCguid and ParentFactName
        ///</summary> 
        public static FactColumn getFactColumnFromGuidAndParentName(this ViewDataBase view, Guid FCGuid, string parentFactName)
        {
            FactColumn fc;
            // Without a dataset name the first column with the GUID wins; with one, both GUID and
            // ParentFactName must match, which matters when several datasets share a column GUID.
            if (string.IsNullOrEmpty(parentFactName))
            {
                fc = view.AllFactColumns().Find(f => f.GUID == FCGuid);

            }
            else
            {
                fc = view.AllFactColumns().Find(f => f.GUID == FCGuid && f.ParentFactName == parentFactName);
            }

            // For bar charts whose style version is "2", the found column is given abbreviated
            // display with one decimal before it is returned.
            if (fc != null && view is BarChart)
            {
                if (((BarChart)view).getChartStyleVersion() == "2")
                {
                    fc.DisplayProperties.UseAbbreviate = true;
                    fc.DisplayProperties.Precision = 1;
                }
            }

            return fc;
        }


        //Gets the split coumns in all the views    
        public static List<FactColumn> getSplitFactColumns(this ChartViewBase ch)
        {
            List<FactColumn> measureCol = new List<FactColumn>();
            List<FactColumn> factcols = new List<FactColumn>();
            // Prepared columns come from each split drop zone in turn, with no area ignored.
            foreach (ChartDropArea chartDropArea in ch.SplitColumnsDropZone)
            {
                factcols.AddRange(ch.preparedFactColumns(chartDropArea, ChartDropArea.None));
            }
            foreach (FactColumn fc in factcols)
            {
                // Only dimension-like columns are kept: strings, treat-as-dimension columns, dates
                // and times.
                if (fc.DataType == DataType.String || fc.IsTreatAsDim || fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                {
                    measureCol.Add(fc);
                }
            }
            // For scatter plots every prepared split column is appended after that, numeric ones
            // included, so dimension-like columns appear in the list twice.
            if (ch is ScatterPlot)
            {
                foreach (FactColumn fc in factcols)
                {
                    measureCol.Add(fc);
                }
            }
            return measureCol;
        }

        ///<summary>
        ///Gets count of Rows in FastTable
        ///</summary>
        public static int getCountOfRows(this ChartViewBase ch, MirandaList<FactColumn> Columns)
        {
            DBSession session;
            // The session comes straight from the chart; this method adds or removes no temporary
            // columns itself.
            session = ch.getDefaultDBSession(); //Because We do not alter the Shared model any more.. Controller decides what to do and call AddTemporary & removeTempoarary before/after calling this method.
            DBQuery q = session.NewQuery();
            // Only the selected columns are set on the query; no filters, sorts or unbound columns
            // are passed here.
            q.SelectedColumns = Columns;
            if (Columns.Count != 0)
            {
                // The column cache is refreshed only for a non-empty column list.
                ch.UpdateColumnCache(Columns);
            }
            return q.GetCountOfRowsInResultSet();
        }

        ///<summary>
        ///Gets FastTable with given columns
        ///</summary>
        public static FastTable getDataFromIMDDB(this ChartViewBase ch, MirandaList<FactColumn> Columns, ChartDropArea IgnoreAreaForSort = ChartDropArea.None, MirandaList<UnboundColumn> UnboundColumns = null, Dictionary<FactColumn, string> ExtraFilter = null)
        {
            // A new list is built so the extra unbound columns do not get added to the chart's own
            // UnboundColumnsNew.
            MirandaList<UnboundColumn> UnboundColumnsModified = new MirandaList<UnboundColumn>();
            UnboundColumnsModified.AddRange(ch.UnboundColumnsNew);
            if (UnboundColumns != null)
            {
                UnboundColumnsModified.AddRange(UnboundColumns);
            }
            // The first overload only merges unbound columns and hands everything to the overload
            // below.
            return getDataFromIMDDB(ch, Columns, UnboundColumnsModified, IgnoreAreaForSort, ExtraFilter);
        }

        ///<summary>
        ///Gets FastTable with given columns
        ///</summary>
        public static FastTable getDataFromIMDDB(this ChartViewBase ch, MirandaList<FactColumn> Columns, MirandaList<UnboundColumn> UnboundColumns, ChartDropArea IgnoreAreaForSort, Dictionary<FactColumn, string> ExtraFilter = null)
        {
            // A null filter argument becomes an empty dictionary so the loop below needs no null
            // check.
            if (ExtraFilter == null)
            {
                ExtraFilter = new Dictionary<FactColumn, string>();
            }
            DBSession session = ch.getDefaultDBSession();
            DBQuery q = session.NewQuery();
            q.SelectedColumns = Columns;
            // The chart's filters are copied into a new dictionary, so the extra filters added
            // below are not stored in ch.FilterValues.
            q.FilterValues = ch.FilterValues != null ? new Dictionary<FactColumn, FilterParameters>(ch.FilterValues) : null;
            if (q.FilterValues == null)
            {
                q.FilterValues = new Dictionary<FactColumn, FilterParameters>();
            }
            foreach (KeyValuePair<FactColumn, string> KVP in ExtraFilter)
            {
                // Each extra filter is an "=" filter on one value, with the same All and None
                // placeholder lists used by GetFilterValues.
                FilterParameters fp = new FilterParameters("=", new List<string> { KVP.Value }, new List<string> { "All" }, new List<string> { "None" }, ValueSelectionType.valueList);
                // Dictionary.Add throws ArgumentException when the chart already filters on the
                // same FactColumn key.
                q.FilterValues.Add(KVP.Key, fp);
            }
            List<SortColumn> SortColumns = new List<SortColumn>();
            // A chart sort is kept when its drop column exists, is not in IgnoreAreaForSort and
            // its column is among the selected columns by name or internal name, or when it sorts
            // one of the unbound columns. For example, passing AddY drops every sort whose drop
            // column sits on AddY.
            SortColumns.AddRange(ch.SortColumns.Where(s => (ch.getDropColumnbySortColumn(s) != null && ch.getDropColumnbySortColumn(s).DropArea != IgnoreAreaForSort && Columns.FindByNameORInternalName(s.Column.Name, s.Column.InternalName) != null) || UnboundColumns.Find(u => u.Column != null && u.Column.GUID == s.Column.GUID) != null).ToList()); //Edited for task#24862  //UnboundException .. session may not have 'GetFactColumnByName(s.Column.Name)'
            q.SortColumns = SortColumns;
            q.View = ch;
            q.UnboundColumns = UnboundColumns;
            // Results are grouped by the dimension columns, so each distinct dimension combination
            // gives one row.
            q.ResultType = ResultType.GroupedByDimensions;
            if (Columns.Count != 0)
            {
                // As in getCountOfRows, the column cache is refreshed only when there are columns.
                ch.UpdateColumnCache(Columns);
            }
            return q.Execute();
        }

        ///<summary>
        ///Gets FastTable with given columns from view
        ///</summary>
        public static FastTable getDataFromIMDDB(this ViewDataBase view, MirandaList<FactColumn> Columns, MirandaList<UnboundColumn> UnboundColumns, DBSession session, ResultType resType)
        {
            // This overload uses the caller's session and result type and sets no filters, sorts
            // or view on the query.
            DBQuery q = session.NewQuery();
            q.ResultType = resType;
            q.SelectedColumns = Columns;
            q.UnboundColumns = UnboundColumns;
            FastTable ft = q.Execute();
            return ft;
        }
        //Update The List of Unbound columns 
        public static MirandaList<UnboundColumn> UpdateUnboundColumns(this ChartViewBase ch, ChartMarks marks = null)
        {
            foreach (UnboundColumn unboundColumn in ch.UnboundColumnsNew)
            {
                // Pane and split lists are cleared and rebuilt each call, so calling it twice
                // gives the same result rather than duplicates.
                unboundColumn.PaneColumns.Clear();
                unboundColumn.SplitColumns.Clear();
                foreach (DropColumn vals in ch.GetDropZoneColumns(ch.DimColumnsDropZone))
                {
                    // Only non-numeric or treat-as-dimension columns from the dimension zones
                    // become pane columns, and unbound grid columns are skipped.
                    if (vals.Column.DataType != DataType.Numeric || vals.TreatAsDim)
                    {
                        if (vals.Column.CalcType != CalculationTypes.UnboundGridColumn)
                        {
                            unboundColumn.PaneColumns.AddRange(ch.preparedFactColumn(vals));
                        }
                    }
                }
                foreach (DropColumn dropCol in ch.GetDropZoneColumns(ch.SplitColumnsDropZone))
                {
                    // Split columns follow the same dimension rule but without the unbound grid
                    // exclusion.
                    if (dropCol.Column.DataType != DataType.Numeric || dropCol.TreatAsDim)
                    {
                        unboundColumn.SplitColumns.AddRange(ch.preparedFactColumn(dropCol));
                    }
                }
                // The colour column of the given marks is added as a pane column; a null marks
                // argument or a missing colour column skips this step.
                if (marks?.Color.DroppedColumn != null)
                {
                    unboundColumn.PaneColumns.AddRange(ch.preparedFactColumn(marks.Color.DroppedColumn));
                }
            }
            // The chart's own list is returned after being changed in place, not a copy.
            return ch.UnboundColumnsNew;
        }
        //Get the Dropped Column on the basis of Sort Column
        public static DropColumn getDropColumnbySortColumn(this ChartViewBase ch, SortColumn sc)
        {
            DropColumn ret = null;
            // The loop does not stop at a match, so when several drop columns match, the last one
            // wins.
            foreach (DropColumn dc in ch.GetAllDropColumns())
            {
                if (sc.GUID == dc.GUID)
                {
                    ret = dc;
                }
                else if (dc.FColumnType == "CustomHiearachyColumn")
                {
                    if (dc.FCColumns.Find(s => s["GUID"] == sc.Column.GUID.ToString()) != null)
                    {
                        ret = dc;
                    }
                }
            }
            return ret;
        }

        public static Style GetDashboardStyle(this string stylename)
        {
            // Input matching no style returns NoStyle.
            Style retvar = Style.NoStyle;
            Array values = Enum.GetValues(typeof(Enums.Style));
            foreach (Enum val in values)
            {
                StyleInfoAttribute attrib = (StyleInfoAttribute)EnumHelper.GetAttributeOfType<StyleInfoAttribute>(val);
                // A style matches by either its display name or its enum name; the first match in
                // enum declaration order wins.
                if (attrib.StyleName == stylename || attrib.StyleEnumName == stylename)
                {
                    retvar = (Style)val;
                    break;
                }
            }
            return retvar;
        }


        //Gets all the chart makrs in the chart
        //For barchart it includes all the series marks
        public static List<ChartMarks> GetChartMarks(this ChartViewBase ch)
        {
            List<ChartMarks> retlist = new List<ChartMarks>();
            if (ch is BarChart)
            {
                // Bar charts return the marks of each series that has at least one colour mark
                // value; scatter plots return the chart-level marks, and every other chart type
                // gives an empty list.
                List<ChartMarks> seriesMarks = ch.Series.Where(s => s.Marks.Color.MarkValues.Count != 0).Select(m => m.Marks).ToList();
                retlist.AddRange(seriesMarks);
            }
            else if (ch is ScatterPlot)
            {
                retlist.Add(ch.Marks);
            }
            return retlist;
        }

        //Gets the chartseries where morethan one series available on same axis
        //grouped by axis and returns as one series for one axis
        public static List<ChartSeries> GetSeriesWithoutMarks(this ChartViewBase ch)
        {
            List<ChartSeries> series = new List<ChartSeries>();
            if (ch is BarChart || ch is CrossTabChart)
            {

                // Takes series that have marks but no colour mark values, that is, series not
                // broken down by a colour column.
                List<ChartSeries> AllSeriesDatawithoutmarks = ch.Series.Where(s => s.Marks != null && s.Marks.Color.MarkValues.Count == 0).ToList();
                var seriesDataAxisGroup = from s in AllSeriesDatawithoutmarks
                                          group s by s.OnAxisGUID into g
                                          select new { axis = g.Key, series = g };
                foreach (var seriesdata in seriesDataAxisGroup)
                {
                    // Only axes carrying two or more such series contribute; the result is one
                    // flat list of those series, not one entry per axis.
                    if (seriesdata.series.Count() > 1)
                    {
                        series.AddRange(seriesdata.series.ToList());
                    }
                }
            }
            return series;
        }

        //Returns the dictonaray with shape info
        public static Dictionary<string, ScatterPlotShapes> GetChartShapeVales(this ChartViewBase ch)
        {
            if (ch is ScatterPlot && ((ScatterPlot)ch).Marks != null)
            {
                // The scatter plot's own shape dictionary is returned, so changes to it affect the
                // chart; other chart types or missing marks give null.
                Dictionary<string, ScatterPlotShapes> retvales = ((ScatterPlot)ch).Marks.ShapeValues;
                return retvales;
            }
            return null;
        }

        ///<summary>
        /// Gets the default session of the chart
        ///</summary>
        public static DBSession getDefaultDBSession(this ChartViewBase ch)
        {
            return ch.DefaultDBSession;
        }

        ///<summary>
        /// Gets Data from given dimension of unbarrred chart
        ///</summary>
        public static List<string> getDistinctValues(this ChartViewBase ch, FactColumn fc)//if the passed variable need to be of with GUID.. use GetFactColumnByGuid...Non Unique Names
        {
            // By default filters are left out, so the values come from the unfiltered data.
            return getDistinctValues(ch, fc, false);
        }
        public static List<string> getDistinctValues(this ChartViewBase ch, FactColumn fc, bool IncludeFilter)   //if the passed variable need to be of with GUID.. use GetFactColumnByGuid...Non Unique Names
        {
            List<string> DistinctValues = new List<string>();

            // Values of an unbound grid column are read from a full grouped query over the view's
            // columns, since the column is computed over them rather than selected alone.
            if (fc.CalcType == CalculationTypes.UnboundGridColumn)
            {

                // Every prepared column is used except those on the colour area; colour columns
                // that an unbound column depends on are added back below.
                MirandaList<FactColumn> Columns = ch.preparedFactColumns(ChartDropArea.None, ChartDropArea.MarkColor);
                // These are the ordinary (non-unbound) columns on the colour area.
                List<DropColumn> calculatedColumns = ch.GetAllDropColumns().FindAll(d => d.DropArea == ChartDropArea.MarkColor && d.Column.CalcType != CalculationTypes.UnboundGridColumn);
                foreach (DropColumn tacolumn in calculatedColumns)
                {
                    // The unbound column depending on a colour column is found by a substring
                    // match of the colour column's friendly name in its expression; the first such
                    // unbound column is used.
                    UnboundColumn objUnbound = ch.UnboundColumnsNew.Find(u => u.Column.Expression.Contains(tacolumn.Column.FriendlyName));
                    if (objUnbound != null && objUnbound.Column != null)
                    {
                        FactColumn objfc = (FactColumn)tacolumn.Column.Clone();
                        // With more than one dataset the name gets "." and the dataset's friendly
                        // name, except for columns from "Shared"; with one dataset it gets the
                        // same "_" and drop GUID suffix that preparedFactColumn uses.
                        if (ch.AllDatasets.Count > 1)
                        {
                            if (objfc.ParentFactName != "Shared")
                            {
                                objfc.FriendlyName = objfc.FriendlyName + "." + ch.AllDatasets.getDatasetFriendlyNameByName(objfc.ParentFactName);      //Provide proper columns as dependent...if any dataset is shared the name is provided as Shared
                            }
                        }
                        else
                        {
                            objfc.FriendlyName = objfc.FriendlyName + "_" + tacolumn.GUID.ToString();
                        }

                        // The column goes right after the dimension-like columns, and ColIndex is
                        // stored one higher; for example, with Region and Year before Sales, it is
                        // inserted at position 2 and ColIndex becomes 3.
                        int colPosition = Columns.Count(f => f.DataType != DataType.Numeric || f.IsTreatAsDim);
                        // A column whose friendly name is already in the list is not inserted
                        // again and ColIndex is left unchanged.
                        if (Columns.FindAll(f => f.FriendlyName == objfc.FriendlyName).Count == 0)
                        {
                            Columns.Insert(colPosition, objfc);
                            objUnbound.ColIndex = colPosition + 1;
                        }
                    }
                }

                UnboundColumn unb = ch.UnboundColumnsNew.Find(u => u.Column.GUID == fc.GUID);
                // ColName is the unbound column's friendly name with "_" and its drop GUID
                // appended, unless the name already contains that GUID.
                string ColName = unb.Column.FriendlyName.Contains(unb.DCGUID) ? unb.Column.FriendlyName : unb.Column.FriendlyName + "_" + unb.DCGUID;
                FastTable ft = null;

                // Sorts on the value axis area are ignored: AddY for a vertical chart and AddX
                // otherwise.
                if (ch.Property.DisplayAxis == ChartDisplayAxis.Vertical)
                {
                    ft = ch.getDataFromIMDDB(Columns, ChartDropArea.AddY);
                }
                else
                {
                    ft = ch.getDataFromIMDDB(Columns, ChartDropArea.AddX);
                }

                // Values are read as strings and kept in first-seen order; duplicates from
                // different dimension groups are skipped.
                foreach (var row in ft.Rows)
                {
                    if (!DistinctValues.Contains((row[ft.Columns.IndexOf(ColName)]).ToString()))
                    {
                        DistinctValues.Add((row[ft.Columns.IndexOf(ColName)]).ToString());
                    }
                }
            }
            else
            {
                //#24320 #24317
                DBSession tmpSession = null;
                // Without IncludeFilter the query runs on a session copy without filters, so the
                // list offers all values and not just the filtered ones.
                if (!IncludeFilter)
                    tmpSession = ch.DefaultDBSession.CloneWithOutFilters();
                else
                    tmpSession = ch.DefaultDBSession;

                DBQuery query = tmpSession.NewQuery();
                SortColumn sortColumn = null;
                // For a date at a partial level, a drop column is rebuilt from the root date
                // column so its level components can be generated; only the component for the
                // requested level is selected. Components are indexed by level value minus one, so
                // level value 3 picks component 2.
                if (fc.DataType == DataType.Date && fc.DateViewOption != DateOptionView.Date)
                {
                    FactColumn refColumn = ch.AllFactColumns().findColumnByGuid(fc.GroupRootGuid);
                    DropColumn dc = ch.dropColumnInit(refColumn, ChartDropArea.MarkColor);      //Need to initialise Dropcolumn as the identified Fc does not have the enough properties to create Date Components
                    dc.ExpandUpto = fc.DateViewOption;
                    dc.Column.DateViewOption = DateOptionView.Date;
                    dc.SetExpandLevel();
                    sortColumn = new SortColumn(dc, true);
                    // Ascending order is set only on the sort entry for the requested level, using
                    // the same minus-one indexing.
                    sortColumn.DateSotringColumnInfo[(int)fc.DateViewOption - 1].SortingOrder = SortColumnSortingOrder.Asc;
                    query.SelectedColumns.Add(dc.GetDateGroupColumns(true)[(int)fc.DateViewOption - 1]);  //Grouping should be done in date option we are considering
                }
                else if (fc.DataType == DataType.Time && fc.DateViewOption != DateOptionView.Time)
                {
                    FactColumn refColumn = ch.AllFactColumns().findColumnByGuid(fc.GroupRootGuid);
                    DropColumn dc = ch.dropColumnInit(refColumn, ChartDropArea.MarkColor);      //Need to initialise Dropcolumn as the identified Fc does not have the enough properties to create Date Components
                    dc.ExpandUpto = fc.DateViewOption;
                    dc.Column.DateViewOption = DateOptionView.Time;
                    dc.SetExpandLevel();
                    sortColumn = new SortColumn(dc, true);
                    sortColumn.DateSotringColumnInfo[(int)fc.DateViewOption - 1].SortingOrder = SortColumnSortingOrder.Asc;
                    query.SelectedColumns.Add(dc.GetDateGroupColumns(true)[(int)fc.DateViewOption - 1]);  //Grouping should be done in date option we are considering
                }
                else
                {
                    // Other columns are selected alone and sorted ascending on themselves.
                    sortColumn = new SortColumn(fc, SortColumnSortingOrder.Asc, new List<string>());
                    query.SelectedColumns.Add(fc);
                }


                query.SortColumns = new List<SortColumn>() { sortColumn };
                // Grouping one selected column gives one row per distinct value, so no duplicate
                // check is needed here.
                query.ResultType = ResultType.GroupedByDimensions;
                // Any exception while reading is caught and dropped, and the values read before it
                // are returned, possibly none.
                try
                {
                    foreach (FastRow row in query.ExecuteReader())
                    {
                        // Each row has only the one selected column, so index 0 is the value.
                        DistinctValues.Add((row[0]).ToString());
                    }
                }
                catch (Exception)
                {

                }

            }
            return DistinctValues;
        }

        ///<summary>
        /// Gets Axis By AxisGuid
        ///</summary>
        public static ChartAxis getAxisFromGuid(this ChartViewBase ch, String GUID)
        {
            // Primary axes are searched first by GUID string.
            ChartAxis ax = ch.Axis.FirstOrDefault(f => f.GUID.ToString() == GUID);

            if (ax == null)
            {
                // If no primary axis matches, the dual axis with that GUID is returned, not the
                // primary axis that owns it; no match in either gives null.
                ax = ch.Axis.FirstOrDefault(f => f.DUAL_AXIS != null ? f.DUAL_AXIS.GUID.ToString() == GUID : false);
                ax = ax != null ? ax.DUAL_AXIS : null;
            }

            return ax;
        }

        //Creates a Factcolumn to DropColumn
        public static DropColumn dropColumnInit(this ChartViewBase ch, FactColumn fc, ChartDropArea dropArea)  //Aggregation type to be changed
        {
            // This overload never forces treat-as-dimension; numeric group members may still
            // become dimensions below.
            return dropColumnInit(ch, fc, dropArea, false);
        }

        //Creates a Factcolumn to DropColumn
        public static DropColumn dropColumnInit(this ChartViewBase ch, FactColumn fc, ChartDropArea dropArea, bool SetTreatAsDim)  //Aggregation type to be changed
        {
            // The fact column is cloned, so later changes to dc.Column do not reach fc, which is
            // kept unchanged in RawFactColumn.
            DropColumn dc = new DropColumn(ch);
            dc.Column = (FactColumn)fc.Clone();
            // Style7 charts have their chart colour marks set to solid each time a drop column is
            // created.
            if (ch.Style == ElementStyle.Style7)
            {
                ch.Marks.Color.IsSolidColor = true;
            }
            // The real type is recorded before any change to String, so later steps can restore
            // it.
            dc.FactColumnActualDataType = fc.DataType;
            // Numeric group members are always treated as dimensions; on scatter plots their type
            // is also changed to String here.
            if (dc.Column.IsGroupMember && dc.Column.DataType == DataType.Numeric)
            {
                dc.Column.IsTreatAsDim = true;
                if (ch.DefaultChartType == ChartType.ScatterPlotChart)
                {
                    dc.FactColumnActualDataType = dc.Column.DataType;
                    dc.Column.DataType = DataType.String;
                }

            }
            if (SetTreatAsDim)
            {
                dc.Column.IsTreatAsDim = true;
            }
            // A treat-as-dimension column loses its aggregate and is typed String, with the real
            // type kept; for example numeric Age becomes String with FactColumnActualDataType
            // Numeric and ColumnAggregation None, and preparedFactColumn restores Numeric when
            // querying.
            if (dc.Column.IsTreatAsDim)
            {
                dc.Column.Aggregate = AggregateType.None;
                dc.FactColumnActualDataType = fc.DataType;
                dc.Column.DataType = DataType.String;
            }
            dc.RawFactColumn = fc; //Needed to recover from reset
            dc.DropArea = dropArea;
            // The drop column's aggregation is copied after the treat-as-dimension change, so it
            // is None for such columns.
            dc.ColumnAggregation = dc.Column.Aggregate;
            dc.Alias = fc.EditableName;
            return dc;
        }

        //Creats a Factcolumn to DropColumn
        public static DropColumn dropColumnInit(this ChartViewBase ch, FactColumn fc, ChartDropArea dropArea, DateOptionView DateViewOption)  //Aggregation type to be changed 
        {
            DropColumn dc = dropColumnInit(ch, fc, dropArea);
            // Full Date starts and ends at Date; any other option expands from Year down to the
            // given level.
            if (DateViewOption == DateOptionView.Date)
            {
                dc.StartDateOptionView = DateOptionView.Date;
                dc.ExpandUpto = DateOptionView.Date;
            }
            else
            {
                dc.StartDateOptionView = DateOptionView.Year;
                dc.ExpandUpto = DateViewOption;
            }
            return dc;
        }

        public static DropColumn dropColumnGroupInit(this ChartViewBase ch, FactColumn fc, DropColumn objDropColumn)
        {
            // Builds a drop column for a member of a column group, always as a treat-as-dimension
            // column placed in the same area as objDropColumn.
            DropColumn dc = new DropColumn(ch);
            dc.Column = (FactColumn)fc.Clone();
            dc.Column.IsTreatAsDim = true;//Task#20847
            dc.RawFactColumn = fc; //Needed to recover from reset
            dc.DropArea = objDropColumn.DropArea;
            dc.IsInGroupedColumn = true;
            // Non-measure columns keep their aggregate in ColumnAggregation, while measures lose
            // it entirely below; unlike dropColumnInit, the data type is not changed to String.
            dc.ColumnAggregation = fc.Aggregate; //Task #20847
            if (GetColumnType(fc.DataType) == ColumnType.Measure)
            {
                dc.Column.Aggregate = AggregateType.None;
                dc.ColumnAggregation = AggregateType.None; //Task #20847
            }

            return dc;
        }


        ///<summary>
        /// Gets colummntype for given factcolumn
        ///</summary>
        public static ColumnType GetColumnType(DataType Type)
        {
            // Only the five listed numeric types count as measures; every other type, including
            // Date, Time and String, is a dimension.
            switch (Type)
            {
                case DataType.Float:
                case DataType.Decimal:
                case DataType.Numeric:
                case DataType.Smallint:
                case DataType.Tinyint:
                    return ColumnType.Measure;
                default:
                    return ColumnType.Dimension;
            }
        }


        ///<summary>
        /// Gets Next Available Color in the given color palette
        ///</summary>
        public static Color getNextAvailableColor(this ChartViewBase ch, ChartAxis OnAxis, ColorPalettes cp)
        {

            // The search always starts at palette position 0, so the lowest free colour is
            // returned.
            int colorPosition = 0;
            Color retColor = cp[colorPosition];
            Boolean colorexists = false;
            do
            {
                colorexists = false;
                // Series on the axis, on its parent axis, or, when the axis is not itself a dual
                // axis, on its dual axis are checked for clashes.
                foreach (ChartSeries chartSeries in ch.Series.Where(f => f.OnAxis == OnAxis || (OnAxis.ParentAxis != null && f.OnAxis == OnAxis.ParentAxis) || (!OnAxis.IS_DUAL_AXIS && f.OnAxis == OnAxis.DUAL_AXIS)))
                {
                    // A series with no colour column uses its single colour; otherwise, and also
                    // when its single colour differs, each of its colour mark values is checked.
                    if (chartSeries.Marks.Color.DroppedColumn == null && chartSeries.Marks.Color.Color == retColor)
                    {
                        colorexists = true;
                        break;
                    }
                    else
                    {
                        foreach (SeriesMarkValue smv in chartSeries.Marks.Color.MarkValues)
                        {
                            if (smv.Color == retColor)
                            {
                                colorexists = true;
                                break;
                            }
                        }
                    }
                }
                // On a clash the next palette position is tried and all series are checked again;
                // for example, with palette colours 0 and 1 in use the result is colour 2.
                if (colorexists)
                    colorPosition++;
                retColor = cp[colorPosition];
            } while (colorexists);

            return retColor;
        }

        public static void UpdateChartHTMLName(this ChartViewBase chart, String newName, String OldViewName, bool isFromCopyView)
        {
            if (chart.Containers.ContainsKey("Header")) // variable name will be Header
            {
                string oldName = chart.Containers["Header"].GetPureText();
                // The header is replaced only while its plain text still equals the old view name,
                // so a header the user changed keeps its text.
                if (OldViewName == oldName)
                {
                    chart.Containers["Header"].Html = newName;
                }
            }
        }
        public static void UpdateChartHTMLName(this ChartViewBase chart, String newName)
        {
            if (chart.Containers.ContainsKey("Header")) // variable name will be Header
            {
                string oldName = chart.Containers["Header"].GetPureText();
                // The pattern counts the text pieces between HTML tags in the header.
                Regex regex = new Regex(">(.*?)<");
                MatchCollection collection = regex.Matches(chart.Containers["Header"].Html);
                // With exactly one text piece, the old text is replaced inside the markup so
                // formatting stays; for example "<b>Sales</b>" renamed to Revenue becomes
                // "<b>Revenue</b>". With no piece or several, the whole HTML becomes the plain new
                // name.
                if (collection.Count == 1)
                {
                    chart.Containers["Header"].Html = chart.Containers["Header"].Html.Replace(oldName, newName);
                }
                else
                {
                    chart.Containers["Header"].Html = newName;
                }

            }
        }

        ///<summary>
        /// Gets Next Available Color for pie Chart
        ///</summary>
        public static Color getNextAvailableColor(this ChartViewBase ch, string selectedPalette, PieLegend Legend, int index, bool checkFordDuplicate = true)
        {
            Color retColor = System.Drawing.Color.Black;
            // The palette is looked up by name among all palettes loaded from the chart's palette
            // file.
            ColorPalettes cp = ColorPalettes.GetAllColorPalette(ch.ColorPaletteFilePath)[selectedPalette];
            // Starting from the given index, the index moves forward until a palette colour not
            // used by any legend item is found; with checkFordDuplicate false, the colour at the
            // given index is returned at once.
            while (true)
            {
                retColor = cp[index];
                if (!checkFordDuplicate || Legend.LegendItems.Where(f => f.Color == retColor).Count() == 0)
                {
                    break;
                }
                index++;
            }
            return retColor;
        }
        ///<summary>
        /// Gets Next Available Color for any chart
        ///</summary>
        public static Color getNextAvailableColor(this ChartViewBase ch, string selectedPalette, ChartSeries series)
        {
            ColorPalettes cp = ColorPalettes.GetAllColorPalette(ch.ColorPaletteFilePath)[selectedPalette];

            // Like the axis-based overload, the search starts at palette position 0 and moves up
            // until no checked series uses the colour.
            int colorPosition = 0;
            Color retColor = cp[colorPosition];
            Boolean colorexists = false;
            do
            {
                colorexists = false;
                foreach (ChartSeries chartSeries in ch.Series)
                {
                    // With a series given, only series on the same axis or linked to it through a
                    // dual axis either way are checked; a null series checks every series in the
                    // chart.
                    if (series != null)
                    {
                        bool onsameaxis = (series.OnAxis.GUID == chartSeries.OnAxis.GUID) ||
                            (series.OnAxis.DUAL_AXIS != null && series.OnAxis.DUAL_AXIS.GUID == chartSeries.OnAxis.GUID) ||
                            (chartSeries.OnAxis.DUAL_AXIS != null && chartSeries.OnAxis.DUAL_AXIS.GUID == series.OnAxis.GUID);
                        if (!onsameaxis)
                            continue;
                    }
                    if (chartSeries.Marks.Color.DroppedColumn == null && chartSeries.Marks.Color.Color == retColor)
                    {
                        colorexists = true;
                        break;
                    }
                    else
                    {
                        // Shown mark values are checked first, but any match counts whether shown
                        // or not.
                        foreach (SeriesMarkValue smv in chartSeries.Marks.Color.MarkValues.OrderBy(f => f.Show ? 0 : 1))
                        {
                            if (smv.Color == retColor)
                            {
                                colorexists = true;
                                break;
                            }
                        }
                    }
                }
                if (colorexists)
                    colorPosition++;
                retColor = cp[colorPosition];
            } while (colorexists);

            return retColor;
        }

        ///<summary>
        /// Finds a MarksElement by Guid
        ///</summary>
        public static IMarksElement findMarksElement(this ChartViewBase ch, Guid ElementGuid)
        {
            // The chart itself is the match for its view GUID; otherwise a series with that GUID
            // is returned, and null if neither matches.
            if (ch.ViewGuid == ElementGuid)
            {
                return ch;
            }
            foreach (ChartSeries cs in ch.Series)
            {
                if (cs.GUID == ElementGuid)
                {
                    return cs;
                }
            }
            return null;
        }

        ///<summary>
        /// Checks whether the given Guid is the Guid of the view
        ///</summary>
        public static bool GlobalStack(this ChartViewBase ch, Guid ElementGuid)
        {
            bool retVal = false;
            // True only when the GUID is the view's own GUID; series GUIDs never match here.
            if (ch.ViewGuid == ElementGuid)
            {
                retVal = true;
            }
            return retVal;
        }


        ///<summary>
        /// Update chart type to string based on dropped columns and the split columns
        ///</summary>
        public static bool FormStackChart(this ChartViewBase ch, bool AdjustDimsection)
        {
            bool retVal = false;
            bool isDimColumnInSplit = false;
            List<DropColumn> dropColumns = ch.GetAllDropColumns();
            List<DropColumn> splitColumns = new List<DropColumn>();
            // Collects the dimension-like drop columns on the split zones: strings,
            // treat-as-dimension columns, dates and times.
            foreach (DropColumn dp in dropColumns)
            {
                if (ch.SplitColumnsDropZone.IndexOf(dp.DropArea) != -1)
                {
                    if (dp.Column.DataType == DataType.String || dp.Column.IsTreatAsDim || dp.Column.DataType == DataType.Date || dp.Column.DataType == DataType.Time)
                    {
                        isDimColumnInSplit = true;
                        splitColumns.Add(dp);
                    }
                }
            }
            // The axis of the first series is the reference, found either directly or as the owner
            // of that dual axis; at least one series is expected.
            ChartAxis ax = ch.Axis.FirstOrDefault(f => f == ch.Series[0].OnAxis);
            if (ax == null)
            {
                ax = ch.Axis.FirstOrDefault(f => f.DUAL_AXIS == ch.Series[0].OnAxis);
            }
            // The first series' drop column supplies the drop area given to series moved onto the
            // reference axis.
            DropColumn measureColumnDropColumn = ch.Series[0].DropColumn;
            List<ChartSeries> SeriesList = new List<ChartSeries>();
            // The series are copied because RemoveColumn and AddColumn change ch.Series while the
            // loops run.
            SeriesList.AddRange(ch.Series);
            // With a split dimension and AdjustDimsection set, only the first split dimension
            // leaves the split zone and becomes the colour column of every series.
            if (isDimColumnInSplit && AdjustDimsection)
            {
                DropColumn temCol = splitColumns[0];
                ch.RemoveColumn(temCol);
                foreach (ChartAxis chartAx in ch.Axis)
                {
                    foreach (ChartSeries cs in SeriesList)
                    {
                        if (cs.OnAxis == chartAx || cs.OnAxis == chartAx.DUAL_AXIS)
                        {
                            temCol.DropArea = ChartDropArea.MarkColor;
                            FactColumn tempFC = temCol.RawFactColumn;
                            // For a date or time at a partial level, the raw column's component at
                            // ExpandUpto is put on colour instead of the whole date.
                            if ((temCol.Column.DataType == DataType.Date && temCol.ExpandUpto != DateOptionView.Date) || (temCol.Column.DataType == DataType.Time && temCol.ExpandUpto != DateOptionView.Time))
                            {
                                tempFC = temCol.RawFactColumn.DateComponents[temCol.ExpandUpto];
                            }
                            // The colour column is added once for each series on each axis, and
                            // each of those series' colour marks is set to stack.
                            DropColumn newDc = ch.AddColumnOnColor(tempFC, cs, false);

                            cs.Marks.Color.StackOption = StackOptions.Stack;
                            chartAx.SyncDualAxis = true; //Added for #37516 to handle from backend when we drag and drop a column on x axis from split column.
                            retVal = true;

                        }
                    }
                }
            }
            else
            {
                // Otherwise a dimension is first tried as the colour stack; only if that did not
                // happen are the series on other axes merged onto the reference axis.
                bool isonlydimension = ch.checkDimColumnStack();
                if (!isonlydimension)
                {
                    foreach (ChartSeries cs in SeriesList)
                    {
                        ChartDropArea originalDropArea = cs.DropColumn.DropArea;
                        // Each series not on the reference axis or its dual is removed and added
                        // again onto the reference axis.
                        if (!(cs.OnAxis == ax || cs.OnAxis == ax.DUAL_AXIS))
                        {
                            DropColumn markColumn = cs.Marks.Color.DroppedColumn;
                            // Unbound columns tied to the series' drop column are taken before
                            // removal and appended again after it is re-added, so the moved column
                            // keeps them.
                            List<UnboundColumn> BoundColums = ch.UnboundColumnsNew.FindAll(f => f.DCGUID == cs.DropColumn.GUID.ToString());
                            ch.RemoveColumn(cs.DropColumn);
                            DropColumn DC = cs.DropColumn;
                            // Dual-area columns switch the target to the reference axis's dual
                            // axis, and that switch stays for the series handled after it; others
                            // take the first series' drop area.
                            if (DC.DropArea == ChartDropArea.DualY || DC.DropArea == ChartDropArea.DualX)
                            {
                                ax = ax.DUAL_AXIS;
                            }
                            else
                            {
                                DC.DropArea = measureColumnDropColumn.DropArea;
                            }
                            ChartSeries origSeries = cs;
                            ch.AddColumn(cs.DropColumn, ax);
                            
                            //Adding Unbound Columns..
                            ch.UnboundColumnsNew.AddRange(BoundColums);
                            
                            // The re-added series is found by its drop column, then gets the
                            // original's trend lines, name, marks and a cloned colour.
                            ChartSeries retSeries = ch.Series.FirstOrDefault(s => s.DropColumn == DC); //Get the successfully added series for updating it with originalSeries description
                            retSeries.SHOW_TREND_LINE = origSeries.SHOW_TREND_LINE;
                            retSeries.SHOW_TREND_LINE_ORIGINAL = origSeries.SHOW_TREND_LINE_ORIGINAL;
                            retSeries.TrendLines = origSeries.TrendLines;
                            retSeries.SeriesName = origSeries.SeriesName;
                            retSeries.Marks.UpdateMarks(origSeries.Marks);
                            retSeries.Marks.Color = (MarksColor)origSeries.Marks.Color.Clone();
                            // A colour column the series had before is added again to the re-added
                            // series as a stacked colour.
                            if (markColumn != null)
                            {
                                ChartSeries SeriesForMarks = ch.Series.FirstOrDefault(Ns => Ns.DropColumn == cs.DropColumn);
                                ch.AddDropColumnoncolor(markColumn, SeriesForMarks, true, StackOptions.Stack);
                            }

                            retVal = true;
                        }
                    }
                }
                // Sync is set on the reference axis, or on the dual axis if the loop switched to
                // it.
                ax.SyncDualAxis = true;

            }

            // With a single axis, it and its dual axis are always set to stack, whatever happened
            // above.
            if (ch.Axis.Count == 1)
            {
                ch.Axis[0].AxisStackOptions = StackOptions.Stack;
                if (ch.Axis[0].DUAL_AXIS != null)
                {
                    ch.Axis[0].DUAL_AXIS.AxisStackOptions = StackOptions.Stack;
                }
            }
            return retVal;
        }

        public static bool checkDimColumnStack(this ChartViewBase ch)
        {
            bool retVal = false;             //Check on y axis
            // Applies only to charts with one axis and one series; any other chart returns false
            // at once.
            if (ch.Axis.Count == 1 && ch.Series.Count == 1)
            {

                // Something must already ask for stacking or overlay, either the chart's colour
                // marks or the single axis.
                bool hasDimensionalColumn = ch.Marks.Color.StackOption == StackOptions.Stack || ch.Marks.Color.StackOption == StackOptions.Overlay || ch.Axis[0].AxisStackOptions == StackOptions.Stack || ch.Axis[0].AxisStackOptions == StackOptions.Overlay;
                if (hasDimensionalColumn)
                {
                    List<DropColumn> dimCols = new List<DropColumn>();
                    dimCols.AddRange(ch.DimColumns.Keys);
                    DropColumn colorcol = ch.Series[0].Marks.Color.DroppedColumn;
                    // Triggers with two or more dimension columns, or with one dimension that is a
                    // date or time.
                    if (dimCols.Count > 1 || (dimCols.Count == 1 && (dimCols[0].Column.DataType == DataType.Date || dimCols[0].Column.DataType == DataType.Time)))
                    {
                        //if there are multiple dimension columns, move last one to color
                        DropColumn lastDim = ch.DimColumns.OrderByDescending(f => f.Value.position).Select(f => f.Key).Last(d => !d.Column.IsCustomHierarchyChildColumn());  //Since now MirandaCollection sorts always in asecnding order no need to apply mincolum for x axis.Instead using last column as lastdim


                        // A date or time dimension moves to colour only when the series has no
                        // colour column yet.
                        if (lastDim.Column.DataType == DataType.Date || lastDim.Column.DataType == DataType.Time)
                        {
                            if (colorcol == null)
                            {
                                // For a partial level the component at ExpandUpto goes to colour,
                                // marked with that level.
                                FactColumn dateComponent = (FactColumn)lastDim.Column.Clone();
                                if (lastDim.ExpandUpto != DateOptionView.Date)
                                {
                                    dateComponent = dateComponent.DateComponents[lastDim.ExpandUpto];
                                    dateComponent.DateViewOption = lastDim.ExpandUpto;
                                }
                                // A drop covering a single level is removed; otherwise its
                                // ExpandUpto steps back one level in enum order, so the axis keeps
                                // the coarser levels and colour shows the finest one.
                                if (lastDim.StartDateOptionView == lastDim.ExpandUpto)
                                {
                                    ch.RemoveColumn(lastDim);
                                }
                                else
                                {
                                    lastDim.ExpandUpto -= 1;
                                }
                                ch.AddColumnOnColor(dateComponent, ch.Series[0], false);
                                retVal = true;
                            }
                        }
                        else
                        {
                            // If the current colour column is also one of the dimension columns,
                            // that one is moved instead of the one chosen above.
                            DropColumn ExistingColorCol = null;
                            if (colorcol != null)
                            {
                                ExistingColorCol = ch.DimColumns.FirstOrDefault(d => d.Key.Column.GUID == colorcol.Column.GUID).Key;
                            }
                            if (ExistingColorCol != null)
                            {
                                lastDim = ExistingColorCol;
                            }
                            // A move happens only when there is no colour column yet or the colour
                            // column repeats a dimension; otherwise the chart is left as it is.
                            if (colorcol == null || ExistingColorCol != null)
                            {
                                lastDim.DropArea = ChartDropArea.MarkColor;
                                ChartSeries oldseries = ch.Series[0];



                                // The column is taken off its area before being added on colour
                                // with stacking for the one series.
                                ch.RemoveColumn(lastDim);
                                ch.AddDropColumnoncolor(lastDim, ch.Series[0], false, StackOptions.Stack);



                                retVal = true;
                            }
                        }
                    }
                }
            }
            else
            {
                return retVal;
            }
            return retVal;
        }

        public static bool FormTrellisChart(this ChartViewBase ch, ChartAxis ax)
        {
            bool retVal = true;
            List<ChartSeries> SeriesToConvert = new List<ChartSeries>();
            List<ChartSeries> SeriesList = new List<ChartSeries>();
            ChartSeries template = ch.Series[0];
            // The first series' trend line visibility is reset to its saved original before
            // splitting.
            template.SHOW_TREND_LINE = template.SHOW_TREND_LINE_ORIGINAL;
            // Series are copied because FormTrellisOFseries changes series, axes and drop columns
            // during the loop.
            SeriesList.AddRange(ch.Series);
            foreach (ChartSeries cs in SeriesList)
            {
                // With no axis given, every series is split relative to whatever series is first
                // in the chart at that moment.
                if (ax == null)    //if default axis is not mentioned,. Just form chart with all series.
                {
                    FormTrellisOFseries(ch, cs, ch.Series[0]);
                }
                else if (cs.OnAxis == ax || (ax.DUAL_AXIS != null && ax.DUAL_AXIS == cs.OnAxis))
                {
                    SeriesToConvert.Add(cs);
                }
            }
            if (SeriesToConvert.Count > 0)
            {
                //Reassign series
                foreach (ChartSeries cs in SeriesToConvert)
                {
                    FormTrellisOFseries(ch, cs, SeriesToConvert[0]);
                }
                template = SeriesToConvert[0];
            }
            // The default title "Series Value" is replaced by the template column's editable name,
            // or its friendly name when that is empty.
            if (template.OnAxis.TITLE == "Series Value") //#37970 - Change axis title when split is applicable - Text inside the text cell displayed as Invalid - Fix
            {
                template.OnAxis.TITLE = string.IsNullOrEmpty(template.DropColumn.Column.EditableName) ? template.DropColumn.Column.FriendlyName : template.DropColumn.Column.EditableName;
            }


            if (ax != null)
            {
                // Bar axes get Standard, area axes Overlay, and any other mark type Standard; the
                // dual axis gets the same.
                StackOptions so = StackOptions.Standard;
                if (ch.GetAxisMarkType(ax) == ChartType.BarChart)
                {
                    so = StackOptions.Standard;
                }
                else
                {
                    if (GetAxisMarkType(ch, ax) == ChartType.AreaChart)
                    {
                        so = StackOptions.Overlay;
                    }
                }
                ax.AxisStackOptions = so;
                if (ax.DUAL_AXIS != null)
                {
                    ax.DUAL_AXIS.AxisStackOptions = so;
                }
            }
            // Always returns true.
            return retVal;
        }


        public static void FormTrellisOFseries(this ChartViewBase ch, ChartSeries cs, ChartSeries FirstSeries)
        {
            DropColumn col = cs.DropColumn;
            DropColumn FirstSeriesDim = FirstSeries.DropColumn;
            // The first series keeps its axis; every other series on the same axis or its dual
            // gets a new axis of its own.
            if (cs.DropColumn != FirstSeriesDim)
            {
                if (cs.OnAxis == FirstSeries.OnAxis || (FirstSeries.OnAxis.DUAL_AXIS != null && cs.OnAxis == FirstSeries.OnAxis.DUAL_AXIS))
                {
                    ChartSeries seriesToAdd = cs;
                    ChartAxis newAxis = ch.CreateAxis();
                    // Vertical charts get tall narrow axes and others get shorter wider ones.
                    if (ch.Property.DisplayAxis == ChartDisplayAxis.Vertical)
                    {
                        newAxis.Height = 600;
                        newAxis.Width = 65;
                    }
                    else
                    {
                        newAxis.Height = 300;
                        newAxis.Width = 75;
                    }
                    // The dual axis is created before the axis is added to the chart.
                    newAxis.AddDualAxis();
                    ch.Axis.Add(newAxis);
                    //Moved these lines inside 'if' statement//DPV-21124 Y axis expanded when View changed from unsplit to Split view. 
                    cs.OnAxis = newAxis;
                    cs.SHOW_TREND_LINE = cs.SHOW_TREND_LINE_ORIGINAL; //when adding a new cart, show tendline as per template
                    newAxis.TITLE = cs.SeriesName;
                    
                    // The stack mode is decided from the new axis's own default, so a Stack
                    // request becomes Standard for line-type marks.
                    DecideStackOptions(ch, newAxis, newAxis.AxisStackOptions);
                }
            }
            // Base trend lines without a colour override get the chart's default trend line
            // colour, for every series including the first.
            foreach (TrendLine tl in cs.TrendLines)
            {
                if (tl.IsBaseTrendline && !tl.OverrrideColor)
                {
                    tl.LineColor = ch.getDefaultTLColor();
                }
            }
            // A colour column is moved to the first split drop zone, so its values become separate
            // panes instead of colours.
            DropColumn MarkColumn = cs.Marks.Color.DroppedColumn;
            if (MarkColumn != null)
            {
                // Unbound columns tied to the series' drop column or to the colour column are
                // taken, trend line ones excepted, and appended back after the column is re-added.
                List<UnboundColumn> MarkColumnUnboundCopy = ch.UnboundColumnsNew.FindAll(f => (f.DCGUID == col.GUID.ToString() || f.DCGUID == MarkColumn.GUID.ToString()) && f.CalcType != UnboundCalculationType.TrendLine);
                ch.RemoveColumn(MarkColumn);
                #region Assigining Drop area to Split Column
                MarkColumn.DropArea = ch.SplitColumnsDropZone.FirstOrDefault();

                #endregion
                #region Making the date column cosistency in expand Upto..
                if (MarkColumn.Column.DataType == DataType.Date || MarkColumn.Column.DataType == DataType.Time)
                {
                    // A date or time colour column at a partial level is rebuilt from its root
                    // column so the split drop can show a range of levels.
                    if (MarkColumn.Column.DateViewOption != DateOptionView.Date && MarkColumn.Column.DateViewOption != DateOptionView.Time)
                    {
                        FactColumn fc = ch.getFactColumnFromGuidAndParentName(MarkColumn.Column.GroupRootGuid, MarkColumn.Column.ParentFactName);
                        DropColumn fcInSplit = ch.DimColumns.FirstOrDefault(f => f.Key.Column.InternalName == MarkColumn.Column.InternalName && f.Key.Column.ParentFactName == col.Column.ParentFactName).Key;
                        if (fc != null)
                        {
                            MarkColumn.RawFactColumn = fc;
                            fc = (FactColumn)fc.Clone();
                            MarkColumn.StartDateOptionView = MarkColumn.Column.DateViewOption;
                            MarkColumn.ExpandUpto = MarkColumn.Column.DateViewOption;
                            MarkColumn.Column = fc;
                        }
                        // A matching dimension column lines up the start level and pushes the end
                        // level to the dimension's end if that is equal or deeper; for example
                        // colour at level 3 with a dimension from 1 to 4 gives a split from 1 to
                        // 4.
                        if (fcInSplit != null)
                        {
                            MarkColumn.StartDateOptionView = fcInSplit.StartDateOptionView;
                            if (fcInSplit.ExpandUpto >= MarkColumn.ExpandUpto)
                            {
                                MarkColumn.ExpandUpto = fcInSplit.ExpandUpto;
                            }


                        }
                        // SetExpandLevel must run after both levels are set.
                        MarkColumn.SetExpandLevel();
                    }
                }
                #endregion

                ch.AddColumn(MarkColumn);
                #region Adding Unbound Columns
                ch.UnboundColumnsNew.AddRange(MarkColumnUnboundCopy);
                #endregion
            }
        }


        ///<summary>
        /// Finds a Container property by Guid
        ///</summary>
        public static ContainerProperty findContainerProperty(this ChartViewBase ch, Guid ElementGuid)
        {
            // The view GUID maps to the chart's own property; otherwise the matching container's
            // property, or null.
            if (ch.ViewGuid == ElementGuid)
            {
                return ch.Property;
            }
            ElementContainer elementContainer = findContainer(ch, ElementGuid);
            if (elementContainer != null)
            {
                return elementContainer.Property;
            }
            return null;
        }

        ///<summary>
        /// Finds a container by Guid
        ///</summary>
        public static ElementContainer findContainer(this ChartViewBase ch, Guid ElementGuid)
        {
            // Containers are searched one by one by GUID, not by key, and the first match is
            // returned.
            foreach (KeyValuePair<String, ElementContainer> kv in ch.Containers)
            {
                if (kv.Value.GUID == ElementGuid)
                {
                    return kv.Value;
                }
            }
            return null;
        }

        ///<summary>
        /// replace old series mark properties with new series mark properties
        ///</summary>
        public static bool updateMarks(this IMarksElement markTarget, ChartMarks MarkSource, ChartViewBase ch, Boolean ChangeShape = false)
        {
            // A shape change copies only mark type, shape and solid fill, recomputes stacking for
            // series targets, and skips everything else.
            if (ChangeShape)
            {
                markTarget.Marks.MartType = MarkSource.MartType;
                markTarget.Marks.Shape = MarkSource.Shape;
                markTarget.Marks.Color.IsSolidColor = MarkSource.Color.IsSolidColor; 
                if (markTarget.GetType() == typeof(ChartSeries))
                {
                    ch.ChangeStackOption();
                }
                return true;
            }
            //Changing logic.. to declare a color as customized always..
            if (markTarget.Marks.Color.HexColor != MarkSource.Color.HexColor)            //if color, done from marktype change properties,then colorid should be blank (hack)
            {
                markTarget.Marks.Color.ColorID = null;
            }
            else
            {
                markTarget.Marks.Color.ColorID = MarkSource.Color.ColorID;
            }
            
            markTarget.Marks.Color.Color = MarkSource.Color.Color;

            //------Stack opitions changing from format mark
            markTarget.Marks.Color.StackOption = MarkSource.Color.StackOption;
            markTarget.Marks.Color.StackSortOption = MarkSource.Color.StackSortOption; //24136
            // Stack options go to every series in the chart, not only the target.
            foreach (ChartSeries series in ch.Series)
            {
                series.Marks.Color.StackOption = MarkSource.Color.StackOption;
                series.Marks.Color.StackSortOption = MarkSource.Color.StackSortOption; //24136
            }
            // This replaces the Color set above with the value parsed from the source's hex
            // string, which is the one the target keeps.
            markTarget.Marks.Color.Color = ColorTranslator.FromHtml(MarkSource.Color.HexColor); //resetting colorid - checking colorid is enough
            if (markTarget.Marks.MartType != MarkSource.MartType && MarkSource.MartType == ChartType.BarChart)
            {
                if (ch.Style == ElementStyle.Style7)
                {
                    markTarget.Marks.Color.IsSolidColor = MarkSource.Color.IsSolidColor; // Changed for #26480

                }
                else
                {
                    markTarget.Marks.Color.IsSolidColor = MarkSource.Color.IsSolidColor;
                }
            }
            else
            {
                markTarget.Marks.Color.IsSolidColor = MarkSource.Color.IsSolidColor; // Changed for #26480
            }

            markTarget.Marks.MartType = MarkSource.MartType;
            markTarget.Marks.Shape = MarkSource.Shape;
            markTarget.Marks.Size.MaxSize = MarkSource.Size.MaxSize;
            markTarget.Marks.Size.MinSize = MarkSource.Size.MinSize;
            markTarget.Marks.Size.Size = MarkSource.Size.Size;
            markTarget.Marks.SmoothLine = MarkSource.SmoothLine;
            markTarget.Marks.Label = MarkSource.Label;
            markTarget.Marks.ContinuousLine = MarkSource.ContinuousLine;
            markTarget.Marks.FillColor.Color = MarkSource.FillColor.Color;
            markTarget.Marks.Color.ColorClassName = MarkSource.Color.ColorClassName;
            markTarget.Marks.FillColor.FillOpacity = MarkSource.FillColor.FillOpacity;
            markTarget.Marks.StrokeStyle = MarkSource.StrokeStyle;
            markTarget.Marks.StrokeColor = MarkSource.StrokeColor;
            // Target mark values with a source value of the same text get its line style and solid
            // flag; values not found in the source are left unchanged.
            foreach (SeriesMarkValue smv in markTarget.Marks.Color.MarkValues)
            {
                SeriesMarkValue templateSmv = MarkSource.Color.MarkValues.FirstOrDefault(sv => sv.Value == smv.Value);
                if (templateSmv != null)
                {
                    smv.LineStyle = templateSmv.LineStyle;

                    if (ch.Style == ElementStyle.Style7)
                    {
                        smv.IsSolidColor = templateSmv.IsSolidColor;
                    }
                    else //Added for #26480 & 27509.
                    {
                        smv.IsSolidColor = templateSmv.IsSolidColor;
                    }
                }
            }
            // Point settings are copied only when both target and source have point marks.
            if (markTarget.Marks.Point != null && MarkSource.Point != null)
            {
                if (markTarget.Marks.Point.Color.HexColor != MarkSource.Point.Color.HexColor)            
                {
                    markTarget.Marks.Point.Color.ColorID = null;
                }
                else
                {
                    markTarget.Marks.Point.Color.ColorID = MarkSource.Point.Color.ColorID;
                    markTarget.Marks.Point.Color.HexColor = MarkSource.Point.Color.HexColor; 
                }
                markTarget.Marks.Point.Color.Color = MarkSource.Point.Color.Color;
                markTarget.Marks.Point.Size.Size = MarkSource.Point.Size.Size;
                markTarget.Marks.Point.Shape = MarkSource.Point.Shape;
                markTarget.Marks.Point.Padding = MarkSource.Point.Padding;
            }
            // The exact type is compared, so only ChartSeries targets, not the chart itself,
            // trigger a stacking recompute.
            if (markTarget.GetType() == typeof(ChartSeries))
            {
                ch.ChangeStackOption();
            }
            markTarget.Marks.UseDefaultWidth = MarkSource.UseDefaultWidth;
            return true;
        }

        ///<summary>
        /// Method for chaning all series trendline depending on show Trendline property
        ///</summary>
        public static void HideShowAllTrendLine(this ChartViewBase Chart, Guid SeriesGuid, bool Action, bool isbecauseofstack)
        {
            ChartSeries currentSeries = Chart.Series.FirstOrDefault(s => s.GUID == SeriesGuid);
            // Series without trend lines are left untouched, including their SHOW_TREND_LINE flag.
            if (currentSeries.TrendLines.Count != 0)
            {
                // With a colour column, only mark values that have a trend line of their own get
                // the new visibility.
                if (currentSeries.Marks.Color.DroppedColumnGUID != String.Empty)
                {
                    foreach (SeriesMarkValue smv in Chart.Series.FirstOrDefault(s => s.GUID == SeriesGuid).Marks.Color.MarkValues)
                    {
                        if (Chart.Series.FirstOrDefault(s => s.GUID == SeriesGuid).TrendLines.FirstOrDefault(tl => tl.MarkValue == smv.Value) != null)
                        {
                            smv.TrendLineVisible = Action;
                            // A change caused by stacking alters only the current visibility and
                            // keeps the original, which FormTrellisChart later uses to restore the
                            // series' trend line.
                            if (!isbecauseofstack)
                            {
                                smv.TrendLineVisible_Original = Action;
                            }
                        }
                    }
                }
                currentSeries.SHOW_TREND_LINE = Action;
                if (!isbecauseofstack)  //For task 23124
                {
                    currentSeries.SHOW_TREND_LINE_ORIGINAL = Action;
                }

            }
        }

        ///<summary>
        /// set stack options to series if there is no split column and only one series
        /// This method is belongs to this class.
        ///</summary>
        public static bool ChangeStackOption(this ChartViewBase Chart)
        {
            bool retVal = false;
            foreach (ChartAxis cx in Chart.Axis)
            {
                List<ChartSeries> SeriesList = new List<ChartSeries>();
                Boolean isColorverifiedOnce = false;
                StackOptions so = StackOptions.Standard;
                // Each axis first gets its stack mode normalised from its current setting.
                DecideStackOptions(Chart, cx, cx.AxisStackOptions);
                foreach (ChartSeries cs in Chart.Series.Where(f => f.OnAxis == cx || (cx.DUAL_AXIS != null && f.OnAxis == cx.DUAL_AXIS)))
                {
                    if (cs.Marks.Color.DroppedColumn != null)
                    {
                        isColorverifiedOnce = true;
                    }
                    SeriesList.Add(cs);
                }
                // An axis with one series and no colour column cannot stack, so it is reset: area
                // charts to Overlay, all others to Standard.
                if (SeriesList.Count == 1 && !isColorverifiedOnce)
                {
                    if (Chart.GetAxisMarkType(cx) != ChartType.AreaChart)
                    {
                        retVal = true;
                        so = StackOptions.Standard;
                        cx.AxisStackOptions = so;
                        if (cx.DUAL_AXIS != null)
                        {
                            cx.DUAL_AXIS.AxisStackOptions = so;
                        }
                    }
                    else
                    {
                        retVal = true;
                        so = StackOptions.Overlay; //Added for #24881
                        cx.AxisStackOptions = so;
                        if (cx.DUAL_AXIS != null)
                        {
                            cx.DUAL_AXIS.AxisStackOptions = so;
                        }
                    }
                }
            }
            // With no split columns and a single axis, the chart's colour stack option follows
            // that axis.
            if (Chart.getSplitFactColumns().Count == 0 && Chart.Axis.Count == 1)
            {
                Chart.Marks.Color.StackOption = Chart.Axis[0].AxisStackOptions;
            }
            return retVal;
        }

        public static StackOptions DecideStackOptions(this ChartViewBase ch, ChartAxis seriesAxis, StackOptions o)
        {
            // Bar axes keep the requested mode and area axes are always Overlay; other types,
            // Mixed included, turn Stack into Standard and keep Standard or Overlay. For example,
            // a line axis asked for Stack gets Standard.
            StackOptions retVal = o;
            if (ch.GetAxisMarkType(seriesAxis) == ChartType.BarChart)
            {
                retVal = o;
                seriesAxis.AxisStackOptions = retVal;
            }
            else if (ch.GetAxisMarkType(seriesAxis) == ChartType.AreaChart)
            {
                retVal = StackOptions.Overlay;
                seriesAxis.AxisStackOptions = retVal;
            }
            else
            {
                if (retVal == StackOptions.Stack)
                {
                    retVal = StackOptions.Standard;
                }
                seriesAxis.AxisStackOptions = retVal;
            }

            // The result is copied to the dual and parent axes so linked axes agree.
            if (seriesAxis.DUAL_AXIS != null)
            {
                seriesAxis.DUAL_AXIS.AxisStackOptions = retVal;
            }
            if (seriesAxis.ParentAxis != null)
            {
                seriesAxis.ParentAxis.AxisStackOptions = retVal;
            }
            if (retVal == StackOptions.Stack)
            {
                seriesAxis.SyncDualAxis = true; //Added for #31881.
            }
            return retVal;
        }

        ///<summary>
        /// Get chart type for current series
        /// If series is same for whole series, then return series chart type.
        /// else return "Mixed" 
        /// This method is belongs to this class.
        ///</summary>
        public static ChartType GetChartType(this ChartViewBase ch)
        {
            // Without series the chart's own mark type is used; if any series type differs from
            // the first, Mixed is returned.
            if (ch.Series.Count == 0)
            {
                return ch.Marks.MartType;
            }
            ChartType retVal = ch.Series[0].Marks.MartType;
            foreach (ChartSeries cs in ch.Series)
            {
                if (cs.Marks.MartType != retVal)
                {
                    return ChartType.Mixed;
                }
            }
            return retVal;
        }

        ///<summary>
        /// Get chart shape for current series
        /// If series is same for whole series, then return series chart shape.
        /// else return "" 
        /// This method is belongs to this class.
        ///</summary>
        public static String ChartSeriesShape(this ChartViewBase ch)
        {
            // Without series the chart's mark type name is used without the word "Chart", for
            // example "BarChart" gives "Bar"; differing series shapes give an empty string.
            if (ch.Series.Count == 0)
            {
                return ch.Marks.MARKTYPE.Replace("Chart", "");
            }
            String retVal = ch.Series[0].Marks.SHAPE;
            foreach (ChartSeries cs in ch.Series)
            {
                if (cs.Marks.SHAPE != retVal)
                {
                    return "";
                }
            }
            return retVal;
        }

        ///<summary>
        /// Get the chart type  for the corresponding axis
        ///</summary>
        public static ChartType GetAxisMarkType(this ChartViewBase ch, ChartAxis ax)
        {
            ChartType retVal;
            List<ChartSeries> SeriesOnaxis = new List<ChartSeries>();
            foreach (ChartSeries cs in ch.Series){
                // Series are matched to the axis or its dual axis by GUID; an axis with no series
                // reports the chart's own mark type.
                if (cs.OnAxis.GUID == ax.GUID || (ax.DUAL_AXIS != null && ax.DUAL_AXIS.GUID == cs.OnAxis.GUID)){
                    SeriesOnaxis.Add(cs);
                }
            }
            if (SeriesOnaxis.Count == 0)
            {
                retVal = ch.Marks.MartType;
            }
            else
            {
                retVal = SeriesOnaxis[0].Marks.MartType;
                foreach (ChartSeries cs in SeriesOnaxis)
                {
                    if (cs.Marks.MartType != retVal){
                        return ChartType.Mixed;
                    }
                }
                return retVal;
            }
            return retVal;
        }

        ///<summary>
        /// Set zindex for mention series
        ///</summary>
        public static bool setZIndex(this ChartSeries Series, ChartViewBase ch, int index)
        {
            // Both extremes start at 0, so the result is at least 1 or at most -1; for example,
            // ZIndex values 2 and 5 give 6 for index 1 and -1 for index -1. The target's own value
            // is part of the scan.
            int maxindex = 0;
            int minindex = 0;
            foreach (ChartSeries s in ch.Series)
            {
                maxindex = Math.Max(maxindex, s.ZIndex);
                minindex = Math.Min(minindex, s.ZIndex);
            }
            if (index < 0)
            {
                Series.ZIndex = minindex - 1;
            }
            else
            {
                Series.ZIndex = maxindex + 1;
            }
            return true;
        }

        ///<summary>
        /// Set zindex for mention series MarkValue
        ///</summary>
        public static bool setZIndex(this SeriesMarkValue Series, ChartSeries s, int index)
        {
            // Same rule as the series overload, applied to the colour mark values of one series.
            int maxindex = 0;
            int minindex = 0;
            foreach (SeriesMarkValue sv in s.Marks.Color.MarkValues)
            {
                maxindex = Math.Max(maxindex, sv.ZIndex);
                minindex = Math.Min(minindex, sv.ZIndex);
            }
            if (index < 0)
            {
                Series.ZIndex = minindex - 1;
            }
            else
            {
                Series.ZIndex = maxindex + 1;
            }
            return true;
        }


        ///<summary>
        /// updates schema state. with timestamp
        ///</summary>
        public static void updateSchemaState(this ViewDataBase view)
        {
            // Stamps the schema state with the current time and marks both workbook and view as
            // changed; chart views also refresh their footers.
            view.SchemaState = DateTimeExtensions.GetTimeStamp(DateTime.Now);
            view.CurrentWorkbook.IsModified = true;
            view.IsViewDataChanged = true;
            if (view is ChartViewBase)
            {
                updateTimeStampinFooter((ChartViewBase)view);
            }
        }

        ///<summary>
        /// updates schema state. with timestamp
        ///</summary>
        public static void updateTimeStampinFooter(this ChartViewBase ch)
        {
            // The ExtraFooterLeft container gets a new timestamp; empty Footer and ExtraFooter
            // containers get placeholder text, and non-empty ones are left as they are.
            if (ch.Containers.ContainsKey("ExtraFooterLeft"))
            {
                ch.Containers["ExtraFooterLeft"].UpdateTimeStamp();
            }

            if (ch.Containers.ContainsKey("Footer") && String.IsNullOrEmpty(ch.Containers["Footer"].Html))
            {
                ch.Containers["Footer"].Html = "This information is included in footer";
            }

            if (ch.Containers.ContainsKey("ExtraFooter") && String.IsNullOrEmpty(ch.Containers["ExtraFooter"].Html))
            {
                ch.Containers["ExtraFooter"].Html = "More footer info here";
            }
        }

        ///<summary>
        /// add and remove trendlines
        ///</summary>
        public static void updateTrendlines(this ChartViewBase view, ChartSeries series, Boolean isAdded)
        {
            if (isAdded)
            {
                List<TrendLine> addableTrendlines = new List<TrendLine>();
                foreach (TrendLine tr in series.TrendLines)
                {
                    // Each base trend line gets one child line per colour mark value, linked by
                    // BaseTLGUID and coloured a lighter shade of that value's colour.
                    if (tr.IsBaseTrendline)
                    {
                        #region //creating trendlines of type Pattern and Manual trendline
                        //No need of Iteration for Pattern Calcualation..However we have created a single trendline collection for increasing the display time..and to resolve the issue in DPV-25962
                        foreach (SeriesMarkValue smv in series.Marks.Color.MarkValues)
                        {
                            TrendLine newTRendline = (TrendLine)tr.Clone();
                            newTRendline.GUID = Guid.NewGuid();
                            newTRendline.IsBaseTrendline = false;
                            newTRendline.BaseTLGUID = tr.GUID;
                            newTRendline.MarkValue = smv.Value;
                            newTRendline.LineColor = Quest.Analytics.Utils.ColorCodeConverter.GetLighterColor(smv.Color, 20);
                            // A colour column is expected whenever mark values exist, since its
                            // column and GUID are read for every child line.
                            newTRendline.MarkColumn = series.Marks.Color.DroppedColumn.Column;
                            newTRendline.MarkColumnGuid = series.Marks.Color.DroppedColumn.GUID;
                            smv.TrendLineVisible = true;
                            smv.TrendLineVisible_Original = true; //setting TrendLineVisible_Original to true as it is already existing and some patterns and manual trendline is being added
                            addableTrendlines.Add(newTRendline);
                        }
                        // The base line also records the colour column, and the unbound column
                        // computing it is given that column as its mark column.
                        if (series.Marks.Color.DroppedColumn != null)
                        {
                            tr.MarkColumn = series.Marks.Color.DroppedColumn.Column;
                            tr.MarkColumnGuid = series.Marks.Color.DroppedColumn.GUID;
                            UnboundColumn objUnbound = view.UnboundColumnsNew.Find(c =>
                            c.TrendlineInfo != null && c.TrendlineInfo.GUID == tr.GUID);
                            if (objUnbound != null)
                            {
                                objUnbound.MarkColumnOnColor = series.Marks.Color.DroppedColumn;
                            }
                        }
                        #endregion
                    }
                }
                // Children are added after the loop because adding to TrendLines while enumerating
                // it would throw InvalidOperationException.
                series.TrendLines.AddRange(addableTrendlines);
            }
            else
            {
                // Removal drops every child line and clears the mark column on trend line unbound
                // columns whose source is this series' drop column.
                series.TrendLines.RemoveAll(t => !t.IsBaseTrendline);
                foreach (UnboundColumn ub in view.UnboundColumnsNew)
                {
                    if (ub.CalcType == UnboundCalculationType.TrendLine)
                    {
                        if (ub.TrendlineInfo.SourceColumnGuid.ToString() == series.DROP_COLUMN_GUID)
                        {
                            ub.MarkColumnOnColor = null;
                        }
                    }
                }
            }
        }

        public static TrendLine updateTrendlinesForSingleMarkValue(this ViewDataBase view, ChartSeries series, TrendLineCalcFor calcFor, int degreeOrWindow, bool IsAdded, string value, Quest.Analytics.Model.Enums.TrendOption option, string trendlinestyle)
        {
            // The first base trend line with the requested option is cloned for the one mark
            // value; that base line and the mark value are expected to exist.
            TrendLine baseTrendLine = series.TrendLines.FirstOrDefault(tl => tl.IsBaseTrendline && tl.Option == option);
            Random rnd = new System.Random();
            Color randomColor = Color.FromArgb(rnd.Next(255), rnd.Next(255), rnd.Next(255));
            int trendLineCounts = series.TrendLines.Where(n => n.MarkValue == value && !n.IsBaseTrendline).Count();
            SeriesMarkValue smv = series.Marks.Color.MarkValues.FirstOrDefault(sm => sm.Value == value);
            TrendLine newTRendline = (TrendLine)baseTrendLine.Clone();
            newTRendline.GUID = Guid.NewGuid();
            newTRendline.IsBaseTrendline = false;
            newTRendline.BaseTLGUID = baseTrendLine.GUID;
            newTRendline.MarkValue = smv.Value;
            newTRendline.LineColor = randomColor;
            // The line colour that remains is a lighter shade of the mark value's colour.
            newTRendline.LineColor = Quest.Analytics.Utils.ColorCodeConverter.GetLighterColor(smv.Color, 20);
            newTRendline.TrendLineStyle = trendlinestyle;
            newTRendline.MarkColumn = series.Marks.Color.DroppedColumn.Column;
            newTRendline.MarkColumnGuid = series.Marks.Color.DroppedColumn.GUID;
            smv.TrendLineVisible = true;
            smv.TrendLineVisible_Original = true; //setting TrendLineVisible_Original to true as it is already existing and some patterns and manual trendline is being added
            series.TrendLines.Add(newTRendline);
            return newTRendline;
        }

        public static TrendLine updateTrendlinesForSingleMarkValue(this ViewDataBase view, ChartSeries series, TrendLineCalcFor calcFor, int degreeOrWindow, bool IsAdded, string value, Quest.Analytics.Model.Enums.TrendOption option, Color tlcolor, string trendlinestyle)
        {
            // Same as the overload above, then the line colour is replaced by the given one.
            TrendLine newTRendline = view.updateTrendlinesForSingleMarkValue(series, calcFor, degreeOrWindow, IsAdded, value, option, trendlinestyle);
            newTRendline.LineColor = tlcolor;
            return newTRendline;
        }

        ///<summary>
        /// Checks if trendline based calculation is enabled for the current chart
        ///</summary>
        public static Boolean TrendLineApplicable(this ChartViewBase ch, ChartAxis ax)
        {
            Boolean retVal = false;
            // in about condition where color is stacked and exist in all chart types we can show trendline
            if (ax.AxisStackOptions != StackOptions.Stack) //if count is more than 1, then the axis is stacked 
            {
                retVal = true;
                return retVal;
            }
            List<ChartSeries> chartSeriesList = new List<ChartSeries>();
            foreach (ChartSeries cs in ch.Series)
            {
                if (cs.OnAxis.GUID == ax.GUID || (ax.DUAL_AXIS != null && ax.DUAL_AXIS.GUID == cs.OnAxis.GUID))
                {
                    chartSeriesList.Add(cs);
                }
            }
            // A stacked axis allows trend lines only with exactly one series; two or more, or
            // none, return false.
            if (chartSeriesList.Count > 1) //if there are multiple series on stacked axis, then don't consider
            {
                retVal = false;
            }
            else if (chartSeriesList.Count == 1)
            {
                ChartSeries cs = chartSeriesList[0];
                if (cs.Marks.Color.DroppedColumn == null)
                {
                    retVal = true;
                }
                else
                {
                    List<DropColumn> cols = new List<DropColumn>();
                    foreach (DropColumn dc in ch.GetAllDropColumns())
                    {
                        if (dc.DropArea == ChartDropArea.AddY)
                        {
                            cols.Add(dc);
                        }
                    }
                    // With a colour column, trend lines are allowed when that column is also on
                    // AddY, or when it is the only column on X.
                    if (cols.Count != 0 && cols.FirstOrDefault(dc => dc.Column.GUID == cs.Marks.Color.DroppedColumn.Column.GUID) != null)
                    {
                        retVal = true;
                    }
                    else
                    {
                        List<DropColumn> xcols = new List<DropColumn>();
                        foreach (DropColumn dc in ch.GetAllDropColumns())
                        {
                            if (dc.DropArea == ChartDropArea.X)
                            {
                                xcols.Add(dc);
                            }
                        }
                        if (xcols.Count == 1 && cs.Marks.Color.DroppedColumn.Column.GUID == xcols[0].Column.GUID)
                        {
                            retVal = true;
                        }
                    }
                }
            }
            return retVal;
        }

        ///<summary>
        /// Update Unique values of Colume in each Series
        ///</summary>
        public static void upDateSeriesMarkValues(this ChartViewBase ch, FastTable ft)
        {
            // Refreshes which colour values show for each series and for the chart's own marks,
            // then scatter plot shape values, all from one result table.
            foreach (ChartSeries cs in ch.Series)
            {
                if (cs.Marks.Color.DroppedColumn != null)
                {

                    updateMarkShowHide(cs.Marks, ch, ft, cs.SelectedColorPalette);
                }
            }

            if (ch.Marks.Color.DroppedColumn != null)
            {
                updateMarkShowHide(ch.Marks, ch, ft, ch.SelectedColorPalette);
            }

            if (ch.Marks.ShapeColumn != null)      //Scatterplot
            {
                updateMarkShapeValues(ch.Marks, ch, ft);
            }



        }

        private static void updateMarkShapeValues(this ChartMarks marks, ChartViewBase ch, FastTable ft)
        {
            DropColumn dropCollumn = marks.ShapeColumn;
            int resultIndex = -1;
            int counter = 0;


            foreach (Quest.FastData.FastColumn column in ft.Columns)
            {
                // The result column is found by the drop GUID inside its name, which
                // preparedFactColumn adds to most columns.
                if (column.ColumnName.IndexOf(dropCollumn.GUID.ToString()) != -1)
                {
                    resultIndex = counter;
                    break;
                }
                counter++;
            }// End
            if (resultIndex != -1)
            {
                // Null cells become empty strings before the distinct values are taken in sorted
                // order.
                List<String> MarkValues = ft.AsEnumerable().Select(s => (s[resultIndex] != null) ? s[resultIndex].ToString() : "").ToList<string>();
                IEnumerable<string> MarkValuesDistinct = MarkValues.OrderBy(s => s).Distinct();
                Dictionary<string, ScatterPlotShapes> ValuesWithshape = new Dictionary<string, ScatterPlotShapes>();

                Array itemsOfAppearance = Enum.GetValues(typeof(ScatterPlotShapes));
                List<ScatterPlotShapes> lstShapes = itemsOfAppearance.OfType<ScatterPlotShapes>().ToList();

                int shapecounter = 0;
                // The marks' own shape, parsed by name, is used once the free shapes run out.
                ScatterPlotShapes defaultShape = (ScatterPlotShapes)Enum.Parse(typeof(ScatterPlotShapes), marks.Shape.ToString());

                // Values still present keep their shape, and those shapes are taken out of the
                // pool so new values get different ones.
                foreach (KeyValuePair<string, ScatterPlotShapes> val in marks.ShapeValues)
                {
                    if (MarkValuesDistinct.Contains(val.Key))
                    {
                        ValuesWithshape.Add(val.Key, val.Value);
                        lstShapes.Remove(val.Value);
                    }
                }

                // New values get the remaining shapes in enum order; for example, with three free
                // shapes and five new values, the last two get the default shape.
                foreach (String Value in MarkValuesDistinct)
                {
                    if (!ValuesWithshape.ContainsKey(Value))
                    {
                        ScatterPlotShapes shapeval = shapecounter > lstShapes.Count - 1 ? defaultShape : lstShapes[shapecounter];
                        ValuesWithshape.Add(Value, shapeval);
                        shapecounter++;
                    }
                }

                // The map is rebuilt in key order, and values missing from the table are no longer
                // in it.
                ValuesWithshape = ValuesWithshape.ToList().OrderBy(o => o.Key).ToDictionary(r => r.Key, r => r.Value);   //using this for maintaning same shape for a column values in case of split view with same column...
                marks.ShapeValues = ValuesWithshape;
            }
        }

        ///<summary>
        /// Update Visability Of Unique values Exisitng in Column and hide against the values in color
        ///</summary>
        private static void updateMarkShowHide(this ChartMarks marks, ChartViewBase ch, FastTable ft, String selectedPalette)
        {
            DropColumn dropCollumn = marks.Color.DroppedColumn;
            int resultIndex = -1;
            int counter = 0;


            foreach (Quest.FastData.FastColumn column in ft.Columns)
            {
                // A GUID match comes first; date columns then fall back to names built from
                // FCColumns entries "name", "dvo" and "FCinternalname", with a pattern for full
                // Date, one for Quarter, and one shared by Day and Month.
                if (column.ColumnName.IndexOf(dropCollumn.GUID.ToString()) != -1)
                {
                    resultIndex = counter;
                    break;
                }
                else
                {
                    if (dropCollumn.Column.DataType == DataType.Date)
                    {
                        if (dropCollumn.Column.DateViewOption == DateOptionView.Date)
                        {
                            if (column.ColumnName.IndexOf(dropCollumn.FCColumns[0]["name"] + dropCollumn.FCColumns[0]["dvo"]) != -1)
                            {
                                resultIndex = counter;
                                break;
                            }
                        }
                        else if (dropCollumn.Column.DateViewOption == DateOptionView.Quarter)
                        {
                            if (column.ColumnName.IndexOf(dropCollumn.FCColumns[0]["dvo"] + " of " + dropCollumn.FCColumns[0]["FCinternalname"]) != -1)
                            {
                                resultIndex = counter;
                                break;
                            }
                        }
                        else if ((dropCollumn.Column.DateViewOption == DateOptionView.Day || dropCollumn.Column.DateViewOption == DateOptionView.Month) && column.ColumnName.IndexOf(dropCollumn.FCColumns[0]["FCinternalname"] + dropCollumn.FCColumns[0]["dvo"]) != -1)
                        {
                            resultIndex = counter;
                            break;
                        }
                    }
                    counter++;
                }
            }// End


            if (resultIndex != -1)
            {
                List<String> MarkValues = ft.AsEnumerable().Select(s => (s[resultIndex] != null) ? s[resultIndex].ToString() : "").ToList<string>();
                IEnumerable<string> MarkValuesDistinct = MarkValuesDistinct = MarkValues.Distinct();
                foreach (SeriesMarkValue smv in marks.Color.MarkValues)
                {
                    // Mark values missing from the table are hidden rather than removed, so their
                    // colours stay if they appear again.
                    if (!MarkValuesDistinct.Contains(smv.Value))
                    {
                        smv.Show = false;
                    }
                    else
                    {
                        smv.Show = true;
                    }
                }
                //This logic is put to add an extra custom color for that series which will be assigned for empty value
                if (MarkValues.Contains(string.Empty) || MarkValues.Contains(null))
                {
                    bool isEmptyExists = false;
                    foreach (SeriesMarkValue smv in marks.Color.MarkValues)
                    {
                        if (smv.Value == string.Empty)
                        {
                            isEmptyExists = true;
                            break;
                        }
                    }
                    if (!isEmptyExists && ch.DefaultDBSession.DatasetCount > 1) // a check added to make it applicable only for multiple dataset
                    {
                        SeriesMarkValue smvEmpty = new SeriesMarkValue(string.Empty, ch.getNextAvailableColor(selectedPalette, (ChartSeries)null));


                        smvEmpty.ColorClassName = selectedPalette;
                        // The colour ID is the palette key whose colour equals the chosen one; if
                        // several match, the last wins.
                        foreach (KeyValuePair<string, Color> KVP in ColorPalettes.GetAllColorPalette(ch.ColorPaletteFilePath)[selectedPalette].PaletteColor)
                        {
                            if (KVP.Value == smvEmpty.Color)
                            {
                                smvEmpty.ColorID = KVP.Key;
                            }
                        }
                        marks.Color.MarkValues.Add(smvEmpty);
                    }
                }
            }
        }

        ///<summary>
        /// Gets the Minimum Column Position
        ///</summary>
        public static int minPosition(this MirandaCollection<DropColumn, MirandaItemProperties> Columns)
        {
            // Starts from 0, so all-positive or no positions give 0.
            int minimum = 0;
            foreach (MirandaItemProperties item in Columns.Values)
            {
                minimum = Math.Min(item.position, minimum);
            }
            return minimum;
        }

        ///<summary>
        /// Gets the Maximum Column Position
        ///</summary>
        public static int maxPosition(this MirandaCollection<DropColumn, MirandaItemProperties> Columns)
        {
            // Starts from 0, so all-negative or no positions give 0.
            int maximum = 0;
            foreach (MirandaItemProperties item in Columns.Values)
            {
                maximum = Math.Max(item.position, maximum);
            }
            return maximum;
        }


        ///<summary>
        /// Gets the Next Column Position
        ///</summary>
        public static int nextPosition(this MirandaCollection<DropColumn, MirandaItemProperties> Columns)
        {
            // One past the highest position; for example positions 0 and 3 give 4, and an empty
            // collection gives 1.
            int nextPos = maxPosition(Columns) + 1;
            return nextPos;
        }

        ///<summary>
        /// Gets the Columns sorted with Position
        ///</summary>
        public static List<DropColumn> getSortedList(this MirandaCollection<DropColumn, MirandaItemProperties> Columns)
        {
            List<DropColumn> retVal = new List<DropColumn>();
            // Drop columns are returned in ascending position order.
            retVal.AddRange(Columns.Select(v => v).OrderBy(C => C.Value.position).Select(F => F.Key));


            return retVal;
        }
        public static Dictionary<FactColumn, FilterParameters> GetFilterValues(this ViewDataBase view, DBSession session, string FilterValues, string FilterMode)
        {
            Dictionary<FactColumn, FilterParameters> filterdict = new Dictionary<FactColumn, FilterParameters>();
            // The JSON must be an object whose keys are column GUIDs and whose values are arrays;
            // Guid.Parse throws FormatException for a key that is not a GUID.
            JObject filters = (JObject)JsonConvert.DeserializeObject(FilterValues);
            string FilterType = FilterMode;
            foreach (KeyValuePair<string, JToken> item in filters)
            {
                List<string> Values = new List<string>();
                FactColumn fc = view.AllFactColumns().findColumnByGuid(Guid.Parse(item.Key));

                #region #24320

                bool isValid = true;
                // Columns not found in the view are skipped, and found ones must pass
                // ValidateFactColumnToApplyFilter.
                if (fc != null)
                    isValid = ValidateFactColumnToApplyFilter(view, fc);

                #endregion

                if (fc != null && isValid)
                {
                    JArray valueTokens = (JArray)item.Value;
                    foreach (JToken t in valueTokens)
                    {
                        // Each token's JSON text is parsed again, so a JSON string gives its text
                        // without quotes; null gives an empty string, and repeated values are kept
                        // once.
                        var Valueobject = JsonConvert.DeserializeObject(t.ToString());
                        string val = Valueobject == null ? string.Empty : Valueobject.ToString();
                        if (!Values.Contains(val))
                        {
                            Values.Add(val);
                        }
                    }

                    // FilterMode is used as the filter operator for all values of the column.
                    FilterParameters fp = new FilterParameters(FilterType, Values, new List<string> { "All" }, new List<string> { "None" }, ValueSelectionType.valueList);
                    fp.AdjustParameters(fc.FilterDataType, fc.FilterKeyName());
                    filterdict.Add(fc, fp);
                }
            }

            return filterdict;
        }
        private static bool ValidateFactColumnToApplyFilter(ViewDataBase view, FactColumn fc)
        {
            bool isValid = true;

            if (view is ChartViewBase)
            {
                ChartViewBase chart = (ChartViewBase)view;
                // Charts look for a drop column of this field that is non-numeric and has an
                // aggregation other than None.
                isValid = chart.GetAllDropColumns().Any(d => (d.Column.GUID == fc.GUID && d.Column.DataType != DataType.Numeric && d.ColumnAggregation != AggregateType.None));
            }
            else if (view is TabularViewData)
            {

                // Tabular views check their selected columns with the same rule; dimensional views
                // stop at the first table that has such a column.
                isValid = ((TabularViewData)view).SelectedColumns.Any(d => (d.GUID == fc.GUID && d.DataType != DataType.Numeric && d.Aggregate != AggregateType.None));
            }
            else if (view is DimensionalViewData)
            {
                DimensionalViewData dimview = (DimensionalViewData)view;
                foreach (DimTableViewData tableview in dimview.TableDataDict.Values)
                {
                    isValid = tableview.SelectedColumns.Any(d => (d.GUID == fc.GUID && d.DataType != DataType.Numeric && d.Aggregate != AggregateType.None));
                    if (isValid)
                    {
                        break;
                    }
                }
            }
            // The result is negated: true means the view has no such aggregated non-numeric use of
            // the column; other view types give false. For example, a string column dropped with
            // Count makes this false, so GetFilterValues skips its filter.
            return !isValid;
        }

        ///<summary>
        /// Check is all the given columns are dimension Columns
        ///<returns> retvalue.. returns true all the columns are Dimensional and no measure columns present</returns>
        public static Boolean IsOnlyDimColumnView(this ChartViewBase Chart)  // Does not look for Dim-Aggregates or 'TractAsDim' - look for all the columns dropped on view
        {
            int nTotalDropColumns = Chart.GetAllDropColumns().Count;
            if (nTotalDropColumns > 0)
            {
                // Only the declared data type counts, so treat-as-dimension columns, already typed
                // String, count as dimensions; a chart with no drop columns gives false.
                return Chart.GetAllDropColumns().Where(fc => (fc.Column.DataType != DataType.Numeric)).Count() == nTotalDropColumns;
            }
            return false;
        }

        ///<summary>
        /// Check is a given column is measure column
        ///</summary>
        public static Boolean IsOnlyMeasueColumnView(this ChartViewBase Chart)
        {
            if (Chart.GetAllDropColumns().Count > 0)
            {
                // True when exactly one dropped column is numeric, whatever dimensions are
                // present; for example Region with Sales gives true, while Sales with Profit gives
                // false.
                return Chart.GetAllDropColumns().Where(fc => (fc.Column.DataType == DataType.Numeric)).Count() == 1;
            }
            return false;
        }

        ///<summary>
        /// Check if Legend is visible in the Chart
        ///</summary>
        public static Boolean IsLegendVisible(this ChartViewBase Chart)
        {
            bool isVisible = false;
            foreach (ChartAxis axis in Chart.Axis)
            {
                var seriesonAxis = Chart.Series.Where(s => s.OnAxis.GUID == axis.GUID || (axis.DUAL_AXIS != null ? s.OnAxis.GUID == axis.DUAL_AXIS.GUID : false)); //#25067--Analysis Chart --Legend not visible when refresh  the browser
                // On an axis with several series, any series with a visible legend is enough; with
                // a single series, it must also have a colour column. The result is true if any
                // axis qualifies.
                bool isLegendFalse = seriesonAxis.Count() > 1 && seriesonAxis.Count(s => s.LegendVisible) > 0 ? true : seriesonAxis.Count(s => s.Marks.Color.DroppedColumn != null && s.LegendVisible) > 0;
                isVisible |= isLegendFalse;
            }
            return isVisible;
        }

    }
}
