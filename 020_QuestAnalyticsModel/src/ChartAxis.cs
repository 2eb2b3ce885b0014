/*
 * Models one chart axis, covering its scale options, titles, size, axis-line look, reference lines
 * and an optional dual axis, and saves and restores all of it as a ChartAxis XML element. A
 * primary axis can own one dual through DUAL_AXIS, and the dual points back through ParentAxis.
 * Height changes flow down to the dual. When SyncDualAxis is set, UpdateRequiredValues pushes
 * copied or widened Internal_MinVal/Internal_MaxVal ranges across the pair. The constructor and
 * ResetAxis set defaults, including one hidden reference line. GetXml writes the dual as the
 * element's first child, which is the only position Load reads it from.
 */
namespace Quest.Analytics.Model
{
    using Newtonsoft.Json;
    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Utils;
    using System;
    using System.Drawing;
    using System.Xml;
    using System.Xml.Serialization;

    public class ChartAxis : IComponentXML, ICloneable
    {
        /// <summary>
        /// Created up front. Load replaces it only when a StackChartSorting child is present, and
        /// GetXml skips it when null.
        /// </summary>
        protected StackChartSort m_StackSortOption = new StackChartSort();

        private bool m_isReversedScale;

        private bool m_isLogcale;

        private string m_titleSet;

        private string m_subTitleSet;

        private bool m_isAxisChanged;

        /// <summary>
        /// ResetAxis sets this to a new list holding one hidden reference line, so GetXml can
        /// enumerate it right after construction.
        /// </summary>
        private MirandaList<ReferenceLineBase> m_RefLines;

        private Guid m_GUID;

        /// <summary>
        /// Back-link from a dual axis to the axis that owns it, and null on a primary axis. Load
        /// restores it through the DUAL_AXIS setter rather than from an attribute.
        /// </summary>
        private ChartAxis m_parentAxis;

        private bool m_isVisible;

        private ChartDropArea m_AxisDisplayArea;

        /// <summary>
        /// The one secondary axis owned by this axis. GetXml writes it as the first child element.
        /// </summary>
        private ChartAxis m_DUAL_AXIS;

        private StackOptions m_axisstack;

        /// <summary>
        /// Selected Minumum Value
        /// </summary>
        private double m_MinVal;

        /// <summary>
        /// Selected Maximum Value
        /// </summary>
        private double m_MaxVal;

        /// <summary>
        /// Working range for a dual pair. UpdateRequiredValues copies it or widens it onto the
        /// partner axis, and ResetAxis starts it at 0.
        /// </summary>
        private double m_internal_MinVal;

        private double m_internal_MaxVal;

        private bool m_IsDualAxis;

        /// <summary>
        /// When true on the source axis, UpdateRequiredValues also pushes CustomMinMax and the
        /// internal range to the partner axis.
        /// </summary>
        private bool m_SyncDualAxis;

        private int m_height;

        /// <summary>
        /// Width starts at 75 and ticks at 5. ResetAxis sets the ticks back to 5 but leaves the
        /// width as it is.
        /// </summary>
        private int m_width = 75;

        private int m_ticks = 5;

        private bool m_showAxisLine;

        /// <summary>
        /// Backs IncludeZoroOnScale. It starts true, and ResetAxis sets it true again.
        /// </summary>
        private bool m_scaleOnMinVal = true;

        private bool m_customMinMax;

        /// <summary>
        /// Stroke style text for the axis line. It is kept unless ResetAxis receives a chart view
        /// that supplies its own default.
        /// </summary>
        private string m_axisLineStyle = "stroke-dasharray:2,2";

        private Color m_axisLineColor = Color.LightGray;

        private bool m_AxisLineOnFront;

        private ElementPadding m_padding;

        public bool IS_REVERSED
        {
            get
            {
                return m_isReversedScale;
            }
            set
            {
                m_isReversedScale = value;
            }
        }

