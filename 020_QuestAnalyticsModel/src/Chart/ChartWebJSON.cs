/*
 * Plain data holders for chart output: a tree of named nodes, per-point measure records for
 * cross-tab, bar, scatter and trend-line charts, and split ranges for scatter plots. Trend-line
 * records are built by copying an existing bar or scatter measure and tagging it with a trend-line
 * identifier. JSFilterComponent keeps a list of values to exclude without duplicates, writes it to
 * and reads it from a JSFilter XML element, and clones with its own list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model.Chart
{
    /// <summary>
    /// A node in a tree of named items; the tree is built through AddChildren, which keeps sibling
    /// names unique.
    /// </summary>
    public class ChartWebJSON
    {
        private string m_name;
        private int m_colspan;
        private bool m_DBNullValue;
        private string m_FactColumn;
        private string m_FCGUID;
        private List<ChartWebJSON> m_children;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Text { get; set; }
        public bool IsDBNullValue
        {
            get { return m_DBNullValue; }
            set { m_DBNullValue = value; }
        }

        public int ColSpan
        {
            get { return m_colspan; }
            set { m_colspan = value; }
        }
        
        public string FactColumn
        {
            get { return m_FactColumn; }
            set { m_FactColumn = value; }
        }

        public string FCGUID
        {
            get { return m_FCGUID; }
            set { m_FCGUID = value; }
        }
        /// <summary>
        /// Stays null until AddChildren or a setter assigns a list, so readers must handle null for
        /// a leaf node.
        /// </summary>
        public List<ChartWebJSON> children
        {
            get { return m_children; }
            set { m_children = value; }

        }
        public void AddChildren(ChartWebJSON child)
        {
            if (children == null)
            {
                children = new List<ChartWebJSON>();
            }
            // Compares names with ordinal string equality; a child whose Name matches an existing
            // sibling is dropped silently and the first one stays, e.g. adding two nodes named
            // "East" leaves one.
            if (children.Where(f => f.Name == child.Name).Count() < 1)
            {
                children.Add(child);
            }
        }
        /// <summary>
        /// Defaults give a node ColSpan 0 and Name and Text "Undefined"; FCGUID and children stay
        /// null.
        /// </summary>
        public ChartWebJSON()
        {
            this.ColSpan = 0;
            this.Name = "Undefined";
            this.Text = "Undefined";
            this.FactColumn = string.Empty;
            this.m_DBNullValue = false;
        }

        /// <summary>
        /// Returns Name, so an unnamed node prints as "Undefined".
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
 
    public class BarChartJSON : ChartWebJSON
    {
        public BarChartJSON()
        {

        }


    }

    public class CrossTabJSON : ChartWebJSON
    {
        public CrossTabJSON()
        {

        }
    }

    public class ChartWebMeasureJSON
    {
        private string _x;
        private string _y;

        public double value { get; set; }
        public string text { get; set; }
        /// <summary>
        /// Not set by the constructor, so it is null unless assigned.
        /// </summary>
        public List<ChartWebMeasureMarkValuesJSON> MarkValue;
        public string x
        {
            get { return _x; }
            set { _x = value; }
        }
        public string y
        {
            get { return _y; }
            set { _y = value; }
        }
        public ChartWebMeasureJSON()
        {
            this.value = 0;
            this.x = string.Empty;
            this.y = string.Empty;
        }
    }

    /// <summary>
    /// To represent trend line data in chart.
    /// </summary>
    public class ChartWebTrendLineDataJSON : BarChartMeasureJSON
    {
        public string trendLineGuid;

        /// <summary>
        /// Copies each field of the source measure; MarkValue is the same list instance, so later
        /// edits to that list show through both objects.
        /// </summary>
        public ChartWebTrendLineDataJSON(BarChartMeasureJSON measureJson, string trGuid)
        {
            this.series = measureJson.series;
            this.x = measureJson.x;
            this.y = measureJson.y;
            this.value = measureJson.value;
            this.text = measureJson.text;
            this.MarkValue = measureJson.MarkValue;
            this.trendLineGuid = trGuid;
        }
    }

    /// <summary>
    /// Class to represent scatter chart data in Trend Line
    /// </summary>
    public class ChartWebTrendLineData2DJSON : ScatterPlotMeasureJSON
    {
        public string trendLineGuid;
        public string XSplit;

        /// <summary>
        /// Takes x, y, color and size from the source scatter measure and adds the trend-line
        /// identifier and the x split value.
        /// </summary>
        public ChartWebTrendLineData2DJSON(ScatterPlotMeasureJSON measureJson, string trGuid, string xSplit)
        {
            this.x = measureJson.x;
            this.y = measureJson.y;
            this.color = measureJson.color;
            this.size = measureJson.size;
            this.trendLineGuid = trGuid;
            this.XSplit = xSplit;
        }
    }
    
    public class ChartWebMeasureMarkValuesJSON
    {
        public string name;
        public double value;
        public string text;
    }

    public class CrossTabMeasureJSON : ChartWebMeasureJSON
    {
        public List<double> values { get; set; }

        public CrossTabMeasureJSON()
        {
            // Starts empty so values can be appended without a null check.
            this.values = new List<double>();
        }
    }

    public class BarChartMeasureJSON : ChartWebMeasureJSON
    {
        public string series;
    }

    public class ScatterPlotMeasureJSON
    {
        public double x;
        public double y;
        public string color;
        public string size;
        public string shape;
        
        /// <summary>
        /// Coordinates start at zero and the optional color, size and shape strings at null.
        /// </summary>
        public ScatterPlotMeasureJSON()
        {
            this.x = 0d;
            this.y = 0d;
            this.color = null;
            this.size = null;
            this.shape = null;
        }
    }

    public class ScatterPlotSplitValues
    {
        public string xSplit { get; set; }
        public string ySplit { get; set; }

        public double start;
        public double end;
        public bool ISDBNullValue { get; set; }

        /// <summary>
        /// The default range runs from 0 to 1 with empty split labels; ISDBNullValue defaults to
        /// false.
        /// </summary>
        public ScatterPlotSplitValues()
        {
            this.xSplit = string.Empty;
            this.ySplit = string.Empty;
            this.start = 0d;
            this.end = 1d;
        }
    }

    /// <summary>
    /// Enum for supported JSFilter operators
    /// </summary>
    public enum JSFilterOpreator
    {
        NotEqual
    }

    /// <summary>
    /// Holds values to exclude; each value is stored once, in insertion order.
    /// </summary>
    public class JSFilterComponent : Quest.Analytics.Utils.IComponentXML, ICloneable

    {
        private List<string> _values;
        public List<string> Values
        {
            get { return _values; }
            set { _values = value; }
        }
        /// <summary>
        /// To cater scenario "Do not show marks with -
        /// </summary>
        public JSFilterComponent()
        {
            this._values = new List<string>();
        }
        public void AddFilterExclude(string Value)
        {
            // Adds the value only when no equal string is already stored.
            if (Values.FirstOrDefault(f => f == Value) == null)
            {
                Values.Add(Value);
            }
        }
        /// <summary>
        /// The parameter hides the property, so the stored list is reached through this.Values.
        /// </summary>
        public void AddFilterExclude(List<string> Values)
        {
            foreach (string item in Values)
            {
                // The check runs against the growing stored list, so duplicates inside the input
                // are also dropped: adding [A, B, A] to [B] gives [B, A].
                if (this.Values.FirstOrDefault(f => f == item) == null)
                {
                    this.Values.Add(item);
                }
            }
        }
        public System.Xml.XmlElement GetXml(System.Xml.XmlDocument xDoc)
        {
            // Writes a JSFilter element with one Value child per stored string, in list order.
            System.Xml.XmlElement eleObj = xDoc.CreateElement("JSFilter");

            foreach (string item in Values)
            {
                System.Xml.XmlElement child = xDoc.CreateElement("Value");
                child.InnerText = item;
                eleObj.AppendChild(child);
            }

            return eleObj;
        }
        public void Load(System.Xml.XmlElement objXmlEleComponent)
        {
            System.Xml.XmlElement eleObj=objXmlEleComponent;
            // Accepts either the JSFilter element itself or a parent whose JSFilter child is then
            // read.
            if(objXmlEleComponent.Name!= "JSFilter") 
            {
                eleObj=objXmlEleComponent["JSFilter"];
            }
            // Replaces the current values rather than merging, taking the inner text of every
            // child node.
            Values = new List<string>();
            foreach (System.Xml.XmlNode item in eleObj.ChildNodes)
            {
                Values.Add(item.InnerText);
            }
        }
        public object GetComponentType()
        {
            // Callers must not use this; it always throws NotSupportedException.
            throw new NotSupportedException();
        }
        public object Clone()
        {
            // MemberwiseClone would share the list, so the copy gets a new list with the same
            // strings and later edits to either do not affect the other.
            JSFilterComponent cloned = (JSFilterComponent)this.MemberwiseClone();
            cloned.Values = new List<string>();
            cloned.Values.AddRange(this.Values);

            return cloned;
        }
    }
}
