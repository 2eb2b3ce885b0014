/*
 * Models a scatter plot chart: numeric measures are dropped on the X and Y axes, and other columns
 * act as dimensions, colour, size or shape marks. A dimension is taken only on an axis that
 * already holds a measure, and updateDropZones recomputes which axes accept dimensions after every
 * add or remove. Adding and removing columns update MeasureColumns, DimColumns and Marks, then
 * fire web events so the view can redraw the X or Y plot. Trend lines are one base line plus a
 * clone for each colour mark value, tied to an unbound TrendLine column; removing the linked
 * measure or the colour column clears them. GetXml and Load round-trip this state, and Load reads
 * the measures before the trend lines so each trend line can find its source column by GUID.
 */
#region Using Directive

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Analytics.Model;
using System.Drawing;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Utils.Observers;
using Quest.Analytics.Plots;
using Quest.Analytics.StringResources;
using Quest.Analytics.Model.DataObject;
using Newtonsoft.Json;
using Quest.Analytics.Model.DataSession;


#endregion Using Directive
namespace Quest.Analytics.Model
{
    /// <summary>
    /// This is a class for ScatterPlot chart.
    /// </summary>
    public class ScatterPlot : ChartViewBase
    {
        #region Public Property

        /// <summary>
        /// This property contains the drop areas for X axis.
        /// </summary>
        public List<ChartDropArea> XDropZones;

        /// <summary>
        /// This property contains the drop areas for Y axis.
        /// </summary>
        public List<ChartDropArea> YDropZones;

        /// <summary>
        /// Holds the base trend line and the clones made from it for single colour mark values;
        /// CopyClone deep-copies each entry, and RemoveUnboundColumn clears the whole list.
        /// </summary>
        public List<TrendLine> TrendLines;

        /// <summary>
        /// Flag if to Show Trend Line.
        /// </summary>
        public bool SHOW_TRENDLINE;

        /// <summary>
        /// Opacity given to the mark fill colour when a new chart is set up in InitObjects.
        /// </summary>
        public const int defaultFillOpacity = 70;

        /// <summary>
        /// Builds a layout descriptor from the mark type, display axis and colour stack option,
        /// adding the drop area of every measure and dimension. Colour and shape columns count as
        /// dimensions, and the size column counts as a measure. The type's default value is
        /// returned when Marks, Property or Marks.Color is missing.
        /// </summary>
        public override VizualizationTypeBasedOnDropAreaAndOrientationAndChartType VizType
        {
            get
            {
                if (Marks != null && Property != null && Marks.Color != null)
                {
                    VizualizationTypeBasedOnDropAreaAndOrientationAndChartType VType = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Marks.MartType, Property.DisplayAxis, Marks.Color.StackOption, "", "");
                    
                    foreach (KeyValuePair<DropColumn, MirandaItemProperties> Dc in MeasureColumns)
                    {
                        // Only the drop area is recorded, so two measures on Y add two Y entries.
                        VType.Measures.Add(new DroppedCol(Dc.Key.DropArea));
                    }
                    foreach (KeyValuePair<DropColumn, MirandaItemProperties> Dc in DimColumns)
                    {
                        VType.Dimensions.Add(new DroppedCol(Dc.Key.DropArea));
                    }
                    if (Marks.Color.DroppedColumn != null)
                    {
                        VType.Dimensions.Add(new DroppedCol(Marks.Color.DroppedColumn.DropArea));
                    }
                    if (Marks.ShapeColumn !=null)
                    {
                        VType.Dimensions.Add(new DroppedCol(Marks.ShapeColumn.DropArea));
                    }
                    if (Marks.Size.DroppedColumn != null)
                    {
                        VType.Measures.Add(new DroppedCol(Marks.Size.DroppedColumn.DropArea));
                    }

                    return VType;
                }
                else
                {
                    return default(VizualizationTypeBasedOnDropAreaAndOrientationAndChartType);
                }
            }
        }


        /// <summary>
        /// Init runs before InitObjects because InitObjects dereferences Marks, Property, Axis and
        /// the drop-zone lists. The size option is set last, after both have run.
        /// </summary>
        public ScatterPlot(Workbook currentWorkbook)
            : base(currentWorkbook)
        {
            Init();
            InitObjects();
            Property.Size.Option = ChartSizeOptions.FitHeight;
        }

        /// <summary>
        /// Sets the fixed layout: X and Y are the only axis drop zones, Y accepts split columns,
        /// and X starts as the dimension zone. Trend lines start empty and hidden, and the chart
        /// gets its mapped URL first.
        /// </summary>
        private void InitObjects()
        {
            AddMappedURL();

            XDropZones = new List<ChartDropArea>();
            YDropZones = new List<ChartDropArea>();
            TrendLines = new List<TrendLine>();

            SHOW_TRENDLINE = false;

            XDropZones.Add(ChartDropArea.X);
            YDropZones.Add(ChartDropArea.Y);

            // The initial dimension zone is X; updateDropZones later rebuilds DimColumnsDropZone
            // from the axes that actually hold measures.
            SplitColumnsDropZone.Add(ChartDropArea.Y);
            DimColumnsDropZone.Add(ChartDropArea.X);

            //Add the Chart Axis
            ChartAxis cAxis = new ChartAxis();
            cAxis.AxisDisplayArea = ChartDropArea.Y;
            cAxis.AddDualAxis();
            this.Axis.Add(cAxis);
            // Axis[0] is sized as the wide horizontal strip (400 by 50) and Axis[1] as the tall
            // vertical strip (50 by 300); indexing Axis[1] needs at least two axes in the list at
            // this point.
            this.Axis[0].Width = 400;
            this.Axis[0].Height = 50;
            this.Axis[1].Width = 50;
            this.Axis[1].Height = 300;

            Marks.FillColor.FillOpacity = defaultFillOpacity;

            Marks.ContinuousLine = false;
            // This palette name is the key later used to look up palettes in SetMarkValues,
            // UpdateMarkValuesColor and getNextAvailableColor.
            SelectedColorPalette = "TorritixColor";
            DefaultChartType = ChartType.ScatterPlotChart;
        }