        public bool IS_LOG
        {
            get
            {
                return m_isLogcale;
            }
            set
            {
                m_isLogcale = value;
            }
        }

        public string TITLE
        {
            get
            {
                return m_titleSet;
            }
            set
            {
                m_titleSet = value;
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public string SUBTITLE
        {
            get
            {
                return m_subTitleSet;
            }
            set
            {
                m_subTitleSet = value;
            }
        }

        public bool IsAxisChanged
        {
            get
            {
                return m_isAxisChanged;
            }
            set
            {
                m_isAxisChanged = value;
            }
        }

        public MirandaList<ReferenceLineBase> RefLines
        {
            get
            {
                return m_RefLines;
            }
            set
            {
                m_RefLines = value;
            }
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

        public Guid GUID
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        /// <summary>
        /// Excluded from JSON and XmlSerializer output. ParentAxisGUID carries the link as the
        /// parent's GUID text, or an empty string on a primary axis.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public ChartAxis ParentAxis
        {
            get
            {
                return m_parentAxis;
            }
            set
            {
                m_parentAxis = value;
            }
        }

        public string ParentAxisGUID
        {
            get
            {
                if (ParentAxis != null)
                {
                    return ParentAxis.GUID.ToString();
                }
                return string.Empty;
            }
        }

        public bool IS_VISIBLE
        {
            get
            {
                return m_isVisible;
            }
            set
            {
                m_isVisible = value;
            }
        }

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public ChartDropArea AxisDisplayArea
        {
            get
            {
                return m_AxisDisplayArea;
            }
            set
            {
                m_AxisDisplayArea = value;
            }
        }

        /// <summary>
        /// Read-only text form of AxisDisplayArea, for example "X", which stays visible to
        /// serializers that skip the enum property.
        /// </summary>
        public string AXIS_DISPLAY_AREA
        {
            get
            {
                return m_AxisDisplayArea.ToString();
            }
        }

        public ChartAxis DUAL_AXIS
        {
            get
            {
                return m_DUAL_AXIS;
            }
            set
            {
                m_DUAL_AXIS = value;
                // Links the assigned dual back to this axis, so the dual can reach its owner.
                m_DUAL_AXIS.ParentAxis = this;
            }
        }

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public StackOptions AxisStackOptions
        {
            get
            {
                return m_axisstack;
            }
            set
            {
                m_axisstack = value;
            }
        }

        /// <summary>
        /// Text view of AxisStackOptions. The setter parses case-insensitively, so "standard" sets
        /// StackOptions.Standard. Text that names no member leaves the current option unchanged.
        /// </summary>
        public string Axis_Stack_option
        {
            get
            {
                return m_axisstack.ToString();
            }
            set
            {
                StackOptions result = StackOptions.Standard;
                if (Enum.TryParse(value, true, out result))
                {
                    AxisStackOptions = result;
                }
            }
        }

        public double MinVal
        {
            get
            {
                return m_MinVal;
            }
            set
            {
                m_MinVal = value;
            }
        }

        public double MaxVal
        {
            get
            {
                return m_MaxVal;
            }
            set
            {
                m_MaxVal = value;
            }
        }

        public double Internal_MinVal
        {
            get
            {
                return m_internal_MinVal;
            }
            set
            {
                m_internal_MinVal = value;
            }
        }

        public double Internal_MaxVal
        {
            get
            {
                return m_internal_MaxVal;
            }
            set
            {
                m_internal_MaxVal = value;
            }
        }

        public bool IS_DUAL_AXIS
        {
            get
            {
                return m_IsDualAxis;
            }
            set
            {
                m_IsDualAxis = value;
            }
        }

        public bool SyncDualAxis
        {
            get
            {
                return m_SyncDualAxis;
            }
            set
            {
                m_SyncDualAxis = value;
            }
        }

        public int Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
                // Each new height is copied to the dual, so both axes of a pair share one height.
                // A dual made by AddDualAxis or Load has no dual of its own, which ends the chain.
                if (DUAL_AXIS != null)
                {
                    DUAL_AXIS.Height = Height;
                }
            }
        }

        public int Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }

        public int Ticks
        {
            get
            {
                return m_ticks;
            }
            set
            {
                m_ticks = value;
            }
        }

        public bool ShowAxisLine
        {
            get
            {
                return m_showAxisLine;
            }
            set
            {
                m_showAxisLine = value;
            }
        }

        public bool IncludeZoroOnScale
        {
            get
            {
                return m_scaleOnMinVal;
            }
            set
            {
                m_scaleOnMinVal = value;
            }
        }

        public bool CustomMinMax
        {
            get
            {
                return m_customMinMax;
            }
            set
            {
                m_customMinMax = value;
            }
        }

        public string AxisLineStyle
        {
            get
            {
                return m_axisLineStyle;
            }
            set
            {
                m_axisLineStyle = value;
            }
        }

        public Color AxisLineColor
        {
            get
            {
                return m_axisLineColor;
            }
            set
            {
                m_axisLineColor = value;
            }
        }

        public string AxisLineHexColor
        {
            get
            {
                // Hex text of the line colour from ColorCodeConverter. UpdateRequiredValues reads
                // the colour back through this string with ColorTranslator.FromHtml.
                return ColorCodeConverter.ColorToHexString(m_axisLineColor);
            }
        }

        public bool IsAxisLineOnFront
        {
            get
            {
                return m_AxisLineOnFront;
            }
            set
            {
                m_AxisLineOnFront = value;
            }
        }

        public ElementPadding Padding
        {
            get
            {
                return m_padding;
            }
            set
            {
                m_padding = value;
            }
        }

        /// <summary>
        /// Sets the size, padding and display-area defaults that ResetAxis does not touch, then
        /// lets ResetAxis fill in the rest. With no chart view, the axis line starts hidden and
        /// keeps the field's default style.
        /// </summary>
        public ChartAxis()
        {
            GUID = Guid.NewGuid();
            m_padding = new ElementPadding();
            m_padding.Top = 10;
            IS_VISIBLE = true;
            m_height = 300;
            m_AxisDisplayArea = ChartDropArea.X;
            m_IsDualAxis = false;
            ResetAxis(null);
        }

        /// <summary>
        /// Copies the titles, plus everything UpdateRequiredValues handles, from Axis into this
        /// axis. When this axis is a dual, its parent also takes Axis.SyncDualAxis, so both sides
        /// of the pair hold the same sync flag.
        /// </summary>
        public void UpdateValue(ChartAxis Axis, bool CallFromCustoMinMax)
        {
            TITLE = Axis.TITLE;
            SUBTITLE = Axis.SUBTITLE;
            UpdateRequiredValues(this, Axis, CallFromCustoMinMax);
            if (ParentAxis != null)
            {
                ParentAxis.SyncDualAxis = Axis.SyncDualAxis;
            }
        }

