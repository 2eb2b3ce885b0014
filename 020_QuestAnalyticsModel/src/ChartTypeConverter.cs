/*
 * Converts a chart view into another visualization type and puts the result where the source view
 * was in its workbook. ConvertTo picks or creates the target chart, then copies view-level
 * settings through AssignSourceChartProperty and AssignVisualisationProperties. It walks the
 * source's drop columns in the order ReArrangeColumn gives, gives each a drop area from the
 * target's remaining dimension or measure slots, and adds it through a chart-specific helper.
 * Unbound columns that pointed at a source drop column are relinked to the added one, both charts'
 * undo and redo logs are cleared, and ManageWorkBook swaps the views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ToadPlugin;
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class ChartTypeConverter
    {
        /// <summary>
        /// Returns the converted chart. When the mark type is none of bar, horizontal bar, area,
        /// pivot, pie, scatter or cross tab, no new chart is created, and SourceChart itself is
        /// reconfigured and returned. RemainingDropArea and RemainingDropAreaForMeasure are used up
        /// as columns are placed, so columns earlier in the rearranged order get first pick of the
        /// slots.
        /// </summary>
        public ChartViewBase ConvertTo(ChartViewBase SourceChart, VizualizationTypeBasedOnDropAreaAndOrientationAndChartType TargetVisualisation)
        {
            List<ChartDropArea> RemainingDropArea = TargetVisualisation.GetDimension();
            List<ChartDropArea> RemainingDropAreaForMeasure = TargetVisualisation.GetMeasures();
			
            List<DropColumn> remainingColumns = SourceChart.GetAllDropColumns();
            // The order matters from here on: measures and selected dimensions are moved forward
            // so that they claim slots before the later columns.
            remainingColumns = ReArrangeColumn(TargetVisualisation, remainingColumns);
            ChartViewBase TargetChart = SourceChart;
            if (TargetVisualisation.MarkType == Enums.ChartType.BarChart || TargetVisualisation.MarkType == Enums.ChartType.HorizontalBar || TargetVisualisation.MarkType == Enums.ChartType.AreaChart)
            {
                TargetChart = new BarChart(SourceChart.CurrentWorkbook, TargetVisualisation.Orientation);
            }
            if (TargetVisualisation.MarkType == Enums.ChartType.PivotChart)
            {
                TargetChart = new PivotChart(SourceChart.CurrentWorkbook);
            }
            if (TargetVisualisation.MarkType == Enums.ChartType.Pie)
            {
                TargetChart = new PieChart(SourceChart.CurrentWorkbook);
            }
            if (TargetVisualisation.MarkType == Enums.ChartType.ScatterPlotChart)
            {
                TargetChart = new ScatterPlot(SourceChart.CurrentWorkbook);
            }

            if (TargetVisualisation.MarkType == Enums.ChartType.CrossTabChart)
            {
                TargetChart = new CrossTabChart(SourceChart.CurrentWorkbook);
            }

            // The URL mapping under the target's current MappedUrl is removed before the source's
            // MappedUrl is copied in and registered again by AddMappedURL below.
            UrlMapping.RemoveMappedUrl(TargetChart.MappedUrl);
            AssignSourceChartProperty(SourceChart, TargetChart);
            TargetChart.ViewEnableStatus = true;
            TargetChart.AddMappedURL();
            AssignVisualisationProperties(TargetChart, TargetVisualisation);
            bool isquickcalc = false;
            foreach (DropColumn dc in remainingColumns)
            {
                ChartDropArea actualDropArea;
                DropColumn addedDropColumn = null;
                // Columns that feed a difference-from, percent-of-total or expression unbound
                // column keep their name. Other columns take the alias the user gave them in the
                // source chart.
                isquickcalc = IsQuickCalcColumn(SourceChart, dc);
                if (!isquickcalc)
                {
                    RetainColumnAlias(SourceChart, dc);
                }
                // The aggregate is read before DataType is reset to FactColumnActualDataType and
                // written back afterwards, so the column keeps the aggregate it had in the source
                // chart.
                AggregateType aggregate = dc.Column.Aggregate;
                dc.Column.DataType = dc.FactColumnActualDataType;
                dc.Column.Aggregate = aggregate;

                // Between a cross tab and a pivot, the drop areas are of the same kind, so each
                // column stays where it was.
                if ((SourceChart is CrossTabChart && TargetChart is PivotChart) || (SourceChart is PivotChart && TargetChart is CrossTabChart))
                {
                    actualDropArea = dc.DropArea;
                }
                else if (dc.Column.DataType == DataType.String || dc.Column.DataType == DataType.Date || dc.Column.IsTreatAsDim || dc.Column.IsCustomHierarchyChildColumn())
                {
                    if ( TargetChart is CrossTabChart || TargetChart is PivotChart )
                    {
                        actualDropArea = GetMappedDropAreaCrosstab(RemainingDropArea, VizualizationTypeBasedOnDropAreaAndOrientationAndChartType.MappedDropArea[dc.DropArea]);
                    }
                    else
                    {
                        actualDropArea = GetMappedDropArea(RemainingDropArea, VizualizationTypeBasedOnDropAreaAndOrientationAndChartType.MappedDropArea[dc.DropArea]);
                    }
                    RemainingDropArea.Remove(actualDropArea);
                }
                else
                {
                    // A measure keeps its own area if the target still offers it, otherwise it
                    // takes the first remaining measure area. With none left, FirstOrDefault
                    // yields the enum's default value.
                    if (RemainingDropAreaForMeasure.IndexOf(dc.DropArea) != -1)
                    {
                        actualDropArea = dc.DropArea;
                    }
                    else
                    {
                        actualDropArea = RemainingDropAreaForMeasure.FirstOrDefault();
                    }
                    RemainingDropAreaForMeasure.Remove(actualDropArea);
                }
                dc.DropArea = actualDropArea;

				if (TargetChart is PieChart)
				{
					// For a pie, a date expanded to a level is added as that level's date
					// component rather than as the whole date column.
					if (dc.Column.DataType == DataType.Date && dc.ExpandUpto != DateOptionView.None)
					{
						addedDropColumn = (TargetChart as PieChart).AddFactColumn((FactColumn)dc.Column.DateComponents[dc.ExpandUpto].Clone(), dc.DropArea, dc.ExpandUpto);
					}
					else
					{
						addedDropColumn = (TargetChart as PieChart).AddFactColumn((FactColumn)dc.Column.Clone(), dc.DropArea, dc.ExpandUpto);
					}
				}

                else if (TargetChart is BarChart)
                {
                    addedDropColumn = AddColumntoBarChart(TargetChart, dc);
                }

                else if (TargetChart is ScatterPlot)
                {
                    addedDropColumn = AddColumntoScatter(TargetChart, dc);
                }
				else if (dc.Column.DataType==DataType.Date)
				{
					FactColumn fc = (FactColumn)dc.Column.Clone();
					if (dc.Column.DateViewOption != DateOptionView.None)
					{
						if (actualDropArea == ChartDropArea.Row || actualDropArea == ChartDropArea.Column)
						{
							fc = SourceChart.AllFactColumns().findColumnByGuid(fc.GroupRootGuid);
							dc.StartDateOptionView = DateOptionView.Year;
						}
					}
					addedDropColumn = TargetChart.AddFactColumn(fc, actualDropArea, null, dc.StartDateOptionView, dc.ExpandUpto);
				}
				else if (dc.Column.IsCustomHierarchyChildColumn())
				{
					// Custom hierarchy children are added with the first and last hierarchy
					// component names as the level range.
					addedDropColumn = TargetChart.AddFactColumn((FactColumn)dc.Column.Clone(), actualDropArea, null, dc.GetCustomHierarchyComponent().FirstOrDefault().InternalName, dc.GetCustomHierarchyComponent().LastOrDefault().InternalName);
				}

                else
                {
                     addedDropColumn = TargetChart.AddFactColumn((FactColumn)dc.Column.Clone(), actualDropArea, null);
                }

                // Unbound columns that referred to the source drop column by GUID are pointed at
                // the newly added one. The GUID inside their display name is replaced too, and the
                // added column takes that display name. When a helper returns null, this step is
                // skipped.
                foreach(UnboundColumn uc in TargetChart.UnboundColumnsNew){
                    if(addedDropColumn != null){
                        if (uc.DCGUID == dc.GUID.ToString())
                        {
                           
                            uc.DCGUID = addedDropColumn.GUID.ToString();
                            uc.Column.DisplayName = uc.Column.DisplayName.Replace(dc.GUID.ToString(), addedDropColumn.GUID.ToString());
                            addedDropColumn.Column.DisplayName = uc.Column.DisplayName;
                        }
                    }
                   
                }
                // Called after every placed column rather than once at the end.
                TargetChart.UpdateUnboundColumns();

                
            }


            if (TargetChart is ScatterPlot)
            {
                // Each scatter axis title is reset to the drop prompt before getAxisTitle is asked
                // for it, so getAxisTitle reads the prompt and not a title carried over from the
                // source.
                foreach (ChartAxis ca in TargetChart.Axis) {
                    ca.TITLE = "Drop Fields Here";
                    ca.TITLE = (TargetChart as ScatterPlot).getAxisTitle(ca);
                }
            }
            // Clearing the undo and redo logs so that the conversion is not stored as an undo operation
            SourceChart.ViewRedoLogs.Clear();
            SourceChart.ViewUndoLogs.Clear();
            TargetChart.ViewUndoLogs.Clear();

            TargetChart.ViewRedoLogs.Clear();

      

            // Done last, once the target is fully built, so that the finished target takes the
            // source's position in the workbook.
            ManageWorkBook(SourceChart, TargetChart);

            return TargetChart;
        }

        /// <summary>
        /// Returns true when any unbound column of type difference-from, percent-of-total or
        /// expression is bound to this drop column's GUID. Other unbound column types are ignored.
        /// </summary>
        private bool IsQuickCalcColumn(ChartViewBase SourceChart, DropColumn dc)
        {
            bool isQuickCals = false;
            foreach (UnboundColumn u in SourceChart.UnboundColumnsNew)
            {
                if(u.CalcType == UnboundCalculationType.DifferenceFrom || u.CalcType == UnboundCalculationType.PercentOfTotal || u.CalcType == UnboundCalculationType.Expression)
                {
                    if (u.DCGUID == dc.GUID.ToString())
                    {
                        isQuickCals = true;
                    }
                }
                
            }
            return isQuickCals;
        }

        /// <summary>
        /// Carries a name the user gave a column in the source chart into EditableName, but only
        /// when it differs from FriendlyName. Bar, cross tab and pivot charts read it from the
        /// series bound to the column, and a pie checks only its first pie item's legend. A scatter
        /// plot uses the title of the axis that shares the column's drop area, skipping the literal
        /// "Axis"; if several axes match, the last one wins.
        /// </summary>
        private void RetainColumnAlias(ChartViewBase SourceChart, DropColumn dc)
        {
            if (SourceChart is BarChart || SourceChart is CrossTabChart || SourceChart is PivotChart)
            {
                ChartSeries cs = SourceChart.Series.Find(s => s.DropColumn == dc);
                if (cs != null)
                {
                    if (dc.Column.FriendlyName != cs.SeriesName)
                    {
                        dc.Column.EditableName = cs.SeriesName;
                    }
                }
            }
            else if (SourceChart is PieChart)
            {
                PieChart pc = (PieChart)SourceChart;
                if (pc.PieItems.Count > 0)
                {
                    Pie pi = pc.PieItems[0];
                    if (pi.DimColumnGUID == dc.GUID)
                    {
                        if (dc.Column.FriendlyName != pi.Legend.Name)
                        {
                            dc.Column.EditableName = pi.Legend.Name;
                        }
                    }
                }
            }
            else if (SourceChart is ScatterPlot)
            {
                if (SourceChart.MeasureColumns.ContainsKey(dc))
                {
                    foreach (ChartAxis ca in SourceChart.Axis)
                    {
                        if (dc.DropArea == ca.AxisDisplayArea && ca.TITLE != dc.Column.FriendlyName && ca.TITLE != "Axis")
                        {
                            dc.Column.EditableName = ca.TITLE;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks MappedArea in its own order and returns the first area still in RemainingArea, so
        /// the mapping's preference order decides. Example: mapped [X, MarkColor] with remaining
        /// [MarkColor, MarkShape] gives MarkColor. If no mapped area remains, MappedArea[0] is
        /// returned even though it is already taken, and an empty MappedArea throws.
        /// </summary>
        public ChartDropArea GetMappedDropArea(List<ChartDropArea> RemainingArea, List<ChartDropArea> MappedArea)
        {
            foreach (ChartDropArea area in MappedArea)
            {
                if (RemainingArea.IndexOf(area) != -1)
                {
                    return area;
                }
            }
            return MappedArea[0];
        }
        /// <summary>
        /// Like GetMappedDropArea, but walks RemainingArea first, so the target's slot order
        /// decides. Example: remaining [Row, Column] with mapped [Column, Row] gives Row. With no
        /// overlap, it falls back to RemainingArea[0], which need not be in MappedArea, and an
        /// empty RemainingArea throws.
        /// </summary>
        public ChartDropArea GetMappedDropAreaCrosstab(List<ChartDropArea> RemainingArea, List<ChartDropArea> MappedArea)
        {
            foreach (ChartDropArea area in RemainingArea)
            {
                if(MappedArea.IndexOf(area) != -1)
                {
                    return area;
                }
            }
            return RemainingArea[0];
        }

        /// <summary>
        /// Reorders colstodrop in place and returns the same list. Only scatter targets and bar,
        /// horizontal bar or area targets are changed; for other types the list comes back as
        /// given.
        /// </summary>
        public List<DropColumn> ReArrangeColumn(VizualizationTypeBasedOnDropAreaAndOrientationAndChartType tp, List<DropColumn> colstodrop)
        {
            if(tp.MarkType == Enums.ChartType.ScatterPlotChart)
            {
                // Numeric columns that are not treated as dimensions are the scatter measures.
                // Their aggregation is set to None, and they are moved to the front in their
                // original relative order.
                var dcMeasure = colstodrop.FindAll(d => d.Column.DataType == DataType.Numeric && d.Column.IsTreatAsDim == false);
                var dcDate = colstodrop.FindAll(d => d.Column.DataType == DataType.Date);
                
                if (dcMeasure != null)
                {
                    foreach (DropColumn dc in dcMeasure)
                    {
                        dc.ColumnAggregation = AggregateType.None;
                        colstodrop.Remove(dc);
                    }
                    colstodrop.InsertRange(0, dcMeasure);
                }

                if (dcDate != null)
                {
                    // dcMeasure_noDate holds the columns that are not measures, in their current
                    // order. Positions are taken from this snapshot once and are not updated as
                    // dates move.
                    List<DropColumn> dcMeasure_noDate = colstodrop.Where((DropColumn c) => !dcMeasure.Contains(c)).ToList();
                    int targetDimCount = tp.Dimensions.Count(d => d.DropZone == ChartDropArea.X);
                    // With a color or shape slot, each date at or past the X slot count among
                    // non-measures moves to index dcMeasure.Count, right after the measures.
                    // Example: one X slot and non-measures [Region, OrderDate]: OrderDate is at
                    // position 1, and 1 >= 1, so it moves ahead of Region.
                    if (tp.Dimensions.Any(d => d.DropZone == ChartDropArea.MarkColor || d.DropZone == ChartDropArea.MarkShape))
                    {
                        foreach (DropColumn dc in dcDate)
                        {
                            int pos = dcMeasure_noDate.IndexOf(dc);
                            if (pos >= targetDimCount)
                            {
                                colstodrop.Remove(dc);
                                int temp = dcMeasure.Count;
                                colstodrop.Insert(temp, dc);
                            }
                        }
                    }
                }
            }

            if (tp.MarkType == Enums.ChartType.BarChart || tp.MarkType == Enums.ChartType.HorizontalBar || tp.MarkType == Enums.ChartType.AreaChart)
            {
                // For bar-type targets the measures go first. bar counts the leading positions
                // already settled: one for each measure, plus one for a color column.
                List<DropColumn> dcMeasure =colstodrop.FindAll(d => d.Column.DataType==DataType.Numeric && d.Column.IsTreatAsDim==false);
                List<DropColumn> dcHierarchy = colstodrop.FindAll(d => d.Column.IsCustomHierarchyChildColumn());
                int bar = 0;
                if (dcMeasure != null)
                {
                    foreach (DropColumn dc in dcMeasure)
                    {
                        colstodrop.Remove(dc);
                    }
                    colstodrop.InsertRange(0, dcMeasure);
                    bar += dcMeasure.Count();
                }
				// The first color column that is not an unbound grid column is placed at index 1,
				// directly after the first entry, provided the list has more than one entry.
				DropColumn dcColor = colstodrop.FirstOrDefault(d => d.DropArea == ChartDropArea.MarkColor && !(d.Column.CalcType==CalculationTypes.UnboundGridColumn));
                if (dcColor != null && colstodrop.Count > 1)
                {
                    colstodrop.Remove(dcColor);
                    colstodrop.Insert(1, dcColor);
                    bar++;
                }

                if (dcHierarchy != null)
                {
                    // Dimension-like columns in their current order. When the target has a color
                    // or shape slot, a hierarchy child whose position here is at or past the X
                    // slot count moves to index bar. Example: one measure and a color column give
                    // bar 2, so such a child lands third.
                    List<DropColumn> dcHierarchy_noMeasure = (from c in colstodrop where (c.Column.DataType) == DataType.String || c.Column.IsTreatAsDim || c.Column.DataType == DataType.Date || c.Column.DataType == DataType.Time || c.Column.IsCustomHierarchyChildColumn() select c).ToList();
                    int targetDimCount = tp.Dimensions.Count(d => d.DropZone == ChartDropArea.X);
                    if (tp.Dimensions.Any(d => d.DropZone == ChartDropArea.MarkColor || d.DropZone == ChartDropArea.MarkShape))
                    {
                        foreach (DropColumn dc in dcHierarchy)
                        {
                            int pos = dcHierarchy_noMeasure.IndexOf(dc);
                            if (pos >= targetDimCount)
                            {
                                colstodrop.Remove(dc);
                                colstodrop.Insert(bar, dc);
                            }
                        }
                    }
                }
            }
            return colstodrop;
        }

        /// <summary>
        /// Adds one column to a bar target and returns the new drop column. Dates and times go to
        /// their drop area, and dimension and split zones take plain or custom hierarchy columns.
        /// Anything else is added as a measure on the first axis, or on its dual axis for DualY. A
        /// date on MarkColor is added against the first axis.
        /// </summary>
        public DropColumn AddColumntoBarChart(ChartViewBase TargetChart, DropColumn dc)
        {
            DropColumn addeddc = null;
            ChartAxis ca = null;
            ChartDropArea toDropArea = dc.DropArea;
            if (dc.DropArea == ChartDropArea.MarkColor)
            {
                ca = TargetChart.Axis.FirstOrDefault();
            }
            if (dc.Column.DataType == DataType.Date || dc.Column.DataType==DataType.Time)
            {
                FactColumn fc = (FactColumn)dc.Column.Clone();
                // A date shown through a view option (not None or Time) is swapped for the
                // target's fact column, found by its group root GUID and parent fact name.
                if(dc.Column.DateViewOption != DateOptionView.None && dc.Column.DateViewOption != DateOptionView.Time)
                {
                    fc = TargetChart.getFactColumnFromGuidAndParentName(fc.GroupRootGuid, fc.ParentFactName);
                }
                // On the color slot, only the single date component at ExpandUpto is added, not
                // the whole date hierarchy.
                if(toDropArea == ChartDropArea.MarkColor && dc.Column.DateViewOption != DateOptionView.None && dc.Column.DateViewOption != DateOptionView.Time)
                {
                    fc = fc.DateComponents[dc.ExpandUpto];

                }
                addeddc = TargetChart.AddFactColumn(fc, toDropArea, ca, dc.StartDateOptionView, dc.ExpandUpto);
            }
            else if (((BarChart)TargetChart).DimColumnsDropZone.Contains(toDropArea) || ((BarChart)TargetChart).SplitColumnsDropZone.Contains(toDropArea))
            {
                if (dc.Column.IsCustomHierarchyChildColumn())
                {
                    addeddc = TargetChart.AddFactColumn((FactColumn)dc.Column.Clone(), toDropArea, null, dc.GetCustomHierarchyComponent().FirstOrDefault().InternalName, dc.GetCustomHierarchyComponent().LastOrDefault().InternalName);
                }
                else
                {
                    addeddc = TargetChart.AddFactColumn((FactColumn)dc.Column.Clone(), toDropArea, null);
                }
            }
            else
            {
                ca = TargetChart.Axis.FirstOrDefault();
                if (toDropArea == ChartDropArea.DualY)
                {
                    ca = TargetChart.Axis.FirstOrDefault().DUAL_AXIS;
                }
                FactColumn temp = (FactColumn)dc.Column.Clone();
                addeddc = TargetChart.AddFactColumn(temp, toDropArea, ca);
            }

            return addeddc;
        }

        /// <summary>
        /// Adds one column to a scatter target. Only the date, color and final branches return the
        /// added drop column. MarkSize and MarkShape return null, so ConvertTo relinks no unbound
        /// columns for them.
        /// </summary>
        public DropColumn AddColumntoScatter(ChartViewBase TargetChart, DropColumn dc)
        {
            DropColumn addeddc = null;
            ChartDropArea toDropArea = dc.DropArea;
            if (dc.Column.DataType == DataType.Date || dc.Column.DataType==DataType.Time)
            {
                FactColumn fc = (FactColumn)dc.Column.Clone();
                // A date on X shown through a view option is replaced by its group root column
                // from the column's own chart, expanded from the Date level.
                if (toDropArea == ChartDropArea.X && dc.Column.DateViewOption != DateOptionView.None)
                {
                    fc = dc.Chart.AllFactColumns().findColumnByGuid(fc.GroupRootGuid);
                    dc.StartDateOptionView = DateOptionView.Date;
                }
				addeddc = TargetChart.AddFactColumn(fc, toDropArea, null, dc.StartDateOptionView, dc.ExpandUpto);
            }
            else if (toDropArea == ChartDropArea.MarkColor)
            {
                addeddc = TargetChart.AddColumnOnColor((FactColumn)dc.Column.Clone(), TargetChart.Series.FirstOrDefault());
            }
            else if (toDropArea == ChartDropArea.MarkSize)
            {
                // A size column is added through AddColumnOnColor on the first series, and the
                // added column then gets the source's aggregation.
                DropColumn temp = TargetChart.AddColumnOnColor((FactColumn)dc.Column.Clone(), TargetChart.Series.FirstOrDefault());
                temp.ColumnAggregation = dc.ColumnAggregation;
            }
            else if (toDropArea == ChartDropArea.MarkShape)
            {
                // Shape columns are never aggregated: both the clone and the source drop column
                // get AggregateType.None.
                FactColumn fc = (FactColumn)dc.Column.Clone();
                fc.Aggregate = AggregateType.None;
                dc.ColumnAggregation = AggregateType.None;
                (TargetChart as ScatterPlot).AddColumnOnShape(fc, TargetChart.Series.FirstOrDefault());
            }
            else
            {
                DropColumn temp=null;
                if (dc.Column.IsCustomHierarchyChildColumn())
                {
                    temp = TargetChart.AddFactColumn((FactColumn)dc.Column.Clone(), toDropArea, null, dc.GetCustomHierarchyComponent().FirstOrDefault().InternalName, dc.GetCustomHierarchyComponent().LastOrDefault().InternalName);
                }
                else
                {
                     temp = TargetChart.AddFactColumn((FactColumn)dc.Column.Clone(), toDropArea, null);
                }
                temp.ColumnAggregation = dc.ColumnAggregation;
                addeddc = temp;
            }

            return addeddc;
        }

        /// <summary>
        /// Records the source's index among the workbook's view keys before removing it, then adds
        /// the target with that index in its properties so it takes the source's place. Example: if
        /// the source is the third of five views, pos is 2 and the target is added at position 2.
        /// </summary>
        public void ManageWorkBook(ChartViewBase SourceChart, ChartViewBase TargetChart)
        {
            int pos = SourceChart.CurrentWorkbook.Views.Keys.ToList().IndexOf(SourceChart);
            TargetChart.CurrentWorkbook.Views.Remove(SourceChart, false);
            MirandaItemProperties p = new MirandaItemProperties();
            p.position = pos;
            TargetChart.CurrentWorkbook.Views.Add(TargetChart, p);

        }

        /// <summary>
        /// Copies identity, data source, palette, style, filter and display settings from the
        /// source to the target.
        /// </summary>
        public void AssignSourceChartProperty(ChartViewBase SourceChart, ChartViewBase TargetChart)
        {
            TargetChart.DisplayName = SourceChart.DisplayName;
            TargetChart.Name = SourceChart.Name;
            TargetChart.ViewGuid = SourceChart.ViewGuid; // To keep unique id for Destination View
            TargetChart.DataSetFact = SourceChart.DataSetFact;
            TargetChart.ColorPaletteFilePath = SourceChart.ColorPaletteFilePath;
            TargetChart.SelectedColorPalette = SourceChart.SelectedColorPalette;
            TargetChart.MaxBarNo = SourceChart.MaxBarNo;
            TargetChart.MaxMarkValueNo = SourceChart.MaxMarkValueNo;
            TargetChart.MappedUrl = SourceChart.MappedUrl;
            TargetChart.StyleName = SourceChart.StyleName;
            TargetChart.ChartStyle = SourceChart.ChartStyle;
            TargetChart.Style = SourceChart.Style;
            TargetChart.DBSessions = SourceChart.DBSessions;
            TargetChart.DefaultAxisLineStyle = SourceChart.DefaultAxisLineStyle;
            TargetChart.DefaultIsSolidColor = SourceChart.DefaultIsSolidColor;
            TargetChart.DefaultMarkSize = SourceChart.DefaultMarkSize;
            TargetChart.DefaultShowAxisLine = SourceChart.DefaultShowAxisLine;
            TargetChart.DefaultShowLabel = SourceChart.DefaultShowLabel;
            TargetChart.FilterObject = SourceChart.FilterObject;
            TargetChart.FilterValues = SourceChart.FilterValues;
            TargetChart.isTabNameChanged = SourceChart.isTabNameChanged;
            TargetChart.IsViewDataChanged = SourceChart.IsViewDataChanged;
            TargetChart.JSFilter = SourceChart.JSFilter;
            TargetChart.SelectedQF = SourceChart.SelectedQF;
            TargetChart.ThumbnailName = SourceChart.ThumbnailName;
            TargetChart.IsHidden = SourceChart.IsHidden;
            // Non-pie targets get a new list holding the source's unbound columns except trend
            // lines. A pie target keeps the unbound columns it already had.
            if (TargetChart.DefaultChartType != Model.Enums.ChartType.Pie)
            {
                TargetChart.UnboundColumnsNew = new MirandaList<UnboundColumn>();
                foreach (UnboundColumn uc in SourceChart.UnboundColumnsNew.Where(u => u.CalcType != UnboundCalculationType.TrendLine))
                {
                    TargetChart.UnboundColumnsNew.Add(uc);
                }
            }
            
            // A cross tab built from a chart that has no style gets the explicit "none" style.
            if (TargetChart is CrossTabChart && string.IsNullOrEmpty(SourceChart.ChartStyle))
            {
                TargetChart.ChartStyle = "none";
            }

            // Only containers the target already defines are overwritten. Source containers with
            // other keys are not carried over.
            foreach (string key in SourceChart.Containers.Keys)
            {
                if (TargetChart.Containers.ContainsKey(key))
                {
                    TargetChart.Containers[key] = SourceChart.Containers[key];
                }
            }
        }

        /// <summary>
        /// Applies the mark type, orientation and stack option of the chosen visualization to the
        /// target.
        /// </summary>
        public void AssignVisualisationProperties(ChartViewBase TargetChart, VizualizationTypeBasedOnDropAreaAndOrientationAndChartType TargetVisualisation)
        {
            TargetChart.Marks.MartType = TargetVisualisation.MarkType;
            TargetChart.Property.DisplayAxis = TargetVisualisation.Orientation;
            // The Trellis check reads the stack option before it is overwritten below, so the
            // first axis is updated only when the chart was not in Trellis mode. A chart with no
            // axes skips this step.
            if(TargetChart.Marks.Color.StackOption != Enums.StackOptions.Trellis)
            {
                if(TargetChart.Axis.FirstOrDefault()!=null)
                TargetChart.Axis.FirstOrDefault().AxisStackOptions = TargetVisualisation.StackOption;
            }
            TargetChart.Marks.Color.StackOption =  TargetVisualisation.StackOption;
        }
    }
}