        /// <summary>
        /// Registers a random id, drawn with bounds 1111 and 999999, that maps to the container
        /// page carrying this chart's ViewGuid. It also sets the print URL from the same ViewGuid.
        /// </summary>
        public override void AddMappedURL()
        {

            MappedUrl = Randomizer.GetRendomNumber(1111, 999999).ToString();
            UrlMapping.AddMapping(MappedUrl, "ChartContainer.html?basehtml=scatterplot.xhtml&chartid=" + this.ViewGuid.ToString());
            Property.PrintURL = "scatterplot.xhtml?id=" + this.ViewGuid.ToString();
        }

        /// <summary>
        /// Produces a copy under newGuid. The fresh instance built first is replaced by a shallow
        /// MemberwiseClone, so the copy keeps this chart's MappedUrl and shares every reference
        /// field until that field is reassigned. Trend lines are then cloned one by one, and each
        /// filter entry is rebuilt for the new ViewGuid.
        /// </summary>
        public override ViewDataBase CopyClone(Guid newGuid)
        {
            ScatterPlot sc = new ScatterPlot(CurrentWorkbook);
            // The constructor registered a mapping for the temporary instance; removing it keeps
            // that discarded instance from leaving a URL mapping behind.
            UrlMapping.RemoveMappedUrl(sc.MappedUrl);

            sc = (ScatterPlot)this.MemberwiseClone();
            sc.ViewGuid = newGuid;
            this.CopyCloneBase(sc);

            // A new list is needed because the shallow clone would otherwise share the original's
            // TrendLines list.
            sc.TrendLines = new List<TrendLine>();

            foreach (TrendLine t in TrendLines)
            {
                sc.TrendLines.Add(t.Clone() as TrendLine);
            }

            foreach (var f in this.objFilterClass)
            {
                sc.objFilterClass[f.Key] = f.Value.CreateCopy(this.IMDDB, sc.ViewGuid, f.Key);
            }

            return sc;
        }

        /// <summary>
        /// Only delegates to the base class.
        /// </summary>
        public override List<DropColumn> GetAllDropColumns()
        {
            return base.GetAllDropColumns();
        }

