/*
 * Holds the layout of a pivot grid: the ids of row and column fields, and a flex and width for
 * each column, keyed by column key. GetXml writes a GridState element with rowId and colId
 * children, followed by a columns element holding one column element per key; Load reads the same
 * shape and hands each column element to PiovtColumn. Load expects the element that contains
 * GridState, not GridState itself.
 */
using System.Collections.Generic;
using Quest.Analytics.Utils;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class PivotState
    {

        /// <summary>
        /// Row and column field ids, written and read in list order.
        /// </summary>
        public List<string> rows;
        public List<string> cols;
        public Dictionary<string, PiovtColumn> pivotcolumns;
        public PivotState()
        {
            this.rows = new List<string>();
            this.cols = new List<string>();
            this.pivotcolumns = new Dictionary<string, PiovtColumn>();
        }
        public XmlElement GetXml(XmlDocument xDoc)
        {
            // <PivotColumns>
            //<GridState>
            //  <rowId>Category</rowId>
            // <rowId>ItemType</rowId>
            //<colId>OrderMonth</colId>
            //<columns>
            // 	<column key="PercentOfSellPrice" flex="0" width="198" />
            // </columns>
            //</GridState>
            //</PivotColumns>

            XmlElement pivotColumns = xDoc.CreateElement("GridState");

            // All rowId elements come before all colId elements; Load selects each kind by name,
            // so it does not depend on this order.
            foreach (var a in rows)
            {
                XmlElement row = xDoc.CreateElement("rowId");
                row.InnerText = a;
                pivotColumns.AppendChild(row);
            }
            foreach (var a in cols)
            {
                XmlElement col = xDoc.CreateElement("colId");
                col.InnerText = a;
                pivotColumns.AppendChild(col);
            }
            XmlElement columns = xDoc.CreateElement("columns");
            foreach (KeyValuePair<string, PiovtColumn> column in pivotcolumns)
            {
                // The column's own GetXml writes only flex and width; the dictionary key is added
                // here as a key attribute so Load can rebuild the dictionary.
                XmlElement e = (XmlElement)columns.AppendChild(column.Value.GetXml(xDoc));
                e.setStringAttributeValue("key", column.Key);
            }
            pivotColumns.AppendChild(columns);
            return pivotColumns;
        }
        /// <summary>
        /// Appends to the existing lists and dictionary without clearing them, so on a non-empty
        /// instance rows and cols gain repeats and a key already present makes Dictionary.Add
        /// throw. Every child of columns must be an element, or the cast in the loop throws.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent["GridState"] != null)
            {
                foreach (XmlNode item in objXmlEleComponent["GridState"].SelectNodes("./rowId"))
                {
                    this.rows.Add(item.InnerText);

                }
                foreach (XmlNode item in objXmlEleComponent["GridState"].SelectNodes("./colId"))
                {
                    this.cols.Add(item.InnerText);
                }
                if (objXmlEleComponent["GridState"]["columns"] != null)
                {
                    foreach (XmlElement col in objXmlEleComponent["GridState"]["columns"].ChildNodes)
                    {
                        PiovtColumn pivotCol = new PiovtColumn();
                        pivotCol.Load(col);
                        this.pivotcolumns.Add(col.getAttributeValue("key").ToString(), pivotCol);
                    }
                }
            }
        }
    }

    public class PiovtColumn
    {
        public int flex;
        public int width;

        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement element = xDoc.CreateElement("column");
            element.SetAttribute("flex", this.flex.ToString());
            element.SetAttribute("width", this.width.ToString());
            return element;
        }
        /// <summary>
        /// A missing attribute keeps the current value; one that is present but unparsable leaves
        /// 0, because TryParse sets its out value to 0 on failure.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent.Attributes["flex"] != null)
            {
                int.TryParse(objXmlEleComponent.Attributes["flex"].Value, out flex);
            }
            if (objXmlEleComponent.Attributes["width"] != null)
            {
                int.TryParse(objXmlEleComponent.Attributes["width"].Value, out width);
            }
        }
    }

}
