/*
 * Holds the state of a chart view, such as legend, annotations, axes, series, color palettes,
 * unbound columns and element styles, and swaps one fact column for another across the whole
 * chart. ReplaceReference is the main logic. It clears the shared Chart.DeletedUsedDropColumn list
 * and validates the swap. It settles data-type mismatches by cloning or by dropping the swap. Then
 * it updates unbound, sort, dimension and measure columns, the color, shape and size marks, each
 * series with its axis titles and trend lines, and scatter axis titles. Drop columns queued in
 * DeletedUsedDropColumn are taken out by RemoveDeletedDropColumn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.Model.Chart;
using System.Xml;
using Quest.Analytics.Model.DataSession;

namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, Utils.IComponentXML
    {
        public string SetOperatingChartContainer { get; set; }
        public string SelectedColorPalette { get; set; }
        private string _colorpalettepath;
        /// <summary>
        /// Loading palettes is tied to this setter, so assigning a path is enough to fill
        /// ColorPalettes.
        /// </summary>
        public string ColorPaletteFilePath
        {
            set
            {
                _colorpalettepath = value;
                // Runs on every assignment, including a repeat of the same path, so each set
                // reloads the palettes.
                ColorPalettes.GetAllColorPalette(_colorpalettepath);
            }
            get
            {
                return _colorpalettepath;
            }
        }
        protected ChartLegend m_legend;
        /// <summary>
        /// Public field that ReadyToSnapshot also wraps, so writing either one changes the same
        /// value.
        /// </summary>
        public bool m_readyToSnapshot;
        private MirandaList<ChartAnnotation> m_annotations;
        private ChartSize m_SizeFit;
        public List<string> SelectedSeries { get; set; }

        protected StackChartSort m_StackSortOption;

        protected MirandaList<ChartAxis> m_Axis;
        protected ChartType m_DefaultChartType;
        protected MirandaList<ChartSeries> m_Series;
        public MirandaList<UnboundColumn> UnboundColumnsNew;
        /// <summary>
        /// Filters keyed by the fact column they apply to, so each column has at most one filter
        /// here. Starts empty.
        /// </summary>
        private Dictionary<FactColumn, Filter> m_filterObject = new Dictionary<FactColumn, Filter>();
        public List<ChartElementStyle> ElementStyles = new List<ChartElementStyle>();

        public event ChartViewSavedEvent ChartViewSaved;
        public string LastDrillDownColumns;
        /// <summary>
        /// Counter that starts at zero. Nothing in this part of the class changes it.
        /// </summary>
        private int m_maxBarNo = 0;
        private int m_maxMarkValueNo = 0;
        /// <summary>
        /// Scratch list of drop columns waiting for removal. ReplaceReference fills Chart's list
        /// and then passes it to RemoveDeletedDropColumn.
        /// </summary>
        public List<DropColumn> DeletedUsedDropColumn { get; set; }
        #region Properties

        #region ULPro Component Properties

        #region Container properties        
        public bool ViewEnableStatus { get; set; }

        /// <summary>
        /// Starts false. Nothing in this part of the class sets it.
        /// </summary>
        public bool hasbeenchanged = false;
        public XmlDocument tempXmlDoc = null;

        XmlElement m_xmlEleUI = null;
        #endregion

        #region Property

        private ChartProperty _property;

        MirandaDictionary<string, ElementContainer> _containers;

        #region Legend Properties        
        public ChartLegend Legend
        {
            get
            {
                return m_legend;
            }

            set
            {
                m_legend = value;
            }
        }
        #endregion
        /// <summary>
        /// Wraps the public m_readyToSnapshot field, so the property and the field always read the
        /// same value.
        /// </summary>
        public bool ReadyToSnapshot
        {
            get
            {
                return m_readyToSnapshot;
            }

            set
            {
                m_readyToSnapshot = value;
            }
        }
        #region Show Trend Line        
        /// <summary>
        /// <value> Set Default to False </value> 
        /// </summary>
        public bool ShowTrendLine { get; set; }
        #endregion

        #region Annotations        
        /// <summary>
        /// <value> Set Default to null </value> 
        /// </summary>
        public MirandaList<ChartAnnotation> Annotations
        {
            get
            {
                return m_annotations;
            }

            set
            {
                m_annotations = value;
            }
        }
        #endregion

        #region SizeFit       
        public ChartSize SizeFit
        {
            get
            {
                return m_SizeFit;
            }

            set
            {
                m_SizeFit = value;
            }
        }
        #endregion
        #endregion

        #endregion
        #region PopupMenu properties
        /// <summary>
        /// Matches columns by GUID plus ParentFactName when replacing. A null newFc instead deletes
        /// every drop column with oldFc's InternalName and ParentFactName. A null oldFc changes
        /// nothing here apart from the final PieChart step. FromViewReplace clears aliases and, for
        /// measures, resets aggregation and formatting. replaceRef is passed only to
        /// validateReplace.
        /// </summary>
        public void ReplaceReference(FactColumn oldFc, FactColumn newFc, bool replaceRef, bool FromViewReplace)
        {
            // Clears the scratch list so drop columns queued by an earlier call are not removed by
            // this one.
            Chart.DeletedUsedDropColumn.Clear();
            // A failed validation leaves the chart unchanged, but only when oldFc is actually used
            // in the view. A column not in view skips validation.
            if (Chart.isColumnInView(oldFc) && !Chart.validateReplace(oldFc, newFc, replaceRef))
                return;

            // Both columns are present, so this is a true replacement. The branches below treat a
            // change of data type before any holder is updated.
            if (oldFc != null && newFc != null)
            {
                //Replace the current dimension data
                if (oldFc.DataType != newFc.DataType)
                {
                    if (oldFc.DataType == DataType.Dimension && newFc.DataType == DataType.Numeric)
                    {
                        // Like every other branch, this clones first, so only the clone is
                        // treated as a dimension and the caller's column stays unchanged.
                        newFc = (FactColumn)newFc.Clone();
                        newFc.IsTreatAsDim = true;
                    }
                    else if ((oldFc.DataType == DataType.Numeric && oldFc.IsTreatAsDim) && newFc.DataType == DataType.Dimension || (oldFc.DataType == DataType.Date && newFc.DataType == DataType.Dimension) || (oldFc.DataType == DataType.Time && newFc.DataType == DataType.Dimension))
                    {
                        newFc = (FactColumn)newFc.Clone();
                    }
                    else if (oldFc.DataType == DataType.Dimension && newFc.DataType == DataType.Date)
                    {
                        // Dimension to Date keeps the column a date but fixes its view at whole
                        // dates.
                        newFc = (FactColumn)newFc.Clone();
                        newFc.DateViewOption = DateOptionView.Date;
                    }
                    else if (oldFc.DataType == DataType.Dimension && newFc.DataType == DataType.Time)
                    {
                        // Dimension to Time works like the Date case but uses the time view.
                        newFc = (FactColumn)newFc.Clone();
                        newFc.DateViewOption = DateOptionView.Time;
                    }
                    else
                    {
                        // Any other type change, such as Numeric to Dimension, goes here. Drop
                        // columns with newFc's InternalName and ParentFactName are queued for
                        // removal. The swap continues only when one of them can stay: it is
                        // treated as a dimension while newFc is a dimension, or it sits in a
                        // dimension drop zone, or a File-based unbound column exists. Otherwise
                        // the method ends after the removal.
                        newFc = (FactColumn)newFc.Clone();
                        bool isRemoved = true;

                        foreach (DropColumn dc in Chart.GetAllDropColumns())
                        {
                            if (dc.Column.InternalName == newFc.InternalName && dc.Column.ParentFactName == newFc.ParentFactName)
                            {
                                if (dc.Column.IsTreatAsDim && newFc.DataType == DataType.Dimension)
                                    isRemoved = false;
                                else if (Chart is ScatterPlot)
                                {
                                    ScatterPlot plot = Chart as ScatterPlot;
                                    if (plot.getYMeasure().GUID == newFc.GUID)
                                        Chart.DeletedUsedDropColumn.Add(dc);
                                    else if (plot.getXMeasure().GUID == newFc.GUID)
                                        Chart.DeletedUsedDropColumn.Add(dc);
                                    else if (plot.GetAllDropColumns().Find(d => d.Column.GUID == newFc.GUID) != null)
                                    {
                                        DropColumn tempDC = plot.GetAllDropColumns().Find(d => d.Column.GUID == newFc.GUID);
                                        if (tempDC != null && tempDC.Column.InternalName == dc.Column.InternalName && dc.Column.DataType == DataType.Dimension)
                                        {
                                            Chart.DeletedUsedDropColumn.Add(dc);
                                        }
                                        else if (tempDC != null && tempDC.Column.InternalName == dc.Column.InternalName && (newFc.DataType == DataType.Dimension || newFc.IsTreatAsDim))
                                        {
                                            Chart.DeletedUsedDropColumn.Add(dc);
                                        }
                                    }
                                }
                                else if (Chart.DimColumnsDropZone.Contains(dc.DropArea))
                                {
                                    isRemoved = false;
                                }
                                else
                                {
                                    Chart.DeletedUsedDropColumn.Add(dc);
                                }
                            }
                        }
                        // Removes what the loop queued, whether or not the swap continues.
                        Chart.RemoveDeletedDropColumn();
                        if (Chart.UnboundColumnsNew.Where(ub => ub.UsageType == UnboundUsageType.File).Count() > 0)
                        {
                            isRemoved = false;
                        }

                        // Ending here also skips the PieChart step at the end of the method.
                        if (isRemoved)
                            return;
                    }
                }

                /// Removing the dimension columns that already hold the new column
                if (oldFc.GUID != newFc.GUID && !(Chart is CrossTabChart) && Chart.DimColumns.Keys.Where(g => g.Column.GUID == newFc.GUID).Count() != 0)
                {
                    // Resets the list so only the duplicates found here are removed, and clears it
                    // again afterwards. CrossTabChart is excluded because its duplicates are
                    // removed later by DimensionFormula.
                    Chart.DeletedUsedDropColumn.Clear();
                    Chart.DeletedUsedDropColumn.AddRange(Chart.DimColumns.Keys.Where(g => g.Column.GUID == newFc.GUID).ToArray());
                    Chart.RemoveDeletedDropColumn();
                    Chart.DeletedUsedDropColumn.Clear();
                }

                // Each matching unbound column gets its own Clone() of newFc, so no two holders
                // share one FactColumn instance.
                foreach (UnboundColumn ubCol in UnboundColumnsNew)
                {
                    if (ubCol.Column.GUID == oldFc.GUID && ubCol.Column.ParentFactName == oldFc.ParentFactName)
                        ubCol.Column = (FactColumn)newFc.Clone();
                }

                /// Replacing the measure column in the sorted column
                foreach (SortColumn sortCol in Chart.SortColumns)
                {
                    // A sort column matches on its own Column first. SortByMeasureColumn is
                    // checked only when the main column does not match, which the else-if below
                    // enforces.
                    if (sortCol.Column.GUID == oldFc.GUID && sortCol.Column.ParentFactName == oldFc.ParentFactName)
                    {
                        sortCol.Column = (FactColumn)newFc.Clone();
                        if (FromViewReplace)
                        {
                            // Clearing the alias lets the sort column take its naming from the new
                            // column instead of an old custom label.
                            sortCol.Alias = string.Empty;
                        }
                        if (sortCol.Column.DataType == DataType.Date || sortCol.Column.DataType == DataType.Time)
                        {
                            sortCol.Column.DateViewOption = newFc.DateViewOption;
                            // Each date-part sort entry is pointed at the new column's component
                            // for that entry's own DateViewOption.
                            foreach (SortColumn sortColInfo in sortCol.DateSotringColumnInfo)
                                sortColInfo.Column = sortCol.Column.DateComponents[sortColInfo.Column.DateViewOption];

                            // Copies the "name" values of FCColumns onto the date-part entries in
                            // order. For example, with three FCColumns and two entries, entries 0
                            // and 1 are renamed, and at count 2 the check 2 < 3 breaks the loop.
                            int count = 0;
                            foreach (Dictionary<string, string> tempDteColumn in sortCol.FCColumns)
                            {
                                if (sortCol.DateSotringColumnInfo.Count < count + 1)
                                    break;
                                sortCol.DateSotringColumnInfo[count].Column.FriendlyName = tempDteColumn["name"];
                                count++;
                            }
                        }
                        else
                        {
                            Chart.CheckAndSetTreatAsDim(sortCol);
                        }

                        // Leaving Date for another type, or Time for another type, removes all
                        // date-part sort entries. This runs after the renaming above, so that
                        // renaming has no lasting effect.
                        if ((oldFc.DataType == DataType.Date && newFc.DataType != DataType.Date) || (oldFc.DataType == DataType.Time && newFc.DataType != DataType.Time))
                        {
                            sortCol.DateSotringColumnInfo = new List<SortColumn>();
                        }
                        // RawFactColumn keeps newFc itself, while Column holds the clone. This
                        // holds for every replaced holder below as well.
                        sortCol.RawFactColumn = newFc;
                    }
                    else if (sortCol.SortByMeasureColumn != null && sortCol.SortByMeasureColumn.GUID == oldFc.GUID && sortCol.SortByMeasureColumn.ParentFactName == oldFc.ParentFactName)
                    {
                        sortCol.SortByMeasureColumn = (FactColumn)newFc.Clone();
                    }
                }


                /// Store all columns that match newfc in the dimension zone in case there are two identical columns cross and stack 
                /// Example: Close Year and Cross Year. If one fact column is removed, remaining column will not contained any fact item.
                /// Remove duplicate fact items in these dimension zone
                List<DropColumn> emptyDropColumn = Chart.GetAllDropColumns().FindAll(c => c.Column.DataType == DataType.Dimension && c.Column.DimensionValueList.Count == 0 && !(c.Column.IsTreatAsDim));
                // FindAll returns a separate list, so calling RemoveColumn here does not change
                // the collection being looped over.
                foreach (DropColumn dc in emptyDropColumn)
                {
                    Chart.RemoveColumn(dc);
                }

                /// Removing Other duplicate columns in cross tab dimension zone
                if (Chart is CrossTabChart)
                {
                    // Any CHARTCROSS or CROSSTAB column whose DimensionFormula equals newFc's is
                    // removed before dimensions are replaced. This includes one still holding
                    // oldFc if its formula matches.
                    List<DropColumn> dupCrossTab = Chart.GetAllDropColumns().FindAll(dp => (dp.DropArea == ChartDropArea.CHARTCROSS || dp.DropArea == ChartDropArea.CROSSTAB) && dp.Column.DimensionFormula == newFc.DimensionFormula);
                    foreach (DropColumn dc in dupCrossTab)
                    {
                        Chart.RemoveColumn(dc);
                    }
                }


                /// Replacing dimension
                foreach (DropColumn column in Chart.DimColumns.Keys)
                {
                    // Replaces dimension drop columns that hold oldFc. Date and Time columns take
                    // newFc's view option and are forced off treat-as-dimension. Other types go
                    // through CheckAndSetTreatAsDim.
                    if (column.Column.GUID == oldFc.GUID && column.Column.ParentFactName == oldFc.ParentFactName)
                    {
                        column.Column = (FactColumn)newFc.Clone();
                        // Cross tabs need numeric columns to act as dimensions.
                        if ((Chart is CrossTabChart) && column.Column.DataType == DataType.Numeric)
                        {
                            column.Column.IsTreatAsDim = true;
                        }
                        if (FromViewReplace == true)
                        {
                            column.Alias = string.Empty;
                        }
                        if (column.Column.DataType == DataType.Date || column.Column.DataType == DataType.Time)
                        {
                            column.Column.DateViewOption = newFc.DateViewOption;
                            column.Column.IsTreatAsDim = false;
                        }
                        else
                        {
                            Chart.CheckAndSetTreatAsDim(column);
                        }
                        column.RawFactColumn = newFc;
                    }
                }
                /// Replacing measure
                foreach (DropColumn column in Chart.MeasureColumns.Keys)
                {
                    // Replaces measure drop columns that hold oldFc. On a view replace the drop
                    // column's own ColumnAggregation wins over the aggregate carried by newFc.
                    if (column.Column.GUID == oldFc.GUID && column.Column.ParentFactName == oldFc.ParentFactName)
                    {
                        column.Column = (FactColumn)newFc.Clone();
                        if (FromViewReplace == true)
                        {
                            column.Alias = string.Empty;
                            column.Column.Aggregate = column.ColumnAggregation;
                            if (newFc.DisplayProperties.ApplyFormatting)
                            {
                                column.Column.DisplayProperties = newFc.DisplayProperties;
                            }
                            else
                            {
                                // When newFc has no formatting, a default is applied: comma
                                // separators and 2 decimal places. For example, 1234.5 would
                                // display as 1,234.50.
                                column.Column.DisplayProperties.ApplyFormatting = true;
                                column.Column.DisplayProperties.UseCommaSeparator = true;
                                column.Column.DisplayProperties.Precision = 2;
                            }
                        }
                        column.RawFactColumn = newFc;
                    }
                }


                #region Color column replacement
                // A replaced chart-level color column clears all series. The per-series loop below
                // then runs over the emptied collection.
                if (Chart.Marks.Color.DroppedColumn != null && Chart.Marks.Color.DroppedColumn.Column.GUID == oldFc.GUID && Chart.Marks.Color.DroppedColumn.Column.ParentFactName == oldFc.ParentFactName)
                {
                    Chart.Marks.Color.DroppedColumn.Column = (FactColumn)newFc.Clone();
                    Chart.Marks.Color.DroppedColumn.RawFactColumn = newFc;
                    Chart.CheckAndSetTreatAsDim(Chart.Marks.Color.DroppedColumn);
                    this.Chart.Series.Clear();
                    if (this is ScatterPlot)
                    {
                        ScatterPlot plot = (ScatterPlot)this;
                        // Sets Aggregate on newFc itself, not on the clone, before the scatter
                        // plot rebuilds its mark values from it.
                        newFc.Aggregate = AggregateType.None;
                        plot.SetMarkValues(newFc);
                    }
                }
                #endregion

                #region Shape zone replacement
                // Shape marks are refreshed through the ScatterPlot view via SetShapeValues.
                if (this.Chart.Marks.ShapeColumn != null && Chart.Marks.ShapeColumn.Column != null && this.Chart.Marks.ShapeColumn.Column.GUID == oldFc.GUID && this.Chart.Marks.ShapeColumn.Column.ParentFactName == oldFc.ParentFactName)
                {
                    this.Chart.Marks.ShapeColumn.Column = (FactColumn)newFc.Clone();
                    this.Chart.Marks.ShapeColumn.RawFactColumn = newFc;
                    ScatterPlot plot = (ScatterPlot)this;
                    plot.SetShapeValues(newFc);
                }
                #endregion

                #region Size column replacement
                // The chart-level size column only swaps its column. Nothing else is recalculated.
                if (Chart.Marks.Size != null && Chart.Marks.Size.DroppedColumn != null && Chart.Marks.Size.DroppedColumn.Column.GUID == oldFc.GUID && Chart.Marks.Size.DroppedColumn.Column.ParentFactName == oldFc.ParentFactName)
                {
                    Chart.Marks.Size.DroppedColumn.Column = (FactColumn)newFc.Clone();
                    Chart.Marks.Size.DroppedColumn.RawFactColumn = newFc;
                }
                #endregion

                foreach (ChartSeries series in this.Chart.Series)
                {
                    #region Size column replacement
                    DropColumn size = series.Marks.Size.DroppedColumn;
                    if (size != null && size.Column.GUID == oldFc.GUID && size.Column.ParentFactName == oldFc.ParentFactName)
                    {
                        size.Column = (FactColumn)newFc.Clone();
                        size.RawFactColumn = newFc;
                    }
                    #endregion

                    // Finds the series' axis by the column's detail name. Failing that, it looks
                    // for an axis titled with the friendly name and uses that axis's DUAL_AXIS,
                    // which stays null when neither lookup matches.
                    ChartAxis currentAxis = this.Chart.Axis.FirstOrDefault(ax => ax.TITLE == series.DropColumn.Column.GetDetailColumnName());
                    if (currentAxis == null)
                    {
                        currentAxis = this.Chart.Axis.FirstOrDefault(ax => ax.TITLE == series.DropColumn.Column.FriendlyName);
                        currentAxis = currentAxis?.DUAL_AXIS;
                    }

                    #region Series replacement
                    // The three cases are: the series already holds newFc as an unbound grid
                    // column; the series holds oldFc and newFc is an unbound grid column, so the
                    // series column is repointed to newFc itself; or newFc is an ordinary column.
                    // An axis title follows the renamed series only when exactly one series shares
                    // the name and oldFc was a plain numeric column. Two series with the same name
                    // leave the title alone.
                    if (newFc.GUID == series.DropColumn.Column.GUID && newFc.CalcType == CalculationTypes.UnboundGridColumn)
                    {
                        if (currentAxis != null)
                        {
                            if (oldFc.FriendlyName != newFc.FriendlyName)
                                series.SeriesName = ChartSeries.GetSeriesName(series.DropColumn);
                            if (this.Chart.Series.Count(s => s.DropColumn.Column.GetDetailColumnName() == series.DropColumn.Column.GetDetailColumnName()) == 1 && oldFc.FriendlyName != newFc.FriendlyName && oldFc.DataType == DataType.Numeric && oldFc.IsTreatAsDim == false)
                                currentAxis.TITLE = series.SeriesName;
                        }
                    }
                    else if (oldFc.GUID == series.DropColumn.Column.GUID && newFc.CalcType == CalculationTypes.UnboundGridColumn)
                    {
                        if (currentAxis != null)
                        {
                            series.DropColumn.Column = newFc;

                            if (oldFc.FriendlyName != newFc.FriendlyName)
                                series.SeriesName = ChartSeries.GetSeriesName(series.DropColumn);
                            if (this.Chart.Series.Count(s => s.DropColumn.Column.FriendlyName == series.DropColumn.Column.FriendlyName) == 1 && oldFc.FriendlyName != newFc.FriendlyName && oldFc.DataType == DataType.Numeric && oldFc.IsTreatAsDim == false)
                                currentAxis.TITLE = series.SeriesName;
                        }
                    }
                    else if (currentAxis != null && newFc.CalcType != CalculationTypes.UnboundGridColumn)
                    {
                        if (newFc.GUID != series.DropColumn.Column.GUID || newFc.CalcType != CalculationTypes.UnboundGridColumn)
                        {
                            // Renames only when a numeric column's friendly name changed and the
                            // series now shows newFc's name. EditableName is preferred as the
                            // series name when set.
                            if (oldFc.FriendlyName != newFc.FriendlyName && oldFc.DataType == DataType.Numeric && newFc.FriendlyName == series.DropColumn.Column.FriendlyName)
                            {
                                string oldFriendlyName = oldFc.FriendlyName;
                                string oldEditableName = oldFc.EditableName;
                                series.SeriesName = string.IsNullOrEmpty(series.DropColumn.Column.EditableName) ? ChartSeries.GetSeriesName(series.DropColumn) : series.DropColumn.Column.EditableName;
                                // The axis is retitled only if its title still shows the old
                                // friendly or editable name. Any other title is kept.
                                if (oldFriendlyName == currentAxis.TITLE || oldEditableName == currentAxis.TITLE)
                                    currentAxis.TITLE = series.SeriesName;
                            }
                        }
                    }
                    #endregion
                    // With a color column and no axis found for this series, axes titled with a
                    // friendly name equal to newFc's get the series name as their title. This runs
                    // once for each such series.
                    if (this.Chart.Marks.Color.DroppedColumn != null && currentAxis == null)
                    {
                        foreach (DropColumn col in Chart.GetAllDropColumns())
                        {
                            if (col.Column.FriendlyName == newFc.FriendlyName)
                            {
                                ChartAxis cAxis = Chart.Axis.FirstOrDefault(ax => ax.TITLE == col.Column.FriendlyName);
                                if (cAxis != null)
                                    cAxis.TITLE = ChartSeries.GetSeriesName(col);
                            }
                        }
                    }
                    #region color replacement
                    // Per-series color swap. Trend lines are turned off only when the column
                    // really changes, that is when the GUIDs differ. AddMarkValues then rebuilds
                    // the color mark values from newFc.
                    DropColumn color = series.Marks.Color.DroppedColumn;
                    if (color != null && color.Column.GUID == oldFc.GUID && color.Column.ParentFactName == oldFc.ParentFactName)
                    {
                        color.Column = (FactColumn)newFc.Clone();
                        color.RawFactColumn = newFc;
                        if (color.Column.DataType == DataType.Date || color.Column.DataType == DataType.Time)
                        {
                            color.Column.DateViewOption = newFc.DateViewOption;
                        }
                        else
                        {
                            Chart.CheckAndSetTreatAsDim(color);
                        }
                        if (oldFc.GUID != newFc.GUID)
                        {
                            series.SHOW_TREND_LINE = false;
                            series.SHOW_TREND_LINE_ORIGINAL = false;
                        }

                        AddMarkValues(newFc, series, false);
                        /// Clean up trendline is needed, excep base trend line.

                        List<TrendLine> trendLinesClone = new List<TrendLine>();
                        trendLinesClone.AddRange(series.TrendLines);
                        foreach (TrendLine tl in trendLinesClone)
                        {
                            // The base trend line always stays. Other trend lines stay only if
                            // their MarkValue is still among the new color mark values.
                            if (!tl.IsBaseTrendline)
                            {
                                SeriesMarkValue value = series.Marks.Color.MarkValues.FirstOrDefault(m => m.Value == tl.MarkValue);
                                if (value == null)
                                    series.TrendLines.Remove(tl);
                            }
                        }
                    }
                    #endregion
                }

                if (Chart is ScatterPlot)
                {
                    // Only when the first non-color drop column holds newFc are the X and Y axis
                    // titles reset, each from the column in the matching drop area. EditableName
                    // is used if set, otherwise FriendlyName.
                    DropColumn dc = GetAllDropColumns().Where(m => m.DropArea != ChartDropArea.MarkColor).FirstOrDefault();
                    if (dc != null && dc.Column.GUID == newFc.GUID)
                    {
                        foreach (ChartAxis axis in Chart.Axis.Where(a => a.AXIS_DISPLAY_AREA == "X" || a.AXIS_DISPLAY_AREA == "Y"))
                        {
                            FactColumn tempFC = GetAllDropColumns().Where(dc2 => dc2.DropArea == ((axis.AXIS_DISPLAY_AREA == "X") ? ChartDropArea.X : ChartDropArea.Y)).FirstOrDefault().Column;
                            axis.TITLE = string.IsNullOrEmpty(tempFC.EditableName) ? tempFC.FriendlyName : tempFC.EditableName;
                        }
                    }
                }
            }
            else if (oldFc != null && newFc == null)
            {
                /// Deleting as there is no any new Fc
                foreach (DropColumn dc in Chart.GetAllDropColumns())
                {
                    // Unlike the replacement path, deletion matches on InternalName rather than
                    // GUID.
                    if (dc.Column.InternalName == oldFc.InternalName && dc.Column.ParentFactName == oldFc.ParentFactName)
                    {
                        Chart.DeletedUsedDropColumn.Add(dc);
                    }
                }
                Chart.RemoveDeletedDropColumn();
            }

            (Chart as PieChart)?.ReplaceReference(oldFc, newFc);

        }

        #endregion PopupMenu properties

        #region Data Session

        private string m_ChartStyle;

        JSFilterComponent _JSFilter;


        public DBSession tempfilterSession;

        /// <summary>
        /// Pagination is off until something sets this field.
        /// </summary>
        private bool _isPaginationEnabled = false;
        #endregion

        #endregion

        /// <summary>
        /// Starts false. Nothing in this part of the class sets or reads it.
        /// </summary>
        public bool RenderingInProgress = false;
    }

}
