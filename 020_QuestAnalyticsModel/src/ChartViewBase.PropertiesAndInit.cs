/*
 * Manages the drop columns, settings and setup of an abstract chart view. It decides whether a
 * dropped column behaves as a dimension, finds and lists the columns placed in the dimension,
 * measure, colour, shape and size slots, and builds a descriptor that classifies the chart by
 * where its dimensions and measures sit. Init must run before the chart is used, because it
 * creates the collections, marks, axis and containers that the other members read; ClenupObject
 * later empties that state but keeps the same column collection instances. GetAllDropColumns feeds
 * GetSelectedFactColumns, GetDropZoneColumns and VizType, so its ordering carries through to all
 * three.
 */
using DBSchema;
using Newtonsoft.Json;
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml;
namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        /// <summary>
        /// Decides whether a dropped column acts as a dimension. When the drop column's TreatAsDim
        /// is set, it turns the column into an unaggregated column, and every type except date and
        /// time becomes String. Columns dropped on DualX, DualY, AddX or AddY are left untouched.
        /// For scatter plots the flag can only be set to true; for other charts it can also be
        /// reset to false.
        /// </summary>
        public void CheckAndSetTreatAsDim(DropColumn objDropColumn)
        {
            if (objDropColumn.DropArea != ChartDropArea.DualX && objDropColumn.DropArea != ChartDropArea.DualY && objDropColumn.DropArea != ChartDropArea.AddX && objDropColumn.DropArea != ChartDropArea.AddY)
            {
                if (Chart.DefaultChartType == ChartType.ScatterPlotChart)
                {
                    // First gate for scatter plots: every measure column, if there are any, must
                    // sit in the same drop area as this column.
                    if ((Chart.MeasureColumns.Keys.Where(f => (int)objDropColumn.DropArea != (int)(f.DropArea)).Count() == 0) &&
                        (objDropColumn.Column.DataType != DataType.Date
                        ||
                        objDropColumn.Column.DataType == DataType.Date
                        && (((objDropColumn.ColumnAggregation == AggregateType.Count)

                        || (objDropColumn.ColumnAggregation == AggregateType.CountDistinct)))
                        || (objDropColumn.Column.DataType != DataType.Time
                        || objDropColumn.Column.DataType == DataType.Time
                        && (((objDropColumn.ColumnAggregation == AggregateType.Count)
                        || (objDropColumn.ColumnAggregation == AggregateType.CountDistinct))))))
                    {

                        // Sets the flag when a dimension already occupies this drop area, or when
                        // measures exist outside DualX/DualY and none share this area. Example:
                        // there are no measures, a dimension is already on X, and this column is
                        // dropped on X, so the first clause holds and the flag is set.
                        if ((Chart.DimColumns.Keys.Where(f => (int)objDropColumn.DropArea == (int)(f.DropArea)).Count()) != 0
                            ||
                            (((Chart.MeasureColumns.Keys.Where(f => (int)(f.DropArea) != (int)ChartDropArea.DualX && (int)(f.DropArea) != (int)(ChartDropArea.DualY)).Count()))
                            != 0) &&
                            (((Chart.MeasureColumns.Keys.
                            Select(f => f).Where(f => (int)(f.DropArea) != (int)ChartDropArea.DualX && (int)(f.DropArea) != (int)(ChartDropArea.DualY))).Where(f => ((int)f.DropArea == (int)objDropColumn.DropArea)).Count()) == 0))
                        {
                            objDropColumn.Column.IsTreatAsDim = true;
                        }
                    }
                }
                else
                {
                    if (objDropColumn.Column.DataType != DataType.Date
                        || objDropColumn.Column.DataType == DataType.Date
                        && (((objDropColumn.ColumnAggregation == AggregateType.Count)

                        || (objDropColumn.ColumnAggregation == AggregateType.CountDistinct)))
                        || (objDropColumn.Column.DataType != DataType.Time
                        || objDropColumn.Column.DataType == DataType.Time
                        && (((objDropColumn.ColumnAggregation == AggregateType.Count)
                        || (objDropColumn.ColumnAggregation == AggregateType.CountDistinct)))))
                    {


                        // Passes when measures exist outside DualX/DualY and none of them share
                        // this column's drop area. Example: measures sit only on Y and this column
                        // is dropped on X.
                        if ((Chart.MeasureColumns.Keys.Where(f => (int)objDropColumn.DropArea != (int)(f.DropArea)).Count()) == 0
                            && Chart.DefaultChartType == ChartType.ScatterPlotChart
                            ||
                            (((Chart.MeasureColumns.Keys.Where(f => (int)(f.DropArea) != (int)ChartDropArea.DualX && (int)(f.DropArea) != (int)(ChartDropArea.DualY)).Count()))
                            != 0) &&
                            (((Chart.MeasureColumns.Keys.
                            Select(f => f).Where(f => (int)(f.DropArea) != (int)ChartDropArea.DualX && (int)(f.DropArea) != (int)(ChartDropArea.DualY))).Where(f => ((int)f.DropArea == (int)objDropColumn.DropArea)).Count()) == 0))
                        {

                            // Because && binds before ||, a non-measure column type becomes a
                            // dimension unless its friendly name is "Count of rows". A column that
                            // is already flagged stays flagged, and any other column is cleared to
                            // false.
                            if (ChartViewBaseExtensions.GetColumnType(objDropColumn.Column.DataType) != ColumnType.Measure && objDropColumn.Column.FriendlyName != "Count of rows" || objDropColumn.Column.IsTreatAsDim)
                            {
                                objDropColumn.Column.IsTreatAsDim = true;
                            }
                            else
                            {
                                objDropColumn.Column.IsTreatAsDim = false;
                            }
                        }
                    }
                }
                // Records the column's type before the conversion below, so the type it had before
                // being changed to String is still available.
                objDropColumn.FactColumnActualDataType = objDropColumn.Column.DataType;

                // Reads TreatAsDim on the drop column itself, not the Column.IsTreatAsDim flag
                // assigned above.
                if (objDropColumn.TreatAsDim)
                {

                    if (objDropColumn.FactColumnActualDataType == DataType.Date || objDropColumn.FactColumnActualDataType == DataType.Time)
                    {
                        objDropColumn.Column.DataType = objDropColumn.FactColumnActualDataType;
                    }
                    else
                    {
                        objDropColumn.Column.DataType = DataType.String;
                    }


                    // Clears the aggregation on both the drop column and the column it wraps, so
                    // the two agree.
                    objDropColumn.ColumnAggregation = AggregateType.None;
                    objDropColumn.Column.Aggregate = AggregateType.None;

                }
            }
        }
        /// <summary>
        /// Passes each column queued in DeletedUsedDropColumn to RemoveColumn; this method does not
        /// empty the list.
        /// </summary>
        public void RemoveDeletedDropColumn()
        {
            foreach (var objDropColumn in DeletedUsedDropColumn)
            {
                RemoveColumn(objDropColumn);
            }
        }
        /// <summary>
        /// Collects the colour and size drop columns, from the chart's own marks and from each
        /// series' marks, whose RawFactColumn has the GUID of fc. The check against result by
        /// drop-column GUID stops a drop column that fills several slots from being added twice.
        /// The order is chart colour, chart size, then colour and size for each series in turn; the
        /// list is empty when nothing matches.
        /// </summary>
        public List<DropColumn> FindUsedDropColumn(FactColumn fc)
        {
            var result = new List<DropColumn>();
            if (Marks.Color.DroppedColumn != null
                && Marks.Color.DroppedColumn.RawFactColumn.GUID == fc.GUID
                && result.Where(f => f.GUID == Marks.Color.DroppedColumn.GUID).Count() == 0)
            {

                result.Add(Marks.Color.DroppedColumn);

            }
            if (Marks.Size.DroppedColumn != null
                &&
                Marks.Size.DroppedColumn.RawFactColumn.GUID == fc.GUID
                &&
                result.Where(f => f.GUID == Marks.Size.DroppedColumn.GUID).Count() == 0)
            {

                result.Add(Marks.Size.DroppedColumn);

            }
            foreach (ChartSeries sc in Series)
            {
                if (sc.Marks.Color.DroppedColumn != null
                    &&
                    sc.Marks.Color.DroppedColumn.RawFactColumn.GUID == fc.GUID
                    &&
                    result.Where(f => f.GUID == sc.Marks.Color.DroppedColumn.GUID).Count() == 0)
                {

                    result.Add(sc.Marks.Color.DroppedColumn);

                }
                if (sc.Marks.Size.DroppedColumn != null
                    &&
                    sc.Marks.Size.DroppedColumn.RawFactColumn.GUID == fc.GUID
                    &&
                    result.Where(f => f.GUID == sc.Marks.Size.DroppedColumn.GUID).Count() == 0)
                {

                    result.Add(sc.Marks.Size.DroppedColumn);

                }
            }

            return result;
        }
        /// <summary>
        /// Looks for a colour or size drop column with the same GUID as objDropColumn. It checks
        /// the chart's own marks first and scans the series only when both of those miss, and it
        /// returns null when nothing matches.
        /// </summary>
        public DropColumn FindUsedDropColumn(DropColumn objDropColumn)
        {
            DropColumn result = null;
            if (result == null && Marks.Color.DroppedColumn != null
                 && Marks.Color.DroppedColumn.GUID == objDropColumn.GUID)
            {
                result = Marks.Color.DroppedColumn;

            }
            if (result == null && Marks.Size.DroppedColumn != null
                &&
                Marks.Size.DroppedColumn.GUID == objDropColumn.GUID)
            {
                result = Marks.Size.DroppedColumn;
            }

            if (result == null)
            {
                foreach (ChartSeries sc in Series)
                {
                    if (sc.Marks.Color.DroppedColumn != null
                    &&
                    sc.Marks.Color.DroppedColumn.GUID == objDropColumn.GUID)
                    {
                        result = sc.Marks.Color.DroppedColumn;
                        // A colour match in a series ends the scan.
                        break;
                    }
                    if (sc.Marks.Size.DroppedColumn != null
                        &&
                        sc.Marks.Size.DroppedColumn.GUID == objDropColumn.GUID)
                    {
                        result = sc.Marks.Size.DroppedColumn;

                    }
                }
            }


            return result;
        }
        public StackChartSort StackSortOption
        {
            get
            {
                return m_StackSortOption;
            }
            set
            {
                m_StackSortOption = value;
            }
        }
        public MirandaList<ChartAxis> Axis
        {
            get
            {
                return m_Axis;
            }
            set
            {
                m_Axis = value;
            }
        }
        public ChartType DefaultChartType
        {
            get
            {
                return m_DefaultChartType;
            }
            set
            {
                m_DefaultChartType = value;
            }
        }
        public MirandaList<ChartSeries> Series
        {
            get
            {
                return m_Series;
            }
            set
            {
                m_Series = value;
            }
        }
        public virtual ChartMarks Marks { get; set; }
        /// <summary>
        /// Always returns this instance; the setter discards whatever is assigned.
        /// </summary>
        public virtual ChartViewBase Chart
        {
            get { return this; }
            set { }
        }
        public Dictionary<FactColumn, Filter> FilterObject
        {
            get { return m_filterObject; }
            set { m_filterObject = value; }
        }
        public int MaxBarNo
        {
            get
            {
                return m_maxBarNo;
            }
            set
            {
                m_maxBarNo = value;
            }
        }
        public int MaxMarkValueNo
        {
            get
            {
                return m_maxMarkValueNo;
            }
            set
            {
                m_maxMarkValueNo = value;
            }
        }
        public int DefaultMarkSize { get; set; }
        public bool DefaultShowLabel { get; set; }
        public bool DefaultShowAxisLine { get; set; }
        /// <summary>
        /// Default axis line style in SVG/CSS form: stroke-dasharray 2,2 draws 2-unit dashes
        /// separated by 2-unit gaps.
        /// </summary>
        string m_defaultaxislinesyle = "stroke-dasharray:2,2";
        public string DefaultAxisLineStyle
        {
            get
            {
                return m_defaultaxislinesyle;
            }
            set
            {
                m_defaultaxislinesyle = value;
            }
        }
        /// <summary>
        /// Solid colouring is on by default.
        /// </summary>
        bool m_isSolidColor = true;
        public bool DefaultIsSolidColor
        {
            get
            {
                return m_isSolidColor;
            }
            set
            {
                m_isSolidColor = value;
            }
        }
        public XmlElement XmlEleUI
        {
            get
            {
                return m_xmlEleUI;
            }
        }
        public List<ChartDropArea> DimColumnsDropZone = new List<ChartDropArea>();
        public List<ChartDropArea> MeasureColumnsDropZone = new List<ChartDropArea>();
        public List<ChartDropArea> SplitColumnsDropZone = new List<ChartDropArea>();

        public ChartProperty Property
        {
            get
            {
                return _property;
            }
            set
            {
                _property = value;
            }
        }
        public MirandaCollection<DropColumn, MirandaItemProperties> MeasureColumns {
            get;
            set;
        }
        public MirandaCollection<DropColumn, MirandaItemProperties> DimColumns {
            get;
            set;
        }
        public MirandaList<SortColumn> SortColumns = new MirandaList<SortColumn>();

        public MirandaDictionary<string, ElementContainer> Containers
        {
            get
            {
                return _containers; ;
            }
            set
            {
                _containers = value;
            }
        }
        
        public ElementStyle Style { get; set; }
        /// <summary>
        /// Text form of Style. The setter uses Enum.Parse, which is case-sensitive and throws for
        /// null or for a name that is not an ElementStyle member.
        /// </summary>
        public string STYLE
        {
            get
            { return Style.ToString(); ; }
            set
            {
                Style = (ElementStyle)Enum.Parse(typeof(ElementStyle), value);
            }
        }
        private string m_stylename = "Basic";
        public string StyleName
        {
            get
            {
                return m_stylename;
            }
            set
            {
                m_stylename = value;
            }
        }        
        public string ChartStyle
        {
            get
            {
                return m_ChartStyle;
            }
            set
            {
                m_ChartStyle = value;
            }
        }
        public JSFilterComponent JSFilter
        {
            get { return _JSFilter; }
            set { _JSFilter = value; }
        }
        public bool IsPaginationEnabled
        {
            get { return _isPaginationEnabled; }
            set { _isPaginationEnabled = value; }
        }
        /// <summary>
        /// Paging starts on page 1 with a single page.
        /// </summary>
        private int _currentPageNumber = 1;
        public int CurrentPageNumber
        {
            get { return _currentPageNumber; }
            set { _currentPageNumber = value; }
        }
        private int _noOfPages = 1;
        public int NoOfPages
        {
            get { return _noOfPages; }
            set { _noOfPages = value; }
        }

        /// <summary>
        /// Only marks the sheet type; the collections, marks and axis are created later by Init.
        /// </summary>
        public ChartViewBase(Workbook ProjectWorkbook) : base(ProjectWorkbook)
        {
            ViewDataSheetType = DataSheetType.Chart;
        }

        public virtual void Init()
        {
            ChartStyle = string.Empty;
            // Init replaces every collection with a new instance, so anything held from an earlier
            // setup is dropped rather than cleared.
            DeletedUsedDropColumn = new List<DropColumn>();
            ViewDataSheetType = DataSheetType.Chart;
            Annotations = new MirandaList<ChartAnnotation>();
            SizeFit = new ChartSize();
            _property = new ChartProperty();
            _containers = new MirandaDictionary<string, ElementContainer>();
            m_Axis = new MirandaList<ChartAxis>();
            m_StackSortOption = new StackChartSort();
            // The palette name must be set before the palette lookup below reads it.
            SelectedColorPalette = "General";
           SelectedSeries = new List<string>();
            SelectedColumns = new MirandaList<FactColumn>();
            // Safe to set only because _property was created just above.
            Property.DisplayAxis = ChartDisplayAxis.Vertical;
            m_Series = new MirandaList<ChartSeries>();
            Legend= new ChartLegend();
            // Marks must exist before its colour is seeded from the palette on the next step.
            Marks = new ChartMarks(this, false);
            

            // Seeds the chart colour with the first colour of the selected palette; ElementAt(0)
            // throws if that palette has no colours.
            Marks.Color.Color = ColorPalettes.GetColorPalette(SelectedColorPalette, ColorPaletteFilePath).PaletteColor.ElementAt(0).Value;
            DimColumns = new MirandaCollection<DropColumn, MirandaItemProperties>();
            MeasureColumns = new MirandaCollection<DropColumn, MirandaItemProperties>();
            UnboundColumnsNew = new MirandaList<UnboundColumn>();
            ElementStyles = new List<ChartElementStyle>();
            _JSFilter = new JSFilterComponent();

            //Subscribe to the events
            SubscribeEvents();
            // Runs after m_Axis has been created above, and after the columns, marks and events
            // are in place.
            AddAxis();
            LastDrillDownColumns = string.Empty;
            AddContainerElements();
            // Runs last, once all the state above exists.
            ChartViewBaseExtensions.updateSchemaState(this);
        }

        /// <summary>
        /// Resets the chart to an empty state. DimColumns and MeasureColumns are cleared in place
        /// rather than replaced, so handlers attached to them stay attached. Unlike Init, the new
        /// Marks gets no palette colour and no axis is added back.
        /// </summary>
        public virtual void ClenupObject()
        {
            DeletedUsedDropColumn.Clear();
            Annotations.Clear();
            _containers.Clear();
            m_Series.Clear();
            m_Axis.Clear();
            DimColumns.Clear();
            MeasureColumns.Clear();
            this.UnboundColumnsNew.Clear();
            SelectedColumns.Clear();
            ChartStyle = string.Empty;
            SizeFit = new ChartSize();
            _property = new ChartProperty();
            m_StackSortOption = new StackChartSort();
            this.Legend = new ChartLegend();
            Marks = new ChartMarks(this, false);
            ElementStyles.Clear();
            _JSFilter = new JSFilterComponent();
            SortColumns.Clear();
            this.AddContainerElements();
           
            // Points the temporary filter session back at the default session.
            tempfilterSession = DefaultDBSession;
                
            // Trend lines exist only on ScatterPlot, so only that subtype has them cleared.
            if (this is ScatterPlot)
                (this as ScatterPlot).TrendLines.Clear();
        }
        /// <summary>
        /// Detaches the column collection handlers, then sets ChartViewSaved and RequestUIUpdate to
        /// null. This drops every subscriber, including the empty default delegate.
        /// </summary>
        protected virtual void UnsubscribeEvents()
        {
            //Unsubscribe UI Update related events
            UnSubscribeUIEvents();

            DimColumns.ItemAdded -= DimColumns_ItemAdded;
            DimColumns.ItemRemoved -= DimColumns_ItemRemoved;
            MeasureColumns.ItemAdded -= MeasureColumns_ItemAdded;
            MeasureColumns.ItemRemoved -= MeasureColumns_ItemRemoved;
            ChartViewSaved = null;
            this.RequestUIUpdate = null;
        }
        /// <summary>
        /// Starts as an empty delegate, so it can be raised without a null check until
        /// UnsubscribeEvents sets it to null.
        /// </summary>
        public override event ViewDataBase.RequestUIUpdateDelegate RequestUIUpdate = delegate { };

        public event EventHandler EV_PageSizeChanged = delegate { };

        public override MirandaList<Model.FactColumn> GetSelectedFactColumns()
        {

            // Builds a new list that is returned to the caller undisposed.
            // Callers own the returned list.
            var resultColumls = new MirandaList<Model.FactColumn>();
            {
                // Maps each drop column from GetAllDropColumns to its Column, in the same order. A
                // column wrapped by more than one drop column appears more than once.
                resultColumls.AddRange(GetAllDropColumns().Select(f => f.Column).ToList());
                return resultColumls;
            }
        }

        public override event UndoActionEventHandler EV_UndoRedo = delegate { };

        /// <summary>
        /// Builds a new list in a fixed order: sorted dimensions, chart colour, shape, each series'
        /// colour, sorted measures, chart size, then each series' size. Null slots are skipped and
        /// duplicates are not removed.
        /// </summary>
        public virtual List<DropColumn> GetAllDropColumns()
        {
            var result = new List<DropColumn>();

            var dimColumns = DimColumns.getSortedList();
            result.AddRange(dimColumns.ToList());

            if (Marks.Color.DroppedColumn != null)
            {               
                result.Add(Marks.Color.DroppedColumn);
            }
            if (Marks.ShapeColumn != null)
            {
                result.Add(Marks.ShapeColumn);
            }
            // Color Column From Individual Axis
            List<DropColumn> measureColumns;
            // Series colour columns are placed before the measures, while series size columns are
            // placed after them.
            foreach (ChartSeries sc in Series)
            {
                if (sc.Marks.Color.DroppedColumn != null)
                {                    
                    result.Add(sc.Marks.Color.DroppedColumn);
                }
            }
            measureColumns = MeasureColumns.getSortedList();
            result.AddRange(measureColumns.ToList());
            if (Marks.Size.DroppedColumn != null)
            {               
                result.Add(Marks.Size.DroppedColumn);
            }
            foreach (ChartSeries sc in Series)
            {
                if (sc.Marks.Size.DroppedColumn != null)
                {
                   
                    result.Add(sc.Marks.Size.DroppedColumn);
                }
            }
            return result;
        }
        /// <summary>
        /// For each requested zone, adds the drop columns in that area; ChartDropArea.None matches
        /// every column. Nothing is deduplicated. Example: with zones [X, None] and columns a on X
        /// and b on Y, the result is a, a, b. GetAllDropColumns is rebuilt once for each zone.
        /// </summary>
        public List<DropColumn> GetDropZoneColumns(List<ChartDropArea> DropZones)
        {
            var result = new List<DropColumn>();
            foreach (ChartDropArea dz in DropZones)
            {
                foreach (DropColumn dc in GetAllDropColumns().Where(f => f.DropArea == dz || dz == ChartDropArea.None))
                {
                    result.Add(dc);
                }
            }
            return result;
        }

        public virtual VizualizationTypeBasedOnDropAreaAndOrientationAndChartType VizType
        {
            get
            {
                // The descriptor is built only when Marks, Property and Marks.Color are all
                // present; otherwise the default value of the type is returned.
                if (this.Marks != null && this.Property != null && this.Marks.Color != null)
                {
                    VizualizationTypeBasedOnDropAreaAndOrientationAndChartType result = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(this.Marks.MartType, this.Property.DisplayAxis, this.Marks.Color.StackOption, string.Empty, string.Empty);
                    foreach (var drp in this.GetAllDropColumns())
                    {
                        // Because && binds before ||, a column counts as a dimension when its
                        // aggregation casts to 0 and it is not in MeasureColumns, or when it is a
                        // Date, Time or type-0 column with Min or Max aggregation. Example: a Date
                        // column in MeasureColumns with Max aggregation counts as a dimension,
                        // while the same column with Sum counts as a measure.
                        bool isDim = ((((int)drp.ColumnAggregation == 0) && (!MeasureColumns.ContainsKey(drp)))||
                            ( ((int)drp.Column.DataType == 0)|| (drp.Column.DataType == DataType.Date) || ( drp.Column.DataType == DataType.Time))&&( (drp.ColumnAggregation == AggregateType.Min) || (drp.ColumnAggregation == AggregateType.Max)));
                       
                        if (isDim)
                        {
                            // Only the drop area of each column is recorded, so two columns on the
                            // same area add two entries for that area.
                            result.Dimensions.Add(new DroppedCol(drp.DropArea));
                        }
                        else
                        {
                            result.Measures.Add(new DroppedCol(drp.DropArea));
                        }
                    }
                    return result;
                }
                return default(VizualizationTypeBasedOnDropAreaAndOrientationAndChartType);
            }
        }
    }
}