        /// <summary>
        /// Routes a dropped column. A numeric column not treated as a dimension becomes a measure
        /// when dropped on X or Y and not already a measure. Any other column becomes a dimension
        /// only when the same axis already holds a measure. Returns true only when a measure or
        /// dimension was added, and always recomputes the drop zones.
        /// </summary>
        public override bool AddColumn(DropColumn DroppedColumn, ChartAxis OnAxis)
        {
            #region Drop in X or Y axis or drop dimension

            bool ColumnIsAddedToMeasures = false;
            bool ColumnIsAddedToDimensions = false;
            bool ColumnIsAdded = false;

            // Example: dropping a second numeric column on Y while Y already has a measure sets
            // IsTreatAsDim on the column object itself. The next check then sends it to the
            // dimension branch instead of adding a second measure.
            if (DroppedColumn.Column.DataType == DataType.Numeric && (MeasureColumns.Where(f => f.Key.DropArea == DroppedColumn.DropArea).Count() > 0))
            {
                //typecasting the Numeric colum to Dimmension if a measure column already exists on the axis.
                DroppedColumn.Column.IsTreatAsDim = true;
                // Keeps the column's real data type beside the dimension flag.
                DroppedColumn.FactColumnActualDataType = DroppedColumn.Column.DataType;
            }

            if (DroppedColumn.Column.DataType == DataType.Numeric && DroppedColumn.Column.IsTreatAsDim == false)
            {
                //Check if the column already exist as measure column.
                if (!MeasureColumns.Keys.Contains(DroppedColumn))
                {
                    // XDropZones and YDropZones hold only X and Y, so this test is true only for
                    // an axis drop.
                    if (XDropZones.IndexOf(DroppedColumn.DropArea) != -1 || YDropZones.IndexOf(DroppedColumn.DropArea) != -1)
                    {
                        //add the column as drop column
                        ColumnIsAddedToMeasures = AddMeasureColumn(DroppedColumn);

                        // In Style7, solid colour is switched off whenever a column is added; the
                        // add and remove paths below repeat the same rule.
                        if (ColumnIsAddedToMeasures && this.Style == ElementStyle.Style7)
                            Marks.Color.IsSolidColor = false;
                    }
                }
            }
            else if (XDropZones.IndexOf(DroppedColumn.DropArea) != -1 || YDropZones.IndexOf(DroppedColumn.DropArea) != -1)
            {
                // A dimension dropped on an axis with no measure is ignored, and AddColumn returns
                // false.
                if (MeasureColumns.Where(f => f.Key.DropArea == DroppedColumn.DropArea).Count() > 0)
                {
                    // The column's sort entry is registered before the column joins DimColumns.
                    AddColumnSort(DroppedColumn);

                    ColumnIsAddedToDimensions = AddDimColumn(DroppedColumn);

                    if (ColumnIsAddedToDimensions && this.Style == ElementStyle.Style7)
                        Marks.Color.IsSolidColor = false;
                }
            }

            // A MarkColor drop only triggers a Y refresh here; it is added to neither list, so the
            // return value stays false.
            if (DroppedColumn.DropArea == ChartDropArea.MarkColor)
            {
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.UpdatePlotY));
            }

            // The two flags come from exclusive branches, so at most one of UpdatePlotY or
            // UpdatePlotX is fired from here.
            if (ColumnIsAddedToMeasures)
            {
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.UpdatePlotY));
                ColumnIsAdded = true;
            }
            else if (ColumnIsAddedToDimensions)
            {
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.UpdatePlotX));
                ColumnIsAdded = ColumnIsAddedToDimensions;
            }
            #endregion Drop in X or Y axis axis or drop dimension
            updateDropZones();
            return ColumnIsAdded;
        }


        /// <summary>
        /// A non-numeric column, or a numeric one treated as a dimension, replaces any colour
        /// column. Its distinct values become colour mark values, and trend line clones are added
        /// for them. A numeric measure becomes the size column instead. Date and Time columns are
        /// refused with null.
        /// </summary>
        public override DropColumn AddColumnOnColor(FactColumn fc, ChartSeries OnSeries, bool FireEvent = true)
        {
            List<string> distinctCount = new List<string>();
            // The count of distinct values uses a clone with no aggregation, so the caller's
            // column is not changed by this check; unbound grid columns skip the count.
            FactColumn dc = fc.Clone() as FactColumn;
            dc.Aggregate = AggregateType.None;
            if (dc.CalcType != CalculationTypes.UnboundGridColumn)
            {
                if (dc.DataType != DataType.Numeric || (dc.IsTreatAsDim == true))
                {
                    distinctCount = this.getDistinctValues(dc);

                    CheckForMaxMarkValues(distinctCount.Count, string.Format("Cannot add column " + dc.FriendlyName + ". " + Res.ChartExceedMaxSeriesNo, this.MaxMarkValueNo));
                }
            }

            if (fc.DataType != DataType.Numeric || (fc.IsTreatAsDim == true))
            {
                // The distinct-value check above has already run for these types before they are
                // refused.
                if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                    return null;

                if (Marks.Color.DroppedColumn != null)
                {
                    // The old colour column is removed through Chart.RemoveColumn before the new
                    // one is assigned.
                    this.Chart.RemoveColumn(Marks.Color.DroppedColumn);
                }

                Marks.Color.DroppedColumn = this.dropColumnInit(fc, ChartDropArea.MarkColor);

                // A numeric column used as a dimension has its aggregation cleared on both the
                // column and the drop column.
                if(fc.IsTreatAsDim == true)
                {
                    Marks.Color.DroppedColumn.Column.Aggregate = AggregateType.None;
                    Marks.Color.DroppedColumn.ColumnAggregation = AggregateType.None;
                }

                // Mark values come from the unaggregated clone. AddTrendLineForMarkValues then
                // adds one clone line per new value, but only if a trend line already exists.
                SetMarkValues(dc);
                this.AddTrendLineForMarkValues();

                if (this.Style == ElementStyle.Style7)
                    Marks.Color.IsSolidColor = false;
                
                return Marks.Color.DroppedColumn;
            }

            // A numeric measure goes to the size mark, replacing and removing any earlier size
            // column; the colour column is left as is.
            if (fc.DataType == DataType.Numeric && fc.IsTreatAsDim == false)
            {
                if (Marks.Size.DroppedColumn != null)
                    this.Chart.RemoveColumn(Marks.Size.DroppedColumn);

                Marks.Size.DroppedColumn = this.dropColumnInit(fc, ChartDropArea.MarkSize);

                if (this.Style == ElementStyle.Style7)
                    Marks.Color.IsSolidColor = false;

                return Marks.Size.DroppedColumn;
            }

            return null;
        }

        /// <summary>
        /// Mirrors the colour path but sets Marks.ShapeColumn and gives each distinct value a
        /// shape. Unlike the colour path, it does not remove an earlier shape column first; the
        /// field is simply overwritten. Numeric measures are not accepted and return null.
        /// </summary>
        public DropColumn AddColumnOnShape(FactColumn fc, ChartSeries OnSeries, bool FireEvent = true)
        {
            List<string> distinctCount = new List<string>();
            FactColumn dc = fc.Clone() as FactColumn;
            dc.Aggregate = AggregateType.None;
            if (dc.CalcType != CalculationTypes.UnboundGridColumn)
            {
                if (dc.DataType != DataType.Numeric || (dc.IsTreatAsDim == true))
                {
                    distinctCount = this.getDistinctValues(dc);

                    CheckForMaxMarkValues(distinctCount.Count, string.Format("Cannot add column " + dc.FriendlyName + ". " + Res.ChartExceedMaxSeriesNo, this.MaxMarkValueNo));
                }
            }

            if (fc.DataType != DataType.Numeric || (fc.IsTreatAsDim == true))
            {
                if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                    return null;

                distinctCount = this.getDistinctValues(dc, true);

                Marks.ShapeColumn = this.dropColumnInit(fc, ChartDropArea.MarkShape);

                // Shapes are assigned from the original column, not from the unaggregated clone
                // used for the distinct-value check.
                SetShapeValues(fc);

                if (this.Style == ElementStyle.Style7)
                    Marks.Color.IsSolidColor = false;

                return Marks.ShapeColumn;
            }

            return null;
        }

        /// <summary>
        /// Tests the column against measures, dimensions and the three mark areas independently, so
        /// more than one branch can run for one call. Returns true when the measure, dimension,
        /// colour or size branch ran. The shape branch clears the shape but leaves the return value
        /// unchanged.
        /// </summary>
        public override bool RemoveColumn(DropColumn DroppedColumn)
        {
            bool ColumnRemoved = false;

            if (DroppedColumn.Column.CalcType == CalculationTypes.UnboundGridColumn)
            {
                // Unbound columns on Chart are matched here by FriendlyName, while the dimension
                // branch below matches this chart's UnboundColumnsNew by GUID.
                this.Chart.UnboundColumnsNew.RemoveAll(u => u.Column.FriendlyName == DroppedColumn.Column.FriendlyName);
            }

            if (MeasureColumns.Keys.Contains(DroppedColumn))
            {
                #region measure droped column
                MeasureColumns.Remove(DroppedColumn);
                // Also removes the first unbound column or trend line tied to this measure and
                // clears all trend lines if one is found.
                RemoveUnboundColumn(DroppedColumn);


                // Removing the Y measure also clears the colour, size and shape marks; removing an
                // X measure leaves the marks in place.
                if (DroppedColumn.DropArea == ChartDropArea.Y)
                {
                    RemoveColorColumn();

                    Marks.Size.DroppedColumn = null;
                    this.Marks.ShapeColumn = null;
                }

                CurrentWorkbook.IsModified = true;

                this.updateSchemaState();

                // The axis for this drop area is rebuilt at its default size before the RemoveAxis
                // event is fired.
                updateAxisData(DroppedColumn);
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.RemoveAxis));

                ColumnRemoved = true;

                #endregion measure droped column
            }

            #region dimension droped column

            // Runs even if the measure branch already ran, but a column held only as a measure has
            // no entry here.
            if (DimColumns.Keys.Contains(DroppedColumn))
            {
                RemoveColumnSort(DroppedColumn);

                if (DroppedColumn.Column.CalcType == CalculationTypes.UnboundGridColumn)
                {
                    this.UnboundColumnsNew.RemoveAll(u => u.Column.GUID == DroppedColumn.Column.GUID);
                }

                DimColumns.Remove(DroppedColumn);

                CurrentWorkbook.IsModified = true;
                this.updateSchemaState();

                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.RemoveWeb));

                ColumnRemoved = true;
            }
            #endregion dimension droped column

            #region stack/pie element droped

            // RemoveColorColumn clears this chart's Marks.Color.MarkValues; the extra Clear
            // targets the mark values reached through Chart.
            if (DroppedColumn.DropArea == ChartDropArea.MarkColor)
            {
                RemoveColorColumn();

                CurrentWorkbook.IsModified = true;
                this.updateSchemaState();

                this.Chart.Marks.Color.MarkValues.Clear();

                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.RemoveWeb));

                ColumnRemoved = true;
            }

            if (DroppedColumn.DropArea == ChartDropArea.MarkSize)
            {
                Marks.Size.DroppedColumn = null;

                CurrentWorkbook.IsModified = true;

                this.updateSchemaState();

                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.RemoveWeb));

                ColumnRemoved = true;
            }

            // Unlike the other mark branches, this one does not set IsModified or ColumnRemoved.
            if (DroppedColumn.DropArea == ChartDropArea.MarkShape)
            {
                if (this.Style == ElementStyle.Style7)
                    Marks.Color.IsSolidColor = false;

                Marks.ShapeColumn = null;

                Marks.ShapeValues.Clear();

                this.updateSchemaState();

                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(this.ViewGuid.ToString(), WebEventType.RemoveWeb));
            }

            #endregion stack/pie element droped

            updateDropZones();

            return ColumnRemoved;
        }

        /// <summary>
        /// Clears the colour column. Any unbound column tied to it is re-pointed at the first Y
        /// drop column. Every per-value trend line is then removed, keeping the base line, and the
        /// colour mark values are cleared.
        /// </summary>
        public void RemoveColorColumn()
        {
            // The lookup must run before DroppedColumn is set to null, because it compares against
            // that column's GUID.
            UnboundColumn citem = this.UnboundColumnsNew.Find(u => u.MarkColumnOnColor != null && u.MarkColumnOnColor.GUID == Marks.Color.DroppedColumn.GUID);

            Marks.Color.DroppedColumn = null;

            // Taken after the colour column is cleared, so only the first column with drop area Y
            // can be chosen.
            DropColumn dc = GetAllDropColumns().FirstOrDefault(d => d.DropArea == ChartDropArea.Y);
            if (citem != null)
            {
                citem.MarkColumnOnColor = null;
                citem.Column = dc.Column;
                citem.DCGUID = dc.GUID.ToString();
            }

            RemoveMarkValueTrendLine();

            Marks.Color.MarkValues.Clear();

            if (this.Style == ElementStyle.Style7)
                Marks.Color.IsSolidColor = false;
        }

        /// <summary>
        /// Clears any calculated column for this drop column. It then finds the first unbound
        /// column tied to it, either by DCGUID or as a trend line whose X or source column is this
        /// one. If one is found, it is removed, every trend line is cleared, and trend lines are
        /// hidden for all colour values.
        /// </summary>
        public void RemoveUnboundColumn(DropColumn dc)
        {
            ClearChartCalculatedColumn(dc);

            UnboundColumn citem = this.UnboundColumnsNew.Find(u => u.DCGUID == dc.GUID.ToString() || (u.CalcType == UnboundCalculationType.TrendLine && (u.TrendlineInfo.XcolumnGuid == dc.GUID || u.TrendlineInfo.SourceColumnGuid == dc.GUID)));

            if (citem != null)
            {
                this.UnboundColumnsNew.Remove(citem);

                this.TrendLines.Clear();
                this.SHOW_TRENDLINE = false;
                Marks.Color.MarkValues.ForEach(smv => smv.TrendLineVisible = false);
            }
        }

        /// <summary>
        /// Rebuilds the colour mark values from the distinct values of fc, or of the colour column
        /// when fc is null. Each value takes the colour returned by getNextAvailableColor and the
        /// palette key whose colour matches.
        /// </summary>
        public void SetMarkValues(FactColumn fc = null)
        {
            if (fc == null)
                fc = Marks.Color.DroppedColumn.Column;

            // Clearing first lets getNextAvailableColor start again from the first palette colour
            // that is not in use.
            Marks.Color.MarkValues.Clear();

            List<string> distinctValueFields = this.getDistinctValues(fc);

            foreach (string s in distinctValueFields)
            {
                SeriesMarkValue val = new SeriesMarkValue(s, getNextAvailableColor());
                val.ColorClassName = SelectedColorPalette;
                // Every key is checked without stopping, so when several keys share the colour the
                // last one found becomes ColorID; UpdateMarkValuesColor instead keeps the first.
                foreach (KeyValuePair<string, Color> item in ColorPalettes.GetAllColorPalette(ColorPaletteFilePath)[SelectedColorPalette].PaletteColor)
                {
                    if (item.Value == val.Color)
                    {
                        val.ColorID = item.Key;
                    }
                }

                this.Chart.Marks.Color.MarkValues.Add(val);
            }
        }

        /// <summary>
        /// Recolours the existing mark values from the current palette, keeping their values and
        /// order, and does nothing when there is no colour column. ColorID becomes the first
        /// palette key with the same colour, or null when none matches.
        /// </summary>
        public void UpdateMarkValuesColor(FactColumn fc = null)
        {
            if (this.Marks.Color.DroppedColumn != null)
            {
                if (fc == null)
                {
                    fc = this.Marks.Color.DroppedColumn.Column;
                }

                foreach (SeriesMarkValue item in Marks.Color.MarkValues)
                {
                    // Colours still held by the other values are skipped, including this item's
                    // own old colour. Example: palette A, B, C with items holding B then A. The
                    // first item skips A and B and gets C; the second then skips its own A and
                    // gets B.
                    item.Color = getNextAvailableColor();
                    item.ColorClassName = SelectedColorPalette;
                    ColorPalettes palettes = ColorPalettes.GetAllColorPalette(ColorPaletteFilePath)[SelectedColorPalette];
                    bool isIdFound = false;
                    foreach (KeyValuePair<string, Color> c in palettes.PaletteColor)
                    {
                        if (c.Value == item.Color)
                        {
                            item.ColorID = c.Key;
                            isIdFound = true;
                            break;
                        }
                    }

                    if (!isIdFound)
                        item.ColorID = null;

                }
            }
        }

        /// <summary>
        /// Scans the palette from index 0 and returns the first colour that no colour mark value
        /// holds. When no colour column is set, it also skips the single mark colour. Example: with
        /// mark values holding A and C from a palette A, B, C, the scan stops at index 1 and
        /// returns B.
        /// </summary>
        public Color getNextAvailableColor()
        {
            ScatterPlot chartInfo = this;
            ColorPalettes allColors = ColorPalettes.GetAllColorPalette(chartInfo.ColorPaletteFilePath)[chartInfo.SelectedColorPalette];
            int loopIndex = 0;
            Color c = allColors[loopIndex];
            bool colorAssigned = false;
            do
            {
                colorAssigned = false;
                // The single mark colour is only reserved while no colour column is set.
                if (chartInfo.Marks.Color.DroppedColumn == null && chartInfo.Marks.Color.Color == c)
                {
                    colorAssigned = true;
                    break;
                }
                foreach (SeriesMarkValue seriesPointMarkValue in chartInfo.Marks.Color.MarkValues)
                {
                    if (seriesPointMarkValue.Color == c)
                    {
                        colorAssigned = true;
                        break;
                    }
                }
                if (colorAssigned)
                {
                    loopIndex++;
                }
                c = allColors[loopIndex];

            } while (colorAssigned == true);
            return c;
        }

        /// <summary>
        /// Uses the axis's own title unless it is empty or the placeholder "Drop Fields Here". In
        /// that case it takes the first numeric, non-dimension drop column on that axis's display
        /// area, preferring EditableName over FriendlyName. Returns an empty string when no such
        /// column exists.
        /// </summary>
        public string getAxisTitle(ChartAxis yAxis)
        {
            ScatterPlot chart = this;
            string tilte = string.Empty;
            if (yAxis.TITLE == "Drop Fields Here" || String.IsNullOrEmpty(yAxis.TITLE))
            {
                DropColumn DC = chart.GetAllDropColumns().Where(f => f.DropArea == yAxis.AxisDisplayArea && f.Column.DataType == DataType.Numeric && f.TreatAsDim == false).FirstOrDefault();
                if (DC != null)
                {
                    tilte = DC.Column.EditableName;

                    if (String.IsNullOrEmpty(tilte))
                        tilte = DC.Column.FriendlyName;
                }
            }
            else
            {
                tilte = yAxis.TITLE;
            }

            return tilte;
        }

        /// <summary>
        /// Writes identity attributes and the ShowTl flag, then Datasets, MeasureCoumns, DimCoumns,
        /// TrendLines and finally the base element. The element names, including their spelling,
        /// must match what Load reads.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xScatterPlot = xDoc.CreateElement("ScatterPlot");
            xScatterPlot.SetAttribute("GUID", ViewGuid.ToString());
            xScatterPlot.SetAttribute("Name", this.Name);
            xScatterPlot.SetAttribute("DisplayName", this.DisplayName);
            // Boolean.ToString writes True or False, which Boolean.Parse in Load reads back.
            xScatterPlot.SetAttribute("ShowTl", SHOW_TRENDLINE.ToString());


            XmlElement xDataSets = xDoc.CreateElement("Datasets");

            foreach (DataSetFact ds in DataSets)
            {
                XmlElement xDataSet = xDoc.CreateElement("Dataset");
                xDataSet.SetAttribute("DataSetGUID", ds.GUID.ToString());
                xDataSets.AppendChild(xDataSet);
            }
            xScatterPlot.AppendChild(xDataSets);

            //Add Column Node

            XmlElement xMeasureCoumns = xDoc.CreateElement("MeasureCoumns");

            foreach (DropColumn dc in MeasureColumns.Keys)
            {
                xMeasureCoumns.AppendChild(dc.GetXml(xDoc));
            }
            xScatterPlot.AppendChild(xMeasureCoumns);


            XmlElement xDimCoumns = xDoc.CreateElement("DimCoumns");

            foreach (KeyValuePair<DropColumn, MirandaItemProperties> dc in DimColumns)
            {
                XmlElement xColumn = dc.Key.GetXml(xDoc);
                // Each dimension's position is stored on its column element and read back in Load.
                xColumn.SetAttribute("Position", dc.Value.position.ToString());

                xDimCoumns.AppendChild(xColumn);
            }
            xScatterPlot.AppendChild(xDimCoumns);


            XmlElement xTrendLines = xDoc.CreateElement("TrendLines");
            foreach (TrendLine trendLine in TrendLines)
                xTrendLines.AppendChild(trendLine.GetXml(xDoc));
            xScatterPlot.AppendChild(xTrendLines);

            // Written only when a dataset fact is set; Load checks for the attribute before using
            // it.
            if (this.DataSetFact != null)
                xScatterPlot.SetAttribute("DataSetGUID", this.DataSetFact.GUID.ToString());

            XmlElement xtest = base.GetXml(xDoc);

            xScatterPlot.AppendChild(xtest);

            return xScatterPlot;
        }

        /// <summary>
        /// Reads identity, the trend line flag, datasets, DB sessions, measures, dimensions and
        /// trend lines, then the base state, then recomputes drop zones and registers a new mapped
        /// URL. Measures must be loaded before trend lines, because each trend line finds its
        /// source column among them by GUID. A missing GUID or Name attribute, or a missing
        /// ChartBase element, raises a NullReferenceException.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            ViewGuid = new Guid(objXmlEleComponent.Attributes["GUID"].Value);

            if (objXmlEleComponent.Attributes["ShowTl"] != null)
            {
                SHOW_TRENDLINE = Boolean.Parse(objXmlEleComponent.Attributes["ShowTl"].Value);
            }

            // Registers the current MappedUrl; AddMappedURL at the end then draws a new id and
            // adds a second mapping.
            UrlMapping.AddMapping(MappedUrl, "barchartbasic.xhtml?id=" + this.ViewGuid.ToString());

            Name = objXmlEleComponent.Attributes["Name"].Value;
            try
            {
                // An empty DisplayName falls back to Name; a missing attribute throws inside the
                // try, and the catch also falls back to Name.
                DisplayName = String.IsNullOrEmpty(Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value)) ? this.Name : Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value);
            }
            catch
            {
                this.DisplayName = this.Name;
            }
            if (objXmlEleComponent["Datasets"] != null)
            {
                foreach (XmlNode nNode in objXmlEleComponent["Datasets"].ChildNodes)
                {
                    this.DataSets.Add(CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == nNode.Attributes["DataSetGUID"].Value));
                }
            }
            if(objXmlEleComponent.Attributes["DataSetGUID"] != null)
            {
                // A dataset in the default session takes priority over the saved GUID. If the
                // saved GUID matches no dataset, DataSetFact is null and the name is not read.
                if (DefaultDBSession.Datasets.Count == 0)
                    this.DataSetFact = CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == objXmlEleComponent.Attributes["DataSetGUID"].Value);
                else
                    m_DataSetFact = DefaultDBSession.Datasets[0];
                if (DataSetFact != null)
                    this.DataSetFactName = DataSetFact.Name;
            }

            if (objXmlEleComponent["ChartBase"]["DBSessions"] != null)
            {
                // Sessions are cleared only when the saved list has entries, so an empty
                // DBSessions element keeps the sessions already present.
                if (objXmlEleComponent["ChartBase"]["DBSessions"].ChildNodes.Count !=0)
                {
                    this.DBSessions.Clear();
                }
                foreach (XmlNode node in objXmlEleComponent["ChartBase"]["DBSessions"])
                {
                    DBSession dbsess = new DBSession(this.CurrentWorkbook.IMDDB);
                    // Each session is loaded against every dataset in the workbook's data sheet.
                    dbsess.Load((XmlElement)node, this.CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                    this.DBSessions.Add(dbsess);
                }
            }

            foreach (XmlNode dcNode in objXmlEleComponent["MeasureCoumns"])
            {
                DropColumn dc = new DropColumn(this);
                dc.Chart = this;
                dc.Load((XmlElement)dcNode);

                // A column that fails to resolve on load is left out of MeasureColumns.
                if (dc.Column != null)
                {
                    this.MeasureColumns.Add(dc, new MirandaItemProperties(), false);
                }
            }
            foreach (XmlNode dcNode in objXmlEleComponent["DimCoumns"])
            {
                DropColumn dc = new DropColumn(this);
                dc.Chart = this;
                dc.Load((XmlElement)dcNode);
                if (dc.Column != null)
                {
                    MirandaItemProperties prop = new MirandaItemProperties();
                    // Position is optional; without it the default from MirandaItemProperties
                    // stays.
                    if (dcNode.Attributes["Position"] != null)
                        prop.position = short.Parse(dcNode.Attributes["Position"].Value);
                    this.DimColumns.Add(dc, prop, false);

                }
            }

            if (objXmlEleComponent["TrendLines"] != null)
            {
                foreach (XmlNode trendLine in objXmlEleComponent["TrendLines"])
                {
                    TrendLine tl = new TrendLine();
                    tl.Load((XmlElement)trendLine);

                    // SourceColumnGUID is required on each trend line element, while XcolumnGuid
                    // is optional.
                    Guid sourColGuid = Guid.Parse(trendLine.Attributes["SourceColumnGUID"].Value);
                    if (trendLine.Attributes["XcolumnGuid"] != null)
                    {
                        tl.XcolumnGuid = Guid.Parse(trendLine.Attributes["XcolumnGuid"].Value);
                    }

                    IEnumerable<KeyValuePair<DropColumn, MirandaItemProperties>> sourceCol = MeasureColumns.Where(c => c.Key.GUID == sourColGuid);

                    // When no loaded measure matches, the trend line is still added, keeping
                    // whatever source column TrendLine.Load set.
                    if (sourceCol.Count() != 0)
                    {
                        tl.SourceColumn = sourceCol.ElementAt(0).Key.Column;
                        tl.SourceColumnGuid = sourColGuid;
                    }

                    this.TrendLines.Add(tl);
                }
            }

            // The base state is loaded after this class's own columns and trend lines.
            base.Load(objXmlEleComponent["ChartBase"]);

            updateDropZones();
            AddMappedURL();
        }

        /// <summary>
        /// Rebuilds DimColumnsDropZone so that an axis accepts dimensions only while it holds at
        /// least one measure. Example: measures on Y only give a zone list holding just Y, and
        /// measures on both axes give X then Y.
        /// </summary>
        public void updateDropZones()
        {
            DimColumnsDropZone.Clear();

            if (MeasureColumns.Where(f => f.Key.DropArea == ChartDropArea.X).Count() > 0)
            {
                if (DimColumnsDropZone.IndexOf(ChartDropArea.X) == -1)
                {
                    DimColumnsDropZone.Add(ChartDropArea.X);
                }
            }
            else
            {
                if (DimColumnsDropZone.IndexOf(ChartDropArea.X) != -1)
                {
                    DimColumnsDropZone.Remove(ChartDropArea.X);
                }
            }

            if (MeasureColumns.Where(f => f.Key.DropArea == ChartDropArea.Y).Count() > 0)
            {
                if (DimColumnsDropZone.IndexOf(ChartDropArea.Y) == -1)
                {
                    DimColumnsDropZone.Add(ChartDropArea.Y);
                }
            }
            else
            {
                if (DimColumnsDropZone.IndexOf(ChartDropArea.Y) != -1)
                {
                    DimColumnsDropZone.Remove(ChartDropArea.Y);
                }
            }
        }

        /// <summary>
        /// Makes sure a base trend line exists. If not, it creates a linear two-dimensional line of
        /// the Y column against the X measure, plus an unbound TrendLine column anchored on the
        /// colour column when one is set, or on Y otherwise. It then adds per-value lines and sets
        /// SHOW_TRENDLINE.
        /// </summary>
        public void AddTrendLineSC(string action, List<string> markvalues)
        {
            DropColumn yDC = this.GetAllDropColumns().FirstOrDefault(d => d.DropArea == ChartDropArea.Y);
            // The X drop column is matched by the GUID of the FactColumn that getXMeasure returns.
            DropColumn xDC = this.GetAllDropColumns().FirstOrDefault(d => d.Column.GUID == this.getXMeasure().GUID);
            DropColumn markDC = this.GetAllDropColumns().FirstOrDefault(d => d.DropArea == ChartDropArea.MarkColor);
            TrendLine Base = TrendLines.FirstOrDefault(t => t.IsBaseTrendline == true);


            if (Base == null)
            {
                TrendLine tl = new TrendLine(yDC);
                tl.CalcFor = TrendLineCalcFor.Chart;
                tl.Option = TrendOption.Linear;
                tl.LineColor = System.Drawing.Color.Black;
                tl.OverrrideColor = false;
                tl.Degree = 2;
                tl.Window = 2;
                tl.XcolumnGuid = xDC.GUID;
                tl.Type = TrendLineInputType.TwoD;


                TrendLines.Add(tl);

                UnboundColumn cu = null;

                if (markDC == null)
                {
                    cu = new UnboundColumn(UnboundCalculationType.TrendLine, yDC.Column);
                    cu.DCGUID = yDC.GUID.ToString();
                }
                else
                {
                    cu = new UnboundColumn(UnboundCalculationType.TrendLine, markDC.Column);
                    cu.DCGUID = markDC.GUID.ToString();
                }

                // The colour column is stored on the unbound column, which is null when no colour
                // column is set.
                cu.MarkColumnOnColor = markDC;
                cu.TrendlineInfo = tl;

                UnboundColumnsNew.Add(cu);
            }

            // With "marks", only the named values get a clone line, drawn 3px wide without shadow,
            // and unmatched names are skipped; any other action adds lines for every colour value.
            if (action == "marks")
            {
                foreach (string markvalue in markvalues)
                {
                    SeriesMarkValue s = Marks.Color.MarkValues.FirstOrDefault(v => v.Value == markvalue);

                    if (s != null)
                    {
                        AddTrendLineSingleMarkvalue(s, s.Color, "stroke-width:3px;", false);
                    }
                }
            }
            else
            {
                this.AddTrendLineForMarkValues();
            }
            SHOW_TRENDLINE = true;
        }

        /// <summary>
        /// Clones the base trend line for one colour value, with a new GUID linked back to the base
        /// by BaseTLGUID, a colour made 20 lighter from smvcolor, the given style and shadow, and
        /// the colour column. The value is marked visible. Nothing happens when there is no base
        /// line.
        /// </summary>
        public void AddTrendLineSingleMarkvalue(SeriesMarkValue smv, System.Drawing.Color smvcolor, string trendlinestyle, bool Shadow = false)
        {
            TrendLine Base = TrendLines.FirstOrDefault(t => t.IsBaseTrendline == true);
            if (Base != null)
            {
                TrendLine tl = (TrendLine)Base.Clone();
                tl.GUID = Guid.NewGuid();
                tl.IsBaseTrendline = false;
                tl.BaseTLGUID = Base.GUID;
                tl.MarkValue = smv.Value;
                tl.LineColor = Utils.ColorCodeConverter.GetLighterColor(smvcolor, 20);
                tl.TrendLineStyle = trendlinestyle;
                tl.Shadow = Shadow;

                tl.MarkColumn = this.Marks.Color.DroppedColumn.Column;
                tl.MarkColumnGuid = this.Marks.Color.DroppedColumn.GUID;

                smv.TrendLineVisible = true;

                TrendLines.Add(tl);
            }
        }

        /// <summary>
        /// Uses the first trend line in the list as the template and clones it for every colour
        /// value, as in AddTrendLineSingleMarkvalue but without style or shadow. The unbound column
        /// tied to the template is then re-pointed at the current colour column. With no trend
        /// lines it does nothing.
        /// </summary>
        public void AddTrendLineForMarkValues()
        {
            TrendLine Base = TrendLines.FirstOrDefault();

            if (Base != null)
            {
                foreach (SeriesMarkValue smv in Marks.Color.MarkValues)
                {
                    TrendLine tl = (TrendLine)Base.Clone();
                    tl.GUID = Guid.NewGuid();
                    tl.IsBaseTrendline = false;
                    tl.BaseTLGUID = Base.GUID;
                    tl.MarkValue = smv.Value;
                    tl.LineColor = Utils.ColorCodeConverter.GetLighterColor(smv.Color, 20);

                    tl.MarkColumn = this.Marks.Color.DroppedColumn.Column;
                    tl.MarkColumnGuid = this.Marks.Color.DroppedColumn.GUID;

                    smv.TrendLineVisible = true;

                    TrendLines.Add(tl);
                }

                UnboundColumn citem = this.UnboundColumnsNew.Find(c => (c.TrendlineInfo != null && c.TrendlineInfo.GUID == Base.GUID));

                if (citem != null)
                {
                    citem.MarkColumnOnColor = this.Marks.Color.DroppedColumn;
                }
            }
        }

        /// <summary>
        /// Drops every per-value clone and keeps only base lines.
        /// </summary>
        public void RemoveMarkValueTrendLine()
        {
            TrendLines.RemoveAll(t => t.IsBaseTrendline == false);
        }

        /// <summary>
        /// With "marks", sets visibility and its original value for each named value.
        /// SHOW_TRENDLINE becomes true when one is shown and false once no value stays visible.
        /// Example: A and B visible, hiding A keeps the flag true; hiding B then clears it.
        /// Otherwise the flag and every value with a clone line take Show.
        /// </summary>
        public void ShowHideTrendLine(bool Show, string action, List<string> markvalues)
        {

            if (action == "marks")
            {
                foreach (string markvalue in markvalues)
                {
                    SeriesMarkValue s = Marks.Color.MarkValues.FirstOrDefault(v => v.Value == markvalue);
                    s.TrendLineVisible = Show;
                    s.TrendLineVisible_Original = Show;


                    if (!Show)
                    {
                        SeriesMarkValue smv = Marks.Color.MarkValues.FirstOrDefault(s1 => s1.TrendLineVisible == true);
                        if (smv == null)
                        {
                            SHOW_TRENDLINE = false;
                        }
                    }
                    else
                        SHOW_TRENDLINE = true;
                }
            }
            else
            {
                SHOW_TRENDLINE = Show;

                foreach (TrendLine tl in TrendLines)
                {
                    if (!tl.IsBaseTrendline)
                    {

                        SeriesMarkValue test = Marks.Color.MarkValues.FirstOrDefault(s => s.Value == tl.MarkValue);
                        test.TrendLineVisible = Show;
                    }
                }
            }

        }

        /// <summary>
        /// Returns the first numeric, non-dimension column prepared for the X zones. Otherwise it
        /// returns the numeric unbound column tied to an unbound grid drop column on X, or null
        /// when neither exists.
        /// </summary>
        public FactColumn getXMeasure()
        {
            ScatterPlot chart = this;
            List<FactColumn> dropedCols_X = new List<FactColumn>();

            foreach (ChartDropArea cda in chart.XDropZones)
            {
                dropedCols_X.AddRange(this.preparedFactColumns(cda).Where(f => f.DataType == DataType.Numeric && f.IsTreatAsDim == false));
            }
            if (dropedCols_X.Count == 0)
            {
                DropColumn dc = chart.GetAllDropColumns().Where(f => f.DropArea == ChartDropArea.X && f.Column.CalcType == CalculationTypes.UnboundGridColumn).FirstOrDefault();
                // The dc null check sits inside the first predicate; the second Find repeats the
                // same search only to read the column.
                if (chart.UnboundColumnsNew.Find(f => f.Column.DataType == DataType.Numeric && f.Column.IsTreatAsDim == false && dc != null && f.DCGUID == dc.GUID.ToString()) != null)
                    dropedCols_X.Add(chart.UnboundColumnsNew.Find(f => f.Column.DataType == DataType.Numeric && f.Column.IsTreatAsDim == false && f.DCGUID == dc.GUID.ToString()).Column);
            }
            return dropedCols_X.FirstOrDefault();
        }

        /// <summary>
        /// Same as getXMeasure for the Y zones, except that the fallback uses the first Y drop
        /// column of any calculation type.
        /// </summary>
        public FactColumn getYMeasure()
        {
            ScatterPlot chart = this;
            List<FactColumn> dropedCols_Y = new List<FactColumn>();

            foreach (ChartDropArea cda in chart.YDropZones)
            {
                dropedCols_Y.AddRange(this.preparedFactColumns(cda).Where(f => f.DataType == DataType.Numeric && f.IsTreatAsDim == false));
            }
            if (dropedCols_Y.Count == 0)
            {
                DropColumn dc = chart.GetAllDropColumns().Where(f => f.DropArea == ChartDropArea.Y).FirstOrDefault();
                if (chart.UnboundColumnsNew.Find(f => f.Column.DataType == DataType.Numeric && f.Column.IsTreatAsDim == false && dc != null && f.DCGUID == dc.GUID.ToString()) != null)
                    dropedCols_Y.Add(chart.UnboundColumnsNew.Find(f => f.Column.DataType == DataType.Numeric && f.Column.IsTreatAsDim == false && f.DCGUID == dc.GUID.ToString()).Column);
            }
            return dropedCols_Y.FirstOrDefault();
        }

        /// <summary>
        /// Replaces the axis for the column's drop area with a fresh dual axis sized 400 by 50 for
        /// X or 50 by 400 for Y. Other drop areas keep the new axis's default size, and an axis is
        /// added even when none matched.
        /// </summary>
        public void updateAxisData(DropColumn dc)
        {
            ChartAxis ca = Axis.Where(f => f.AxisDisplayArea == dc.DropArea).FirstOrDefault();
            Axis.Remove(ca);

            ca = new ChartAxis();
            ca.AddDualAxis();
            ca.AxisDisplayArea = dc.DropArea;

            switch (dc.DropArea)
            {
                case ChartDropArea.X:
                    {
                        ca.Width = 400;
                        ca.Height = 50;
                        break;
                    }
                case ChartDropArea.Y:
                    {
                        ca.Width = 50;
                        ca.Height = 400;
                        break;
                    }
            }

            Axis.Add(ca);
        }

        /// <summary>
        /// Base lines still at Black or WhiteSmoke take the default trend line colour. Clones
        /// without an override take their value's exact colour, and keep their colour when the
        /// value is gone.
        /// </summary>
        public override void UpdateTrendLineclors()
        {
            var trendlists = this.TrendLines;
            foreach (TrendLine tl in trendlists)
            {
                if (tl.IsBaseTrendline)
                {
                    if (tl.LineColor == Color.Black || tl.LineColor == Color.WhiteSmoke)
                        tl.LineColor = getDefaultTLColor();
                }
                else
                {
                    if (tl.OverrrideColor == false)
                    {
                        var smv = Marks.Color.MarkValues.Find(m => m.Value == tl.MarkValue);
                        if (smv != null)
                            tl.LineColor = smv.Color;
                    }
                }
            }
        }

        /// <summary>
        /// Swapping axes is refused for this chart type.
        /// </summary>
        public override bool ValidateSwapAxis()
        {
            return false;
        }

        /// <summary>
        /// Maps each distinct value to a shape in enum declaration order. Once the enum runs out,
        /// the current Marks.Shape is reused. Example: with four enum members and six values, the
        /// fifth and sixth both get Marks.Shape.
        /// </summary>
        public void SetShapeValues(FactColumn fc)
        {
            Marks.ShapeValues = new Dictionary<string, ScatterPlotShapes>();
            List<string> distinctValueFields = this.getDistinctValues(fc, true);

            var values = Enum.GetValues(typeof(ScatterPlotShapes));
            int index = 0;
            // Marks.Shape must have a name that Enum.Parse accepts as a ScatterPlotShapes member,
            // or this line throws.
            ScatterPlotShapes scatterPlotShapes = (ScatterPlotShapes)Enum.Parse(typeof(ScatterPlotShapes), Marks.Shape.ToString());//convert current selected shape to enum 
            foreach (string s in distinctValueFields)
            {
                ScatterPlotShapes shape = index < values.Length ? (ScatterPlotShapes)values.GetValue(index) : scatterPlotShapes;
                Marks.ShapeValues.Add(s, shape);
                index++;
            }
        }

        #endregion Public Property

    }
}