        /// <summary>
        /// Copies display and scale settings from Axis onto target. MinVal, MaxVal, titles, GUID,
        /// visibility, reference lines and padding are left alone. The Height assignment also
        /// reaches target's dual through the Height setter.
        /// </summary>
        public void UpdateRequiredValues(ChartAxis target, ChartAxis Axis, bool CallFromCustoMinMax)
        {
            target.ShowAxisLine = Axis.ShowAxisLine;
            target.AxisLineColor = ColorTranslator.FromHtml(Axis.AxisLineHexColor);
            target.Ticks = Axis.Ticks;
            target.Width = Axis.Width;
            target.Height = Axis.Height;
            target.IS_REVERSED = Axis.IS_REVERSED;
            target.IS_LOG = Axis.IS_LOG;
            target.IncludeZoroOnScale = Axis.IncludeZoroOnScale;
            target.SyncDualAxis = Axis.SyncDualAxis;
            target.AxisLineStyle = Axis.AxisLineStyle;
            target.IsAxisLineOnFront = Axis.IsAxisLineOnFront;
            target.IsAxisChanged = Axis.IsAxisChanged;
            target.CustomMinMax = Axis.CustomMinMax;
            target.Internal_MinVal = Axis.Internal_MinVal;
            target.Internal_MaxVal = Axis.Internal_MaxVal;
            // With syncing on, the partner is target's dual if it has one, and otherwise target's
            // parent. A lone axis has no partner, so nothing more happens.
            if (Axis.SyncDualAxis)
            {
                ChartAxis chartAxis = null;
                if (target.DUAL_AXIS != null)
                {
                    chartAxis = target.DUAL_AXIS;
                }
                if (chartAxis == null && target.ParentAxis != null)
                {
                    chartAxis = target.ParentAxis;
                }
                if (chartAxis != null)
                {
                    chartAxis.CustomMinMax = Axis.CustomMinMax;
                    // A custom range is copied exactly. Otherwise the partner's range widens to
                    // cover both: a partner at 0..50 with Axis at 10..80 becomes 0..80.
                    if (CallFromCustoMinMax)
                    {
                        chartAxis.Internal_MinVal = Axis.Internal_MinVal;
                        chartAxis.Internal_MaxVal = Axis.Internal_MaxVal;
                    }
                    else
                    {
                        chartAxis.Internal_MinVal = Math.Min(chartAxis.Internal_MinVal, Axis.Internal_MinVal);
                        chartAxis.Internal_MaxVal = Math.Max(chartAxis.Internal_MaxVal, Axis.Internal_MaxVal);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any existing dual with a new hidden one that shares this axis's ShowAxisLine
        /// setting. An X axis gets a DualX dual and a Y axis gets a DualY dual. For any other area,
        /// the dual keeps the constructor's X.
        /// </summary>
        public void AddDualAxis()
        {
            DUAL_AXIS = new ChartAxis();
            if (AxisDisplayArea == ChartDropArea.X)
            {
                DUAL_AXIS.AxisDisplayArea = ChartDropArea.DualX;
            }
            else if (AxisDisplayArea == ChartDropArea.Y)
            {
                DUAL_AXIS.AxisDisplayArea = ChartDropArea.DualY;
            }
            DUAL_AXIS.ParentAxis = this;
            DUAL_AXIS.IS_VISIBLE = false;
            // Marking the new axis as a dual stops Load and Clone from treating it as the owner of
            // a further dual.
            DUAL_AXIS.m_IsDualAxis = true;
            DUAL_AXIS.ShowAxisLine = ShowAxisLine;
        }

        /// <summary>
        /// Writes each setting as a ToString attribute. The child elements then follow in a fixed
        /// order: dual axis, stack sorting, reference lines and padding.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlElement = xDoc.CreateElement("ChartAxis");
            xmlElement.SetAttribute("IS_REVERSED", IS_REVERSED.ToString());
            xmlElement.SetAttribute("IS_LOG", IS_LOG.ToString());
            xmlElement.SetAttribute("TITLE", TITLE);
            xmlElement.SetAttribute("SUBTITLE", SUBTITLE);
            xmlElement.SetAttribute("ISAXISCHANGED", IsAxisChanged.ToString());
            xmlElement.SetAttribute("GUID", GUID.ToString());
            xmlElement.SetAttribute("IS_VISIBLE", IS_VISIBLE.ToString());
            // The attribute name must stay spelled exactly as it is, because Load looks it up
            // under the same name.
            xmlElement.SetAttribute("IS_DAUL_AXIS", m_IsDualAxis.ToString());
            xmlElement.SetAttribute("AxisDisplayArea", AxisDisplayArea.ToString());
            // Written with the same value as AxisDisplayArea, but Load reads only AxisDisplayArea.
            xmlElement.SetAttribute("AXIS_DISPLAY_AREA", AXIS_DISPLAY_AREA);
            xmlElement.SetAttribute("MinVal", MinVal.ToString());
            xmlElement.SetAttribute("MaxVal", MaxVal.ToString());
            xmlElement.SetAttribute("Internal_MinVal", Internal_MinVal.ToString());
            xmlElement.SetAttribute("Internal_MaxVal", Internal_MaxVal.ToString());
            xmlElement.SetAttribute("ShowAxisLine", ShowAxisLine.ToString());
            // Stored as the signed ARGB integer, which Load turns back into a colour with
            // Color.FromArgb.
            xmlElement.SetAttribute("AxisLineColor", AxisLineColor.ToArgb().ToString());
            xmlElement.SetAttribute("Ticks", Ticks.ToString());
            xmlElement.SetAttribute("Height", Height.ToString());
            xmlElement.SetAttribute("Width", Width.ToString());
            xmlElement.SetAttribute("IncludeZoroOnScale", IncludeZoroOnScale.ToString());
            xmlElement.SetAttribute("CustomMinMax", CustomMinMax.ToString());
            xmlElement.SetAttribute("AxisLineStyle", AxisLineStyle);
            xmlElement.SetAttribute("IsAxisLineOnFront", IsAxisLineOnFront.ToString());
            xmlElement.SetAttribute("AxisStackOption", AxisStackOptions.ToString());
            xmlElement.SetAttribute("SyncDualAxis", SyncDualAxis.ToString());
            // The dual must come first, because Load recognizes a dual only in the first child
            // position.
            if (DUAL_AXIS != null)
            {
                xmlElement.AppendChild(DUAL_AXIS.GetXml(xDoc));
            }
            if (StackSortOption != null)
            {
                xmlElement.AppendChild(StackSortOption.GetXml(xDoc));
            }
            // RefLines must not be null here. ResetAxis sets it to a list during construction.
            foreach (ReferenceLineBase refLine in RefLines)
            {
                xmlElement.AppendChild(refLine.GetXml(xDoc));
            }
            xmlElement.AppendChild(Padding.GetXml(xDoc));
            return xmlElement;
        }

        /// <summary>
        /// Reads each attribute only when it is present, so missing ones keep the values this axis
        /// already has, such as the constructor defaults. A present value that fails to parse makes
        /// the Parse call throw.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent.Attributes["IS_REVERSED"] != null)
            {
                IS_REVERSED = bool.Parse(objXmlEleComponent.Attributes["IS_REVERSED"].Value.ToLower());
            }
            if (objXmlEleComponent.Attributes["IS_LOG"] != null)
            {
                IS_LOG = bool.Parse(objXmlEleComponent.Attributes["IS_LOG"].Value.ToLower());
            }
            if (objXmlEleComponent.Attributes["TITLE"] != null)
            {
                TITLE = objXmlEleComponent.Attributes["TITLE"].Value;
            }
            if (objXmlEleComponent.Attributes["SUBTITLE"] != null)
            {
                SUBTITLE = objXmlEleComponent.Attributes["SUBTITLE"].Value;
            }
            if (objXmlEleComponent.Attributes["ISAXISCHANGED"] != null)
            {
                IsAxisChanged = bool.Parse(objXmlEleComponent.Attributes["ISAXISCHANGED"].Value.ToLower());
            }
            if (objXmlEleComponent.Attributes["GUID"] != null)
            {
                GUID = new Guid(objXmlEleComponent.Attributes["GUID"].Value);
            }
            if (objXmlEleComponent.Attributes["IS_VISIBLE"] != null)
            {
                IS_VISIBLE = bool.Parse(objXmlEleComponent.Attributes["IS_VISIBLE"].Value.ToLower());
            }
            if (objXmlEleComponent.Attributes["IS_DAUL_AXIS"] != null)
            {
                m_IsDualAxis = bool.Parse(objXmlEleComponent.Attributes["IS_DAUL_AXIS"].Value.ToLower());
            }
            if (objXmlEleComponent.Attributes["MinVal"] != null)
            {
                MinVal = double.Parse(objXmlEleComponent.Attributes["MinVal"].Value);
            }
            if (objXmlEleComponent.Attributes["MaxVal"] != null)
            {
                MaxVal = double.Parse(objXmlEleComponent.Attributes["MaxVal"].Value);
            }
            if (objXmlEleComponent.Attributes["Internal_MinVal"] != null)
            {
                Internal_MinVal = double.Parse(objXmlEleComponent.Attributes["Internal_MinVal"].Value);
            }
            if (objXmlEleComponent.Attributes["Internal_MaxVal"] != null)
            {
                Internal_MaxVal = double.Parse(objXmlEleComponent.Attributes["Internal_MaxVal"].Value);
            }
            if (objXmlEleComponent.Attributes["ShowAxisLine"] != null)
            {
                ShowAxisLine = bool.Parse(objXmlEleComponent.Attributes["ShowAxisLine"].Value);
            }
            if (objXmlEleComponent.Attributes["AxisLineColor"] != null)
            {
                AxisLineColor = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["AxisLineColor"].Value));
            }
            if (objXmlEleComponent.Attributes["Ticks"] != null)
            {
                Ticks = int.Parse(objXmlEleComponent.Attributes["Ticks"].Value);
            }
            if (objXmlEleComponent.Attributes["Height"] != null)
            {
                // Height is set before the dual is loaded further down, so a dual loaded from XML
                // gets its height from its own Height attribute, or 300 if it has none.
                Height = int.Parse(objXmlEleComponent.Attributes["Height"].Value);
            }
            if (objXmlEleComponent.Attributes["Width"] != null)
            {
                Width = int.Parse(objXmlEleComponent.Attributes["Width"].Value);
            }
            if (objXmlEleComponent.Attributes["IncludeZoroOnScale"] != null)
            {
                IncludeZoroOnScale = bool.Parse(objXmlEleComponent.Attributes["IncludeZoroOnScale"].Value);
            }
            if (objXmlEleComponent.Attributes["CustomMinMax"] != null)
            {
                CustomMinMax = bool.Parse(objXmlEleComponent.Attributes["CustomMinMax"].Value);
            }
            if (objXmlEleComponent.Attributes["AxisLineStyle"] != null)
            {
                AxisLineStyle = objXmlEleComponent.Attributes["AxisLineStyle"].Value;
            }
            if (objXmlEleComponent.Attributes["IsAxisLineOnFront"] != null)
            {
                IsAxisLineOnFront = bool.Parse(objXmlEleComponent.Attributes["IsAxisLineOnFront"].Value);
            }
            if (objXmlEleComponent.Attributes["AxisStackOption"] != null)
            {
                // Enum.Parse here is case-sensitive, unlike the Axis_Stack_option setter.
                AxisStackOptions = (StackOptions)Enum.Parse(typeof(StackOptions), objXmlEleComponent.Attributes["AxisStackOption"].Value);
            }
            if (objXmlEleComponent.Attributes["SyncDualAxis"] != null)
            {
                SyncDualAxis = bool.Parse(objXmlEleComponent.Attributes["SyncDualAxis"].Value);
            }
            if (objXmlEleComponent.Attributes["AxisDisplayArea"] != null)
            foreach (XmlNode attribute in objXmlEleComponent.Attributes["AxisDisplayArea"])
            {
                AxisDisplayArea = (ChartDropArea)Enum.Parse(typeof(ChartDropArea), objXmlEleComponent.Attributes["AxisDisplayArea"].Value);
            }
            // Only a non-dual axis reads its first child as a dual axis, which keeps the nesting
            // to one level. A first child that is not a ChartAxis element is not read as a dual.
            if (objXmlEleComponent.ChildNodes.Count != 0 && objXmlEleComponent.ChildNodes[0].Name == "ChartAxis" && !m_IsDualAxis)
            {
                ChartAxis dualAxis = new ChartAxis();
                dualAxis.Load((XmlElement)objXmlEleComponent.ChildNodes[0]);
                // The setter points the loaded dual's ParentAxis back at this axis.
                DUAL_AXIS = dualAxis;
            }
            // The default reference line from ResetAxis is dropped only when the element holds at
            // least one RefLine child. Otherwise it stays.
            if (objXmlEleComponent["RefLine"] != null)
            {
                RefLines.Clear();
                // Only direct RefLine children are read, so reference lines inside a nested dual's
                // element are loaded by that dual.
                foreach (XmlNode item in objXmlEleComponent.SelectNodes("./RefLine"))
                {
                    ReferenceLineBase referenceLineBase = new ReferenceLineBase();
                    referenceLineBase.Load((XmlElement)item);
                    RefLines.Add(referenceLineBase);
                }
            }
            // Padding and stack sorting are replaced with new objects only when their child
            // elements exist.
            if (objXmlEleComponent["ChartPadding"] != null)
            {
                Padding = new ElementPadding();
                Padding.Load(objXmlEleComponent["ChartPadding"]);
            }
            if (objXmlEleComponent["StackChartSorting"] != null)
            {
                StackSortOption = new StackChartSort();
                StackSortOption.Load(objXmlEleComponent["StackChartSorting"]);
            }
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Starts from a shallow copy, then gives the clone its own reference-line list and, for a
        /// primary axis, its own dual. Assigning the cloned dual through the DUAL_AXIS setter
        /// points its ParentAxis at the clone rather than at the source. Cloning a dual keeps its
        /// ParentAxis on the source's parent.
        /// </summary>
        public object Clone()
        {
            ChartAxis chartAxis = new ChartAxis();
            chartAxis = (ChartAxis)MemberwiseClone();
            chartAxis.RefLines = RefLines.clone();
            if (!chartAxis.IS_DUAL_AXIS && DUAL_AXIS != null)
            {
                chartAxis.DUAL_AXIS = (ChartAxis)DUAL_AXIS.Clone();
            }
            return chartAxis;
        }

        /// <summary>
        /// Restores the scale, title, tick, visibility and range defaults and replaces the
        /// reference lines with a list holding one hidden line. A chart view supplies the axis-line
        /// visibility and style. With null, the line is hidden and the current style is kept. Size,
        /// padding, GUID, display area and the dual axis are not reset.
        /// </summary>
        internal void ResetAxis(ChartViewBase ch)
        {
            m_isReversedScale = false;
            m_isLogcale = false;
            m_titleSet = "Axis";
            m_subTitleSet = "Sub Title";
            m_ticks = 5;
            if (ch != null)
            {
                m_showAxisLine = ch.DefaultShowAxisLine;
                AxisLineStyle = ch.DefaultAxisLineStyle;
            }
            else
            {
                m_showAxisLine = false;
            }
            m_RefLines = new MirandaList<ReferenceLineBase>();
            m_isVisible = true;
            m_MinVal = 0.0;
            m_MaxVal = 0.0;
            Internal_MaxVal = 0.0;
            Internal_MinVal = 0.0;
            CustomMinMax = false;
            IncludeZoroOnScale = true;
            AddDefaultRefLine();
        }

        /// <summary>
        /// Appends rather than replaces, so each call adds another hidden reference line to the
        /// current list.
        /// </summary>
        public void AddDefaultRefLine()
        {
            ReferenceLineBase referenceLineBase = new ReferenceLineBase();
            referenceLineBase.IsVisible = false;
            m_RefLines.Add(referenceLineBase);
        }
    }
}
