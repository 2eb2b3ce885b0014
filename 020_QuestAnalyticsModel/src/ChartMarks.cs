/*
 * Holds how one chart series is drawn and converts it to and from XML. This covers mark type and
 * shape, line smoothing and continuity, stroke, padding, color, fill color, label, size, an
 * optional shape-by-column mapping and an optional nested point mark. The chart-aware constructor
 * builds the nested point mark with point set to true, so nesting stops at one level. GetXml
 * writes a ChartMark element whose children come from the component objects' own GetXml. Load
 * expects a parent element containing that ChartMark and rebuilds color, size and fill color
 * against the current Chart. Clone deep-copies the components, UpdateMarks copies another
 * instance's visual settings, and Clone(ChartViewBase) rebinds a clone to another chart.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace Quest.Analytics.Model
{
    [Serializable()]
    public partial class ChartMarks : IComponentXML, IMarksComponent, ICloneable
    {
        #region Member Variables
        MarksLabel m_label;
        MarksColor m_color;
        MarkSize m_size;
        bool m_SmoothLine;
        bool m_ContinuousLine;
        ChartShapes m_Shape;
        /// <summary>
        /// Mark type. Load uses it to override Shape for the bar, line and area types.
        /// </summary>
        ChartType m_martType;
        bool m_isDynamicMarkSeries;
        /// <summary>
        /// Nested marks for data points. Only the chart-aware constructor creates it, and only when
        /// point is false; it is null on instances from the parameterless constructor and on point
        /// marks themselves.
        /// </summary>
        ChartMarks m_point;
        DropColumn m_ShapeColumn;
        /// <summary>
        /// Maps a column value to a scatter shape. Load fills it from MarksShape/ShapeValues, and
        /// GetXml writes it only when ShapeColumn is set.
        /// </summary>
        public Dictionary<string, ScatterPlotShapes> ShapeValues;
        /// <summary>
        /// Initialized at the field, so both constructors can set its Color to transparent.
        /// </summary>
        MarksColor m_fillColor = new MarksColor();
        string m_strokeStyle = string.Empty;
        string m_strokeColor = string.Empty;
        int m_padding;
        bool _usedefualtwidth = true;
        #endregion

        #region Properties

        public MarksLabel Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }
        public MarksColor Color
        {
            get
            {
                return m_color;
            }
            set
            {
                m_color = value;
            }
        }

        public MarksColor FillColor
        {
            get { return m_fillColor; }
            set { m_fillColor = value; }
        }

        public MarkSize Size
        {
            get
            {
                return m_size;
            }
            set
            {
                m_size = value;
            }
        }

        public bool SmoothLine
        {
            get
            {
                return m_SmoothLine;
            }
            set
            {
                m_SmoothLine = value;
            }
        }
        public bool ContinuousLine
        {
            get
            {
                return m_ContinuousLine;
            }
            set
            {
                m_ContinuousLine = value;
            }
        }
        [JsonIgnore]
        [XmlIgnore]
        public ChartShapes Shape
        {
            get
            {
                return m_Shape;
            }
            set
            {
                m_Shape = value;
            }
        }

        /// <summary>
        /// Enum.Parse throws on an unknown name or on null, so a bad value fails deserialization
        /// instead of being ignored.
        /// </summary>
        public string SHAPE
        {
            get { return m_Shape.ToString(); }
            set { m_Shape = (ChartShapes)Enum.Parse(typeof(ChartShapes), value); }
        }

        [JsonIgnore]
        [XmlIgnore]
        public ChartType MartType
        {
            get
            {
                return m_martType;
            }
            set
            {
                m_martType = value;
            }
        }
        /// <summary>
        /// Same throwing parse as SHAPE, applied to the mark type.
        /// </summary>
        public string MARKTYPE
        {
            get { return m_martType.ToString(); }
            set { m_martType = (ChartType)Enum.Parse(typeof(ChartType), value); }
        }

        /// <summary>
        /// Owning chart, excluded from JSON and XML. The components created in Load are bound to
        /// it, so it must be set before calling Load.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public ChartViewBase Chart
        {
            get;
            set;
        }
        public string StrokeStyle
        {
            get { return m_strokeStyle; }
            set { m_strokeStyle = value; }
        }
        public bool IsDynamicMarkSeries
        {
            get
            {
                return m_isDynamicMarkSeries;
            }
            set
            {
                m_isDynamicMarkSeries = value;
            }
        }
        public string StrokeColor
        {
            get { return m_strokeColor; }
            set { m_strokeColor = value; }
        }

        public ChartMarks Point
        {
            get
            {
                return m_point;
            }
            set
            {
                m_point = value;
            }
        }
        [JsonIgnore]
        public DropColumn ShapeColumn
        {
            get { return m_ShapeColumn; }
            set { m_ShapeColumn = value; }
        }

        public int Padding
        {
            get { return m_padding; }
            set { m_padding = value; }
        }


        public bool UseDefaultWidth
        {
            get
            {
                return _usedefualtwidth;
            }
            set { _usedefualtwidth = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds marks without a chart: there is no Chart and no Point mark, and Shape is left at
        /// the enum's default value.
        /// </summary>
        public ChartMarks()
        {
            m_color = new MarksColor();
            m_label = new MarksLabel();
            m_size = new MarkSize();
            m_martType = ChartType.Mixed;
            m_fillColor.Color = System.Drawing.Color.Transparent;
            ShapeValues = new Dictionary<string, ScatterPlotShapes>();
            ShapeColumn = null;
        }
        /// <summary>
        /// point marks this instance as the nested point mark, which stops further recursion.
        /// </summary>
        public ChartMarks(ChartViewBase ch, Boolean point = false)
        {
            Chart = ch;
            m_color = new MarksColor(Chart);
            m_label = new MarksLabel(Chart);
            m_size = new MarkSize(Chart);
            m_martType = ChartType.Mixed;
            m_fillColor.Color = System.Drawing.Color.Transparent;
            // Continuous lines are the inverse of the workbook's ChartDisplayPaneLines setting, so
            // Chart and its CurrentWorkbook must be non-null here.
            m_ContinuousLine = !Chart.CurrentWorkbook.ChartDisplayPaneLines;
            m_Shape = ChartShapes.circle;
            m_isDynamicMarkSeries = false;
            m_SmoothLine = false;
            if (!point)
            {
                // The nested point starts at size 5, with ColorID and ColorClassName cleared.
                m_point = new ChartMarks(ch, true);
                m_point.Size.Size = 5;
                m_point.Color.ColorID = null;
                m_point.Color.ColorClassName = null;
            }

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a detached ChartMark element. Scalar settings become attributes, and the label,
        /// color and size come from each component's GetXml. These are followed by an optional
        /// MarksShape, a FillColor wrapper and an optional Point wrapper that holds the nested
        /// mark's own ChartMark.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xComponentElement = xDoc.CreateElement("ChartMark");

            //Set Component’s Property
            xComponentElement.SetAttribute("IsDynamicMarkSeries", IsDynamicMarkSeries.ToString());
            xComponentElement.SetAttribute("MartType", MartType.ToString());
            xComponentElement.SetAttribute("SmoothLine", SmoothLine.ToString());
            xComponentElement.SetAttribute("ContinuousLine", ContinuousLine.ToString());
            xComponentElement.SetAttribute("Shape", Shape.ToString());
            xComponentElement.SetAttribute("StrokeStyle", StrokeStyle);
            xComponentElement.SetAttribute("StrokeColor", StrokeColor);
            xComponentElement.SetAttribute("Padding", Padding.ToString());
            xComponentElement.SetAttribute("UseDefaultWidth", UseDefaultWidth.ToString());
            xComponentElement.AppendChild(Label.GetXml(xDoc));
            xComponentElement.AppendChild(Color.GetXml(xDoc));
            xComponentElement.AppendChild(Size.GetXml(xDoc));
            xComponentElement.AppendChild(Size.GetXml(xDoc));
            // The shape mapping is written only when a ShapeColumn exists. Each entry becomes a
            // ShapeValue with key and value attributes, the value being the ScatterPlotShapes
            // name.
            if (ShapeColumn != null)
            {
                XmlElement marksNode = xDoc.CreateElement("MarksShape");
                marksNode.AppendChild(ShapeColumn.GetXml(xDoc));
                XmlElement shapeValueNode = xDoc.CreateElement("ShapeValues");
                foreach (KeyValuePair<string, ScatterPlotShapes> item in ShapeValues)
                {
                    XmlElement shapeValue = xDoc.CreateElement("ShapeValue");
                    shapeValue.setStringAttributeValue("key", item.Key);
                    shapeValue.setStringAttributeValue("value", item.Value.ToString());
                    shapeValueNode.AppendChild(shapeValue);
                }
                marksNode.AppendChild(shapeValueNode);
                xComponentElement.AppendChild(marksNode);
            }
            // Wrapping the fill color in its own element lets Load pass FillColor.Load just this
            // element through markEle["FillColor"].
            XmlElement fillColorNode = xDoc.CreateElement("FillColor");
            fillColorNode.AppendChild(FillColor.GetXml(xDoc));
            xComponentElement.AppendChild(fillColorNode);

            // The nested mark writes a full ChartMark inside Point. That matches Point.Load, which
            // looks for a ChartMark child of the element it receives.
            if (Point != null)
            {
                XmlElement pointNode = xDoc.CreateElement("Point");
                pointNode.AppendChild(Point.GetXml(xDoc));
                xComponentElement.AppendChild(pointNode);
            }
            return xComponentElement;
        }

        /// <summary>
        /// Takes the parent of a ChartMark element, not the ChartMark itself. If there is no
        /// ChartMark child, nothing changes.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            XmlElement markEle = objXmlEleComponent["ChartMark"];
            if (markEle != null)
            {
                // IsDynamicMarkSeries and MartType are read without a presence check, so XML
                // missing either attribute throws; the other attributes are optional.
                IsDynamicMarkSeries = Boolean.Parse(markEle.Attributes["IsDynamicMarkSeries"].Value);
                if (markEle.Attributes["SmoothLine"] != null)
                {
                    SmoothLine = Boolean.Parse(markEle.Attributes["SmoothLine"].Value);
                }
                if (markEle.Attributes["ContinuousLine"] != null)
                {
                    ContinuousLine = Boolean.Parse(markEle.Attributes["ContinuousLine"].Value);
                }
                if (markEle.Attributes["Shape"] != null)
                {
                    Shape = (ChartShapes)Enum.Parse(typeof(ChartShapes), markEle.Attributes["Shape"].Value);
                }
                if (markEle.Attributes["StrokeStyle"] != null)
                {
                    StrokeStyle = markEle.Attributes["StrokeStyle"].Value;
                }
                if (markEle.Attributes["StrokeColor"] != null)
                {
                    StrokeColor = markEle.Attributes["StrokeColor"].Value;
                }
                if (markEle.Attributes["Padding"] != null)
                {
                    Padding = int.Parse(markEle.Attributes["Padding"].Value);
                }

                if (markEle.Attributes["UseDefaultWidth"] != null)
                {
                    UseDefaultWidth = Boolean.Parse(markEle.Attributes["UseDefaultWidth"].Value);
                }

                //Load MarkType
                MartType = (ChartType)Enum.Parse(typeof(ChartType), markEle.Attributes["MartType"].Value);
                // Bar, line and area types force the matching Shape, overriding the Shape
                // attribute just read. For example, MartType LineChart with Shape circle ends as
                // Line. Point charts and all other types keep the saved shape.
                if (MartType != ChartType.PointChart)
                {
                    switch (MartType)
                    {
                        case ChartType.BarChart:
                            Shape = ChartShapes.Bar;
                            break;
                        case ChartType.LineChart:
                            Shape = ChartShapes.Line;
                            break;
                        case ChartType.AreaChart:
                            Shape = ChartShapes.area;
                            break;
                    }
                }
                //Load Color
                Color = new MarksColor(Chart);
                // Color and Size are replaced with new objects bound to Chart before loading, so
                // their earlier values are discarded rather than merged.
                Color.Chart = Chart;
                Color.Load(markEle);

                //Load Label
                Label.Load(markEle);

                //Load Size
                Size = new MarkSize(Chart);
                Size.Chart = Chart;
                Size.Load(markEle);
                // FillColor is rebuilt only when its wrapper exists; otherwise the existing fill
                // color, transparent from the constructor, stays.
                if (markEle["FillColor"] != null)
                {
                    FillColor = new MarksColor(Chart);
                    FillColor.Chart = Chart;
                    FillColor.Load(markEle["FillColor"]);
                }
                // A saved Point element is loaded into the existing Point, which must already
                // exist, as it does after the chart-aware constructor. Without saved point data,
                // an existing Point takes this mark's Color object (shared, not copied), a dot
                // shape and size 5.
                if (markEle["Point"] != null)
                {
                    Point.Load(markEle["Point"]);
                }
                else if (Point != null)
                {
                    Point.Color = Color;
                    Point.Shape = ChartShapes.dot;
                    Point.Size.Size = 5;
                }
                if (markEle["MarksShape"] != null)
                {
                    ShapeColumn = new DropColumn(Chart);
                    ShapeColumn.Load(markEle["MarksShape"]);
                    // Entries are added to any existing ShapeValues rather than replacing them.
                    if (ShapeValues == null)
                    {
                        ShapeValues = new Dictionary<string, ScatterPlotShapes>();
                    }
                    foreach (XmlNode node in markEle["MarksShape"]["ShapeValues"].ChildNodes)
                    {
                        // A ShapeValue without a key attribute is stored under the empty string.
                        // Dictionary.Add throws on a duplicate key, so repeated keys, including a
                        // second keyless entry, abort the load.
                        ShapeValues.Add(string.IsNullOrEmpty(Convert.ToString(node.Attributes["key"])) ? string.Empty : node.Attributes["key"].Value, (ScatterPlotShapes)Enum.Parse(typeof(ScatterPlotShapes), node.Attributes["value"].Value));
                    }
                }
            }
        }

        /// <summary>
        /// MemberwiseClone shares every reference field, so Color, Point, Size, Label and FillColor
        /// are replaced by their own clones. ShapeValues, ShapeColumn and Chart stay shared with
        /// the original.
        /// </summary>
        public object Clone()
        {
            ChartMarks objMarkComponentClone = (ChartMarks)this.MemberwiseClone();
            objMarkComponentClone.Color = (MarksColor)Color.Clone();
            if (Point != null)
            {
                objMarkComponentClone.Point = (ChartMarks)Point.Clone();
            }
            objMarkComponentClone.Size = (MarkSize)Size.Clone();
            objMarkComponentClone.Label = (MarksLabel)Label.Clone();
            objMarkComponentClone.FillColor = (MarksColor)FillColor.Clone();
            return objMarkComponentClone;
        }

        /// <summary>
        /// Copies the appearance settings of MarkSource into this instance, mostly value by value
        /// into the existing Size, Color and FillColor objects. Label is the exception: it is
        /// assigned by reference, so both marks then share one label object.
        /// </summary>
        public void UpdateMarks(ChartMarks MarkSource)
        {
            //update marks enough to maintain the same look on the chart
            ChartMarks dest = this;
            dest.MartType = MarkSource.MartType;
            dest.Shape = MarkSource.Shape;
            dest.Size.MaxSize = MarkSource.Size.MaxSize;
            dest.Size.MinSize = MarkSource.Size.MinSize;
            dest.Size.Size = MarkSource.Size.Size;
            dest.SmoothLine = MarkSource.SmoothLine;
            dest.Label = MarkSource.Label;
            dest.ContinuousLine = MarkSource.ContinuousLine;
            // For the main mark only the color's class name and solid flag are taken, not its
            // Color value; the point mark's Color value is copied below.
            dest.FillColor.Color = MarkSource.FillColor.Color;
            dest.Color.ColorClassName = MarkSource.Color.ColorClassName;
            dest.FillColor.FillOpacity = MarkSource.FillColor.FillOpacity;
            dest.StrokeStyle = MarkSource.StrokeStyle;
            dest.StrokeColor = MarkSource.StrokeColor;
            dest.Color.IsSolidColor = MarkSource.Color.IsSolidColor;

            //handle point marks

            if (dest.Point != null && MarkSource.Point != null)
            {
                // Point settings are copied only when both marks have a nested point; otherwise
                // the destination point is left as it was.
                dest.Point.Color.Color = MarkSource.Point.Color.Color;
                dest.Point.Color.ColorClassName = MarkSource.Point.Color.ColorClassName;
                dest.Point.Color.ColorID = MarkSource.Point.Color.ColorID;
                dest.Point.Size.Size = MarkSource.Point.Size.Size;
                dest.Point.Shape = MarkSource.Point.Shape;
                dest.Point.Padding = MarkSource.Point.Padding;
            }

        }


        /// <summary>
        /// Only the top-level Chart is reassigned. The cloned Color, Size, Label and FillColor keep
        /// whatever chart reference their own Clone gave them.
        /// </summary>
        public object Clone(ChartViewBase Chart)
        {
            ChartMarks m = (ChartMarks)this.Clone();
            m.Chart = Chart;
            return m;
        }
        #endregion
    }
}
