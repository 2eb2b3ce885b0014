/*
 * Describes how chart marks are coloured: an ARGB colour with its palette name and entry key, a
 * stacking mode, fill opacity, a solid-colour flag, an optional dropped column and a list of
 * per-series mark values. The chart constructor fills these from the chart's palette and defaults.
 * GetXml writes them to a MarksColor element and Load reads them back. Clone deep-copies the
 * dropped column, sort option and mark values. m_isStack changes only through the StackOption
 * setter.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Model.Interfaces;
    using Quest.Analytics.Utils;
    using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
    using System.Drawing;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Drawing.Drawing2D;
    using System.Collections;

    public class MarksColor : IComponentXML,IMarksComponent,ICloneable
    {
        #region Properties
        private Color m_color;
        private string m_ColorClassName;
        private string m_ColorID;
        private DropColumn m_DroppedColumn;
        private bool m_isStack;
        private StackOptions m_stackOption;
        private bool m_isSolidColor = true;
        /// <summary>
        /// Created up front because Clone clones it without a null check.
        /// </summary>
        protected StackChartSort m_StackSortOption = new StackChartSort();

      [System.Xml.Serialization.XmlIgnore]
        [JsonIgnore]
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

    /// <summary>
    /// Converts between the stored Color and a hex string; the setter accepts what
    /// ColorTranslator.FromHtml reads, including named HTML colours.
    /// </summary>
    public string HexColor
    {
      get { return ColorCodeConverter.ColorToHexString(m_color); }
      set { m_color = System.Drawing.ColorTranslator.FromHtml(value); }
    }

    public string ColorClassName
        {
            get { return m_ColorClassName; }
            set { m_ColorClassName = value; }
        }

    public string ColorID
    {
      get { return m_ColorID; }
      set { m_ColorID = value; }
    }

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public ChartViewBase Chart { get; set; }

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public DropColumn DroppedColumn
        {
            get { return m_DroppedColumn; }
            set { m_DroppedColumn = value; }
        }

        public string DroppedColumnGUID
        {
            get 
            {
                if (m_DroppedColumn == null)
                    return string.Empty;
                return m_DroppedColumn.GUID.ToString();
            }
        }
        /// <summary>
        /// True exactly when StackOption was last set to Overlay or Stack.
        /// </summary>
        public bool IsStack 
        {
            get { return m_isStack; }
        }


    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public StackOptions StackOption
        {
            get
            {
                return m_stackOption;
            }
            set
            {
                m_stackOption = value;
                if (value == StackOptions.Overlay || value == StackOptions.Stack)
                    m_isStack = true;
                else
                    m_isStack = false;
            }
        }

        /// <summary>
        /// The setter matches names case-insensitively and ignores text that is not a StackOptions
        /// member, keeping the previous value.
        /// </summary>
        public string STACK_OPTION
        {
            get { return m_stackOption.ToString(); }
            set 
            {
                StackOptions option;
                if (Enum.TryParse(value, true, out option))
                {
                    this.StackOption = option;
                }
            }
        }

        public StackChartSort StackSortOption
        {
            get { return m_StackSortOption; }
            set { m_StackSortOption = value; }
        }

        private List<SeriesMarkValue> _markValues = new List<SeriesMarkValue>();
        public List<SeriesMarkValue> MarkValues
        {
          get { return _markValues; }
          set { _markValues = value; }
        }

        public bool IsSolidColor
        {
            get { return m_isSolidColor; }
            set { m_isSolidColor = value; }
        }

        public int FillOpacity { get; set; }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Leaves FillOpacity at 0, Color empty and the stack option at its default without going
        /// through the setter, so IsStack starts false; set Chart before Load if a DropColumn may
        /// be read.
        /// </summary>
        public MarksColor()
        {

        }
        public MarksColor(ChartViewBase ch)
        {
            this.Chart = ch;
            FillOpacity = 100;

            // The selected palette must hold at least one colour, since its first entry becomes
            // the mark colour and ElementAt(0) throws on an empty palette.
            ColorPalettes palettes = ColorPalettes.GetColorPalette(ch.SelectedColorPalette, ch.ColorPaletteFilePath);
			Color = palettes.PaletteColor.ElementAt(0).Value;
            // Inherits the stacking mode of the chart's current marks colour when one exists,
            // otherwise starts as Standard.
            if (ch.Marks != null && ch.Marks.Color != null)
                StackOption = ch.Marks.Color.StackOption;
            else
                StackOption = StackOptions.Standard;
            ColorClassName = ch.SelectedColorPalette;
            // ColorID becomes the key of the palette entry equal to the chosen colour; the loop
            // does not stop, so with duplicate colours the last matching key wins.
            foreach(KeyValuePair<string,Color> item in palettes.PaletteColor)
            {
                if(item.Value == Color)
                    ColorID = item.Key;
            }

            IsSolidColor = ch.DefaultIsSolidColor;
		}
		#endregion Constructor

		#region GetXml , Load
		public XmlElement GetXml(XmlDocument xDoc)
		{
			XmlElement xStyle = xDoc.CreateElement("MarksColor");
			// Stored as a signed ARGB integer, for example opaque red as -65536.
			xStyle.SetAttribute("Color", this.m_color.ToArgb().ToString());
            
            // IsStack is written, but Load does not read it back; it is rebuilt from StackOption.
            xStyle.SetAttribute("IsStack", IsStack.ToString());
            xStyle.SetAttribute("StackOption", StackOption.ToString());

            xStyle.SetAttribute("FillOpacity", FillOpacity.ToString());
            xStyle.SetAttribute("IsSolidColor", IsSolidColor.ToString());

            
            if (!string.IsNullOrEmpty(m_ColorClassName))            
                xStyle.SetAttribute("ColorClassName", m_ColorClassName);            

            if (!string.IsNullOrEmpty(m_ColorID))            
                xStyle.SetAttribute("ColorID", m_ColorID);

            if (!string.IsNullOrEmpty(this.ColorClassName))
                xStyle.SetAttribute("OrigColorClassName", ColorClassName);

            if (!string.IsNullOrEmpty(this.ColorID))
                xStyle.SetAttribute("OrigColorID", this.ColorID);

            if (this.m_DroppedColumn!=null)
				xStyle.AppendChild(m_DroppedColumn.GetXml(xDoc));

            // A MarkValues element is always written, even for an empty list, with one child per
            // value in list order.
            XmlElement xMarkValues = xDoc.CreateElement("MarkValues");
            foreach(SeriesMarkValue val in  MarkValues)
            {
                xMarkValues.AppendChild(val.GetXml(xDoc));
            }
            xStyle.AppendChild(xMarkValues);
            return xStyle;
		}

        /// <summary>
        /// Accepts the MarksColor element or a parent holding one, and does nothing when neither is
        /// found. The Color attribute is required, while StackOption, ColorClassName, ColorID,
        /// IsSolidColor and FillOpacity are optional.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            XmlElement element = null;

            if (objXmlEleComponent.Name != "MarksColor")
                element = objXmlEleComponent["MarksColor"];
            else
                element = objXmlEleComponent;

            if (element != null)
            {

                Color = Color.FromArgb(int.Parse(element.Attributes["Color"].Value));

                if (element["DropColumn"] != null)
                {
                    DroppedColumn = new DropColumn(this.Chart);
                    DroppedColumn.Chart = this.Chart;
                    DroppedColumn.Load(element);
                    // A Date column with no view option, or a Time column shown as Time, is
                    // re-pointed: the source is the date component chosen by ExpandUpto, or the
                    // raw column itself when ExpandUpto is None. Column then gets a clone of that
                    // source, while RawFactColumn refers to the source itself.
                    if ((DroppedColumn.RawFactColumn.DataType == DataType.Date && DroppedColumn.RawFactColumn.DateViewOption == DateOptionView.None)
                        || (DroppedColumn.RawFactColumn.DataType == DataType.Time && DroppedColumn.RawFactColumn.DateViewOption == DateOptionView.Time))
                    {
                        FactColumn sourceColumn = null;
                        if (DroppedColumn.ExpandUpto == DateOptionView.None)
                        {
                            sourceColumn = DroppedColumn.RawFactColumn;
                        }
                        else
                        {
                            sourceColumn = DroppedColumn.RawFactColumn.DateComponents[DroppedColumn.ExpandUpto];
                        }
                        DroppedColumn.Column = (FactColumn)sourceColumn.Clone();
                        DroppedColumn.RawFactColumn = sourceColumn;
                    }

                }
                // Unlike STACK_OPTION, this parse is case-sensitive and throws on an unknown name;
                // going through the StackOption setter keeps IsStack in step.
                if (element.Attributes["StackOption"] != null)
                    this.StackOption = (StackOptions)System.Enum.Parse(typeof(StackOptions), element.Attributes["StackOption"].Value);

                // A missing ColorClassName becomes an empty string, whereas a missing ColorID
                // leaves null, so both forms of unset can occur.
                ColorClassName = string.Empty;
                if (element.Attributes["ColorClassName"] != null)                
                    ColorClassName = element.Attributes["ColorClassName"].Value;
                
                ColorID = string.Empty;
                if (element.Attributes["ColorID"] != null)
                    ColorID = element.Attributes["ColorID"].Value;
                else
                    ColorID = null;
                    
                if (element.Attributes["Color"] != null)                
                    Color = Color.FromArgb(int.Parse(element.Attributes["Color"].Value));
                // IsSolidColor and FillOpacity keep their current values when absent.
                if (element.Attributes["IsSolidColor"] != null)
                    IsSolidColor = Boolean.Parse(element.Attributes["IsSolidColor"].Value);

                if (element.Attributes["FillOpacity"] != null)
                    this.FillOpacity = int.Parse(element.Attributes["FillOpacity"].Value);

                // MarkValues is replaced, not merged, and each child node is cast to XmlElement
                // before SeriesMarkValue.Load reads it.
                MarkValues = new List<SeriesMarkValue>();
                if (element["MarkValues"] != null)
                {
                    foreach (XmlNode value in element["MarkValues"].ChildNodes)
                    {
                        SeriesMarkValue val = new SeriesMarkValue();
                        val.Load((XmlElement)value);
                        MarkValues.Add(val);
                    }
                }
            }

        }

			

		public object GetComponentType()
		{
			throw new NotImplementedException();
		}
		#endregion GetXml , Load

        #region Clone Method
        /// <summary>
        /// Chart stays shared with the source; the dropped column, stack sort option and every mark
        /// value are cloned so that the copy can be edited without touching the source.
        /// </summary>
        public object Clone()
        {
            MarksColor marksColor = (MarksColor)this.MemberwiseClone();
            if (DroppedColumn != null)
            {
                marksColor.DroppedColumn = (DropColumn)this.DroppedColumn.Clone();
            }
            marksColor.StackSortOption = (StackChartSort)this.StackSortOption.Clone();
            marksColor.MarkValues = new List<SeriesMarkValue>();
            foreach (SeriesMarkValue val in MarkValues)
            {
                marksColor.MarkValues.Add((SeriesMarkValue)val.Clone());
            }
            return marksColor;
        }
        #endregion Clone Method
    }
}
