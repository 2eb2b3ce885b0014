/*
 * Describes a chart legend box (header text and colors, border, size, position, orientation,
 * column layout and visibility flags) and saves it to and restores it from XML. The constructor
 * fixes the starting values. GetXml writes each property as an attribute of a ChartLegend element,
 * and LoadXml reads the same attribute names back onto an existing instance, leaving any property
 * whose attribute is missing at its current value. Every field is a value type, an enum or a
 * string, so Clone's memberwise copy yields a fully independent legend.
 */
using Quest.Analytics.Utils;
using System;
using System.Xml;

namespace Quest.Analytics.Model
{
    [Serializable]
    public class ChartLegend : ICloneable
    {
        #region Properties
        //Legend box properties

        bool m_LegendBoxVisible = false;


        public bool LegendBoxVisible
        {
            get { return m_LegendBoxVisible; }
            set { m_LegendBoxVisible = value; }
        }
        /// <summary>
        /// The field starts false, but the constructor sets it true, so a new legend starts
        /// force-visible.
        /// </summary>
        bool m_LegendBoxForceVisible;
        public bool LegendBoxForceVisible
        {
            get { return m_LegendBoxForceVisible; }
            set { m_LegendBoxForceVisible = value; }
        }

        string m_Header;
        public string Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }
        int m_height;
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }
        int m_Width;

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        bool m_ShowHeader;
        public bool ShowHeader
        {
            get { return m_ShowHeader; }
            set { m_ShowHeader = value; }
        }
        int m_left;

        public int Left
        {
            get { return m_left; }
            set { m_left = value; }
        }

        int m_top;
        public int Top
        {
            get { return m_top; }
            set { m_top = value; }
        }

        string m_BackGroundColor;
        public string BackGroundColor
        {
            get { return m_BackGroundColor; }
            set { m_BackGroundColor = value; }
        }



        string m_BorderColor = "white";
        public string BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; }
        }

        bool m_ShowBorder;
        public bool ShowBorder
        {
            get { return m_ShowBorder; }
            set { m_ShowBorder = value; }
        }

        string m_HeaderBackGroundColor;
        public string HeaderBackGroundColor
        {
            get { return m_HeaderBackGroundColor; }
            set { m_HeaderBackGroundColor = value; }
        }

        string m_HeaderTextColor;
        public string HeaderTextColor
        {
            get { return m_HeaderTextColor; }
            set { m_HeaderTextColor = value; }
        }

        /// <summary>
        /// The initial Right matches the constructor's final assignment.
        /// </summary>
        ChartLegendPosition m_Position = ChartLegendPosition.Right;
        public ChartLegendPosition Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        ChartLegendOrientation m_Orientation;
        public ChartLegendOrientation Orientation
        {
            get { return m_Orientation; }
            set { m_Orientation = value; }
        }

        //number of columns in a legend
        int m_noOfColumns = 1;
        /// <summary>
        /// There is no range check: zero or negative values are stored and serialized as given.
        /// </summary>
        public int NoOfColumns
        {
            get { return m_noOfColumns; }
            set { m_noOfColumns = value; }
        }
        int m_ColumnWidth;
        //width of a column
        public int ColumnWidth
        {
            get { return m_ColumnWidth; }
            set { m_ColumnWidth = value; }
        }

        //rowheight of a column
        int m_rowHeight;
        public int RowHeight
        {
            get { return m_rowHeight; }
            set { m_rowHeight = value; }
        }


        //height of the header in a legend
        int m_headerHeight;
        public int HeaderHeight
        {
            get { return m_headerHeight; }
            set { m_headerHeight = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Assignments run in order, so the second block overrides the first. A new legend ends
        /// with Width 150, Height 200, Left -1, Top 25 and a "Legend" header shown on #DBDBDB. It
        /// has a white background, a white border that is shown, Vertical orientation at Right, one
        /// column 150 wide, rows 25 high, a header 20 high, LegendBoxVisible false and
        /// LegendBoxForceVisible true.
        /// </summary>
        public ChartLegend()
        {
            Header = String.Empty;
            BackGroundColor = string.Empty;
            BorderColor = String.Empty;
            ShowBorder = false;
            ShowHeader = false;
            Width = 0;
            Left = -1;
            Top = -1;
            Height = 0;
            LegendBoxVisible = false;
            // Set only in this first block, so true survives as the default.
            LegendBoxForceVisible = true;
            HeaderBackGroundColor = string.Empty;

            Position = ChartLegendPosition.Right;

            // Reset defaults

            Orientation = ChartLegendOrientation.Vertical;
            // The values from here on are the effective defaults that LoadXml keeps for any
            // attribute absent from saved XML.
            Width = 150;
            ShowHeader = true;
            BackGroundColor = "white";
            Header = "Legend";
            ShowBorder = true;
            BorderColor = "white";
            HeaderBackGroundColor = "#DBDBDB";
            Left = -1;
            Top = 25;
            Height = 200;
            LegendBoxVisible = false;
            Position = ChartLegendPosition.Right;
            NoOfColumns = 1; //new legend properties
            ColumnWidth = 150;
            RowHeight = 25;
            HeaderHeight = 20;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds a detached ChartLegend element on xDoc. Numbers use int.ToString, booleans
        /// True/False and enums their names, matching what LoadXml parses.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xComponentElement = xDoc.CreateElement("ChartLegend");

            //Set Component’s Property
            xComponentElement.SetAttribute("Header", this.Header);
            xComponentElement.SetAttribute("BackGroundColor", this.BackGroundColor);
            xComponentElement.SetAttribute("BorderColor", this.BorderColor);
            xComponentElement.SetAttribute("HeaderBackGroundColor", HeaderBackGroundColor);
            xComponentElement.SetAttribute("NoOfColumns", NoOfColumns.ToString());
            xComponentElement.SetAttribute("ColumnWidth", ColumnWidth.ToString());
            xComponentElement.SetAttribute("Width", Width.ToString());
            xComponentElement.SetAttribute("Height", Height.ToString());
            xComponentElement.SetAttribute("Left", Left.ToString());
            xComponentElement.SetAttribute("Top", Top.ToString());
            xComponentElement.SetAttribute("RowHeight", RowHeight.ToString());
            xComponentElement.SetAttribute("HeaderHeight", HeaderHeight.ToString());
            xComponentElement.SetAttribute("ShowHeader", ShowHeader.ToString());
            xComponentElement.SetAttribute("ShowBorder", ShowBorder.ToString());
            xComponentElement.SetAttribute("LegendBoxVisible", LegendBoxVisible.ToString());
            xComponentElement.SetAttribute("LegendBoxForceVisible", LegendBoxForceVisible.ToString());
            xComponentElement.SetAttribute("Position", Position.ToString());
            xComponentElement.SetAttribute("Orientation", Orientation.ToString());
            return xComponentElement;
        }

        /// <summary>
        /// Reads each known attribute if present and assigns it. Absent attributes keep the current
        /// value, so calling this on a newly constructed legend fills the gaps with constructor
        /// defaults.
        /// </summary>
        public void LoadXml(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent.Attributes["Header"] != null)
            {
                this.Header = objXmlEleComponent.Attributes["Header"].Value;
            }
            if (objXmlEleComponent.Attributes["BackGroundColor"] != null)
            {
                this.BackGroundColor = objXmlEleComponent.Attributes["BackGroundColor"].Value;
            }
            if (objXmlEleComponent.Attributes["BorderColor"] != null)
            {
                this.BorderColor = objXmlEleComponent.Attributes["BorderColor"].Value;
            }
            if (objXmlEleComponent.Attributes["HeaderBackGroundColor"] != null)
            {
                this.HeaderBackGroundColor = objXmlEleComponent.Attributes["HeaderBackGroundColor"].Value;
            }
            if (objXmlEleComponent.Attributes["Width"] != null)
            {
                // int.Parse throws on malformed text, and properties read earlier in this method
                // stay updated when that happens.
                this.Width = int.Parse(objXmlEleComponent.Attributes["Width"].Value);
            }
            if (objXmlEleComponent.Attributes["Top"] != null)
            {
                this.Top = int.Parse(objXmlEleComponent.Attributes["Top"].Value);
            }
            if (objXmlEleComponent.Attributes["Left"] != null)
            {
                this.Left = int.Parse(objXmlEleComponent.Attributes["Left"].Value);
            }
            if (objXmlEleComponent.Attributes["Height"] != null)
            {
                this.Height = int.Parse(objXmlEleComponent.Attributes["Height"].Value);
            }
            if (objXmlEleComponent.Attributes["ShowBorder"] != null)
            {
                // Boolean.Parse accepts True or False in any case, with surrounding whitespace,
                // but not 1 or 0.
                this.ShowBorder = Boolean.Parse(objXmlEleComponent.Attributes["ShowBorder"].Value);
            }
            if (objXmlEleComponent.Attributes["ShowHeader"] != null)
            {
                this.ShowHeader = Boolean.Parse(objXmlEleComponent.Attributes["ShowHeader"].Value);
            }
            if (objXmlEleComponent.Attributes["LegendBoxVisible"] != null)
            {
                this.LegendBoxVisible = Boolean.Parse(objXmlEleComponent.Attributes["LegendBoxVisible"].Value);
            }

            if (objXmlEleComponent.Attributes["LegendBoxForceVisible"] != null)
            {
                this.LegendBoxForceVisible = Boolean.Parse(objXmlEleComponent.Attributes["LegendBoxForceVisible"].Value);
            }

            if (objXmlEleComponent.Attributes["Position"] != null)
            {
                // Enum.Parse throws ArgumentException for a name not in ChartLegendPosition; it
                // also accepts numeric text.
                this.Position = (ChartLegendPosition)Enum.Parse(typeof(ChartLegendPosition), objXmlEleComponent.Attributes["Position"].Value);
            }

            if (objXmlEleComponent.Attributes["Orientation"] != null)
            {
                this.Orientation = (ChartLegendOrientation)Enum.Parse(typeof(ChartLegendOrientation), objXmlEleComponent.Attributes["Orientation"].Value);
            }
           
            // The column layout attributes are read last. XML without them keeps the constructor's
            // single 150-wide column, 25-high rows and 20-high header.
            if (objXmlEleComponent.Attributes["NoOfColumns"] != null)
            {
                this.NoOfColumns = int.Parse(objXmlEleComponent.Attributes["NoOfColumns"].Value);
            }
            if (objXmlEleComponent.Attributes["ColumnWidth"] != null)
            {
                this.ColumnWidth = int.Parse(objXmlEleComponent.Attributes["ColumnWidth"].Value);
            }
            if (objXmlEleComponent.Attributes["RowHeight"] != null)
            {
                this.RowHeight = int.Parse(objXmlEleComponent.Attributes["RowHeight"].Value);
            }
            if (objXmlEleComponent.Attributes["HeaderHeight"] != null)
            {
                this.HeaderHeight = int.Parse(objXmlEleComponent.Attributes["HeaderHeight"].Value);
            }
        }
        public object Clone()
        {
            ChartLegend objChartLegend = new ChartLegend();
            // The result is the memberwise copy. Because every field is a value type, enum or
            // string, changing the clone never affects the original.
            objChartLegend = (ChartLegend)this.MemberwiseClone();
            return objChartLegend;
        }

        #endregion
    }
}
