/*
 * Holds the date-part columns built from one date fact column as an ordered, linked hierarchy.
 * Initialize generates one column per date option and links them, so each column's parent is the
 * previous one and its next is the following one. GetXml and Load write and read the list through
 * a DateComponents element of Column children. Clone builds a new collection from another column's
 * components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{

    public class DateComponentCollection: IComponentXML, IEnumerable<FactColumn>
    {
        /// <summary>
        /// List position defines the parent/next chain built by LinkToEachOther and the order
        /// written to XML.
        /// </summary>
        private List<FactColumn> _childFactColumns = new List<FactColumn>();
        /// <summary>
        /// SetAggregate writes here, so a repeated option overwrites its earlier entry.
        /// </summary>
        private readonly Dictionary<DateOptionView, AggregateType> _aggregates = new Dictionary<DateOptionView, AggregateType>();

        public int Count
        {
            get { return _childFactColumns.Count; }
        }
        public FactColumn this[DateOptionView dateOption]
        {
            // Searches the list in order and returns the first column whose DateViewOption
            // matches, or null when none does.
            get
            {
                foreach (FactColumn col in _childFactColumns)
                {
                    if(col.DateViewOption == dateOption)
                        return col;
                }
                return null;
            }
            
        }
        public void Initialize(FactColumn fc)
        {
            _childFactColumns = new List<FactColumn>();
            // Generates options 1 through Week inclusive in enum order and skips value 0, so the
            // enum's numbering fixes both the count and the hierarchy order.
            for (var ix = 1; ix <= (int) DateOptionView.Week; ++ix)
            {
                FactColumn clone = fc.GenerateDateComponentColumn((DateOptionView)ix);
                _childFactColumns.Add(clone);
            }

            LinkToEachOther();
        }

        public void SetAggregate(DateOptionView dateOption, AggregateType aggregate)
        {
            foreach (FactColumn col in _childFactColumns)
            {
                // Only the first matching column is updated, and the dictionary entry below is
                // written even when no column matches.
                if (col.DateViewOption == dateOption)
                {
                    col.Aggregate = aggregate;
                    break;
                }
            }

            _aggregates[dateOption] = aggregate;
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            var dateComponentsEle = xDoc.CreateElement("DateComponents");
            foreach (var colName in _childFactColumns)
            {
                XmlElement dateComponentEle = colName.GetXml(xDoc);
                dateComponentsEle.AppendChild(dateComponentEle);
            }
            return dateComponentsEle;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // Replaces the list without calling LinkToEachOther, so a caller that needs
            // parent/next links must rebuild them afterwards.
            _childFactColumns = new List<FactColumn>();
            // The path is relative to the given element, so callers pass the parent of
            // DateComponents, not DateComponents itself.
            var dateColumnNodes = objXmlEleComponent.SelectNodes("./DateComponents/Column");
            if (dateColumnNodes != null)
            {
                foreach (XmlNode compNode in dateColumnNodes)
                {
                    FactColumn col;
                    // The CalcType attribute picks which FactColumn subtype the factory builds;
                    // that column then loads its own state.
                    col = FactColumn.NewFactColumn(((XmlElement)compNode).Attributes["CalcType"]);
                    col.Load((XmlElement)compNode);
                    _childFactColumns.Add(col);
                }
            }
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }
        public void LinkToEachOther()
        {
            // Example with [A, B, C]: A gets parent null and next B, B gets parent A and next C,
            // and C gets parent B; the final call clears C's next.
            FactColumn prevCol = null;
            FactColumn col = null;
            foreach (FactColumn component in _childFactColumns)
            {
                col = component;
                col.SetFCParentHierarchyColumn(prevCol);
                if(prevCol != null)
                    prevCol.SetFCNextHierarchyColumn(col);
                prevCol = col;
            }
            col.SetFCNextHierarchyColumn(null);
        }

        IEnumerator<FactColumn> IEnumerable<FactColumn>.GetEnumerator()
        {
            foreach (FactColumn col in _childFactColumns)
                yield  return col;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (FactColumn col in _childFactColumns)
                yield return col;
        }

        public object Clone(FactColumn clonedFc)
        {
            // Copies from clonedFc's components, not from this instance; the result is empty
            // unless clonedFc is a Date column in DateTime view, and the copied columns are not
            // linked.
            DateComponentCollection dCols = new DateComponentCollection();
            if (clonedFc.DataType == DataType.Date && clonedFc.DateViewOption == DateOptionView.DateTime)
            {
                foreach (FactColumn col in clonedFc.DateComponents)
                {
                    dCols._childFactColumns.Add((FactColumn) col.Clone());
                }
            }
            return dCols;
        }
    }
}
