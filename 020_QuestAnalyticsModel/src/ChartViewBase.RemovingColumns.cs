/*
 * Removes columns from a chart view and undoes everything tied to them, and also builds series,
 * axes and layout containers. RemoveColumn is the entry point. It clears quick calculations,
 * calculated columns, trend lines and sort-by links first. It then sends the column to the
 * measure, dimension or mark-colour removal path, and finally drops matching element styles and
 * resets the axis size. The removal paths share the MeasureColumns, DimColumns, Series and
 * UnboundColumnsNew collections with the Chart. Most of them mark the workbook modified, call
 * updateSchemaState and, when asked, fire a web event so listeners refresh.
 */
#region

#region Using

using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Analytics.Utils.Observers;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using

#pragma warning disable

#endregion Imports

namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        #region public Methods

        /// <summary>
        /// Builds a new series for a dropped column, gives it a name not already taken, applies
        /// style-specific colour and label defaults, and appends it to Series; it returns true on
        /// every path shown.
        /// </summary>
        private bool AddChartSeries(DropColumn DroppedColumn, ChartAxis OnAxis, string SeriesName, string SeriesDBValue)
        {
            ChartSeries Series = CreateSeries(DroppedColumn, OnAxis);
            List<string> SeriesNamesList = new List<string>();
            SeriesNamesList.AddRange(this.Series.Select(f => f.SeriesName));
            List<string> substrlist = new List<string>();
            substrlist = SeriesNamesList.SelectMany(str => str.Split(' '), (str, substr) => new { str, substr }).Where(a => a.substr.Contains(SeriesName)).Select(a => a.substr).ToList();
            substrlist.AddRange(SeriesNamesList.Where(f => f == SeriesName).Select(f => f));
            Series.SeriesName = substrlist.getNextUniqueName(SeriesName, SeriesName);
            Series.SeriesDBValue = SeriesDBValue;

            //for Series color
            if (getChartStyleVersion() == "2" && Style != ElementStyle.Style8)
            {
                if (Style == ElementStyle.Style7)
                {
                    if (this.Chart.GetChartType() == ChartType.BarChart)
                    {
                        switch (this.Series.Count)
                        {
                            case 0:
                                Series.Marks.Color.IsSolidColor = false;
                                break;
                            case 1:
                                Series.Marks.Color.IsSolidColor = true;
                                this.Series[0].Marks.Color.IsSolidColor = true;
                                break;
                            default:
                                Series.Marks.Color.IsSolidColor = true;
                                break;
                        }
                    }
                    else
                    {
                        Series.Marks.Color.IsSolidColor = false;
                    }
                }
                //for labels
                if (Series.Marks.MartType == ChartType.BarChart)
                {
                    Series.IS_SHOW_LABEL = true;
                    Series.Marks.Label.IsShowLabel = true;
                }
            }
            this.Series.Add(Series);
            return true;
        }

        /// <summary>
        /// Rewrites a series name and axis title to show a quick calculation (RunningSum or
        /// DifferenceFrom). It replaces an existing calculation marker if there is one, or prefixes
        /// the column name otherwise. For any other type calcName stays empty, so an existing
        /// marker is simply stripped out.
        /// </summary>
        public void SetQuickCalcSeriesName(ChartSeries sc, UnboundCalculationType type, UnboundCalculationAcrossScope scope, bool PD)
        {
            string calcName = string.Empty;
            string minMaxName = string.Empty;
            switch (type)
            {
                case UnboundCalculationType.RunningSum:
                    calcName = " Running Total ";
                    break;
                case UnboundCalculationType.DifferenceFrom:
                    // For DifferenceFrom with PD set and Mark scope, calcName becomes " % Diff "
                    // and minMaxName " PoP". A series named " Running Total Sales" then becomes "
                    // % Diff Sales PoP".
                    if (PD)
                        calcName = " %";
                    if (scope == UnboundCalculationAcrossScope.Mark)
                    {
                        calcName += " Diff ";
                        minMaxName = " PoP";
                    }
                    else
                        calcName += " Diff ";
                    break;
            }
            if (sc.SeriesName.IndexOf(" Running Total ") != -1)
            {
                sc.OnAxis.TITLE = sc.OnAxis.TITLE.Replace(" Running Total ", calcName) + minMaxName;
                sc.SeriesName = sc.SeriesName.Replace(" Running Total ", calcName) + minMaxName;
            }
            else if (sc.SeriesName.IndexOf(" % Diff ") != -1)
            {
                sc.OnAxis.TITLE = sc.OnAxis.TITLE.Replace(" % Diff ", calcName).Replace(" PoP", string.Empty) + minMaxName;
                sc.SeriesName = sc.SeriesName.Replace(" % Diff ", calcName).Replace(" PoP", string.Empty) + minMaxName;
            }
            else if (sc.SeriesName.IndexOf(" Diff ") != -1)
            {
                sc.OnAxis.TITLE = sc.OnAxis.TITLE.Replace(" Diff ", calcName).Replace(" PoP", string.Empty) + minMaxName;
                sc.SeriesName = sc.SeriesName.Replace(" Diff ", calcName).Replace(" PoP", string.Empty) + minMaxName;
            }
            else
            {
                // No marker is present, so the name is rebuilt from the column's editable name, or
                // from its friendly name when the editable name is empty.
                string baseColumnName = string.IsNullOrEmpty(sc.DropColumn.Column.EditableName) ? sc.DropColumn.Column.FriendlyName : sc.DropColumn.Column.EditableName;
                string newSeriesName = calcName + baseColumnName + minMaxName;
                // The series being renamed is excluded by GUID, so its own current name does not
                // count as a clash.
                List<ChartSeries> otherSeries = this.Series.Where(s => s.GUID != sc.GUID).ToList();
                List<string> SeriesNamesList = new List<string>();
                SeriesNamesList.AddRange(otherSeries.Select(f => f.SeriesName));
                if (SeriesNamesList.IndexOf(newSeriesName) == -1)
                {
                    sc.SeriesName = calcName + baseColumnName + minMaxName;
                    sc.OnAxis.TITLE = calcName + baseColumnName + minMaxName;
                }
                else
                {
                    // On a clash the calculation text wraps the current series name instead, and
                    // the axis title is left unchanged.
                    sc.SeriesName = calcName + sc.SeriesName + minMaxName;
                }
            }
        }

        private void SetDefaultShape()
        {
            // Maps "BarChart" to the shape "Bar" and "LineChart" to "Line" by stripping the word
            // "Chart". Other mark types keep their current shape.
            if (Marks.MARKTYPE == ChartType.BarChart.ToString() || Marks.MARKTYPE == ChartType.LineChart.ToString())
            {
                Marks.SHAPE = Marks.MARKTYPE.Replace("Chart", "");
            }
        }

        /// <summary>
        /// Creates a series that copies the view's mark type and line continuity and picks a shape
        /// and fill for that type. It then assigns the next free palette colour on the axis.
        /// </summary>
        private ChartSeries CreateSeries(DropColumn DroppedColumn, ChartAxis OnAxis)
        {
            ChartSeries Series = new ChartSeries(this, DroppedColumn, OnAxis);
            Series.Marks.MartType = Marks.MartType;
            Series.Marks.ContinuousLine = Marks.ContinuousLine;
            if (Series.Marks.MartType == ChartType.BarChart)
            {
                Series.Marks.Color.IsSolidColor = DefaultIsSolidColor;
                Series.Marks.SHAPE = ChartShapes.Bar.ToString();
            }
            else if (Series.Marks.MartType == ChartType.LineChart)
            {
                Series.Marks.Color.IsSolidColor = false;
                Series.Marks.SHAPE = ChartShapes.Line.ToString();
            }
            else if (Series.Marks.MartType == ChartType.AreaChart)
            {
                // Area charts are stored as line-type series with the area shape and a solid fill,
                // so code that tests MartType sees LineChart for them.
                Series.Marks.MartType = ChartType.LineChart;
                Series.Marks.Color.IsSolidColor = true;
                Series.Marks.SHAPE = ChartShapes.area.ToString();
            }
            ColorPalettes userColorPalette;
            userColorPalette = ColorPalettes.GetColorPalette(SelectedColorPalette, ColorPaletteFilePath);

            Series.Marks.Color.Color = this.getNextAvailableColor(OnAxis, userColorPalette);
            Series.Marks.Color.ColorClassName = SelectedColorPalette;
            Series.Marks.Point.Color.Color = Series.Marks.Color.Color;
            bool colorFound = false;
            // Looks up the palette key of the chosen colour. The loop does not stop at the first
            // hit, so if two keys share a colour the last one wins.
            foreach (var item in userColorPalette.PaletteColor)
            {
                if (item.Value == Series.Marks.Color.Color)
                {
                    Series.Marks.Color.ColorID = item.Key;
                    colorFound = true;
                }
            }
            if (!colorFound)
            {
                // A colour that is not in the palette leaves the series without a colour ID.
                Series.Marks.Color.ColorID = null;
            }

            return Series;
        }

        /// <summary>
        /// Rebuilds the layout containers from scratch with fixed sizes. Clearing first keeps the
        /// Add calls from meeting keys that already exist. Legend gets no explicit size, and only
        /// ChartArea and GridLines are marked visible here.
        /// </summary>
        protected virtual void AddContainerElements()
        {
            Containers.Clear();

            ElementContainer header = new ElementContainer();
            header.Property.Height = 40;
            Containers.Add("Header", header);

            ElementContainer subHeader = new ElementContainer();
            subHeader.Property.Height = 25;
            Containers.Add("SubHeader", subHeader);

            ElementContainer footer = new ElementContainer();
            footer.Property.Height = 50;
            Containers.Add("Footer", footer);

            ElementContainer legend = new ElementContainer();
            Containers.Add("Legend", legend);

            ElementContainer chartArea = new ElementContainer();
            chartArea.IsVisible = true;
            Containers.Add("ChartArea", chartArea);

            ElementContainer gridLines = new ElementContainer();
            gridLines.IsVisible = true;
            Containers.Add("GridLines", gridLines);

            ElementContainer extraFooterLeft = new ElementContainer();
            extraFooterLeft.Property.Height = 20;
            Containers.Add("ExtraFooterLeft", extraFooterLeft);

            ElementContainer extraFooterRight = new ElementContainer();
            extraFooterRight.Property.Height = 20;
            // The right-hand extra footer is stored under the key "ExtraFooter", not
            // "ExtraFooterRight"; lookups must use that key.
            Containers.Add("ExtraFooter", extraFooterRight);
            AddMargins();
        }

        /// <summary>
        /// Adds each margin container only if its key is missing, so calling this again keeps
        /// existing margins and their visibility. All margins start hidden at 20 units;
        /// ToggleMargins later shows or hides them.
        /// </summary>
        private void AddMargins()
        {
            if (!Containers.ContainsKey("LeftMargin"))
            {
                ElementContainer leftMargin = new ElementContainer();
                leftMargin.IsVisible = false;
                leftMargin.Property.Width = 20;
                Containers.Add("LeftMargin", leftMargin);
            }
            if (!Containers.ContainsKey("RightMargin"))
            {
                ElementContainer rightMargin = new ElementContainer();
                rightMargin.IsVisible = false;
                rightMargin.Property.Width = 20;
                Containers.Add("RightMargin", rightMargin);
            }
            if (!Containers.ContainsKey("TopMargin"))
            {
                ElementContainer topMargin = new ElementContainer();
                topMargin.IsVisible = false;
                topMargin.Property.Height = 20;
                Containers.Add("TopMargin", topMargin);
            }
            if (!Containers.ContainsKey("BottomMargin"))
            {
                ElementContainer bottomMargin = new ElementContainer();
                bottomMargin.IsVisible = false;
                bottomMargin.Property.Height = 20;
                Containers.Add("BottomMargin", bottomMargin);
            }
            if (!Containers.ContainsKey("LeftPageMargin"))
            {
                ElementContainer leftMargin = new ElementContainer();
                leftMargin.IsVisible = false;
                leftMargin.Property.Width = 20;
                Containers.Add("LeftPageMargin", leftMargin);
            }
            if (!Containers.ContainsKey("RightPageMargin"))
            {
                ElementContainer rightMargin = new ElementContainer();
                rightMargin.IsVisible = false;
                rightMargin.Property.Width = 20;
                Containers.Add("RightPageMargin", rightMargin);
            }
        }

        /// <summary>
        /// Creates an axis with a dual axis and adds it to the view. It sizes both to 600 by 65 for
        /// horizontal display and 300 by 75 otherwise; RemoveColumn restores these same values.
        /// </summary>
        public virtual ChartAxis AddAxis()
        {
            ChartAxis Axis = CreateAxis();
            Axis.AddDualAxis();
            this.Axis.Add(Axis);
            if (Property.DisplayAxis == ChartDisplayAxis.Horizontal)
            {
                Axis.DUAL_AXIS.Height = Axis.Height = 600;
                Axis.DUAL_AXIS.Width = Axis.Width = 65;
            }
            else
            {
                Axis.DUAL_AXIS.Height = Axis.Height = 300;
                Axis.DUAL_AXIS.Width = Axis.Width = 75;
            }
            return Axis;
        }

        public ChartAxis CreateAxis()
        {
            ChartAxis Axis = new ChartAxis();
            Axis.ShowAxisLine = DefaultShowAxisLine;
            Axis.AxisLineStyle = DefaultAxisLineStyle;
            return Axis;
        }

        /// <summary>
        /// Installs the legend on the chart. When pos is false, every series' legend visibility
        /// follows the legend's force-visible flag. It then marks the workbook modified, refreshes
        /// the schema and notifies listeners.
        /// </summary>
        public virtual bool ToggleLegendVisible(ChartLegend legend, bool pos)
        {
            this.Chart.Legend = legend;
            if (!pos)
            {
                foreach (ChartSeries Series in this.Series)
                {
                    Series.LegendVisible = legend.LegendBoxForceVisible;
                }
            }
            this.Chart.CurrentWorkbook.IsModified = true;
            this.Chart.updateSchemaState();
            ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.ToggleLegendChanged));
            
            return true;
        }

        public bool ToggleMargins(string t)
        {
            // bool.Parse accepts only "true" or "false" (case-insensitive) and throws
            // FormatException for anything else.
            bool marginsVisible = bool.Parse(t);
            // Pie and pivot charts use the page-margin containers and other charts the plot
            // margins. The keys must already exist, as AddMargins creates them.
            if (Chart is PieChart || Chart is PivotChart)
            {
                Containers["LeftPageMargin"].IsVisible = marginsVisible;
                Containers["RightPageMargin"].IsVisible = marginsVisible;
            }
            else
            {
                Containers["LeftMargin"].IsVisible = marginsVisible;
                Containers["RightMargin"].IsVisible = marginsVisible;
            }
            return true;
        }

        public bool ClearQuickChartCalculation(DropColumn dc)
        {
            // Removes only the first RunningSum or DifferenceFrom entry linked to this drop column
            // by its GUID string. If there is none, FirstOrDefault yields null and nothing
            // matching is removed.
            Chart.UnboundColumnsNew.Remove(Chart.UnboundColumnsNew
                                            .Where(f => f.DCGUID == dc.GUID.ToString()
                                                   && (f.CalcType == UnboundCalculationType.RunningSum
                                                   || f.CalcType == UnboundCalculationType.DifferenceFrom))
                                                   .FirstOrDefault());
            Chart.CurrentWorkbook.IsModified = true;
            Chart.updateSchemaState();
            ObserverWeb.OnFireWebEvent(Chart, new WebEventArgs(Chart.ViewGuid.ToString(), WebEventType.MeasureColumnsChanged));
            return true;
        }

        /// <summary>
        /// Removes the Expression calculated columns for this column and aggregate. It then removes
        /// every calculated column whose expression mentions this column, together with the drop
        /// columns that show them. Chart.RemoveColumn is called for each such drop column, so the
        /// removal can cascade through chains of dependent calculations.
        /// </summary>
        public bool ClearChartCalculatedColumn(DropColumn dc)
        {
            Chart.UnboundColumnsNew.RemoveAll(f => f.Column.GUID == dc.Column.GUID
                                         && f.Column.Aggregate == dc.Column.Aggregate
                                         && f.CalcType == UnboundCalculationType.Expression);
            // After the aggregate-specific removal, an Expression entry with the same column GUID
            // may remain under another aggregate. It is removed only when its data type differs
            // from the dropped column's.
            UnboundColumn existingCC = Chart.UnboundColumnsNew.Find(f => f.Column.GUID == dc.Column.GUID
                                                                        && f.CalcType == UnboundCalculationType.Expression);
            //Fixed for CSP-T57 - User unable to remove existing Calculated Measures
            if (existingCC != null && existingCC.Column.DataType != dc.Column.DataType)
                Chart.UnboundColumnsNew.Remove(existingCC);
            // Matching is by substring of the friendly name, so a column named "Sales" also
            // matches expressions that mention "Sales2". Trend line entries are excluded here;
            // they are cleared separately.
            List<UnboundColumn> ncClonesToBeRemoved = Chart.UnboundColumnsNew.FindAll(f => (f.Column.Expression.Contains(dc.Column.FriendlyName) || f.Column.Properties.SourceExpression.Contains(dc.Column.FriendlyName)) && f.CalcType != UnboundCalculationType.TrendLine);
            List<DropColumn> measureColsToBeRemoved = new List<DropColumn>();
            // Affected drop columns are first collected from measures, dimensions, series colour
            // columns and the scatter-plot shape column. They are removed afterwards because
            // RemoveColumn changes the dictionaries being enumerated.
            foreach (DropColumn t in Chart.MeasureColumns.Keys)
            {
                foreach (UnboundColumn uc in ncClonesToBeRemoved)
                {
                    if (t.Column.GUID == uc.Column.GUID)
                        measureColsToBeRemoved.Add(t);
                }
            }


            foreach (DropColumn t in Chart.DimColumns.Keys)
            {
                foreach (UnboundColumn uc in ncClonesToBeRemoved)
                {
                    if (t.Column.GUID == uc.Column.GUID)
                        measureColsToBeRemoved.Add(t);
                }
            }

            foreach (ChartSeries s in Chart.Series)
            {
                DropColumn colorMeasure = s.Marks.Color.DroppedColumn;
                foreach (UnboundColumn uc in ncClonesToBeRemoved)
                {
                    if (colorMeasure != null)
                    {
                        if (colorMeasure.Column.GUID == uc.Column.GUID)
                            measureColsToBeRemoved.Add(colorMeasure);
                    }
                }
            }
            if (Chart is ScatterPlot)
            {
                if (Chart.Marks.ShapeColumn != null)
                {
                    foreach (UnboundColumn uc in ncClonesToBeRemoved)
                    {
                        if (Chart.Marks.ShapeColumn.Column.GUID == uc.Column.GUID)
                            measureColsToBeRemoved.Add(Chart.Marks.ShapeColumn);
                    }
                }
            }
            foreach (DropColumn dropColumn in measureColsToBeRemoved)
            {
                // The result of each removal is not used, and this method returns true regardless.
                bool t1 = Chart.RemoveColumn(dropColumn);
            }
            foreach (UnboundColumn uc in ncClonesToBeRemoved)
            {
                Chart.UnboundColumnsNew.Remove(uc);
            }

            return true;
        }

        /// <summary>
        /// Detaches this drop column from the first unbound column that uses it as its colour mark
        /// column. The unbound column itself is kept.
        /// </summary>
        public bool ClearTrendLineColumn(DropColumn dc)
        {
            UnboundColumn existingTrendLine = Chart.UnboundColumnsNew.Find(c => c.MarkColumnOnColor != null && c.MarkColumnOnColor.GUID == dc.GUID);
            if (existingTrendLine != null)
            {
                existingTrendLine.MarkColumnOnColor = null;
            }
            return true;
        }

        /// <summary>
        /// Removes every unbound column whose trend line info has a GUID found in the given list.
        /// Entries without trend line info are kept.
        /// </summary>
        public bool ClearTrendLineColumn(List<TrendLine> tl)
        {
            Chart.UnboundColumnsNew.RemoveAll(f => tl.Find(t => f.TrendlineInfo != null && t.GUID == f.TrendlineInfo.GUID) != null);

            return true;
        }

        /// <summary>
        /// Resets sort-by-value for any sort column, or any nested date-sorting column, that sorts
        /// by this drop column. This stops sorts from pointing at a removed measure.
        /// </summary>
        public bool ClearSortByMeasureColumn(DropColumn dc)
        {
            foreach (SortColumn uc in SortColumns)
            {
                if (uc.SortBYColumnid == dc.GUID)
                {
                    uc.ResetSortByToValue();
                }
                foreach (SortColumn secColumn in uc.DateSotringColumnInfo)
                {
                    if (secColumn.SortBYColumnid == dc.GUID)
                    {
                        secColumn.ResetSortByToValue();
                    }
                }
            }
            return true;
        }

        public virtual bool RemoveColumn(DropColumn DroppedColumn)
        {
            // Fires the web event by default.
            return RemoveColumn(DroppedColumn, true);
        }

        public virtual bool RemoveColumn(DropColumn DroppedColumn, bool FileWebEvent)
        {
            bool blRemoveStat = false;

            ClearQuickChartCalculation(DroppedColumn);
            int unboundDropCols = GetAllDropColumns().FindAll(d => d.Column.GUID == DroppedColumn.Column.GUID && d.Column.Aggregate == DroppedColumn.Column.Aggregate).Count;
            if (unboundDropCols == 1 && DroppedColumn.Column.CalcType == CalculationTypes.UnboundGridColumn)
                ClearChartCalculatedColumn(DroppedColumn);

            // A series built from this drop column has its trend lines removed from the unbound
            // list before the series itself is removed.
            ChartSeries Ser = Series.Find(s => s.DropColumn.GUID == DroppedColumn.GUID);
            if (Ser != null)
            {
                ClearTrendLineColumn(Ser.TrendLines);
            }

            ClearTrendLineColumn(DroppedColumn);
            //Cleaning up sorted measure
            ClearSortByMeasureColumn(DroppedColumn);

            // Measures are matched by GUID, dimensions by dictionary key, and colour columns by
            // drop area. The first match decides the path; a column found in none of them returns
            // false, and no styles or axis sizes are touched.
            if (MeasureColumns.Keys.Where(dc => dc.GUID == DroppedColumn.GUID).FirstOrDefault() != null)
            {
                blRemoveStat = RemoveMeasureColumn(DroppedColumn, FileWebEvent);
            }
            else if (DimColumns.ContainsKey(DroppedColumn))
            {
                blRemoveStat = RemoveDimColumn(DroppedColumn, FileWebEvent);
            }
            else if (DroppedColumn.DropArea == ChartDropArea.MarkColor)
            {
                blRemoveStat = RemoveFromSeriesColor(DroppedColumn, FileWebEvent);
            }

            if (blRemoveStat)
            {
                #region Clearing Styles

                // Styles are collected into a separate list before removal. Removing them while
                // enumerating the lazy Where over ElementStyles would invalidate that enumeration.
                List<ChartElementStyle> styles = new List<ChartElementStyle>();
                styles.AddRange(ElementStyles.Where(f => f.Selector.Contains(DroppedColumn.RawFactColumn.GUID.ToString())));
                // Date and time columns also own styles keyed by their date-group column GUIDs, so
                // those styles are collected too.
                if ((DroppedColumn.Column.DataType == DataType.Date || DroppedColumn.Column.DataType == DataType.Time))
                {
                    foreach (FactColumn item in DroppedColumn.GetDateGroupColumns(true))
                    {
                        styles.AddRange(ElementStyles.Where(f => f.Selector.Contains(item.GUID.ToString())));
                    }
                }
                foreach (var item in styles)
                {
                    this.ElementStyles.Remove(item);
                }
                #endregion

                // When the split drop zone has no string or treat-as-dimension columns left and
                // there is a single axis, the axis goes back to the default size used by AddAxis.
                if (GetDropZoneColumns(SplitColumnsDropZone).Where(f => f.Column.DataType == DataType.String || f.TreatAsDim).Count() == 0 && Axis.Count == 1)
                {
                    if (Property.DisplayAxis == ChartDisplayAxis.Horizontal)
                    {
                        Axis[0].Height = 600;
                        Axis[0].Width = 65;
                    }
                    else
                    {
                        Axis[0].Height = 300;
                        Axis[0].Width = 75;
                    }
                }

                this.ChangeStackOption();
            }
            return blRemoveStat;
        }

        /// <summary>
        /// Removes a dimension along with its series and sort, then updates sort columns and the
        /// schema. Unbound entries for an unbound grid column are dropped. Expression columns built
        /// on it are cleared once no drop column still uses the same column GUID.
        /// </summary>
        private bool RemoveDimColumn(DropColumn DroppedColumn, bool FileWebEvent)
        {
            DimColumns.Remove(DroppedColumn);
            RemoveSeries(DroppedColumn);
            RemoveColumnSort(DroppedColumn);
            this.UpdateSortColumn();
            CurrentWorkbook.IsModified = true;
            this.updateSchemaState();


            if (DroppedColumn.Column.CalcType == CalculationTypes.UnboundGridColumn)
            {
                // Iterates over a ToList snapshot so entries can be removed from UnboundColumnsNew
                // inside the loop.
                foreach (UnboundColumn col in this.Chart.UnboundColumnsNew.ToList())
                {
                    if (col.Column.Equals(DroppedColumn.Column))
                    {
                        this.Chart.UnboundColumnsNew.Remove(col);
                    }
                }
            }
            // This count ignores the aggregate, so dependents are kept while any drop of the same
            // column remains under any aggregate.
            int GetDropColumnCount = GetAllDropColumns().FindAll(d => d.Column.GUID == DroppedColumn.Column.GUID).Count;
            if (GetDropColumnCount == 0)
            {
                RemoveUnBoundedColumn(DroppedColumn);
            }

            if (FileWebEvent)
            {
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.DimColumnsChanged));
            }
            

            return true;
        }

        /// <summary>
        /// Finds the measure key by GUID rather than by dictionary equality, so an equivalent drop
        /// column instance also removes the stored key.
        /// </summary>
        private bool RemoveMeasureColumn(DropColumn DroppedColumn, bool FileWebEvent)
        {
            DropColumn CurDropColumn = MeasureColumns.Keys.Where(dc => dc.GUID == DroppedColumn.GUID).FirstOrDefault();
            if (CurDropColumn != null)
            {
                MeasureColumns.Remove(CurDropColumn);
            }
            RemoveSeries(DroppedColumn);
            RemoveColumnSort(DroppedColumn);
            // As in RemoveDimColumn, dependent expressions are cleared only when no drop column of
            // the same column GUID remains.
            int GetDropColumnCount = GetAllDropColumns().FindAll(d => d.Column.GUID == DroppedColumn.Column.GUID).Count;
            if (GetDropColumnCount == 0)
            {
                RemoveUnBoundedColumn(DroppedColumn);
            }

            CurrentWorkbook.IsModified = true;
            this.updateSchemaState();
            if (FileWebEvent)
            {
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.MeasureColumnsChanged));
            }
            

            return true;
        }

        /// <summary>
        /// Finds Expression columns whose nested expression mentions the dropped column's friendly
        /// name. Their measure and dimension drop columns are removed straight from the
        /// dictionaries, without the series, sort or event handling of RemoveColumn.
        /// </summary>
        private bool RemoveUnBoundedColumn(DropColumn DroppedColumn)
        {
            List<UnboundColumn> ncClonesToBeRemoved = UnboundColumnsNew.FindAll(f => f.CalcType == UnboundCalculationType.Expression && f.Column.NestedCalculationExpression.Contains(DroppedColumn.Column.FriendlyName));
            List<DropColumn> measureColsToBeRemoved = new List<DropColumn>();
            List<DropColumn> dimColsToBeRemoved = new List<DropColumn>();
            foreach (DropColumn t in MeasureColumns.Keys)
            {
                // The break stops at the first matching calculated column, so each drop column is
                // collected once even if several expressions share its column GUID.
                for (int i = 0; i < ncClonesToBeRemoved.Count; i++)
                {
                    if (t.Column.GUID == ncClonesToBeRemoved[i].Column.GUID)
                    {
                        measureColsToBeRemoved.Add(t);
                        break;
                    }
                }
            }

            foreach (var item in measureColsToBeRemoved)
                MeasureColumns.Remove(item);

            foreach (DropColumn t in DimColumns.Keys)
            {
                for (int i = 0; i < ncClonesToBeRemoved.Count; i++)
                {
                    if (t.Column.GUID == ncClonesToBeRemoved[i].Column.GUID)
                    {
                        dimColsToBeRemoved.Add(t);
                        break;
                    }
                }
            }

            foreach (var item in dimColsToBeRemoved)
                DimColumns.Remove(item);
            // The count is taken again after the dependents are removed. The expression entries
            // are deleted only if no drop column of the dropped column's GUID is left.
            int GetDropColumnCount = GetAllDropColumns().FindAll(d => d.Column.GUID == DroppedColumn.Column.GUID).Count;
            if (GetDropColumnCount == 0)
                UnboundColumnsNew.RemoveAll(f => f.CalcType == UnboundCalculationType.Expression && f.Column.NestedCalculationExpression.Contains(DroppedColumn.Column.FriendlyName));

            return true;
        }

        /// <summary>
        /// Clears the colour column from the series that holds this drop column, compared with ==.
        /// It resets mark values and stack sorting and refreshes trend lines. It returns false when
        /// no series uses the column, which makes RemoveColumn skip style clean-up.
        /// </summary>
        private bool RemoveFromSeriesColor(DropColumn DroppedColumn, bool FileWebEvent)
        {
            ChartSeries Ser = Series.FirstOrDefault(f => f.Marks.Color.DroppedColumn == DroppedColumn);
            if (Ser != null)
            {
                Ser.Marks.Color.DroppedColumn = null;
                // Under Style7, non-area series fall back to a gradient fill; area series keep
                // their solid fill.
                if (Style == ElementStyle.Style7 && Ser.MarkShape != ChartShapes.area.ToString())
                {
                    Ser.Marks.Color.IsSolidColor = false;
                }
                Ser.Marks.Color.MarkValues.Clear();
                Ser.StackSortOption = new StackChartSort();
                CurrentWorkbook.IsModified = true;
                this.updateTrendlines(Ser, false);
                //for labels
                if (getChartStyleVersion() == "2" && Style != ElementStyle.Style8)
                {
                    Ser.IS_SHOW_LABEL = true;
                    Ser.Marks.Label.IsShowLabel = true;
                }
                this.updateSchemaState();
                if (FileWebEvent)
                {
                    ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.MarkColorColumnChanged));
                }
                

                return true;
            }
            return false;
        }

        #endregion public Methods
    }
}
