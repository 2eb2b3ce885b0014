/*
 * Holds the mark-size setting of a chart: a size with minimum and maximum bounds and an optional
 * dropped column, saved to and loaded from a MarkSize XML element. The chart is a back-reference
 * that XML and JSON serialization skip, and it is handed to any DropColumn built during Load.
 * Clone gives the copy its own DropColumn but shares the chart.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Interfaces;
    using Quest.Analytics.Utils;
    using System;
	using System.Xml;
	using System.Xml.Serialization;
    using Newtonsoft.Json;

    public class MarkSize : IComponentXML,IMarksComponent, ICloneable
    {
        #region properties
        private int m_size;
        private int m_MaxSize;
        private int m_MinSize;
        private DropColumn m_DroppedColumn;

        public int Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public int MaxSize
        {
            get { return m_MaxSize; }
            set { m_MaxSize = value; }
        }

        public int MinSize
        {
            get { return m_MinSize; }
            set { m_MinSize = value; }
        }

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public ChartViewBase Chart { get; set; }

        /// <summary>
        /// Gives an empty string rather than null when no column is dropped.
        /// </summary>
        public string DroppedColumnGUID
        {
            get 
            {
                if (DroppedColumn != null)
                    return DroppedColumn.GUID.ToString();
                return string.Empty;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [JsonIgnore]
        public DropColumn DroppedColumn
        {
            get { return m_DroppedColumn; }
            set { m_DroppedColumn = value; }
        }
        #endregion properties

        #region Constructor
		/// <summary>
		/// Leaves Size, MinSize and MaxSize at zero and Chart null; set Chart before Load if the
		/// XML may hold a DropColumn.
		/// </summary>
		public MarkSize()
        {

		}
        /// <summary>
        /// A chart default of 0 counts as unset and falls back to 80; the range always starts as 0
        /// to 100, and nothing checks Size against it.
        /// </summary>
        public MarkSize(ChartViewBase ch)
        {
            this.Chart = ch;
            if (ch.DefaultMarkSize != 0)
                Size = ch.DefaultMarkSize;
            else
                Size = 80;
            MinSize = 0;
            MaxSize = 100;
		}
        #endregion Constructor

        #region GetXml , Load
        public XmlElement GetXml(XmlDocument xDoc)
		{
			XmlElement xStyle = xDoc.CreateElement("MarkSize");
			xStyle.SetAttribute("Size", this.Size.ToString());
            xStyle.SetAttribute("MaxSize", this.MaxSize.ToString());
            xStyle.SetAttribute("MinSize", this.MinSize.ToString());
            xStyle.SetAttribute("MinSize", this.MinSize.ToString());

            if (this.m_DroppedColumn!=null)
				xStyle.AppendChild(m_DroppedColumn.GetXml(xDoc));
			return xStyle;
		}

		/// <summary>
		/// Accepts either the MarkSize element itself or a parent holding one, and changes nothing
		/// when neither is found. Only the attributes present are read, and none is clamped against
		/// the others.
		/// </summary>
		public void Load(XmlElement objXmlEleComponent)
		{
			XmlElement element = null;

			if (objXmlEleComponent.Name != "MarkSize")
				element = objXmlEleComponent["MarkSize"];
			else
				element = objXmlEleComponent;

            if (element != null)
            {
                if (element.Attributes["Size"] != null)
                    Size = int.Parse(element.Attributes["Size"].Value);

                if (element.Attributes["MaxSize"] != null)
                    MaxSize = int.Parse(element.Attributes["MaxSize"].Value);

                if (element.Attributes["MinSize"] != null)
                    MinSize = int.Parse(element.Attributes["MinSize"].Value);

                if (element["DropColumn"] != null)
                {
                    // The new DropColumn is given the MarkSize element, not its DropColumn child.
                    DroppedColumn = new DropColumn(this.Chart);
                    DroppedColumn.Chart = this.Chart;
                    DroppedColumn.Load(element);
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
        /// Chart stays shared with the source; DroppedColumn, if set, is cloned.
        /// </summary>
        public object Clone()
        {
            MarkSize markSize = (MarkSize)this.MemberwiseClone();
            if (DroppedColumn != null)
            {
                markSize.DroppedColumn = (DropColumn)this.DroppedColumn.Clone();
            }
            return markSize;
        }
        #endregion Clone Method
    }
}
