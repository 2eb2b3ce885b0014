/*
 * Turns a named filter into an XML element and back: a name, a Filter holding four column-keyed
 * groups of values, and a list of dataset fact GUIDs. GetXml writes one NamedFilter element. Its
 * Filter child holds FilterValues, ExpressionFilterValues, AggregationFilterValues and
 * IncludeORExclude sections, each a list of ColumnName elements with Value children, and one
 * GuidValues element per GUID follows it. Load reads the same layout but looks for NamedFilter
 * elements beneath the element it is given, so it takes the parent of what GetXml returns. Clone
 * makes a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    public partial class NamedFilter : IComponentXML, ICloneable
    {
        public string FilterName { get; set; }
        /// <summary>
        /// Must be set before GetXml, which reads its FilterValue, ExpressionValue,
        /// AggregationValue and IncludeExclude collections without a null check.
        /// </summary>
        public Filter FilterClass { get; set; }
        /// <summary>
        /// Written as sibling GuidValues elements directly under NamedFilter, not inside Filter.
        /// Load appends to this list rather than replacing it, so loading twice into one instance
        /// keeps the GUIDs from both loads.
        /// </summary>
        public List<Guid> DatasetFactGuidList { get; set; }

        public NamedFilter()
        {
            DatasetFactGuidList = new List<Guid>();
        }
        /// <summary>
        /// Builds the tree top-down and appends each child to its parent as soon as it is created.
        /// All four Filter sections are written even when empty, so Load always finds the same set
        /// of paths.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement objXmlEleNamedFilter = xDoc.CreateElement("NamedFilter");
            objXmlEleNamedFilter.SetAttribute("FilterName", FilterName);
            XmlElement objXmlEleFilter = xDoc.CreateElement("Filter");
            objXmlEleNamedFilter.AppendChild(objXmlEleFilter);
            XmlElement objXmlEleFilterValue = xDoc.CreateElement("FilterValues");
            objXmlEleFilter.AppendChild(objXmlEleFilterValue);
            // Each column becomes one ColumnName element whose Value children keep the array's
            // order.
            foreach (KeyValuePair<string, String[]> keyValPair in FilterClass.FilterValue)
            {
                XmlElement objXmleColumnName = xDoc.CreateElement("ColumnName");
                objXmleColumnName.SetAttribute("Name", keyValPair.Key);
                objXmlEleFilterValue.AppendChild(objXmleColumnName);
                String[] arrValues = keyValPair.Value;
                foreach (string strValue in arrValues)
                {
                    XmlElement objXmleValue = xDoc.CreateElement("Value");
                    objXmleValue.SetAttribute("Value", strValue);
                    objXmleColumnName.AppendChild(objXmleValue);
                }
            }
            var expressionFilter = xDoc.CreateElement("ExpressionFilterValues");
            objXmlEleFilter.AppendChild(expressionFilter);

            foreach (KeyValuePair<string, ExpressionValue> keyValPair in FilterClass.ExpressionValue)
            {
                XmlElement expressionColumnName = xDoc.CreateElement("ColumnName");
                expressionColumnName.SetAttribute("Name", keyValPair.Key);
                expressionFilter.AppendChild(expressionColumnName);
               
                List<string> expList = keyValPair.Value.GetExpressionList();

                // Each expression's Value element and its valueType element are appended as an
                // adjacent pair, so a column with expressions a and b yields Value a, valueType a,
                // Value b, valueType b.
                foreach (string exp in expList )
                {
                    XmlElement expValue = xDoc.CreateElement("Value");
                    XmlElement expressionValueType = xDoc.CreateElement("valueType");
                    expValue.SetAttribute("Value", exp);
                    // The type is looked up in ExpressionList by the expression string itself and
                    // stored as the enum member name, which Load turns back into the enum with
                    // Enum.Parse.
                    expressionValueType.SetAttribute("ValueType", keyValPair.Value.ExpressionList[exp].ToString());
                    expressionColumnName.AppendChild(expValue);
                    expressionColumnName.AppendChild(expressionValueType);
                }
            }

            XmlElement objXmleAggregationFilterValue = xDoc.CreateElement("AggregationFilterValues");
            objXmlEleFilter.AppendChild(objXmleAggregationFilterValue);
            foreach (KeyValuePair<string, List<string>> keyValPair in FilterClass.AggregationValue)
            {
                XmlElement objXmleColumnName = xDoc.CreateElement("ColumnName");
                objXmleColumnName.SetAttribute("Name", keyValPair.Key);
                objXmleAggregationFilterValue.AppendChild(objXmleColumnName);
                List<string> lstStr = keyValPair.Value;
                foreach (string strValue in lstStr)
                {
                    XmlElement objXmleValue = xDoc.CreateElement("Value");
                    objXmleValue.SetAttribute("Value", strValue);
                    objXmleColumnName.AppendChild(objXmleValue);
                }
            }

            XmlElement objXmleIncludeORExcludeValue = xDoc.CreateElement("IncludeORExclude");
            objXmlEleFilter.AppendChild(objXmleIncludeORExcludeValue);
            foreach (KeyValuePair<string, List<string>> keyValPair in FilterClass.IncludeExclude)
            {
                XmlElement objXmleColumnName = xDoc.CreateElement("ColumnName");
                objXmleColumnName.SetAttribute("Name", keyValPair.Key);
                objXmleIncludeORExcludeValue.AppendChild(objXmleColumnName);
                List<string> lstStr = keyValPair.Value;
                foreach (string strValue in lstStr)
                {
                    XmlElement objXmleValue = xDoc.CreateElement("Value");
                    objXmleValue.SetAttribute("Value", strValue);
                    objXmleColumnName.AppendChild(objXmleValue);
                }
            }

            // GUIDs are written in list order through Convert.ToString, which gives the default
            // hyphenated form that the Guid string constructor in Load accepts.
            foreach (Guid guid in DatasetFactGuidList)
            {
                XmlElement objXmleGuid = xDoc.CreateElement("GuidValues");
                objXmleGuid.SetAttribute("GuidValue", Convert.ToString(guid));
                objXmlEleNamedFilter.AppendChild(objXmleGuid);
            }

            return objXmlEleNamedFilter;
        }

        /// <summary>
        /// Each NamedFilter child overwrites FilterName and FilterClass. The inner queries select
        /// from that child, so each child's columns are read only for that child.
        /// </summary>
        public void Load(XmlElement objXmlEleNamedFilter)
        {
            // Only direct NamedFilter children match, and the GUIDs of every child are collected
            // into the one DatasetFactGuidList. Passing the element GetXml returned finds no such
            // children and leaves the object unchanged.
            XmlNodeList lstNamedFilter = objXmlEleNamedFilter.SelectNodes("./NamedFilter");
            foreach (XmlNode objXmlNodeNamedFilter in lstNamedFilter)
            {
                // The name is trimmed on load, though GetXml writes it as is. A missing FilterName
                // attribute makes this line throw.
                this.FilterName = objXmlNodeNamedFilter.Attributes["FilterName"].Value.Trim();
                this.FilterClass = new Filter();

                //Filter Value
                XmlNodeList objXmlLstColNameFilterValue = objXmlNodeNamedFilter.SelectNodes("./Filter/FilterValues/ColumnName");
                foreach (XmlNode objXmlNodeColNameFilterValue in objXmlLstColNameFilterValue)
                {
                    XmlNodeList objXmlNodeLstValue = objXmlNodeColNameFilterValue.SelectNodes("./Value");
                    // The array is sized to all Value nodes, but only those carrying a Value
                    // attribute fill it, packed to the front. With three nodes where the middle
                    // one lacks the attribute, the result is {first, third, null}.
                    String[] arrValueList = new String[objXmlNodeLstValue.Count];
                    int iCounter = 0;
                    foreach (XmlNode objXmlNode in objXmlNodeLstValue)
                    {
                        if (objXmlNode.Attributes["Value"] != null)
                        {
                            arrValueList[iCounter++] = objXmlNode.Attributes["Value"].Value;
                        }
                    }
                    if (objXmlNodeColNameFilterValue.Attributes["Name"] != null)
                    {
                        // A ColumnName without a Name attribute is read and then dropped.
                        this.FilterClass.FilterValue.Add(objXmlNodeColNameFilterValue.Attributes["Name"].Value, arrValueList);
                    }
                }

                //Expression Value
                var objXmlLstColNameExpressionValue = objXmlNodeNamedFilter.SelectNodes("./Filter/ExpressionFilterValues/ColumnName");
                // Each Value is paired with the "valueType" sibling GetXml writes after it. A
                // missing type defaults to ExpressionType.Value.
                foreach (XmlNode expColName in objXmlLstColNameExpressionValue)
                {
                    
                    XmlNodeList objXmlNodeLstValue = expColName.SelectNodes("./Value");
                    List<string> expressionValueList = new List<string>();
                    foreach (XmlNode objXmlNode in objXmlNodeLstValue)
                    {
                        if (objXmlNode.Attributes["Value"] != null)
                        {
                            expressionValueList.Add (objXmlNode.Attributes["Value"].Value);
                        }
                    }

                    XmlNodeList objXmlNodeLstype = expColName.SelectNodes("./valueType");
                    List<string> expressionTypeList = new List<string>();
                    foreach (XmlNode objXmlNode in objXmlNodeLstype)
                    {
                        if (objXmlNode.Attributes["ValueType"] != null)
                        {
                            expressionTypeList.Add(objXmlNode.Attributes["ValueType"].Value);
                        }
                    }
                    ExpressionValue exValue = new ExpressionValue();
                    // Types pair with values by position among the nodes that carry their
                    // attribute. With two values and one type, the second expression gets
                    // ExpressionType.Value. An unknown type name makes Enum.Parse throw.
                    for (int i = 0; i < expressionValueList.Count; i++)
                        exValue.ExpressionList.Add(expressionValueList[i], i < expressionTypeList.Count ? (ExpressionType)Enum.Parse(typeof(ExpressionType), expressionTypeList[i]) : ExpressionType.Value);
                    if (expColName.Attributes["Name"] != null)
                        this.FilterClass.ExpressionValue.Add(expColName.Attributes["Name"].Value, exValue);

                }

                //// AggregationValue
                XmlNodeList objXmlLstColNameAggregationValue = objXmlNodeNamedFilter.SelectNodes("./Filter/AggregationFilterValues/ColumnName");
                foreach (XmlNode objXmlNodeColNameAggregationValue in objXmlLstColNameAggregationValue)
                {
                    XmlNodeList objXmlNodeLstValue = objXmlNodeColNameAggregationValue.SelectNodes("./Value");
                    List<string> lstStr = new List<string>();
                    foreach (XmlNode objXmlNode in objXmlNodeLstValue)
                    {
                        if (objXmlNode.Attributes["Value"] != null)
                        {
                            lstStr.Add(objXmlNode.Attributes["Value"].Value);
                        }
                    }
                    if (objXmlNodeColNameAggregationValue.Attributes["Name"] != null)
                    {
                        this.FilterClass.AggregationValue.Add(objXmlNodeColNameAggregationValue.Attributes["Name"].Value, lstStr);
                    }
                }

                //// Obsolete
                XmlNodeList objXmlSavedFilters = objXmlNodeNamedFilter.SelectNodes("./Filter/SavedFilterFact");
                foreach (XmlNode objlist in objXmlSavedFilters)
                {
                    XmlNodeList objXmlNodeLstValue = objlist.SelectNodes("./Value");
                    List<int> lstint = new List<int>();
                    foreach (XmlNode objXmlNode in objXmlNodeLstValue)
                    {
                        if (objXmlNode.Attributes["Value"] != null)
                        {
                            lstint.Add(Convert.ToInt32(objXmlNode.Attributes["Value"].Value));
                        }
                    }
                }

                // Include and Exclude value 
                XmlNodeList objXmleIncludeORExcludeList = objXmlNodeNamedFilter.SelectNodes("./Filter/IncludeORExclude/ColumnName");
                foreach (XmlNode objXmlNodeColNameAggregationValue in objXmleIncludeORExcludeList)
                {
                    XmlNodeList objXmlNodeLstValue = objXmlNodeColNameAggregationValue.SelectNodes("./Value");
                    // The list keeps document order, and a Value node without its attribute is
                    // skipped rather than stored as null, unlike the fixed-size FilterValue
                    // arrays.
                    List<string> lstStr = new List<string>();
                    foreach (XmlNode objXmlNode in objXmlNodeLstValue)
                    {
                        if (objXmlNode.Attributes["Value"] != null)
                        {
                            lstStr.Add(objXmlNode.Attributes["Value"].Value);
                        }
                    }
                    if (objXmlNodeColNameAggregationValue.Attributes["Name"] != null)
                    {
                        this.FilterClass.IncludeExclude.Add(objXmlNodeColNameAggregationValue.Attributes["Name"].Value, lstStr);
                    }
                }
                XmlNodeList objXmlLstGuids = objXmlNodeNamedFilter.SelectNodes("./GuidValues");
                foreach (XmlNode objXmlNodeGuid in objXmlLstGuids)
                {
                    // Unlike the other sections, there is no attribute check here. Each GuidValues
                    // element must therefore carry a GuidValue in a form the Guid constructor
                    // parses.
                    DatasetFactGuidList.Add(new Guid(objXmlNodeGuid.Attributes["GuidValue"].Value));
                }
            }
        }
        /// <summary>
        /// MemberwiseClone copies references, so the clone shares the same Filter object and the
        /// same GUID list with the original; adding a GUID to one shows in both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
