/*
 * Places a dropped column on a chart view. A measure goes into MeasureColumns and usually gets a
 * series on an axis, with the axis title adjusted. A dimension goes into DimColumns, but only
 * after a row-count check that can throw. After a successful add, a sort entry is added to
 * SortColumns and a web event is fired; the sort methods keep SortColumns matched to drop columns
 * by GUID. For colour marks, AddColumnOnColor checks the distinct-value count against
 * MaxMarkValueNo, and AddDropColumnoncolor then attaches the column to a series, chooses a stack
 * option, builds or copies its mark values and takes its sort order from a matching dimension
 * column.
 */
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Rules;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils.Observers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Quest.Analytics.Model.Exceptions;
using Newtonsoft.Json.Linq;
using Quest.Analytics.StringResources;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        #region Methods
        /// <summary>
        /// Returns true when the column ends up as a measure or a dimension, otherwise false. A
        /// measure dropped in a measure or split zone goes to MeasureColumns if
        /// MeasureDropCondition allows it; otherwise, if that zone is also a dimension or split
        /// zone, it is turned into a dimension. Any other column is accepted only if
        /// DimDropCondition allows it.
        /// </summary>
        public virtual bool AddColumn(DropColumn DroppedColumn, ChartAxis OnAxis)
        {
            bool add_dim_column = false;
            bool add_mea_column = false;

            // This changes the shared column's DisplayProperties, and only when ApplyFormatting is
            // still false, so formatting that is already set is kept on later drops.
            if (DroppedColumn.Column.DataType == DataType.Numeric && DroppedColumn.Column.DisplayProperties.ApplyFormatting == false)
            {
                // Numbers treated as dimensions show as plain integers (no comma separator,
                // precision 0); numeric measures get a comma separator and keep their precision.
                if(DroppedColumn.Column.IsTreatAsDim)
                {
                    DroppedColumn.Column.DisplayProperties.ApplyFormatting = true;
                    DroppedColumn.Column.DisplayProperties.UseCommaSeparator = false;
                    DroppedColumn.Column.DisplayProperties.Precision = 0;
                }
                else
                {
                    DroppedColumn.Column.DisplayProperties.ApplyFormatting = true;
                    DroppedColumn.Column.DisplayProperties.UseCommaSeparator = true;
                }
            }
            if (IsMesureColumn(DroppedColumn.Column) && (MeasureColumnsDropZone.Contains(DroppedColumn.DropArea) || SplitColumnsDropZone.Contains(DroppedColumn.DropArea)))
            {
                if (MeasureDropCondition(DroppedColumn.Column, DroppedColumn.DropArea))
                {
                    add_mea_column = AddMeasureColumn(DroppedColumn);
                }
                else if (DimColumnsDropZone.IndexOf(DroppedColumn.DropArea) != -1 || SplitColumnsDropZone.IndexOf(DroppedColumn.DropArea) != -1)
                {
                    // The measure is converted to a dimension here: its real data type is kept in
                    // FactColumnActualDataType, and aggregation is cleared on both the drop column
                    // and its column, so values are grouped rather than aggregated.
                    DroppedColumn.Column.IsTreatAsDim = true;
                    DroppedColumn.FactColumnActualDataType = DroppedColumn.Column.DataType;
                    DroppedColumn.ColumnAggregation = AggregateType.None;
                    DroppedColumn.Column.Aggregate = AggregateType.None;
                    add_dim_column = AddDimColumn(DroppedColumn);
                }
            }
            else if (DimDropCondition(DroppedColumn.Column, DroppedColumn.DropArea))
            {
                add_dim_column = AddDimColumn(DroppedColumn);
            }
            else
            {
                add_dim_column = false;
            }
            // AddX and AddY drop areas always create a new axis in place of the OnAxis argument.
            // If OnAxis is still null and no other drop column exists, the first axis is used. If
            // it is still null after that, no series is created, but the measure stays in
            // MeasureColumns and the method still returns true.
            if (add_mea_column)
            {
                if (DroppedColumn.DropArea == ChartDropArea.AddX || DroppedColumn.DropArea == ChartDropArea.AddY)
                {
                    OnAxis = this.AddAxis();
                }
                if (OnAxis == null && GetAllDropColumns().Where<DropColumn>(f => f != DroppedColumn).Count() == 0)
                    OnAxis = Axis[0];
                if (OnAxis != null)
                {
                    // Add AddAxis title when there is no column present on that axis
                    if (Series.Where(f => f.OnAxis.GUID.ToString() == OnAxis.GUID.ToString()).Count() == 0)
                        OnAxis.TITLE = string.IsNullOrEmpty(DroppedColumn.Column.EditableName) ? DroppedColumn.Column.FriendlyName : DroppedColumn.Column.EditableName;
                    else
                    {
                        // When the axis already has series, the title becomes "Series Value" if it
                        // matches any drop column's name and the axis has exactly one series, and
                        // also whenever IsAxisChanged is false.
                        if (GetAllDropColumns().Where(f => f.Column.EditableName == OnAxis.TITLE || f.Column.FriendlyName == OnAxis.TITLE).Count() != 0 && Series.Where(f => f.OnAxis.GUID.ToString() == OnAxis.GUID.ToString()).Count() == 1)
                            OnAxis.TITLE = "Series Value";
                        if (!OnAxis.IsAxisChanged)
                            OnAxis.TITLE = "Series Value";
                    }
                    OnAxis.IS_VISIBLE = true;
                    // The series name is EditableName, or FriendlyName when EditableName is null
                    // or empty, which matches the axis title rule above.
                    AddChartSeries(DroppedColumn, OnAxis, string.IsNullOrEmpty(DroppedColumn.Column.EditableName) ? DroppedColumn.Column.FriendlyName : DroppedColumn.Column.EditableName);
                    // Stack options are worked out again once the new series is on the axis.
                    this.Chart.DecideStackOptions(OnAxis, OnAxis.AxisStackOptions);
                }
            }
            if (add_mea_column || add_dim_column)
            {
                // No single sort entry is made for custom hierarchy child columns;
                // AddSortColumnforCustomHierachy is the method here that adds one entry per
                // hierarchy component.
                if (!DroppedColumn.Column.IsCustomHierarchyChildColumn())
                    AddColumnSort(DroppedColumn);
                if (DroppedColumn.DropArea == ChartDropArea.AddY || DroppedColumn.DropArea == ChartDropArea.AddX)
                {
                    // Adding an axis resets the height of every axis to 200, not only the new one.
                    foreach (ChartAxis eachaxis in (List<ChartAxis>)Axis)
                    {
                        eachaxis.Height = 200;
                    }
                }

                // A drop into the first split zone switches the chart's colour marks to trellis
                // stacking.
                if (DroppedColumn.DropArea == SplitColumnsDropZone.FirstOrDefault())
                {
                    this.Chart.Marks.Color.StackOption = StackOptions.Trellis;
                }
                // add_dim_column and add_mea_column come from separate branches, so at most one is
                // true and the event type reflects that branch.
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), add_dim_column ? WebEventType.DimColumnAdded : WebEventType.MesaureColumnAdded));
                return true;
            }
            return false;
        }
        /// <summary>
        /// Always returns true, even when no entry is added. Non-dimension numerics, Unknown types
        /// and Count or CountDistinct aggregates get no sort. Because &amp;&amp; binds tighter than
        /// ||, the numeric test applies only to columns not treated as dimensions. Date and Time
        /// columns pass true to the constructor. Other columns sort ascending, unless a series is
        /// coloured by a column with the same FCFriendlyName; in that case they take that series'
        /// stack order and custom values.
        /// </summary>
        public virtual bool AddColumnSort(DropColumn Dc)
        {
            SortColumn s1 = new SortColumn(Dc, Dc.Column.DataType == DataType.Date || Dc.Column.DataType == DataType.Time ? true : false);
            if (Dc.Column.DataType == DataType.Numeric && !Dc.Column.IsTreatAsDim || Dc.Column.DataType == DataType.Unknown || Dc.Column.Aggregate == AggregateType.Count
                || Dc.Column.Aggregate == AggregateType.CountDistinct)
                return true;
            s1.SortingOrder = SortColumnSortingOrder.Asc;
            ChartSeries OnSeries = this.Series.Find(s => s.Marks.Color.DroppedColumn != null && s.Marks.Color.DroppedColumn.FCFriendlyName == Dc.FCFriendlyName);
            if (OnSeries != null)
            {
                // This cast relies on StackChartSortingOrder and SortColumnSortingOrder having
                // matching underlying values; AddDropColumnoncolor casts the other way.
                s1.SortingOrder = (SortColumnSortingOrder)OnSeries.StackSortOption.StackSortingOrder;
                // The custom values are copied into a new list, so the sort entry does not share
                // the series' list instance.
                s1.CustomSortingValue = new List<string>();
                foreach (string val in OnSeries.StackSortOption.CustomValues)
                {
                    s1.CustomSortingValue.Add(val);
                }
            }
            SortColumns.Add(s1);
            return true;
        }
        /// <summary>
        /// Clears any existing entries for dc, then adds one ascending entry with an empty custom
        /// list for each hierarchy component. It also sets each component's CalcType, which changes
        /// those FactColumn objects. Always returns true.
        /// </summary>
        public bool AddSortColumnforCustomHierachy(DropColumn dc)
        {
            RemoveColumnSort(dc);
            foreach (FactColumn childcolumn in dc.GetCustomHierarchyComponent())
            {
                childcolumn.CalcType = CalculationTypes.CustomHiearachyColumn;
                SortColumn s1 = new SortColumn(childcolumn, SortColumnSortingOrder.Asc, new List<string>());
                SortColumns.Add(s1);
            }
            return true;
        }
        /// <summary>
        /// A normal column's entry is found by the drop column's GUID. A hierarchy child column's
        /// entries are found through the "GUID" value of each dictionary in FCColumns, compared as
        /// strings. Only the first match for each GUID is removed. Always returns true.
        /// </summary>
        public bool RemoveColumnSort(DropColumn Dc)
        {
            if (!Dc.Column.IsCustomHierarchyChildColumn())
            {
                SortColumn s = SortColumns.FirstOrDefault(f => f.GUID == Dc.GUID);
                if (s != null)
                {
                    SortColumns.Remove(s);
                }
            }
            else
            {
                foreach (Dictionary<string, string> dict in Dc.FCColumns)
                {
                    SortColumn s = SortColumns.FirstOrDefault(f => f.GUID.ToString() == dict["GUID"]);
                    if (s != null)
                    {
                        SortColumns.Remove(s);
                    }
                }
            }
            return true;
        }
        public bool UpdateSortColumn()
        {
            // The loop runs over a copy because removing from SortColumns while enumerating it
            // would invalidate the enumerator.
            List<SortColumn> list = new List<SortColumn>();
            list.AddRange(SortColumns);
            foreach (SortColumn sc in list)
            {
                if (IfDropColumnRelatedtoSortColumnExist(sc) == false)
                {
                    SortColumns.Remove(sc);
                }
            }
            return true;
        }
        /// <summary>
        /// A sort entry counts as related when its GUID equals either a drop column's own GUID or
        /// the GUID of that drop column's FactColumn. This is a linear scan that stops at the first
        /// match.
        /// </summary>
        public bool IfDropColumnRelatedtoSortColumnExist(SortColumn sc)
        {
            bool exists = false;
            foreach (DropColumn dc in GetAllDropColumns())
            {
                if (sc.GUID == dc.GUID || sc.GUID == dc.Column.GUID)
                {
                    exists = true;
                    break;
                }
            }
            return exists;
        }
        /// <summary>
        /// Rebuilds the entry at the same index, so the order of sorts is kept. The old sorting
        /// order is carried over, except Custom, which becomes Asc because no custom values are
        /// copied to the new entry. Returns false when no entry has dc's GUID.
        /// </summary>
        public bool ReplaceSortColumn(DropColumn dc)
        {
            SortColumn sc = SortColumns.Find(s => s.GUID == dc.GUID);
            if (sc != null)
            {
                int index = SortColumns.IndexOf(sc);
                SortColumns[index] = new SortColumn(dc, dc.Column.DataType == DataType.Date || dc.Column.DataType == DataType.Time ? true : false
                    );
                this.SortColumns[index].SortingOrder = sc.SortingOrder == SortColumnSortingOrder.Custom ? SortColumnSortingOrder.Asc : sc.SortingOrder;
                return true;
            }
            return false;
        }
        /// <summary>
        /// The row-count check comes first: it uses the columns from preparedFactColumns plus the
        /// dropped one, so CheckForMaxBar throws before DimColumns changes. Returns true unless
        /// that check throws.
        /// </summary>
        public bool AddDimColumn(DropColumn DroppedColumn)
        {
            MirandaList<FactColumn> fcColumnsToAggregate = this.preparedFactColumns(ChartDropArea.None, ChartDropArea.MarkColor);
            fcColumnsToAggregate.AddRange(this.preparedFactColumn(DroppedColumn));
            // check whether the number of rows exceeds the maximum number of bars
            int countOfRows = this.getCountOfRows(fcColumnsToAggregate);
            CheckForMaxBar(countOfRows, "Cannot add column " + DroppedColumn.Column.FriendlyName + ". " + Res.ChartLargeData);
            if (!DroppedColumn.Column.IsCustomHierarchyChildColumn())
            {
                // An existing dimension with the same column GUID and parent fact is removed, and
                // the method calls itself again. The column is then re-added at the next position,
                // and the recursive call repeats the row check.
                DropColumn sameDimcolumn = DimColumns.FirstOrDefault(f => f.Key.Column.GUID == DroppedColumn.Column.GUID && f.Key.Column.ParentFactName == DroppedColumn.Column.ParentFactName).Key;
                List<DropColumn> hierachychildren = new List<DropColumn>();
                foreach (DropColumn dc in DimColumns.Keys)
                {
                    if (dc.Column.IsCustomHierarchyChildColumn())
                    {
                        hierachychildren.Add(dc);
                    }
                }
                if (sameDimcolumn != null)
                {
                    RemoveColumn(sameDimcolumn);
                    AddDimColumn(DroppedColumn);
                }
                else
                {
                    var ip = new MirandaItemProperties();
                    ip.position = ChartViewBaseExtensions.nextPosition(DimColumns);
                    DimColumns.Add(DroppedColumn, ip);
                }
            }
            else
            {
                FactColumn col = DroppedColumn.Column;
                DroppedColumn.ColumnAggregation = AggregateType.None;
                // Walks the NextHierarchyColumn chain and removes every dimension that matches a
                // level, either by internal name and parent fact or by GUID. A dimension left with
                // the dropped column's internal name and parent fact blocks the add below.
                while (col != null)
                {
                    DropColumn sameDimcolumn = DimColumns.FirstOrDefault(f => f.Key.Column.InternalName == col.InternalName && f.Key.Column.ParentFactName == col.ParentFactName || col.GUID == f.Key.Column.GUID).Key;
                    col = col.NextHierarchyColumn;
                    if (sameDimcolumn != null)
                    {
                        RemoveColumn(sameDimcolumn);
                    }
                }
                DropColumn parentdc = DimColumns.FirstOrDefault(f => f.Key.Column.InternalName == DroppedColumn.Column.InternalName && f.Key.Column.ParentFactName == DroppedColumn.Column.ParentFactName).Key;
                if (parentdc == null)
                {
                    var ip = new MirandaItemProperties();
                    ip.position = ChartViewBaseExtensions.nextPosition(DimColumns);
                    DimColumns.Add(DroppedColumn, ip);
                }
            }
            return true;
        }
        // check strictly for maximum rows in chart
        public void CheckForMaxBar(int countOfRows, string Message)
        {
            if (MaxBarNo < countOfRows)
            {
                ChartCustomException chartException = new ChartCustomException(ChartExceptionType.ChartLargeData, Message);
                throw chartException;
            }
        }
        public void CheckForMaxMarkValues(int countOfRows, string Message)
        {
            // checking strictly for max Mark values here
            if (this.MaxMarkValueNo < countOfRows)
            {
                ChartCustomException chartException = new ChartCustomException(ChartExceptionType.ChartExceedMaxSeriesNo, Message);
                throw chartException;
            }
        }
        /// <summary>
        /// Counts only the mark values with Show set, one series at a time rather than summed. It
        /// throws on the first series whose count exceeds MaxMarkValueNo, using a message formatted
        /// with that limit.
        /// </summary>
        public void CheckForMaxSeries()
        {
            int countOfSeries = 0;
            foreach (ChartSeries cs in (List<ChartSeries>)Series)
            {
                countOfSeries = cs.Marks.Color.MarkValues.Count(e => e.Show);
                // checking strictly for max Mark values here
                if (countOfSeries > this.MaxMarkValueNo)
                {
                    string message = String.Format("Cannot add column. " + Res.ChartExceedMaxSeriesNo, this.MaxMarkValueNo);
                    ChartCustomException chartException = new ChartCustomException(ChartExceptionType.ChartExceedMaxSeriesNo, message);
                    throw chartException;
                }
            }
        }
        /// <summary>
        /// Returns true when any dimension column is a custom hierarchy child column.
        /// </summary>
        public bool checkifDimcolumnscontainCustomhierachy()
        {

            bool exists = false;
            DropColumn sameDimcolumn = DimColumns.FirstOrDefault(f => f.Key.Column.IsCustomHierarchyChildColumn()).Key;
            if (sameDimcolumn != null)
            {
                exists = true;
            }
            return exists;
        }
        /// <summary>
        /// The new position is one more than the highest existing position, or 0 when the
        /// collection is empty. For example, positions 0, 1 and 4 give 5, so gaps are kept rather
        /// than filled. Always returns true.
        /// </summary>
        public bool AddMeasureColumn(DropColumn DroppedColumn)
        {
            var ip = new MirandaItemProperties();
            var maxPosition = -1;
            if (this.MeasureColumns.Count != 0)
            {
                maxPosition = this.MeasureColumns.Select(f => f.Value.position).Max();
            }

            ip.position = maxPosition = maxPosition + 1;
            this.MeasureColumns.Add(DroppedColumn, ip);
            return true;
        }
        public virtual DropColumn AddColumnOnColor(FactColumn fc, ChartSeries OnSeries, bool FireEvent = true)
        {
            // Any column already on this series' colour is removed first, so a series is coloured
            // by one column at a time.
            if (OnSeries.Marks.Color.DroppedColumn != null)
                this.Chart.RemoveColumn(OnSeries.Marks.Color.DroppedColumn);
            List<string> LegendVal;
            // A clone with aggregation None is used so the distinct values are raw values, and fc
            // itself is not changed. The first distinct-value call, made with true, is what gets
            // checked against MaxMarkValueNo.
            FactColumn fccloned = (FactColumn)fc.Clone();
            fccloned.Aggregate = AggregateType.None;
            LegendVal = this.getDistinctValues(fccloned, true);

            CheckForMaxMarkValues(LegendVal.Count, string.Format("Cannot add column " + fccloned.FriendlyName + ". " + Res.ChartExceedMaxSeriesNo, MaxMarkValueNo));
            LegendVal = this.getDistinctValues(fccloned);
            List<DropColumn> dclist = Chart.Series.Where(f => f.OnAxis == OnSeries.OnAxis).Select(f => f.DropColumn).ToList();
            // If any series on the same axis has a quick calculation applied, the colour column is
            // added with Overlay; otherwise it uses the default Stack. In both cases the drop
            // column is built from the original fc, not the clone.
            if (dclist.Count(f => this.Chart.IsQuickCalculationApplied(f)) == 0)
            {
                DropColumn dropColumn1 = this.dropColumnInit(fc, ChartDropArea.MarkColor);
                return AddDropColumnoncolor(dropColumn1, OnSeries, FireEvent);
            }
            else
            {
                DropColumn dropColumn1 = this.dropColumnInit(fc, ChartDropArea.MarkColor);
                return AddDropColumnoncolor(dropColumn1, OnSeries, FireEvent, StackOptions.Overlay);
            }
        }
        /// <summary>
        /// Returns dc after attaching it to the series' colour mark. The axis is the one the series
        /// is on, or else the axis whose DUAL_AXIS is the series' axis. The chart-level colour
        /// stack option follows the decided option only when there are no split columns and a
        /// single axis.
        /// </summary>
        public DropColumn AddDropColumnoncolor(DropColumn dc, ChartSeries OnSeries, bool FireEvent, StackOptions SO = StackOptions.Stack)
        {
            dc.StartDateOptionView = dc.Column.DateViewOption;
            dc.ExpandUpto = dc.Column.DateViewOption;
            OnSeries.Marks.Color.DroppedColumn = dc;
            OnSeries.Marks.Color.StackOption = SO;
            // Under Style7, series that are not area charts use solid colours.
            if (Style == ElementStyle.Style7 && OnSeries.Marks.MartType != ChartType.AreaChart)
            {
                OnSeries.Marks.Color.IsSolidColor = true;
            }
            ChartAxis oaxis = Axis.FirstOrDefault(ax => ax == OnSeries.OnAxis);
            if (oaxis == null)
            {
                oaxis = Axis.FirstOrDefault(ax => ax.DUAL_AXIS == OnSeries.OnAxis);
            }

            StackOptions finalstackOption = this.DecideStackOptions(oaxis, SO);
            if (this.getSplitFactColumns().Count == 0 && Axis.Count == 1)
            {
                this.Marks.Color.StackOption = finalstackOption;
            }

            // Stack custom values are cleared here. They are filled again only by the sort copy at
            // the end, and only when the matching sort entry is Custom.
            OnSeries.StackSortOption.CustomValues.Clear();

            // Mark values are copied from a series with similar colours when one exists; otherwise
            // they are rebuilt with newColdrop set, which ignores earlier per-value settings.
            if (this.GeSeriesWithSimilarColors(OnSeries) == null)
                AddMarkValues(dc.RawFactColumn, OnSeries, true);
            else
                OnSeries.CopyMarkValuesFromSeries(GeSeriesWithSimilarColors(OnSeries));
            this.CurrentWorkbook.IsModified = true;
            this.updateTrendlines(OnSeries, true);
            // Stacked colour marks turn off the series trend line, and each mark value's
            // TrendLineVisible is then set from the series flag.
            if (finalstackOption == StackOptions.Stack)
                OnSeries.SHOW_TREND_LINE = false;
            foreach (SeriesMarkValue val in OnSeries.Marks.Color.MarkValues)
            {
                val.TrendLineVisible = OnSeries.SHOW_TREND_LINE;
            }
            // In chart style version "2", both label flags are turned off for a newly coloured
            // series.
            if (this.getChartStyleVersion() == "2")
            {
                OnSeries.IS_SHOW_LABEL = false;
                OnSeries.Marks.Label.IsShowLabel = false;
            }
            this.updateSchemaState();

            if (FireEvent)
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.SeriesAdded));
            // If a dimension column has the same FCFriendlyName and a sort entry, the series takes
            // that entry's order. This is the reverse of the copy in AddColumnSort, so the axis
            // sort and the colour stack order agree.
            var alldimcolumns = DimColumns.Select(d => d.Key).ToList();
            DropColumn simcolumnonAxis = alldimcolumns.Find(d => d.FCFriendlyName == dc.FCFriendlyName);
            if (simcolumnonAxis != null)
            {
                SortColumn sosc = SortColumns.Find(s => s.GUID == simcolumnonAxis.GUID);
                if (sosc != null)
                {
                    OnSeries.StackSortOption.StackSortingOrder = (StackChartSortingOrder)sosc.SortingOrder;
                    if (sosc.SortingOrder == SortColumnSortingOrder.Custom)
                    {
                        OnSeries.StackSortOption.CustomValues = new List<string>();
                        foreach (string val in sosc.CustomSortingValue)
                        {
                            OnSeries.StackSortOption.CustomValues.Add(val);
                        }
                    }
                }
            }
            
            return dc;
        }
        /// <summary>
        /// Rebuilds the series' mark values from the distinct raw values of fc, one per value, each
        /// with the next available colour from the series palette. When newColdrop is false, a
        /// previous mark value with the same Value keeps its trend line, line style and
        /// solid-colour settings. Otherwise the series defaults are used.
        /// </summary>
        public void AddMarkValues(FactColumn fc, ChartSeries OnSeries, bool newColdrop = false)
        {
            int counter = 0;
            // The old mark values are copied out before Clear so their settings can still be
            // looked up by Value.
            List<SeriesMarkValue> lsmv = new List<SeriesMarkValue>();
            lsmv.AddRange(OnSeries.Marks.Color.MarkValues);
            OnSeries.Marks.Color.MarkValues.Clear();

            List<String> LegendVal = new List<String>();
            FactColumn fccloned = (FactColumn)fc.Clone();
            fccloned.Aggregate = AggregateType.None;
            LegendVal = this.getDistinctValues(fccloned);
            foreach (var legend in LegendVal)
            {
                SeriesMarkValue svm = new SeriesMarkValue(legend, this.getNextAvailableColor(OnSeries.SelectedColorPalette, OnSeries));
                svm.ColorClassName = OnSeries.SelectedColorPalette;
                svm.LineStyle = OnSeries.Marks.StrokeStyle;
                svm.IsSolidColor = OnSeries.Marks.Color.IsSolidColor;
                SeriesMarkValue existingSMV = lsmv.FirstOrDefault(osmv => osmv.Value == legend);
                if (existingSMV != null && !newColdrop)
                {
                    svm.TrendLineVisible = existingSMV.TrendLineVisible;
                    svm.LineStyle = existingSMV.LineStyle;
                    svm.IsSolidColor = existingSMV.IsSolidColor;
                }
                else
                    svm.TrendLineVisible = OnSeries.SHOW_TREND_LINE;
                // ColorID is the palette key whose colour equals the assigned colour. If several
                // keys match, the last one wins; if none matches, ColorID is left unchanged.
                foreach (var data in ColorPalettes.GetAllColorPalette(this.ColorPaletteFilePath)[OnSeries.SelectedColorPalette].PaletteColor)
                {
                    if (data.Value == svm.Color)
                    {
                        svm.ColorID = data.Key;
                    }
                }
                OnSeries.Marks.Color.MarkValues.Add(svm);
                counter++;
            }
        }
        /// <summary>
        /// Overload that passes String.Empty as the fourth argument to the four-argument
        /// AddChartSeries.
        /// </summary>
        public bool AddChartSeries(DropColumn DroppedColumn, ChartAxis OnAxis, string SeriesName)
        {
            return AddChartSeries(DroppedColumn, OnAxis, SeriesName, String.Empty);
        }
        #endregion
    }
}
