/*
 * Holds whether value labels are shown on chart marks, plus an optional dropped column and a chart
 * back-reference. Only IsShowLabel reaches XML: GetXml writes nothing else and Load reads nothing
 * else.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Interfaces;
    using Quest.Analytics.Utils;
    using System;
	using System.Xml;
	using System.Xml.Serialization;
    using Newtonsoft.Json;

    public class MarksLabel : IComponentXML,IMarksComponent, ICloneable
    {
        #region Properties
        private bool m_isShowLabel;
        private DropColumn m_DroppedColumn;

        public bool IsShowLabel
        {
            get { return m_isShowLabel; }
            set { m_isShowLabel = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        [JsonIgnore]
        public DropColumn DroppedColumn
        {
            get { return m_DroppedColumn; }
            set { m_DroppedColumn = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [JsonIgnore]
        public ChartViewBase Chart { get; set; }
        #endregion Properties

        #region GetXml , Load
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xStyle = xDoc.CreateElement("MarksLabel");
            xStyle.SetAttribute("IsShowLabel", this.IsShowLabel.ToString());
            return xStyle;
        }

		#region Constructor
        public MarksLabel()
        {

        }
        /// <summary>
        /// Starts from the chart's DefaultShowLabel setting.
        /// </summary>
        public MarksLabel(ChartViewBase ch)
        {
            this.Chart = ch;
            m_isShowLabel = ch.DefaultShowLabel;
        }
        #endregion Constructor
        /// <summary>
        /// Accepts the MarksLabel element or a parent holding one. When one is found, its
        /// IsShowLabel attribute is required and must parse as a boolean. Otherwise the flag is
        /// left as it is.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            XmlElement element = null;

            if (objXmlEleComponent.Name != "MarksLabel")
                element = objXmlEleComponent["MarksLabel"];
            else
                element = objXmlEleComponent;

            if (element!=null)
                IsShowLabel = Boolean.Parse(element.Attributes["IsShowLabel"].Value);
        }

			

		public object GetComponentType()
		{
			throw new NotImplementedException();
		}
		#endregion GetXml , Load

        #region Clone Method
        /// <summary>
        /// DroppedColumn, if set, is cloned for the copy; Chart stays shared.
        /// </summary>
        public object Clone()
        {
            MarksLabel markLabel = (MarksLabel)this.MemberwiseClone();
            if (DroppedColumn != null)
            {
                markLabel.DroppedColumn = (DropColumn)this.DroppedColumn.Clone();
            }
            return markLabel;
        }
        #endregion Clone Method
    }
}
