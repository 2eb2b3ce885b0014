/*
 * Copies one chart's settings into another chart view, either as a full clone of the same chart
 * type or as a rebuild into a chart of a different type. The clone path copies or clones each part
 * member by member. The cross-type path re-adds this chart's measure and dimension columns through
 * AddFactColumn on the target, records each old drop column against its new one, and then rebuilds
 * calculated (unbound) columns through that mapping. Both paths detach the target's events first
 * and clear its thumbnail name at the end. Smaller helpers check whether trend lines are shown,
 * retitle series for calculated columns, and raise the page-size event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Model.Common;
using Quest.Analytics.Model.Csv;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Exceptions;
using Quest.Analytics.Model.Misc;
using mLogger = Quest.Talsaro.Logger.MirandaLogger;


namespace Quest.Analytics.Model
{
    /// <summary>
    /// Base class, that sets the basic elements of a chart. Is a derived class from ViewDataBase (chart inherits from view), and derives IMarksComponent , IComponentXML and IMarksElement.
    /// </summary>
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        /// <summary>
        /// Copies a clone of the chart under consideration into the given view.
        /// </summary>
        public void CopyCloneBase(ViewDataBase newChart)
        {
            // The cast throws InvalidCastException if the target is not a ChartViewBase, so
            // callers must pass a chart view.
            ChartViewBase newchart = (ChartViewBase)newChart;

            // Containers get a fresh dictionary with a clone of each container under the same key,
            // so edits to the copy's containers do not reach this chart.
            newchart.Containers = new MirandaDictionary<string, ElementContainer>();
            foreach (string key in this.Containers.Keys)
            {
                ElementContainer container = (ElementContainer)(this.Containers[key]).Clone();
                newchart.Containers.Add(key, container);
            }
            // Clearing NameChanged and unsubscribing before anything else is assigned keeps the
            // target's handlers from firing while it is being filled.
            newchart.NameChanged = null;
            newchart.UnsubscribeEvents();

            // Each session is cloned, but DataSetFact is assigned, not cloned, so both charts
            // refer to the same dataset value.
            newchart.DBSessions = new List<DBSession>();
            newchart.DataSetFact = this.DataSetFact;
            foreach (DBSession session in this.DBSessions)
            {
                newchart.DBSessions.Add((DBSession)session.Clone());
            }
            // Any active session the target already holds is taken out of its session list and its
            // active-session reference is cleared.
            if (newchart.ActiveDBSession != null)
            {
                newchart.DBSessions.Remove(newchart.ActiveDBSession);
                newchart.ActiveDBSession = null;
            }

            newchart.ElementStyles = new List<ChartElementStyle>();
            foreach (ChartElementStyle style in this.ElementStyles)
            {
                newchart.ElementStyles.Add((ChartElementStyle)style.Clone());
            }

            // The three drop-zone lists are new lists holding the same entries, so adding to or
            // removing from one chart's list does not change the other's.
            newchart.DimColumnsDropZone = new List<ChartDropArea>();
            newchart.DimColumnsDropZone.AddRange(this.DimColumnsDropZone);
            newchart.MeasureColumnsDropZone = new List<ChartDropArea>();
            newchart.MeasureColumnsDropZone.AddRange(this.MeasureColumnsDropZone);
            newchart.SplitColumnsDropZone = new List<ChartDropArea>();
            newchart.SplitColumnsDropZone.AddRange(this.SplitColumnsDropZone);

            // The column collections and series are cloned with the new chart passed in, while
            // Annotations and Axis are cloned without it.
            newchart.MeasureColumns = this.MeasureColumns.clone(newchart);
            newchart.DimColumns = this.DimColumns.clone(newchart);
            newchart.ShowTrendLine = this.ShowTrendLine;
            newchart.Annotations = this.Annotations.clone();
            newchart.Axis = this.Axis.clone();
            newchart.Series = this.Series.clone(newchart);

            // objFilterClass starts empty, so no filter objects carry over to the copy.
            newchart.JoinSettings = this.JoinSettings.Clone();
            newchart.objFilterClass = new Dictionary<string, Filter>();
            newchart.DefaultChartType = this.DefaultChartType;
            newchart.Marks = (ChartMarks)this.Marks.Clone(newchart);
            newchart.SizeFit = (ChartSize)this.SizeFit.Clone();

            newchart.DataSets = new List<DataSetFact>();
            newchart.DataSets.AddRange(this.DataSets);
            newchart.objFilterClass = new Dictionary<string, Filter>();
            newchart.Property = (ChartProperty)this.Property.Clone();
            // Padding is cloned in a separate step after the property object is cloned.
            newchart.Property.Padding = (ElementPadding)this.Property.Padding.Clone();
            newchart.Legend = (ChartLegend)this.Legend.Clone();
            // Sort columns are cloned against the new chart and added to a fresh list.
            newchart.SortColumns = new MirandaList<SortColumn>();
            newchart.SortColumns.AddRange(this.SortColumns.clone(newchart));

            // The undo and redo history start empty, so the copy cannot undo steps taken on the
            // source.
            newchart.UnboundColumnsNew = new MirandaList<UnboundColumn>();
            newchart.ViewRedoLogs = new MirandaList<ViewHistory>();
            newchart.ViewUndoLogs = new MirandaList<ViewHistory>();
            foreach (UnboundColumn ubcol in this.UnboundColumnsNew)
            {
                UnboundColumn ubcolNew = (UnboundColumn)ubcol.Clone();
                // A trend-line calculated column is relinked to the matching trend line in the new
                // chart's cloned series, matched by GUID. If no series has it, the clone keeps the
                // TrendlineInfo that Clone produced.
                if (ubcol.CalcType == UnboundCalculationType.TrendLine)
                {
                    ChartSeries sc = newchart.Series.Find(s => s.TrendLines.Find(tl => tl.GUID == ubcol.TrendlineInfo.GUID) != null);
                    if (sc != null)
                        ubcolNew.TrendlineInfo = (TrendLine)sc.TrendLines.Find(tl => ubcol.TrendlineInfo != null && tl.GUID == ubcol.TrendlineInfo.GUID).Clone();
                }
                newchart.UnboundColumnsNew.Add(ubcolNew);
            }

            // In this class AddMappedURL has an empty body; the thumbnail name is cleared so the
            // copy does not share the source's thumbnail.
            newchart.AddMappedURL();
            newchart.ThumbnailName = string.Empty;
            newchart.JSFilter = (JSFilterComponent)this.JSFilter.Clone();
        }

        /// <summary>
        /// Returns whether the trendline exists for a chart.
        /// </summary>
        public bool IsTrendLineVisibleInChart()
        {
            // A scatter plot uses its own trend-line list and SHOW_TRENDLINE flag. Other charts
            // add up the trend lines of every series whose SHOW_TREND_LINE is set. Example: series
            // A is shown with two lines and series B is hidden with three lines, so the count is 2
            // and the result is true. With no shown lines the result is false.
            int propTrnLCount = 0;
            if (this is ScatterPlot)
            {
                return (((ScatterPlot)this).TrendLines.Count > 0 && ((ScatterPlot)this).SHOW_TRENDLINE);
            }
            foreach (ChartSeries sc in this.Series)
            {
                if (sc.SHOW_TREND_LINE)
                {
                    propTrnLCount += sc.TrendLines.Count;
                }
            }
            if (propTrnLCount > 0)
                return true;
            return false;
        }
               
        /// <summary>
        /// Copies the columns and settings of this chart into a view of another chart type.
        /// </summary>
        /// <param name="newChart">View that receives the columns and settings.</param>
        public void CopyToDiffTypedView(ViewDataBase newChart)
        {
            // Unlike CopyCloneBase, this does not clone series, axes, marks or legend; the target
            // builds them as columns are added through AddFactColumn.
            ChartViewBase newchart = (ChartViewBase)newChart;

            newchart.UnsubscribeEvents();
            newchart.DataSetFact = this.DataSetFact;
            newchart.MaxBarNo = this.MaxBarNo;
            newchart.MaxMarkValueNo = this.MaxMarkValueNo;
            newchart.ColorPaletteFilePath = this.ColorPaletteFilePath;
            // The palette is set to a fixed name, not copied, while the palette file path is
            // copied.
            newchart.SelectedColorPalette = "DellColor";

            newchart.DBSessions = new List<DBSession>();

            foreach (DBSession session in this.DBSessions)
            {
                newchart.DBSessions.Add((DBSession)session.Clone());
            }

            // i counts the measures added so far; only the first measure goes to Y and later ones
            // go to AddY.
            int i = 0;
            // Maps each source drop column to the drop column created for it on the target.
            // Calculated columns and mark columns are resolved through this map further down.
            Dictionary<DropColumn, DropColumn> objDCMapper = new Dictionary<DropColumn, DropColumn>();

            // A chart with no measures and no dimensions cannot be sent to another type, so this
            // throws with a message naming the target chart type.
            if (MeasureColumns.Keys.Count == 0 && DimColumns.Keys.Count == 0)
            {
                throw new Exception(string.Format("Drop some columns into the view for send to {0}", newchart.DefaultChartType.ToString()));
            }

            DropColumn colOnColor = null;
            // The color column is the last Row-area dimension that is not date or time, not a
            // custom-hierarchy child, not treated as a dimension and not an unbound grid column.
            // If none qualifies, the same test is applied to Column-area dimensions.
            colOnColor = (from dc in this.DimColumns.Keys where dc.DropArea == ChartDropArea.Row && dc.Column.DataType != DataType.Date && dc.Column.DataType != DataType.Time && !dc.Column.IsCustomHierarchyChildColumn() && dc.TreatAsDim == false && dc.Column.CalcType != CalculationTypes.UnboundGridColumn select dc).LastOrDefault();
            if (colOnColor == null)
                colOnColor = (from dc in this.DimColumns.Keys where dc.DropArea == ChartDropArea.Column && dc.Column.DataType != DataType.Date && dc.Column.DataType != DataType.Time  && !dc.Column.IsCustomHierarchyChildColumn() && dc.TreatAsDim == false && dc.Column.CalcType != CalculationTypes.UnboundGridColumn select dc).LastOrDefault();

            // With only one dimension there is no color column, so that single dimension stays
            // available for the axis.
            if (this.DimColumns.Keys.Count == 1)
            {

                colOnColor = null;
            }

            DropColumn newDC = null;
            // With more than one measure and more than two dimensions, every measure goes to Y on
            // the first axis. Example: 2 measures and 3 dimensions take this branch, while 2
            // measures and 2 dimensions take the else branch.
            if (this.MeasureColumns.Keys.Count > 1 && this.DimColumns.Keys.Count > 2)
            {
                foreach (var mCol in this.MeasureColumns.Keys)
                {
                    newDC = newchart.AddFactColumn((FactColumn)mCol.Column.Clone(), ChartDropArea.Y, newchart.Axis.FirstOrDefault());
                    if (colOnColor != null)
                    {
                        // The series for the new measure is found by its drop column GUID, and the
                        // color column is attached to it. When the target has several axes, the
                        // color marks overlay instead of stacking.
                        ChartSeries newSeries = newchart.Series.Find(s => s.DropColumn.GUID == newDC.GUID);
                        newchart.AddColumnOnColor((FactColumn)colOnColor.Column.Clone(), newSeries);
                        if (newchart.Axis.Count > 1)
                            if (newSeries.Marks != null && newSeries.Marks.Color != null)
                                newSeries.Marks.Color.StackOption = StackOptions.Overlay;
                    }
                    // In this branch only measures and non-color dimensions go into the map; the
                    // color column does not.
                    objDCMapper.Add(mCol, newDC);
                }
                foreach (var dimCol in this.DimColumns.Keys)
                {
                    if (colOnColor != dimCol)
                    {
                        // Custom-hierarchy children go to X under their internal name.
                        // Treat-as-dimension columns go to AddY with their actual data type and
                        // aggregate restored. All other dimensions go to X with their date view
                        // and expand settings.
                        if (dimCol.Column.IsCustomHierarchyChildColumn())
                        {
                            newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.X, null, dimCol.Column.InternalName);
                        }
                        else if (dimCol.Column.IsTreatAsDim == true)
                        {
                            FactColumn fc = (FactColumn)dimCol.Column.Clone();
                            fc.DataType = dimCol.FactColumnActualDataType;
                            fc.Aggregate = dimCol.Column.Aggregate;
                            newDC = newchart.AddFactColumn(fc, ChartDropArea.AddY, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        }
                        else
                        {
                            newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.X, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        }
                        objDCMapper.Add(dimCol, newDC);
                    }
                }

            }
            else
            {
                foreach (var mCol in this.MeasureColumns.Keys)
                {
                    // The first measure creates the Y series; each later measure is added through
                    // AddY.
                    if (i == 0)
                    {
                        newDC = newchart.AddFactColumn((FactColumn)mCol.Column.Clone(), ChartDropArea.Y, null, mCol.StartDateOptionView, mCol.ExpandUpto);
                    }
                    else
                    {
                        newDC = newchart.AddFactColumn((FactColumn)mCol.Column.Clone(), ChartDropArea.AddY, null, mCol.StartDateOptionView, mCol.ExpandUpto);
                    }

                    if (colOnColor != null)
                    {
                        ChartSeries newSeries = newchart.Series.Find(s => s.DropColumn.GUID == newDC.GUID);
                        // If the new series' color marks have no dropped column, its forced legend
                        // box is turned off.
                        DropColumn newDcCOnC = newchart.AddColumnOnColor((FactColumn)colOnColor.Column.Clone(), newSeries);
                        if (newchart.Axis.Count > 1)
                            if (newSeries.Marks != null && newSeries.Marks.Color != null)
                            {
                                newSeries.Marks.Color.StackOption = StackOptions.Overlay;
                                if (newSeries.Marks.Color.DroppedColumn == null)
                                    newSeries.Legend.LegendBoxForceVisible = false;
                            }
                        // A clone of the color column is used as the key each time, so every
                        // measure adds its own entry for the same color column.
                        objDCMapper.Add((DropColumn)colOnColor.Clone(), newDcCOnC);
                    }
                    objDCMapper.Add(mCol, newDC);
                    i++;
                }
                // With no measures, the dataset's count-of-rows column stands in as the Y measure.
                // The dataset is picked by name from the dimension columns, and "Shared" means the
                // chart's own DataSetFact.
                if (this.MeasureColumns.Keys.Count == 0)
                {
                    MirandaList<FactColumn> fCols = new MirandaList<FactColumn>();
                    fCols.AddRange(this.DimColumns.Keys.Select(dc => dc.Column));
                    DataSetFact dsCount = null;
                    var dsName = fCols.GetDSNameForCountOfRows();
                    if (dsName == "Shared")
                        dsCount = this.Chart.DataSetFact;
                    else
                        dsCount = CurrentWorkbook.DataSheet.GetDataSetFactByName(dsName);

                    // The count-of-rows column is only added if a dataset was found and it has at
                    // least one fact column.
                    if (dsCount != null && dsCount.FactColumns.Count > 0)
                    {
                        FactColumn dummyFact = new FactColumn();
                        // The flag and the "Shared" parent name are set on the object returned by
                        // dsCount.CountOfRows before it is added on Y with plain date views.
                        dummyFact = dsCount.CountOfRows;
                        dummyFact.IsCalcualtionUpdated = false;
                        if (dsName == "Shared")
                            dummyFact.ParentFactName = "Shared";
                        newDC = newchart.AddFactColumn(dummyFact, ChartDropArea.Y, null, DateOptionView.Date, DateOptionView.Date);
                        if (colOnColor != null)
                        {
                            ChartSeries newSeries = newchart.Series.Find(s => s.DropColumn.GUID == newDC.GUID);
                            DropColumn newDcCOnC = newchart.AddColumnOnColor((FactColumn)colOnColor.Column.Clone(), newSeries);
                            if (newchart.Axis.Count > 1)
                                if (newSeries.Marks != null && newSeries.Marks.Color != null)
                                {
                                    newSeries.Marks.Color.StackOption = StackOptions.Overlay;
                                    if (newSeries.Marks.Color.DroppedColumn == null)
                                        newSeries.Legend.LegendBoxForceVisible = false;
                                }
                            // Here the color column itself is the key, added once because this
                            // code is outside the measure loop.
                            objDCMapper.Add(colOnColor, newDcCOnC);
                        }
                    }
                }
                //Add dimension columns.
                List<DropColumn> DateCols = (from dc in this.DimColumns.Keys where (dc.Column.DataType == DataType.Date && !(dc.Column.IsCustomHierarchyChildColumn())) || (dc.Column.DataType == DataType.Time && !(dc.Column.IsCustomHierarchyChildColumn())) select dc).ToList();
                // When date or time dimensions exist, each non-hierarchy date or time column
                // becomes an X column, so time forms the category axis.
                if (DateCols.Count != 0)
                {
                    foreach (var dateCol in DateCols)
                    {
                        newDC = newchart.AddFactColumn((FactColumn)dateCol.Column.Clone(), ChartDropArea.X, null, dateCol.StartDateOptionView, dateCol.ExpandUpto);
                        objDCMapper.Add(dateCol, newDC);
                    }
                    // Remaining non-date, non-color dimensions go to X only as hierarchy children
                    // and otherwise to AddY.
                    foreach (var dimCol in from dc in this.DimColumns.Keys where dc.Column.DataType != DataType.Date && dc.Column.DataType != DataType.Time && dc != colOnColor select dc)
                    {
                        if (dimCol.Column.IsCustomHierarchyChildColumn())
                        {
                            newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.X, null, dimCol.Column.InternalName);
                        }
                        else if (dimCol.Column.IsTreatAsDim == true)
                        {
                            FactColumn fc = (FactColumn)dimCol.Column.Clone();
                            fc.DataType = dimCol.FactColumnActualDataType;
                            fc.Aggregate = dimCol.Column.Aggregate;
                            newDC = newchart.AddFactColumn(fc, ChartDropArea.AddY, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        }
                        else
                        {
                            newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.AddY, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        }
                        objDCMapper.Add(dimCol, newDC);
                    }
                }
                //other dims
                else
                {
                    // Without date columns, the first Column-area dimension that is not a
                    // hierarchy child or the color column becomes the X axis.
                    List<DropColumn> columnAreaDCs = this.DimColumns.Keys.Where(dc => dc.DropArea == ChartDropArea.Column && !dc.Column.IsCustomHierarchyChildColumn() && dc != colOnColor).ToList();
                    DropColumn xAxisCol = null;
                    if (columnAreaDCs.Count > 0)
                    {
                        xAxisCol = columnAreaDCs[0];
                        newDC = newchart.AddFactColumn((FactColumn)xAxisCol.Column.Clone(), ChartDropArea.X, null, xAxisCol.StartDateOptionView, xAxisCol.ExpandUpto);
                        objDCMapper.Add(xAxisCol, newDC);
                    }
                    // The loop skips the chosen X column and the color column; xAxisCol may be
                    // null, in which case only the color column is skipped.
                    foreach (var dimCol in from dc in this.DimColumns.Keys where dc != xAxisCol && dc != colOnColor select dc)
                    {
                        // A lone non-hierarchy dimension goes to X; this happens when it is a
                        // Row-area column, since a lone Column-area one was already taken as the X
                        // column.
                        if (!dimCol.Column.IsCustomHierarchyChildColumn() && DimColumns.Keys.Count == 1)
                            newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.X, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        else if (dimCol.Column.IsCustomHierarchyChildColumn())
                        {
                            // A root hierarchy child with components is added to X spanning its
                            // first through last component internal names; otherwise it is added
                            // under its own internal name.
                            if (dimCol.Column.HierarchyParent == null && dimCol.GetCustomHierarchyComponent().Count > 0)
                                newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.X, null, dimCol.GetCustomHierarchyComponent().FirstOrDefault().InternalName, dimCol.GetCustomHierarchyComponent().LastOrDefault().InternalName);
                            else
                            {
                                newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.X, null, dimCol.Column.InternalName);
                            }
                        }
                        else if (dimCol.Column.IsTreatAsDim == true)
                        {
                            FactColumn fc = (FactColumn)dimCol.Column.Clone();
                            fc.DataType = dimCol.FactColumnActualDataType;
                            fc.Aggregate = dimCol.Column.Aggregate;
                            newDC = newchart.AddFactColumn(fc, ChartDropArea.AddY, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        }
                        else
                        {
                            newDC = newchart.AddFactColumn((FactColumn)dimCol.Column.Clone(), ChartDropArea.AddY, null, dimCol.StartDateOptionView, dimCol.ExpandUpto);
                        }
                        objDCMapper.Add(dimCol, newDC);
                    }
                }
            }

            // With more than one axis, every axis is set to overlay so series on separate axes are
            // drawn over each other.
            if (newchart.Axis.Count > 1)
            {
                newchart.Axis.ForEach(ax => ax.AxisStackOptions = StackOptions.Overlay);
            }

            // Calculated columns are rebuilt against the new drop columns through objDCMapper.
            // Expressions match by fact column GUID, and other types match by drop column GUID.
            // The first match is used when several mapped keys match, for example when several
            // entries share the same fact column.
            foreach (UnboundColumn ubc in this.UnboundColumnsNew)
            {
                DropColumn newDCol = null;
                if (ubc.CalcType == UnboundCalculationType.Expression)
                {
                    // For example, an expression over a measure is found by that measure's fact
                    // column GUID, while a running total is found by the GUID of the drop column
                    // it was applied to.
                    newDCol = objDCMapper.FirstOrDefault(dc => dc.Key.Column.GUID.ToString() == ubc.FCGUID).Value;
                }
                else
                {
                    newDCol = objDCMapper.FirstOrDefault(dc => dc.Key.GUID.ToString() == ubc.DCGUID).Value;
                }

                // Calculated columns whose source column was not carried over have no mapping and
                // are dropped.
                if (newDCol != null)
                {
                    // The new calculated column starts from the mapped column, then takes the
                    // first prepared fact column of the new drop column, and copies scope,
                    // parameter and percentage flag.
                    UnboundColumn ub = new UnboundColumn(ubc.CalcType, newDCol.Column);
                    ub.Column = newchart.preparedFactColumn(newDCol).FirstOrDefault();
                    ub.CalcScope = ubc.CalcScope;
                    ub.CalcParam = ubc.CalcParam;
                    ub.IsPercentageDifferece = ubc.IsPercentageDifferece;
                    ub.DCGUID = newDCol.GUID.ToString();
                    // Only CallFrom depends on the target type; the steps from the series lookup
                    // down to the Add run for every mapped calculated column.
                    if (newchart.DefaultChartType == ChartType.CrossTabChart)
                        ub.CallFrom = ChartType.CrossTabChart;
                    else
                        ub.CallFrom = ChartType.BarChart;
                        // The series built on the mapped drop column gets a new axis title, and
                        // GetAxisTitle also renames that series.
                        ChartSeries sc = newchart.Series.FirstOrDefault(f => f.DropColumn == newDCol);
                        if (sc != null)
                        {
                            sc.OnAxis.TITLE = this.GetAxisTitle(ub, sc);
                        }
                        if (ubc.MarkColumn != null)
                        {
                            DropColumn markDC = null;
                            // A date or time mark column viewed at a level other than its base
                            // date or time is matched by its group root GUID against fact column
                            // GUIDs. Any other mark column is matched when its display name
                            // contains a mapped drop column's GUID.
                            if ((ubc.MarkColumn.DataType == DataType.Date && ubc.MarkColumn.DateViewOption != DateOptionView.Date) || (ubc.MarkColumn.DataType == DataType.Time && ubc.MarkColumn.DateViewOption != DateOptionView.Time))
                                markDC = objDCMapper.Keys.FirstOrDefault(dc => dc.Column.GUID.ToString() == ubc.MarkColumn.GroupRootGuid.ToString());
                            else
                                markDC = objDCMapper.Keys.FirstOrDefault(dc => ubc.MarkColumn.DisplayName.IndexOf(dc.GUID.ToString()) != -1);

                            if (markDC != null)
                            {
                                // The old key is translated to its new drop column, and the
                                // prepared fact column with the same GUID as the old mark column
                                // becomes the mark column.
                                markDC = objDCMapper[markDC];
                                ub.MarkColumn = newchart.preparedFactColumn(markDC).FirstOrDefault(f => f.GUID == ubc.MarkColumn.GUID);
                            }
                        }
                        newchart.UnboundColumnsNew.Add(ub);
                }

            }

            // The remaining settings are copied the same way as in CopyCloneBase; filters again
            // start empty.
            newchart.ShowTrendLine = this.ShowTrendLine;
            newchart.Annotations = this.Annotations.clone();
            newchart.JoinSettings = this.JoinSettings.Clone();
            newchart.objFilterClass = new Dictionary<string, Filter>();
            newchart.SizeFit = (ChartSize)this.SizeFit.Clone();
            newchart.DataSets = new List<DataSetFact>();
            newchart.DataSets.AddRange(this.DataSets);
            newchart.objFilterClass = new Dictionary<string, Filter>();
            newchart.Property = (ChartProperty)this.Property.Clone();
            newchart.AddMappedURL();
            newchart.ThumbnailName = string.Empty;
        }

        /// <summary>
        /// Builds a key from the calculation type and returns the new axis title, renaming
        /// sc.SeriesName as a side effect.
        /// </summary>
        private string GetAxisTitle(UnboundColumn ub, ChartSeries sc)
        {
            string axisTitle = "";
            string key = string.Empty;
            string reversekey = string.Empty;
            switch (ub.CalcType)
            {
                case UnboundCalculationType.Expression:
                    break;
                // DifferenceFrom gives " Diff ", with " %" in front for a percentage difference;
                // Mark scope also adds the suffix " PoP".
                case UnboundCalculationType.DifferenceFrom:
                    if (ub.IsPercentageDifferece)
                        key = " %";
                    if (ub.CalcScope == UnboundCalculationAcrossScope.Mark)
                    {
                        key += " Diff ";
                        reversekey = " PoP";
                    }
                    else key += " Diff ";
                    break;
                case UnboundCalculationType.TrendLine:
                    break;
                case UnboundCalculationType.Rank:
                    break;
                case UnboundCalculationType.Forecast:
                    break;
                case UnboundCalculationType.RunningTotal:
                    key = " Running Total ";
                    break;
                default:
                    break;
            }
            // An existing " Running Total " or " Diff " marker is replaced by the key. Otherwise
            // the key is put in front and the suffix added. Example: title "Sales" with percent
            // Mark-scope difference gives " % Diff Sales PoP". An expression's empty key turns "A
            // Diff B" into "AB".
            if (sc.SeriesName.IndexOf(" Running Total ") != -1)
            {
                axisTitle = sc.OnAxis.TITLE.Replace(" Running Total ", key);
                sc.SeriesName = sc.SeriesName.Replace(" Running Total ", key);
            }
            else if (sc.SeriesName.IndexOf(" Diff ") != -1)
            {
                // The test is on the series name, but the axis title is only changed if it also
                // contains the marker.
                axisTitle = sc.OnAxis.TITLE.Replace(" Diff ", key);
                sc.SeriesName = sc.SeriesName.Replace(" Diff ", key);
            }
            else
            {
                axisTitle = key + sc.OnAxis.TITLE + reversekey;
                sc.SeriesName = key + sc.SeriesName + reversekey;
            }
            return axisTitle;
        }

        /// <summary>
        /// The body is empty, so both copy paths do nothing at this step when the chart is of this
        /// class.
        /// </summary>
        public override void AddMappedURL()
        {
        }

        public void PageSizeChanged()
        {
            // Passes this chart as sender and an empty EventArgs to EV_PageSizeChanged.
            this.EV_PageSizeChanged(this, new EventArgs());
        }

    }

}
