/*
 * Holds every filter setting of one view, keyed by filter-key strings, and moves it between memory
 * and a hand-built XML fragment. GetXMLOnElement writes one Filter element with a fixed set of
 * child sections, and LoadFilterInfoFromXML reads those sections back from the element that
 * contains Filter, adding into whatever the instance already holds. Clone copies the state, and
 * CreateCopy builds on it by renaming view-scoped table names and asking the database interface to
 * copy those tables. The update, remove and setDefault methods keep the parallel dictionaries
 * aligned on the same filter key when a fact column, a referenced aggregation column or a
 * global-variable name changes. Compare reports whether two instances differ in their selection
 * data.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// This Class Containts all the property related to filters defiend on a view.
    /// </summary>
    public class Filter : ICloneable
    {
        #region Member Variables
        /// <summary>
        /// The view's Guid text with hyphens turned into underscores, set by SetViewFilterFact or
        /// read from XML; SessionID turns it back into a Guid and CreateCopy searches table names
        /// for it, so both need it set first.
        /// </summary>
        private string m_ViewGuid;
        /// <summary>
        /// Name of the view filter fact table, VFF_ followed by the dataset name and m_ViewGuid;
        /// GetCFFTableName and GetSharedCFFTableName embed the whole of it, so every CFF and SCFF
        /// name of a view contains this text.
        /// </summary>
        private string m_ViewFilterFact;

        #endregion
        #region Public Methods
        /// <summary>
        /// Leaves both view fields null; the collections start empty through their initializers,
        /// which LoadFilterInfoFromXML relies on because it fills them with Dictionary.Add.
        /// </summary>
        public Filter()
        { }
        /// <summary>
        /// Copied by Clone but not written by GetXMLOnElement, so a filter rebuilt from XML has it
        /// false.
        /// </summary>
        public bool CaseSensitive;
        /// Dictionary representing key(Object) and the values corrospoding to the key   
        public Dictionary<string, string[]> FilterValue = new Dictionary<string, string[]>();
        /// <summary>
        /// Selection mode per filter key; SelectAllValues reads it together with the first value in
        /// FilterValue, and setDefaultAllFilter resets it to allValues.
        /// </summary>
        public Dictionary<string, ValueSelectionType> FilterValueSelectionType = new Dictionary<string, ValueSelectionType>();
        /// <summary>
        /// Per filter key, an ExpressionValue whose ExpressionList maps each expression string to
        /// its ExpressionType; entries of any type other than Value are the ones the
        /// global-variable methods rewrite or delete.
        /// </summary>
        public Dictionary<string, ExpressionValue> ExpressionValue = new Dictionary<string, ExpressionValue>();
        /// <summary>
        /// Per filter key, a list whose first element holds the aggregation clause text; the
        /// referenced-aggregation methods parse element 0 for GROUP BY or WHERE, and None stands
        /// for no aggregation.
        /// </summary>
        public Dictionary<string, List<string>> AggregationValue = new Dictionary<string, List<string>>();
        /// <summary>
        /// JsonIgnore and XmlIgnore only steer those serializers; GetXMLOnElement still writes this
        /// dictionary under IncludeORExclude. Element 0 is the exclude flag that SelectAllValues
        /// passes to Convert.ToBoolean, so it must read true or false in any letter case.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<string, List<string>> IncludeExclude = new Dictionary<string, List<string>>();
        /// <summary>
        /// Per filter key, string lists kept under MissingValuesforSharedFC in XML; within this
        /// class they are only saved, loaded and cloned.
        /// </summary>
        public Dictionary<string, List<string>> MissingValuesforSharedFC = new Dictionary<string, List<string>>();
        /// <summary>
        /// Rebuilt on each read from FilteringFactColumns in list order; as a public getter without
        /// JsonIgnore it appears in Newtonsoft.Json output even though the list it is built from is
        /// ignored.
        /// </summary>
        public List<string> FilteringColumnGuids => FilteringFactColumns.Select(f => f.GUID.ToString()).ToList();
        /// <summary>
        /// Columns written under SharedFCJoiningDS; Clone gives the copy its own cloned FactColumn
        /// objects.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public MirandaList<FactColumn> SharedFCJoiningDS = new MirandaList<FactColumn>();
        /// <summary>
        /// Quick filters open on the view; loading keeps only those whose name matches the
        /// FilterKeyName of a loaded filtering column, and setDefaultAllFilter updates the view
        /// mode of the matching one.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public List<QuickFilterState> OpenQuickFilters = new List<QuickFilterState>();
        /// <summary>
        /// Columns the view filters on; Compare matches them by GUID, the removal methods by
        /// case-insensitive FriendlyName, and loading fills this list before quick filters because
        /// they are checked against it.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public MirandaList<FactColumn> FilteringFactColumns = new MirandaList<FactColumn>();
        /// <summary>
        /// Condition text keyed by the CFF key, ParentFactName, InternalName and DateViewOption
        /// joined by underscores, or by a running number when the XML gave no Key attribute.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<string, string> FilterConditions = new Dictionary<string, string>();        
        /// <summary>
        /// Filter key to column filter fact table name; CreateCopy rewrites each value by swapping
        /// the old view Guid text for the new one.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<String, String> ColumnFilterFacts = new Dictionary<String, String>();
        /// <summary>
        /// Filter key to shared column filter fact table name, rewritten by CreateCopy in the same
        /// way as ColumnFilterFacts.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<String, String> SharedFilterFacts = new Dictionary<String, String>();
        /// <summary>
        /// Reverses the underscore form kept in m_ViewGuid, so the underscores SetViewFilterFact
        /// put in the Guid positions become hyphens again before parsing; Replace throws while
        /// m_ViewGuid is null and Guid.Parse throws if the text is not a Guid.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Guid SessionID { get { return Guid.Parse(m_ViewGuid.Replace("_", "-")); } }
        /// <summary>
        /// Filter key to the metric column its aggregation clause refers to; Clone puts these same
        /// FactColumn objects into the copy rather than clones of them.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<String, FactColumn> ReferrencedAggregationFactColumns = new Dictionary<string, FactColumn>();
        /// <summary>
        /// Per filter key, the business filters applied to it; GetXMLOnElement writes each through
        /// its own GetXml, and Compare checks them in list order.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<String, List<BusinessFilter>> BizFilter = new Dictionary<string, List<BusinessFilter>>();

        /// <summary>
        /// Read-only to callers; only SetViewFilterFact and LoadFilterInfoFromXML assign the
        /// backing field.
        /// </summary>
        public string ViewFilterFact
        {
            get { return m_ViewFilterFact; }
        }


        #endregion

        /// <summary>
        /// Stores the filter object in XML format
        /// </summary>
        /// <param name="xDoc">XML Document that contains filter </param>
        public XmlElement GetXMLOnElement(XmlDocument xDoc)
        {
            // Every section element is created and appended even when its collection is empty, so
            // the output always has the same child sections in a fixed order. The caller places
            // the returned element; LoadFilterInfoFromXML later expects to be given its parent,
            // not this element.
            XmlElement objXmlEleFilter = xDoc.CreateElement("Filter");
            XmlElement objXmlEleFilterValues = xDoc.CreateElement("FilterValues");
            objXmlEleFilter.AppendChild(objXmlEleFilterValues);
            // Each filter key becomes a ColumnName element with one Value child per array entry in
            // array order, so the order, and with it the All marker in first place, survives a
            // round trip.
            foreach (KeyValuePair<string, string[]> keyValue in FilterValue)
            {
                XmlElement objXmlEleFilterValue = xDoc.CreateElement("ColumnName");
                objXmlEleFilterValue.SetAttribute("Name", keyValue.Key);
                objXmlEleFilterValues.AppendChild(objXmlEleFilterValue);
                string[] ColumnValues = keyValue.Value;
                foreach (string colValue in ColumnValues)
                {
                    XmlElement objXmlFilterElementValue = xDoc.CreateElement("Value");
                    objXmlFilterElementValue.SetAttribute("Value", colValue);
                    objXmlEleFilterValue.AppendChild(objXmlFilterElementValue);
                }
            }
            XmlElement objXmlEleFilterValueSelectionList = xDoc.CreateElement("FilterValueSelectionList");
            objXmlEleFilter.AppendChild(objXmlEleFilterValueSelectionList);
            // Selection types are written by enum name, which LoadFilterInfoFromXML turns back
            // with Enum.Parse.
            foreach (KeyValuePair<String, ValueSelectionType> keyValue in FilterValueSelectionType)
            {
                XmlElement objXmlEleExpectationList = xDoc.CreateElement("FilterValueSelection");
                objXmlEleExpectationList.SetAttribute("Key", keyValue.Key);
                objXmlEleExpectationList.SetAttribute("Value", keyValue.Value.ToString());
                objXmlEleFilterValueSelectionList.AppendChild(objXmlEleExpectationList);
            }

            XmlElement objXmlExpressionFilterValues = xDoc.CreateElement("ExpressionFilterValues");
            objXmlEleFilter.AppendChild(objXmlExpressionFilterValues);
            foreach (KeyValuePair<string, ExpressionValue> keyValue in ExpressionValue)
            {
                XmlElement objXmlEleFilterValue = xDoc.CreateElement("ColumnName");
                objXmlEleFilterValue.SetAttribute("Name", keyValue.Key);
                objXmlExpressionFilterValues.AppendChild(objXmlEleFilterValue);

                ExpressionValue ColumnValues = keyValue.Value;


                // Each expression string is written with the name of its ExpressionType in
                // ValueType, looked up again in ExpressionList under the same string.
                foreach (KeyValuePair<string, ExpressionType> ColValue in ColumnValues.ExpressionList)
                {
                    XmlElement objXmlFilterElementValue = xDoc.CreateElement("Value");
                    objXmlFilterElementValue.SetAttribute("Value", ColValue.Key);
                    objXmlFilterElementValue.SetAttribute("ValueType", keyValue.Value.ExpressionList[ColValue.Key].ToString());
                    objXmlEleFilterValue.AppendChild(objXmlFilterElementValue);
                }
            }

            XmlElement objXmlEleAggregationFilterValues = xDoc.CreateElement("AggregationFilterValues");
            objXmlEleFilter.AppendChild(objXmlEleAggregationFilterValues);
            // Aggregation lists keep list order, so element 0, the clause text, stays first after
            // loading.
            foreach (KeyValuePair<string, List<string>> keyValue in AggregationValue)
            {
                XmlElement objXmlEleFilterValue = xDoc.CreateElement("ColumnName");
                objXmlEleFilterValue.SetAttribute("Name", keyValue.Key);
                objXmlEleAggregationFilterValues.AppendChild(objXmlEleFilterValue);
                List<string> ColumnValues = keyValue.Value;
                foreach (string colValue in ColumnValues)
                {
                    XmlElement objXmlFilterElementValue = xDoc.CreateElement("Value");
                    objXmlFilterElementValue.SetAttribute("Value", colValue);
                    objXmlEleFilterValue.AppendChild(objXmlFilterElementValue);
                }
            }


            XmlElement objXmlEleIncludeExclude = xDoc.CreateElement("IncludeORExclude");
            objXmlEleFilter.AppendChild(objXmlEleIncludeExclude);
            // Written although the field carries XmlIgnore, because this method builds the XML by
            // hand instead of using XmlSerializer.
            foreach (KeyValuePair<string, List<string>> keyValue in IncludeExclude)
            {
                XmlElement objXmlEleFilterValue = xDoc.CreateElement("ColumnName");
                objXmlEleFilterValue.SetAttribute("Name", keyValue.Key);
                objXmlEleIncludeExclude.AppendChild(objXmlEleFilterValue);
                List<string> ColumnValues = keyValue.Value;
                foreach (string colValue in ColumnValues)
                {
                    XmlElement objXmlFilterElementValue = xDoc.CreateElement("Value");
                    objXmlFilterElementValue.SetAttribute("Value", colValue);
                    objXmlEleFilterValue.AppendChild(objXmlFilterElementValue);
                }
            }

            XmlElement objXmlEleFilteringFactColumns = xDoc.CreateElement("FilteringFactColumns");
            // The section element is appended whether or not the list is null, so a null list
            // yields an empty FilteringFactColumns section.
            if (FilteringFactColumns != null)
            {
                foreach (FactColumn fc in FilteringFactColumns)
                {
                    XmlElement objXmlEleFilteringFactColumn = fc.GetXml(xDoc);
                    objXmlEleFilteringFactColumns.AppendChild(objXmlEleFilteringFactColumn);
                }
            }
            objXmlEleFilter.AppendChild(objXmlEleFilteringFactColumns);


            XmlElement objXmlEleOpenQuickFilter = xDoc.CreateElement("OpenQuickFilter");
            // Each open quick filter stores its name and the enum name of its view;
            // LoadFilterInfoFromXML maps those names back through its switch.
            foreach (QuickFilterState qfstate in OpenQuickFilters)
            {
                XmlElement objXmlEleFQFilter = xDoc.CreateElement("QuickFilterFC");
                objXmlEleFQFilter.SetAttribute("Name", qfstate.QFName);
                objXmlEleFQFilter.SetAttribute("View", qfstate.QFView.ToString());
                objXmlEleOpenQuickFilter.AppendChild(objXmlEleFQFilter);
            }
            objXmlEleFilter.AppendChild(objXmlEleOpenQuickFilter);

            XmlElement objXmlEleRefAggFactColumns = xDoc.CreateElement("RefAggFactColumns");
            objXmlEleFilter.AppendChild(objXmlEleRefAggFactColumns);
            // Each pair element carries the filter key as Name and nests the column XML, which the
            // loader reads back as the single Column child.
            foreach (KeyValuePair<string, FactColumn> keyValue in ReferrencedAggregationFactColumns)
            {
                XmlElement objXmlEleRefAggFactColumnPair = xDoc.CreateElement("FilterKeyRefFCPair");
                objXmlEleRefAggFactColumnPair.SetAttribute("Name", keyValue.Key);

                XmlElement objXmlEleAggFactColumn = keyValue.Value.GetXml(xDoc);
                objXmlEleRefAggFactColumnPair.AppendChild(objXmlEleAggFactColumn);
                objXmlEleRefAggFactColumns.AppendChild(objXmlEleRefAggFactColumnPair);
            }

            XmlElement objXmlEleListConditions = xDoc.CreateElement("ListConditions");
            objXmlEleFilter.AppendChild(objXmlEleListConditions);
            // Conditions are written with explicit Key attributes, so a reload uses these keys
            // rather than running numbers.
            foreach (KeyValuePair<string, string> keyValue in FilterConditions)
            {
                XmlElement objXmlEleConditionItem = xDoc.CreateElement("Condition");
                objXmlEleConditionItem.SetAttribute("Key", keyValue.Key);
                objXmlEleConditionItem.SetAttribute("Value", keyValue.Value);
                objXmlEleListConditions.AppendChild(objXmlEleConditionItem);
            }
            // Both view fields go into attributes of their own elements and are read back only
            // when the attribute exists.
            XmlElement objXmlEleViewGuid = xDoc.CreateElement("ViewGuid");
            objXmlEleViewGuid.SetAttribute("ViewGuid", m_ViewGuid);
            objXmlEleFilter.AppendChild(objXmlEleViewGuid);

            XmlElement objXmlEleViewFilterFact = xDoc.CreateElement("ViewFF");
            objXmlEleViewFilterFact.SetAttribute("VFFTableName", m_ViewFilterFact);
            objXmlEleFilter.AppendChild(objXmlEleViewFilterFact);

            XmlElement objXmlEleColumnFilterFacts = xDoc.CreateElement("ColumnFFList");
            objXmlEleFilter.AppendChild(objXmlEleColumnFilterFacts);
            // Key and Value are both written here because the loader reads both attributes without
            // null checks.
            foreach (KeyValuePair<string, string> keyValue in ColumnFilterFacts)
            {
                XmlElement objXmlEleFilterFactItem = xDoc.CreateElement("CFFTableName");
                objXmlEleFilterFactItem.SetAttribute("Key", keyValue.Key);
                objXmlEleFilterFactItem.SetAttribute("Value", keyValue.Value);
                objXmlEleColumnFilterFacts.AppendChild(objXmlEleFilterFactItem);
            }

            XmlElement objXmlEleSharedFilterFacts = xDoc.CreateElement("SharedFFList");
            objXmlEleFilter.AppendChild(objXmlEleSharedFilterFacts);
            foreach (KeyValuePair<string, string> keyValue in SharedFilterFacts)
            {
                XmlElement objXmlEleFilterFactItem = xDoc.CreateElement("SFFTableName");
                objXmlEleFilterFactItem.SetAttribute("Key", keyValue.Key);
                objXmlEleFilterFactItem.SetAttribute("Value", keyValue.Value);
                objXmlEleSharedFilterFacts.AppendChild(objXmlEleFilterFactItem);
            }

            XmlElement objXmlEleBizFilters = xDoc.CreateElement("BusinessFilters");
            objXmlEleFilter.AppendChild(objXmlEleBizFilters);
            // Business filters nest under their column's ColumnName element, each produced by
            // BusinessFilter.GetXml and read back from BusinessFilter children.
            foreach (KeyValuePair<string, List<BusinessFilter>> keyValue in BizFilter)
            {
                XmlElement objXmlEleFilterValue = xDoc.CreateElement("ColumnName");
                objXmlEleFilterValue.SetAttribute("Name", keyValue.Key);
                objXmlEleBizFilters.AppendChild(objXmlEleFilterValue);
                foreach (BusinessFilter bfItem in keyValue.Value)
                {
                    objXmlEleFilterValue.AppendChild(bfItem.GetXml(xDoc));
                }
            }

            //Save MissingValuesforSharedFC
            XmlElement xelMissingValuesforSharedFC = xDoc.CreateElement("MissingValuesforSharedFC");
            objXmlEleFilter.AppendChild(xelMissingValuesforSharedFC);
            // Same ColumnName and Value layout as the aggregation section, so the loader can read
            // it with the same pattern.
            foreach (KeyValuePair<string, List<string>> keyValue in MissingValuesforSharedFC)
            {
                XmlElement xelColumnName = xDoc.CreateElement("ColumnName");
                xelColumnName.SetAttribute("Name", keyValue.Key);
                xelMissingValuesforSharedFC.AppendChild(xelColumnName);
                List<string> ColumnValues = keyValue.Value;
                foreach (string colValue in ColumnValues)
                {
                    XmlElement objXmlFilterElementValue = xDoc.CreateElement("Value");
                    objXmlFilterElementValue.SetAttribute("Value", colValue);
                    xelColumnName.AppendChild(objXmlFilterElementValue);
                }
            }

            //Save SharedFCJoiningDS
            XmlElement xelSharedFCJoiningDS = xDoc.CreateElement("SharedFCJoiningDS");
            objXmlEleFilter.AppendChild(xelSharedFCJoiningDS);
            // Written as fact column XML and read back from Column children of SharedFCJoiningDS.
            foreach (FactColumn fc in SharedFCJoiningDS)
            {
                XmlElement objXmlEleOpenSharedFCJoiningDS = fc.GetXml(xDoc);
                xelSharedFCJoiningDS.AppendChild(objXmlEleOpenSharedFCJoiningDS);
            }

            return objXmlEleFilter;
        }

        /// <summary>
        /// Delinator to load the Filter Information from XML element.
        /// </summary>
        /// <param name="objXmlEleComponent">XMLElement that contain filter information in XML format </param>
        public void LoadFilterInfoFromXML(XmlElement objXmlEleComponent)
        {
            // Sections are read from the Filter child of the given element. Entries are added with
            // Dictionary.Add into whatever this instance already holds, so a key already present
            // or repeated in the XML throws; load into a fresh Filter.
            XmlNodeList ListConditions = objXmlEleComponent.SelectNodes("./Filter/ListConditions");
            foreach (XmlNode xel in ListConditions)
            {
                XmlNodeList SelectedListConditions = xel.SelectNodes("./Condition");
                // Counter for conditions without a Key attribute; it advances for every condition
                // that has a Value, so three such conditions with no Key get keys 1, 2 and 3, and
                // a keyed condition between them still uses up a number.
                Int32 ki = 1;
                foreach (XmlNode xelComment in SelectedListConditions)
                {
                    if (xelComment.Attributes["Value"] != null)
                    {
                        String key = null;
                        // A Key attribute that is present but empty leaves key null, and
                        // Dictionary.Add rejects a null key with ArgumentNullException.
                        if (xelComment.Attributes["Key"] != null)
                        {
                            if (!String.IsNullOrEmpty(xelComment.Attributes["Key"].Value))
                            {
                                key = xelComment.Attributes["Key"].Value;
                            }
                        }
                        else
                        {
                            key = (ki).ToString();
                        }

                        FilterConditions.Add(key, xelComment.Attributes["Value"].Value);
                        ki++;
                    }
                }
            }

            //First load business filters if any
            XmlNodeList BizFilters = objXmlEleComponent.SelectNodes("./Filter/BusinessFilters/ColumnName");
            // Business filters load before the value sections; each ColumnName needs a Name
            // attribute, read without a null check, and a repeated Name throws on Add.
            foreach (XmlNode bfNode in BizFilters)
            {
                String columnName = bfNode.Attributes["Name"].Value;
                XmlNodeList bfNodes = bfNode.SelectNodes("./BusinessFilter");
                List<BusinessFilter> bfListForColumn = new List<BusinessFilter>();
                foreach(XmlNode bfItemNode in bfNodes)
                {
                    BusinessFilter objNew = new BusinessFilter();
                    objNew.Load((XmlElement) bfItemNode);
                    bfListForColumn.Add(objNew);
                }
                BizFilter.Add(columnName, bfListForColumn);
            }

            XmlNodeList FilterValues = objXmlEleComponent.SelectNodes("./Filter/FilterValues/ColumnName");
            foreach (XmlNode xel in FilterValues)
            {
                XmlNodeList SelectedFilterValues = xel.SelectNodes("./Value");
                // The array is sized to all Value children, but only those with a Value attribute
                // fill slots from the front, so two Value nodes of which one lacks the attribute
                // give an array of length 2 whose last slot is null.
                String[] arrVal = new String[SelectedFilterValues.Count];
                Int32 i = 0;
                foreach (XmlNode xelComment in SelectedFilterValues)
                {
                    if (xelComment.Attributes["Value"] != null)
                    {
                        arrVal[i++] = xelComment.Attributes["Value"].Value;
                    }
                }
                // A ColumnName without a Name attribute is read and then dropped.
                if (xel.Attributes["Name"] != null)
                {
                    FilterValue.Add(xel.Attributes["Name"].Value, arrVal);
                }
            }
            XmlNodeList ExpressionFilterValues = objXmlEleComponent.SelectNodes("./Filter/ExpressionFilterValues/ColumnName");
            foreach (XmlNode xel in ExpressionFilterValues)
            {
                XmlNodeList SelectedFilterValues = xel.SelectNodes("./Value");
                List<String> arrVal = new List<String>();
                ExpressionValue exValue = new ExpressionValue();

                foreach (XmlNode xelComment in SelectedFilterValues)
                {
                    if (xelComment.Attributes["Value"] != null)
                    {
                        arrVal.Add(xelComment.Attributes["Value"].Value);
                        // A missing ValueType defaults to Value; an unknown type name makes
                        // Enum.Parse throw, and the same expression string twice under one column
                        // throws on Add.
                        ExpressionType exType = ExpressionType.Value;
                        if (xelComment.Attributes["ValueType"] != null)
                        {

                            exType = (ExpressionType)Enum.Parse(typeof(ExpressionType), xelComment.Attributes["ValueType"].Value);
                        }
                        exValue.ExpressionList.Add(xelComment.Attributes["Value"].Value, exType);
                    }
                }
                if (xel.Attributes["Name"] != null)
                {
                    this.ExpressionValue.Add(xel.Attributes["Name"].Value, exValue);
                }
            }
            XmlNodeList AggregationFilterValues = objXmlEleComponent.SelectNodes("./Filter/AggregationFilterValues/ColumnName");
            foreach (XmlNode xel in AggregationFilterValues)
            {
                XmlNodeList SelectedFilterValues = xel.SelectNodes("./Value");
                List<string> arrVal = new List<string>();
                foreach (XmlNode xelComment in SelectedFilterValues)
                {
                    if (xelComment.Attributes["Value"] != null)
                    {
                        arrVal.Add(xelComment.Attributes["Value"].Value);
                    }
                }
                if (xel.Attributes["Name"] != null)
                {
                    AggregationValue.Add(xel.Attributes["Name"].Value, arrVal);
                }
            }
            // Filtering columns must load before the quick filters below, which are kept only if
            // one of these columns has a matching FilterKeyName.
            XmlNodeList FilteringFactColumnsNodes = objXmlEleComponent.SelectNodes("./Filter/FilteringFactColumns/Column");
            foreach (XmlNode xnode in FilteringFactColumnsNodes)
            {
                FactColumn fv = new FactColumn();
                fv.Load((XmlElement)xnode);
                FilteringFactColumns.Add(fv);
            }

            // IsEmpty is true for an element in short form with no content; only otherwise is
            // OpenQuickFilters replaced by a new list, so for an empty element the existing list
            // stays.
            if (!objXmlEleComponent.IsEmpty)
            {
                XmlNodeList OpenQuickFiltersList = objXmlEleComponent.SelectNodes("./Filter/OpenQuickFilter/QuickFilterFC");
                OpenQuickFilters = new List<QuickFilterState>();
                foreach (XmlNode xnode in OpenQuickFiltersList)
                {
                    QuickFilterState QFstate = new QuickFilterState();
                    // Name and View are read without null checks, so each QuickFilterFC element
                    // must carry both attributes.
                    QFstate.QFName = xnode.Attributes["Name"].Value;
                    string viewType = xnode.Attributes["View"].Value;
                    if (viewType != null)
                    {

                        // Names map to the enum member of the same name, except that
                        // RangeBarString maps to Include and any unknown name falls back to
                        // COMPLEX.
                        switch (viewType)
                        {
                            case ("Include"):
                                QFstate.QFView = QuickFilterCurrentView.Include;
                                break;
                            case ("Exclude"):
                                QFstate.QFView = QuickFilterCurrentView.Exclude;
                                break;
                            case ("SingleValue"):
                                QFstate.QFView = QuickFilterCurrentView.SingleValue;
                                break;
                            case ("RangeBarString"):
                                QFstate.QFView = QuickFilterCurrentView.Include;
                                break;
                            case ("RangeBarNumericORDate"):
                                QFstate.QFView = QuickFilterCurrentView.RangeBarNumericORDate;
                                break;
                            case ("AtMin"):
                                QFstate.QFView = QuickFilterCurrentView.AtMin;
                                break;
                            case ("AtMax"):
                                QFstate.QFView = QuickFilterCurrentView.AtMax;
                                break;
                            case ("COMPLEX"):
                                QFstate.QFView = QuickFilterCurrentView.COMPLEX;
                                break;
                            default:
                                QFstate.QFView = QuickFilterCurrentView.COMPLEX;
                                break;
                        }
                    }
                    else
                        QFstate.QFView = QuickFilterCurrentView.COMPLEX;

                    // The state is kept only if some filtering column's FilterKeyName equals its
                    // name; otherwise it is read and discarded.
                    var FC = FilteringFactColumns.FirstOrDefault(f => f.FilterKeyName() == QFstate.QFName);
                    if (FC != null)
                        OpenQuickFilters.Add(QFstate);
                }
            }

            XmlNodeList ReferrencedAggregationFactColumnList = objXmlEleComponent.SelectNodes("./Filter/RefAggFactColumns/FilterKeyRefFCPair");
            foreach (XmlNode xnode in ReferrencedAggregationFactColumnList)
            {
                string filterKey = string.Empty;
                FactColumn refAggFC = null;
                if (xnode.Attributes["Name"] != null)
                {
                    filterKey = xnode.Attributes["Name"].Value;
                }
                // A pair is kept only when it has a non-empty Name and a Column child; otherwise a
                // column loaded from it is dropped.
                XmlElement xmlAggFactColumn = (XmlElement)xnode.SelectSingleNode("./Column");
                if (xmlAggFactColumn != null)
                {
                    refAggFC = new FactColumn();
                    refAggFC.Load(xmlAggFactColumn);
                }
                if (!String.IsNullOrEmpty(filterKey) && refAggFC != null)
                {
                    ReferrencedAggregationFactColumns.Add(filterKey, refAggFC);
                }
            }

            XmlNodeList IncludeExclude = objXmlEleComponent.SelectNodes("./Filter/IncludeORExclude/ColumnName");
            foreach (XmlNode xel in IncludeExclude)
            {
                XmlNodeList SelectedFilterValues = xel.SelectNodes("./Value");
                List<string> arrVal = new List<string>();
                foreach (XmlNode xelComment in SelectedFilterValues)
                {
                    if (xelComment.Attributes["Value"] != null)
                    {
                        arrVal.Add(xelComment.Attributes["Value"].Value);
                    }
                }
                if (xel.Attributes["Name"] != null)
                {
                    this.IncludeExclude.Add(xel.Attributes["Name"].Value, arrVal);
                }
            }

            // The null-conditional reads make a missing ViewGuid or ViewFF element leave the field
            // as it was, null on a fresh instance, in which case SessionID throws and the
            // table-name methods get no view name.
            XmlNode xmlViewGuid = objXmlEleComponent.SelectSingleNode("./Filter/ViewGuid");
            if (xmlViewGuid?.Attributes["ViewGuid"] != null)
            {
                m_ViewGuid = xmlViewGuid.Attributes["ViewGuid"].Value;
            }

            XmlNode xmlViewFilterFact = objXmlEleComponent.SelectSingleNode("./Filter/ViewFF");
            if (xmlViewFilterFact?.Attributes["VFFTableName"] != null)
            {
                m_ViewFilterFact = xmlViewFilterFact.Attributes["VFFTableName"].Value;
            }

            XmlNode xmlColumnFilterFacts = objXmlEleComponent.SelectSingleNode("./Filter/ColumnFFList");
            if (xmlColumnFilterFacts != null)
            {
                // Each CFFTableName needs both Key and Value attributes, read without null checks.
                XmlNodeList ColumnFilterFactsList = xmlColumnFilterFacts.SelectNodes("./CFFTableName");
                foreach (XmlNode xnode in ColumnFilterFactsList)
                {
                    ColumnFilterFacts.Add(xnode.Attributes["Key"].Value, xnode.Attributes["Value"].Value);
                }
            }

            XmlNode xmlSharedFilterFacts = objXmlEleComponent.SelectSingleNode("./Filter/SharedFFList");
            if (xmlSharedFilterFacts != null)
            {
                XmlNodeList SharedFilterFactsList = xmlSharedFilterFacts.SelectNodes("./SFFTableName");
                foreach (XmlNode xnode in SharedFilterFactsList)
                {
                    SharedFilterFacts.Add(xnode.Attributes["Key"].Value, xnode.Attributes["Value"].Value);
                }
            }

            XmlNode xmlValueSelectionTypeNode = objXmlEleComponent.SelectSingleNode("./Filter/FilterValueSelectionList");
            if (xmlValueSelectionTypeNode != null)
            {
                XmlNodeList xmlValueSelectionTypeList = xmlValueSelectionTypeNode.SelectNodes("./FilterValueSelection");
                foreach (XmlNode xmlValueSelecitonTypeItem in xmlValueSelectionTypeList)
                {
                    // Enum.Parse throws on a name that is not a ValueSelectionType member, and the
                    // Value and Key attributes must both be present.
                    ValueSelectionType valueTypeItem = (ValueSelectionType)Enum.Parse(typeof(ValueSelectionType), xmlValueSelecitonTypeItem.Attributes["Value"].Value);
                    FilterValueSelectionType.Add(xmlValueSelecitonTypeItem.Attributes["Key"].Value, valueTypeItem);
                }
            }

            // Same ColumnName and Value layout as the aggregation section, with nameless columns
            // dropped.
            XmlNodeList MissingValuesforSharedFCList = objXmlEleComponent.SelectNodes("./Filter/MissingValuesforSharedFC/ColumnName");
            foreach (XmlNode xel in MissingValuesforSharedFCList)
            {
                XmlNodeList SelectedValues = xel.SelectNodes("./Value");
                List<string> arrVal = new List<string>();
                foreach (XmlNode xelComment in SelectedValues)
                {
                    if (xelComment.Attributes["Value"] != null)
                    {
                        arrVal.Add(xelComment.Attributes["Value"].Value);
                    }
                }
                if (xel.Attributes["Name"] != null)
                {
                    MissingValuesforSharedFC.Add(xel.Attributes["Name"].Value, arrVal);
                }
            }

            XmlNodeList SharedFCJoiningDSNodes = objXmlEleComponent.SelectNodes("./Filter/SharedFCJoiningDS/Column");
            foreach (XmlNode xnode in SharedFCJoiningDSNodes)
            {
                FactColumn fv = new FactColumn();
                fv.Load((XmlElement)xnode);
                SharedFCJoiningDS.Add(fv);
            }

        }
        /// <summary>
        /// To compare two filters
        /// </summary>
        /// <param name="objFilter">Filter object to be compared</param>
        /// <returns>True if the filters are same, false else</returns>
        public bool Compare(Filter objFilter)
        {
            // FilterValue arrays are copied into lists so the list overload of ValueModified can
            // compare them; in every call below objFilter supplies the first argument and this
            // instance the second.
            Dictionary<string, List<string>> PrevDicValues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> CurrentDicValues = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, string[]> keyValue in objFilter.FilterValue)
            {
                PrevDicValues.Add(keyValue.Key, keyValue.Value.ToList());
            }
            foreach (KeyValuePair<string, string[]> keyValue in FilterValue)
            {
                CurrentDicValues.Add(keyValue.Key, keyValue.Value.ToList());
            }
            // Checks stop at the first difference. Only business filters, filter values,
            // expressions, aggregations, include/exclude flags and filtering columns decide the
            // result; conditions, selection types, filter-fact names, quick filters and the view
            // fields are not compared.
            if (ValueModified(objFilter.BizFilter, BizFilter))
                return false;
            // Values are compared position by position, so the same values in another order count
            // as a change: A,B against B,A makes Compare return false.
            if (ValueModified(PrevDicValues, CurrentDicValues))
                return false;
            if (ValueModified(objFilter.ExpressionValue, this.ExpressionValue))
                return false;
            if (ValueModified(objFilter.AggregationValue, AggregationValue))
                return false;
            if (ValueModified(objFilter.IncludeExclude, IncludeExclude))
                return false;
            // Columns, unlike values, are compared by GUID membership, so their order does not
            // matter.
            if (FilterColumnsModified(objFilter.FilteringFactColumns))
                return false;
            return true;
        }

        /// <summary>
        /// Check whether there is any change in values of key
        /// </summary>
        /// <param name="CurrentDicValues"> Dictionary of key and values indicating current filter value</param>
        /// <param name="PrevDicValues">Dictionary of key and values indicating  previous filter value</param>
        /// <returns>True if there is modification, false else</returns>
        private bool ValueModified(Dictionary<string, ExpressionValue> CurrentDicValues, Dictionary<string, ExpressionValue> PrevDicValues)
        {
            // A differing key count decides at once; otherwise every key of the first dictionary
            // must exist in the second with the same number of expressions and the same string at
            // each index of GetExpressionList. Expression types are not compared.
            bool ValueModified = false;
            if (PrevDicValues.Count != CurrentDicValues.Count)
            {
                ValueModified = true;
            }
            else
            {
                foreach (string KeyStr in CurrentDicValues.Keys)
                {
                    if (PrevDicValues.ContainsKey(KeyStr))
                    {
                        if (PrevDicValues[KeyStr].GetExpressionList().Count != CurrentDicValues[KeyStr].GetExpressionList().Count)
                        {
                            ValueModified = true;
                            break;
                        }
                        else
                        {
                            for (int i = 0; i < PrevDicValues[KeyStr].GetExpressionList().Count; i++)
                            {
                                if (PrevDicValues[KeyStr].GetExpressionList()[i] != CurrentDicValues[KeyStr].GetExpressionList()[i])
                                {
                                    ValueModified = true;
                                    // This break leaves only the index loop; the foreach goes on
                                    // to later keys, but nothing resets the flag, so the result
                                    // stays true.
                                    break;
                                }
                            }
                        }


                    }
                    else
                    {
                        ValueModified = true;
                        break;
                    }
                }
            }
            return ValueModified;
        }

        /// <summary>
        /// Check whether there is any change in values of key
        /// </summary>
        /// <param name="currentDicValues">Dictionary of key and values indicating  previous filter value</param>
        /// <param name="prevDicValues">Dictionary of key and values indicating current filter value</param>
        /// <returns>True if there is modification, false else</returns>
        private bool ValueModified(Dictionary<string, List<string>> currentDicValues, Dictionary<string, List<string>> prevDicValues)
        {
            // Same walk as the ExpressionValue overload: key count, then per key the list length
            // and each string by index with ordinal equality. With equal key counts and every key
            // of one side found in the other, a false result means both sides have the same key
            // set.
            bool blnValueModified = false;
            if (prevDicValues.Count != currentDicValues.Count)
            {
                blnValueModified = true;
            }
            else
            {
                foreach (string key in currentDicValues.Keys)
                {
                    if (prevDicValues.ContainsKey(key))
                    {
                        if (prevDicValues[key].Count != currentDicValues[key].Count)
                        {
                            blnValueModified = true;
                            break;
                        }
                        else
                        {
                            for (int i = 0; i < prevDicValues[key].Count; i++)
                            {
                                if (prevDicValues[key][i] != currentDicValues[key][i])
                                {
                                    blnValueModified = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        blnValueModified = true;
                        break;
                    }
                }
            }
            return blnValueModified;
        }

        private bool ValueModified(Dictionary<string, List<BusinessFilter>> currentDicValues, Dictionary<string, List<BusinessFilter>> prevDicValues)
        {
            // Same per-key, per-index walk for business filter lists, comparing elements with the
            // != operator as BusinessFilter defines it, so reordering a column's business filters
            // counts as a change.
            bool blnValueModified = false;
            if (prevDicValues.Count != currentDicValues.Count)
            {
                blnValueModified = true;
            }
            else
            {
                foreach (string key in currentDicValues.Keys)
                {
                    if (prevDicValues.ContainsKey(key))
                    {
                        if (prevDicValues[key].Count != currentDicValues[key].Count)
                        {
                            blnValueModified = true;
                            break;
                        }
                        else
                        {
                            for (int i = 0; i < prevDicValues[key].Count; i++)
                            {
                                if (prevDicValues[key][i] != currentDicValues[key][i])
                                {
                                    blnValueModified = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        blnValueModified = true;
                        break;
                    }
                }
            }
            return blnValueModified;
        }
        /// <summary>
        /// Checks whether the filter Columns are modified.
        /// </summary>
        /// <param name="FilteringColumns">Filtering columns to be compared with current value.</param>
        /// <returns>True if the filtering columns are modified, false else</returns>
        private bool FilterColumnsModified(MirandaList<FactColumn> filteringColumns)
        {
            // Equal counts plus every passed column's GUID found in this list mean no change.
            // SingleOrDefault throws InvalidOperationException if this list holds two columns with
            // the same GUID, so GUIDs must be unique here.
            bool blnFilterColumnsModified = false;
            if (FilteringFactColumns.Count != filteringColumns.Count)
            {
                blnFilterColumnsModified = true;
            }
            else
            {
                foreach (FactColumn objFactColumn in filteringColumns)
                {
                    if (FilteringFactColumns.SingleOrDefault(f => f.GUID == objFactColumn.GUID) == null)
                    {
                        blnFilterColumnsModified = true;
                        break;
                    }
                }
            }
            return blnFilterColumnsModified;
        }

        /// <summary>
        /// Determines whether all the values of the filter are selected, is possible when the number of discrete values is less than the max number to be shown 
        /// </summary>
        /// <param name="filterKey">Filter Key</param>
        public bool SelectAllValues(String filterKey, int distinctValueCnt)
        {
            // Both the selection type and the include/exclude entry must exist for the key, or the
            // result is false. FilterValue is indexed only past the short-circuit tests, but it
            // must then hold the key or a KeyNotFoundException follows.
            if (!FilterValueSelectionType.ContainsKey(filterKey) || !IncludeExclude.ContainsKey(filterKey))
                return false;

            bool bAllSelected = false;
            // Element 0 is the exclude flag; Convert.ToBoolean accepts True or False in any case
            // and throws on other text.
            bool bExcludeSelected = Convert.ToBoolean(IncludeExclude[filterKey][0]);
            ValueSelectionType valueSelectionType = FilterValueSelectionType[filterKey];
            if (!bExcludeSelected)
            {
                // When including, all values count as selected for allValues, which never reads
                // FilterValue, or for includeSelectedValues whose first value is All.
                if (valueSelectionType == ValueSelectionType.allValues || ((valueSelectionType == ValueSelectionType.includeSelectedValues && FilterValue[filterKey].Length > 0 && FilterValue[filterKey][0] == "All")))
                {
                    bAllSelected = true;
                }
            }
            else
            {
                // When excluding, all is reported for excludeAllValues with All first, or when the
                // value count equals distinctValueCnt: flag True with five listed values and
                // distinctValueCnt 5 gives true, while four values give false unless the first
                // rule applies.
                if ((valueSelectionType == ValueSelectionType.excludeAllValues && FilterValue[filterKey].Length > 0 && FilterValue[filterKey][0] == "All") || (FilterValue[filterKey].Length == distinctValueCnt))
                {
                    bAllSelected = true;
                }
            }
            return bAllSelected;
        }

        /// <summary>
        /// Creates a copy of the present filter 
        /// </summary>
        /// <returns>New Filter cloned</returns>
        public object Clone()
        {
            // Builds a new Filter field by field, giving it new containers for every collection so
            // later edits to the copy leave the source's collections alone.
            Filter objFilter = new Filter();
            objFilter.AggregationValue = this.GetDictionaryClone(AggregationValue);
            objFilter.ExpressionValue = GetDictionaryClone(ExpressionValue);
            // FilterValue arrays are copied element by element into new arrays, keeping their
            // length and any null slots.
            objFilter.FilterValue = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, string[]> keyValue in FilterValue)
            {
                string[] colValues = new string[keyValue.Value.Length];
                int i = 0;
                foreach (string colValue in keyValue.Value)
                {
                    colValues[i++] = colValue;
                }
                objFilter.FilterValue.Add(keyValue.Key, colValues);
            }
            // GetDictionaryClone drops null list entries, so a list holding A, null, B comes back
            // as A, B and later indexes shift by one.
            objFilter.IncludeExclude = GetDictionaryClone(IncludeExclude);
            // Plain string and enum dictionaries are copied through the Dictionary copy
            // constructor.
            objFilter.FilterConditions = new Dictionary<string, string>(FilterConditions);
            objFilter.ColumnFilterFacts = new Dictionary<string, string>(ColumnFilterFacts);
            objFilter.SharedFilterFacts = new Dictionary<string, string>(SharedFilterFacts);
            objFilter.FilterValueSelectionType = new Dictionary<string, ValueSelectionType>(FilterValueSelectionType);
            objFilter.m_ViewFilterFact = m_ViewFilterFact;
            objFilter.m_ViewGuid = m_ViewGuid;
            foreach (FactColumn objFactCol in FilteringFactColumns)
            {
                objFilter.FilteringFactColumns.Add((FactColumn)objFactCol.Clone());
            }
            // These FactColumn objects are shared with the source, unlike the filtering and
            // shared-joining columns, which are cloned.
            foreach (KeyValuePair<string, FactColumn> objKeyValuePair in ReferrencedAggregationFactColumns)
            {
                objFilter.ReferrencedAggregationFactColumns.Add(objKeyValuePair.Key, objKeyValuePair.Value);
            }
            // Quick filter states and business filters are cloned one by one, so the copy can
            // change their views and contents independently.
            foreach (QuickFilterState qfstate in OpenQuickFilters)
            {
                objFilter.OpenQuickFilters.Add((QuickFilterState)qfstate.Clone());
            }
            //Clone biz Filters
            foreach (KeyValuePair<string, List<BusinessFilter>> keyValue in BizFilter)
            {
                List<BusinessFilter> businessFilters = new List<BusinessFilter>();
                foreach(BusinessFilter bfItem in keyValue.Value)
                {
                    businessFilters.Add((BusinessFilter)bfItem.Clone());
                }
                objFilter.BizFilter.Add(keyValue.Key, businessFilters);
            }
            objFilter.MissingValuesforSharedFC = GetDictionaryClone(MissingValuesforSharedFC);
            foreach (FactColumn objFactCol in SharedFCJoiningDS)
            {
                objFilter.SharedFCJoiningDS.Add((FactColumn)objFactCol.Clone());
            }
            objFilter.CaseSensitive = CaseSensitive;
            return objFilter;
        }
        /// <summary>
        /// Creating a copy of single dictionary - along with rest 
        /// </summary>
        /// <param name="dictionary">Dictionary to be cloned</param>
        /// <returns>Cloned dictionary</returns>
        private Dictionary<string, List<string>> GetDictionaryClone(Dictionary<string, List<string>> dictionary)
        {
            // New dictionary and new list for every key; null elements are skipped, so list
            // lengths can shrink.
            Dictionary<string, List<string>> clonedDictionary = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, List<string>> keyValue in dictionary)
            {
                List<String> arrVal = new List<String>();
                foreach (String str in keyValue.Value)
                {
                    if (str != null)
                        arrVal.Add((String)str.Clone());
                }
                clonedDictionary.Add((String)keyValue.Key.Clone(), arrVal);
            }
            return clonedDictionary;
        }

        /// <summary>
        /// Creating a copy of single dictionary 
        /// </summary>
        /// <param name="dictionary">Dictionary to be cloned</param>
        /// <returns>Cloned dictionary</returns>
        private Dictionary<string, ExpressionValue> GetDictionaryClone(Dictionary<string, ExpressionValue> dictionary)
        {
            // Rebuilds each ExpressionValue in GetExpressionList order, taking each type from
            // ExpressionList under the same string, and hands the new dictionary to the
            // ExpressionValue constructor; a string listed twice would throw on Add.
            Dictionary<string, ExpressionValue> clonedDictionary = new Dictionary<string, ExpressionValue>();
            foreach (KeyValuePair<string, ExpressionValue> keyValue in dictionary)
            {

                Dictionary<string, ExpressionType> exValue = new Dictionary<string, ExpressionType>();

                for (int i = 0; i < keyValue.Value.GetExpressionList().Count; i++)
                {
                    exValue.Add((String)keyValue.Value.GetExpressionList()[i].Clone(), keyValue.Value.ExpressionList[keyValue.Value.GetExpressionList()[i]]);
                }

                ExpressionValue clonedExValue = new ExpressionValue(exValue);

                clonedDictionary.Add((String)keyValue.Key.Clone(), clonedExValue);
            }
            return clonedDictionary;
        }

        /// <summary>
        /// Create a copy of the Exsisting Filter Class
        /// </summary>
        /// <param name="imdb">IMDB interface for DataBase communications</param>
        /// <param name="newGuid">Guid for the copy</param>
        /// <param name="newDatasetFactName">New Datsetname</param>
        /// <returns>Copy Of the Filter Class</returns>
        public Filter CreateCopy(IIMDBInterface imdb, Guid newGuid, String newDatasetFactName)
        {
            // Clone first, then give the copy its own view Guid and VFF name; the source's names
            // stay unchanged.
            Filter objFilter = (Filter)Clone();
            objFilter.SetViewFilterFact(newGuid, newDatasetFactName);

            // Loops over the source's dictionaries while writing into the copy's separate ones, so
            // the enumeration is not disturbed. Every occurrence of the old underscore Guid text
            // in a table name becomes the new one; string.Replace throws if the source's
            // m_ViewGuid is null.
            foreach (KeyValuePair<string, string> keyvalue in ColumnFilterFacts)
            {
                string strNewViewName = keyvalue.Value.Replace(m_ViewGuid, objFilter.m_ViewGuid);
                objFilter.ColumnFilterFacts[keyvalue.Key] = strNewViewName;
            }

            foreach (KeyValuePair<string, string> keyvalue in SharedFilterFacts)
            {
                string strNewViewName = keyvalue.Value.Replace(m_ViewGuid, objFilter.m_ViewGuid);
                objFilter.SharedFilterFacts[keyvalue.Key] = strNewViewName;
            }

            // Table copies are requested only when some filter-fact name exists; imdb receives the
            // source and then the renamed copy.
            if (ColumnFilterFacts.Count + SharedFilterFacts.Count > 0)
            {
                imdb.CreateFilterFactTableCopy(this, objFilter);
            }
            return objFilter;
        }

        /// <summary>
        /// Set the viewfilterfact
        /// </summary>
        /// <param name="ViewGuid">ViewGuid</param>
        /// <param name="KeyDatasetName">KeyDatasetName</param>
        public void SetViewFilterFact(Guid ViewGuid, String KeyDatasetName)
        {
            // Hyphens become underscores so the Guid can sit inside table names; with dataset
            // Sales the result is VFF_Sales_ followed by the underscored Guid, and SessionID
            // reverses the replacement.
            m_ViewGuid = ViewGuid.ToString().Replace("-", "_");
            m_ViewFilterFact = String.Format("VFF_{0}_{1}", KeyDatasetName, m_ViewGuid);
        }

        /// <summary>
        /// Get CFF table name.
        /// </summary>
        public string GetCFFTableName(FactColumn factColumn)
        {
            // Joins ViewFilterFact, InternalName and DateViewOption with underscores, then
            // replaces any hyphen left anywhere in the name; string.Format renders a null
            // ViewFilterFact as empty text, so without SetViewFilterFact the name starts with
            // CFF__.
            return string.Format("CFF_{0}_{1}_{2}", ViewFilterFact, factColumn.InternalName, factColumn.DateViewOption.ToString()).Replace("-", "_");
        }

        /// <summary>
        /// Get Shared CFF table name.
        /// </summary>
        /// <param name="unSharedFcKey">Unshared filter key.</param>
        public string GetSharedCFFTableName(String unSharedFcKey)
        {
            // The key is inserted as given, with no hyphen replacement, unlike GetCFFTableName.
            return String.Format("SCFF_{0}_{1}", ViewFilterFact, unSharedFcKey);
        }

        /// <summary>
        /// Method to update the filter columns on FC deletion.
        /// </summary>
        /// <param name="FC">FC to be deleted.</param>
        public void UpdateColumSelectionFiltersOnFactColumnRemove(FactColumn FC)
        {
            // The key is FilterKeyName unless the column maps to a domain column, in which case
            // the parsed domain column name is used instead.
            String FilterKey = FC.FilterKeyName();
            if (FC.MappedDomainColumn != null)
            {
                FilterKey = FC.MappedDomainColumn.Properties.ColumnName.parseForInternalName();
            }
            // Values, expressions, business filters, aggregations and include/exclude flags for
            // the key are removed; the selection type and referenced aggregation column for the
            // key are left in place.
            if (FilterValue.ContainsKey(FilterKey))
            {
                FilterValue.Remove(FilterKey);
            }
            if (ExpressionValue.ContainsKey(FilterKey))
            {
                ExpressionValue.Remove(FilterKey);
            }
            if (BizFilter.ContainsKey(FilterKey))
            {
                BizFilter.Remove(FilterKey);
            }
            if (AggregationValue.ContainsKey(FilterKey))
            {
                AggregationValue.Remove(FilterKey);
            }
            if (IncludeExclude.ContainsKey(FilterKey))
            {
                IncludeExclude.Remove(FilterKey);
            }
            // Only the first column whose FriendlyName matches ignoring case is removed; the
            // second Find repeats the search to get that same item.
            if (FilteringFactColumns.Find(f => f.FriendlyName.ToUpper() == FC.FriendlyName.ToUpper()) != null)
            {
                FilteringFactColumns.Remove(FilteringFactColumns.Find(f => f.FriendlyName.ToUpper() == FC.FriendlyName.ToUpper()));
            }
            // Built in the same format as getCFFKey, so it targets the condition entry keyed for
            // this column.
            String strCFFKey = FC.ParentFactName + "_" + FC.InternalName + "_" + FC.DateViewOption.ToString();
            if (FilterConditions.ContainsKey(strCFFKey))
            {
                FilterConditions.Remove(strCFFKey);
            }
        }

        /// <summary>
        /// Method to update the filter columns on FC edit.
        /// </summary>
        public void UpdateColumSelectionFiltersOnFactColumnChange(FactColumn OldFC, FactColumn NewFC)
        {
            // Both keys are resolved as in UpdateColumSelectionFiltersOnFactColumnRemove. The
            // rename phase runs only when the keys differ, the reset phase below whenever the data
            // type changes, and one call can run both.
            String OldFCFilterKey = OldFC.FilterKeyName();
            String NewFCFilterKey = NewFC.FilterKeyName();
            if (OldFC.MappedDomainColumn != null)
            {
                OldFCFilterKey = OldFC.MappedDomainColumn.Properties.ColumnName.parseForInternalName();
            }
            if (NewFC.MappedDomainColumn != null)
            {
                NewFCFilterKey = NewFC.MappedDomainColumn.Properties.ColumnName.parseForInternalName();
            }
            if (NewFCFilterKey != OldFCFilterKey)
            {
                // Each entry moves to the new key by Add then Remove; Add throws ArgumentException
                // if the new key is already taken, leaving the dictionaries handled before it
                // already moved.
                if (FilterValue.ContainsKey(OldFCFilterKey))
                {
                    FilterValue.Add(NewFCFilterKey, FilterValue[OldFCFilterKey]);
                    FilterValue.Remove(OldFCFilterKey);
                }
                if (BizFilter.ContainsKey(OldFCFilterKey))
                {
                    BizFilter.Add(NewFCFilterKey, BizFilter[OldFCFilterKey]);
                    BizFilter.Remove(OldFCFilterKey);
                }
                if (AggregationValue.ContainsKey(OldFCFilterKey))
                {
                    AggregationValue.Add(NewFCFilterKey, AggregationValue[OldFCFilterKey]);
                    AggregationValue.Remove(OldFCFilterKey);
                }
                if (ExpressionValue.ContainsKey(OldFCFilterKey))
                {
                    ExpressionValue.Add(NewFCFilterKey, ExpressionValue[OldFCFilterKey]);
                    ExpressionValue.Remove(OldFCFilterKey);

                    // Bracketed column references in the moved expressions are rewritten, a date
                    // column being referenced as InternalName_DateViewOption. A non-date column
                    // renamed from Amt to Amount turns [Amt] > 10 into [Amount] > 10, and Replace
                    // catches every occurrence.
                    String strNewFCToUpdate = "[" + NewFC.InternalName + "]";
                    if (NewFC.DataType == DataType.Date || NewFC.DataType == DataType.Date)
                    {
                        strNewFCToUpdate = "[" + NewFC.InternalName + "_" + NewFC.DateViewOption + "]";
                    }

                    String strOldFCToUpdate = "[" + OldFC.InternalName + "]";
                    if (OldFC.DataType == DataType.Date || OldFC.DataType == DataType.Date)
                    {
                        strOldFCToUpdate = "[" + OldFC.InternalName + "_" + OldFC.DateViewOption + "]";
                    }

                    // Each string of GetExpressionList is written back through its indexer at the
                    // same position.
                    for (int i = 0; i < ExpressionValue[NewFCFilterKey].GetExpressionList().Count; i++)
                    {
                        ExpressionValue[NewFCFilterKey].GetExpressionList()[i] = ExpressionValue[NewFCFilterKey].GetExpressionList()[i].Replace(strOldFCToUpdate, strNewFCToUpdate);
                    }
                }
                if (IncludeExclude.ContainsKey(OldFCFilterKey))
                {
                    IncludeExclude.Add(NewFCFilterKey, IncludeExclude[OldFCFilterKey]);
                    IncludeExclude.Remove(OldFCFilterKey);
                }
                if (FilterValueSelectionType.ContainsKey(OldFCFilterKey))
                {
                    FilterValueSelectionType.Add(NewFCFilterKey, FilterValueSelectionType[OldFCFilterKey]);
                    FilterValueSelectionType.Remove(OldFCFilterKey);
                }
                // The old column is removed by GUID and the new one added unless a column with its
                // FriendlyName, ignoring case, is already listed; SingleOrDefault throws if two
                // columns share the old GUID.
                if (FilteringFactColumns.SingleOrDefault(f => f.GUID == OldFC.GUID) != null)
                {
                    FilteringFactColumns.Remove(FilteringFactColumns.SingleOrDefault(f => f.GUID == OldFC.GUID));
                }
                if (FilteringFactColumns.FirstOrDefault(fc => fc.FriendlyName.ToUpper() == NewFC.FriendlyName.ToUpper()) == null)
                {
                    FilteringFactColumns.Add(NewFC);
                }
            }

            // On a data-type change, existing settings under the new key are reset to defaults
            // rather than kept, and keys with no entry stay absent. The key here comes from
            // FilterKeyName, without the domain-column lookup used above.
            if (OldFC.DataType != NewFC.DataType)
            {
                NewFCFilterKey = NewFC.FilterKeyName();

                // Defaults are values All, selection allValues, one All expression of type Value,
                // aggregation None and include/exclude false,false; business filters for the key
                // are dropped.
                if (FilterValue.ContainsKey(NewFCFilterKey))
                {
                    FilterValue.Remove(NewFCFilterKey);
                    FilterValue.Add(NewFCFilterKey, new String[] { "All" });
                }
                if (BizFilter.ContainsKey(NewFCFilterKey))
                {
                    BizFilter.Remove(NewFCFilterKey);
                }
                if (FilterValueSelectionType.ContainsKey(NewFCFilterKey))
                {
                    FilterValueSelectionType.Remove(NewFCFilterKey);
                    FilterValueSelectionType.Add(NewFCFilterKey, ValueSelectionType.allValues);
                }

                if (ExpressionValue.ContainsKey(NewFCFilterKey))
                {
                    ExpressionValue.Remove(NewFCFilterKey);

                    List<String> arrVal = new List<String>();
                    arrVal.Add("All");
                    Dictionary<string, ExpressionType> exValue = new Dictionary<string, ExpressionType>();

                    foreach (string colValue in arrVal)
                    {
                        exValue.Add(colValue, ExpressionType.Value);

                    }
                    ExpressionValue clonedExValue = new ExpressionValue(exValue);

                    ExpressionValue.Add(NewFCFilterKey, clonedExValue);
                }
                if (AggregationValue.ContainsKey(NewFCFilterKey))
                {
                    AggregationValue.Remove(NewFCFilterKey);
                    List<String> arrVal = new List<String>();
                    arrVal.Add("None");
                    AggregationValue.Add(NewFCFilterKey, arrVal);
                }
                if (IncludeExclude.ContainsKey(NewFCFilterKey))
                {
                    IncludeExclude.Remove(NewFCFilterKey);
                    List<String> arrVal = new List<String>();
                    arrVal.Add("false");
                    arrVal.Add("false");
                    IncludeExclude.Add(NewFCFilterKey, arrVal);
                }
                // The old column is swapped for the new one only if a column with the old GUID is
                // still listed, which after the rename phase holds only for a column carrying that
                // same GUID.
                if (FilteringFactColumns.SingleOrDefault(f => f.GUID == OldFC.GUID) != null)
                {
                    FilteringFactColumns.Remove(FilteringFactColumns.SingleOrDefault(f => f.GUID == OldFC.GUID));
                    FilteringFactColumns.Add(NewFC);
                }
            }
        }

        /// <summary>
        /// Method to Update Column Selection on Referrenced aggregated Column  edit.
        /// </summary>
        /// <param name="filterclass">Current Filter.</param>
        /// <param name="refAggregatedFCOld">Old Metric.</param>
        /// <param name="refAggregatedFCNew">New Metric.</param>
        public void UpdateColumSelectionFiltersOnReferrencedAggregatedFCEdit(Filter filterclass, FactColumn refAggregatedFCOld, FactColumn refAggregatedFCNew)
        {
            //FilterKey,FilterValue
            for (int i = 0; i < filterclass.ReferrencedAggregationFactColumns.Keys.Count; i++)
            {
                //get the FactColumn  
                var AggregationColumn = filterclass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.FriendlyName.ToUpper() == refAggregatedFCOld.FriendlyName.ToUpper()).Value;


                // Works on filterclass, not this instance. The loop runs once per entry, and each
                // pass takes the first entry whose column FriendlyName equals the old one ignoring
                // case; with no match FirstOrDefault yields a default pair whose Value is null,
                // and the pass does nothing.
                if (AggregationColumn != null)
                {
                    //get the Filter Key 
                    var strKey = filterclass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.FriendlyName.ToUpper() == AggregationColumn.FriendlyName.ToUpper()).Key;
                    #region Update GroupBy/Where Clause
                    // Element 0 of the aggregation list for the key must exist. For GROUP BY,
                    // spaces become slashes and the text is split, so index 6 is the seventh
                    // space-separated token; if it names the old column, ignoring case, every
                    // occurrence of it in the clause is replaced with the new InternalName.
                    if (filterclass.AggregationValue[strKey][0].Contains("GROUP BY"))
                    {
                        var arrayOf_FilterClause = filterclass.AggregationValue[strKey][0].Replace(" ", "/").Split('/');
                        if (arrayOf_FilterClause[6].ToUpper() == refAggregatedFCOld.InternalName.ToUpper())
                        {
                            filterclass.AggregationValue[strKey][0] = filterclass.AggregationValue[strKey][0].Replace(arrayOf_FilterClause[6], refAggregatedFCNew.InternalName);
                        }

                    }
                    else if (filterclass.AggregationValue[strKey][0].Contains("WHERE"))
                    {
                        //Condition should be of structure []=''
                        var WhereClause = filterclass.AggregationValue[strKey][0].Replace("WHERE", "");
                        // For WHERE the column is the text between the first [ and the first ]:
                        // WHERE [Amt]='5' leaves [ at 1 and ] at 5, so length is 4 and
                        // Substring(2, 3) gives Amt.
                        var length = WhereClause.IndexOf(']') - WhereClause.IndexOf('[');
                        var ColumnNameInCondition = WhereClause.Substring(WhereClause.IndexOf('[') + 1, length - 1).Trim();

                        if (ColumnNameInCondition.ToUpper() == refAggregatedFCOld.InternalName.ToUpper())
                        {
                            filterclass.AggregationValue[strKey][0] = filterclass.AggregationValue[strKey][0].Replace(ColumnNameInCondition, refAggregatedFCNew.InternalName);
                        }
                    }

                    #endregion
                    // The entry keeps its key but now points at the new column, so a later pass
                    // matches it again only if the new FriendlyName equals the old one ignoring
                    // case.
                    filterclass.ReferrencedAggregationFactColumns.Remove(strKey);
                    filterclass.ReferrencedAggregationFactColumns.Add(strKey, refAggregatedFCNew);
                }
            }

        }

        /// <summary>
        /// Method to Update Column Selection on Referrenced aggregated Column delete.
        /// </summary>
        /// <param name="filterclass">Current Filter.</param>
        /// <param name="refAggregatedFC">Metric to be deleted.</param>
        public void UpdateColumSelectionFiltersOnReferrencedAggregatedFCDelete(Filter filterclass, FactColumn refAggregatedFC)
        {
            //FilterKey,FilterValue
            for (int i = 0; i < filterclass.ReferrencedAggregationFactColumns.Keys.Count; i++)
            {
                // Set from the clause below to the referenced column whose InternalName, ignoring
                // case, the clause names; it stays null when the clause has neither GROUP BY nor
                // WHERE.
                FactColumn AggregationColumnToDelete = null;

                //get the FactColumn  
                var AggregationColumn = filterclass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.FriendlyName.ToUpper() == refAggregatedFC.FriendlyName.ToUpper()).Value;


                // Same search as the edit method on filterclass, matching entries that refer to
                // the deleted metric by FriendlyName ignoring case.
                if (AggregationColumn != null)
                {
                    //get the Filter Key 
                    var strKey = filterclass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.FriendlyName.ToUpper() == AggregationColumn.FriendlyName.ToUpper()).Key;

                    #region Update GroupBy/Where Clause
                    if (filterclass.AggregationValue[strKey][0].Contains("GROUP BY"))
                    {
                        var arrayOf_FilterClause = filterclass.AggregationValue[strKey][0].Replace(" ", "/").Split('/');
                        AggregationColumnToDelete = filterclass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.InternalName.ToUpper() == arrayOf_FilterClause[6].ToUpper()).Value;
                    }
                    else if (filterclass.AggregationValue[strKey][0].Contains("WHERE"))
                    {
                        //Condition should be of structure []=''
                        var WhereClause = filterclass.AggregationValue[strKey][0].Replace("WHERE", "");
                        var length = WhereClause.IndexOf(']') - WhereClause.IndexOf('[');
                        var ColumnNameInCondition = WhereClause.Substring(WhereClause.IndexOf('[') + 1, length - 1).Trim();

                        AggregationColumnToDelete = filterclass.ReferrencedAggregationFactColumns.FirstOrDefault(f => f.Value.InternalName.ToUpper() == ColumnNameInCondition.ToUpper()).Value;
                    }

                    #endregion
                    // The clause is reset to None only when the column it names has exactly the
                    // deleted metric's FriendlyName, compared with case; the entry is removed
                    // either way.
                    if (AggregationColumnToDelete != null && AggregationColumnToDelete.FriendlyName == AggregationColumn.FriendlyName)
                    {
                        filterclass.AggregationValue[strKey][0] = "None";
                    }
                    filterclass.ReferrencedAggregationFactColumns.Remove(strKey);
                    // Keys.Count is read anew on each test, so stepping i back after a removal
                    // keeps scanning: with three entries of which two match, passes run with i at
                    // 0 three times and the loop ends with i at 1 and one entry left.
                    i--;
                }
            }
        }

        /// <summary>
        /// method to generate CFFKey
        /// </summary>
        public String getCFFKey(FactColumn fc)
        {
            // Same pattern as the FilterConditions keys: parent fact Sales and column Region give
            // Sales_Region_ followed by the DateViewOption text.
            return fc.ParentFactName + "_" + fc.InternalName + "_" + fc.DateViewOption.ToString();
        }

        /// <summary>
        /// Remove Filter entries pertaining to Filter key
        /// </summary>
        public void removeFilterKeyEntries(FactColumn fc)
        {
            // Uses FilterKeyName directly, without the domain-column lookup of
            // UpdateColumSelectionFiltersOnFactColumnRemove, and also clears the selection type
            // and referenced aggregation column for the key; FilterConditions and quick filters
            // are left as they are.
            String FilterKey = fc.FilterKeyName();
            if (FilterValue.ContainsKey(FilterKey))
            {
                FilterValue.Remove(FilterKey);
            }
            if (FilterValueSelectionType.ContainsKey(FilterKey))
            {
                FilterValueSelectionType.Remove(FilterKey);
            }
            if (ExpressionValue.ContainsKey(FilterKey))
            {
                ExpressionValue.Remove(FilterKey);
            }
            if (AggregationValue.ContainsKey(FilterKey))
            {
                AggregationValue.Remove(FilterKey);
            }
            if (IncludeExclude.ContainsKey(FilterKey))
            {
                IncludeExclude.Remove(FilterKey);
            }
            if (ReferrencedAggregationFactColumns.ContainsKey(FilterKey))
            {
                ReferrencedAggregationFactColumns.Remove(FilterKey);
            }
            // Only the first column whose FriendlyName matches ignoring case is removed.
            if (FilteringFactColumns.Find(f => f.FriendlyName.ToUpper() == fc.FriendlyName.ToUpper()) != null)
            {
                FilteringFactColumns.Remove(FilteringFactColumns.Find(f => f.FriendlyName.ToUpper() == fc.FriendlyName.ToUpper()));
            }

            if (BizFilter.ContainsKey(FilterKey))
            {
                BizFilter.Remove(FilterKey);
            }
        }
        /// <summary>
        /// Replace the old value with new value in expression value 
        /// </summary>
        public bool UpdateGlobalVariableNameInExpression(string oldName, String NewName)
        {
            // Returns true if any expression was renamed; only entries whose type is not Value are
            // touched.
            bool blnNameChanged = false;

            foreach (KeyValuePair<string, ExpressionValue> vl in ExpressionValue)
            {
                List<String> ls = new List<String>();

                for (int i = 0; i < vl.Value.GetExpressionList().Count; i++)
                {
                    // ls captures each string before ExpressionList is changed, so ls[i] is the
                    // original key that Remove needs.
                    ls.Add(vl.Value.GetExpressionList()[i]);
                    ExpressionType exType = vl.Value.ExpressionList[vl.Value.GetExpressionList()[i]];
                    if (exType != ExpressionType.Value)
                    {
                        // Contains is a case-sensitive substring test, and Replace rewrites every
                        // occurrence of oldName in the string.
                        bool blnNameExists = ls[i].Contains(oldName);
                        if (blnNameExists)
                        {
                            blnNameChanged = true;
                            // The entry is re-added under the new text with its old
                            // ExpressionType; Add throws if that text is already a key.
                            vl.Value.ExpressionList.Remove(ls[i]);
                            vl.Value.ExpressionList.Add(ls[i].Replace(oldName, NewName), exType);
                        }
                    }
                }
            }
            return blnNameChanged;
        }
        /// <summary>
        /// Remove the expressions of the view that refer to the given VG.
        /// </summary>
        public bool DeleteGlobalVariableInExpression(string Name)
        {
            bool blnNameChanged = false;

            foreach (KeyValuePair<string, ExpressionValue> vl in ExpressionValue)
            {
                var result1 = vl.Value.GetExpressionList();
                // ToList fixes the matches before any removal, so removing from ExpressionList
                // does not disturb the enumeration; entries of type Value are never removed.
                result1 = result1.Where(val => vl.Value.ExpressionList[val] != ExpressionType.Value && val.Contains(Name)).ToList();

                foreach (string strVal in result1)
                {
                    blnNameChanged = true;
                    vl.Value.ExpressionList.Remove(strVal);
                }

                // A column left with no expressions gets a single All of type Value, so each
                // column keeps at least one entry; the check runs for every column, not only
                // changed ones.
                if (vl.Value.GetExpressionList().Count == 0)
                {
                    vl.Value.ExpressionList.Add("All", ExpressionType.Value);
                }
            }
            return blnNameChanged;
        }

        /// <summary>
        /// Check if the Saved VG present in Saved Expressions of the view.
        /// </summary>
        public bool ContainsGlobalVariableRefrence(string Name)
        {
            // Only Global-typed expressions count here, while the rename and delete methods act on
            // every type other than Value; the match is a substring test and the scan does not
            // stop at the first hit.
            bool blnNameChanged = false;

            foreach (KeyValuePair<string, ExpressionValue> vl in ExpressionValue)
            {
                for (int i = 0; i < vl.Value.GetExpressionList().Count; i++)
                {
                    if (vl.Value.ExpressionList[vl.Value.GetExpressionList()[i]] == ExpressionType.Global)
                    {
                        List<String> ls = new List<String>();
                        //  copy the value
                        ls.AddRange(vl.Value.GetExpressionList());

                        if (ls[i].Contains(Name))
                        {
                            blnNameChanged = true;
                        }
                    }
                }
            }
            return blnNameChanged;
        }

        /// <summary>
        /// This method is used to set all the value in filter to default ,used when we change the fact column in Column Selection Tab 
        /// </summary>
        public void setDefaultAllFilter(string FilterKey)
        {
            // Resets one key to defaults: values All, one All expression of type Value,
            // aggregation None, include/exclude False,False, selection allValues, and no business
            // filters.
            List<string> arrVal = new List<string>();
            arrVal.Add("All");
            List<String> arrValForVL = new List<string>();
            arrValForVL.Add("All");
            List<string> arrValforAggregation = new List<string>();
            arrValforAggregation.Add("None");
            List<string> IncludeExcludeVal = new List<string>();
            IncludeExcludeVal.Add("False");
            IncludeExcludeVal.Add("False");
            // Each Remove does nothing on a missing key, and removing first lets the Add calls
            // below succeed whether or not the key existed.
            FilterValue.Remove(FilterKey);
            ExpressionValue.Remove(FilterKey);
            AggregationValue.Remove(FilterKey);
            IncludeExclude.Remove(FilterKey);
            // Business filters are cleared only for FilterKey.
            BizFilter.Remove(FilterKey);
            FilterValue.Add(FilterKey, arrVal.ToArray());
            Dictionary<string, ExpressionType> exValue = new Dictionary<string, ExpressionType>();

            foreach (string colValue in arrValForVL)
            {
                exValue.Add(colValue, ExpressionType.Value);

            }
            ExpressionValue clonedExValue = new ExpressionValue(exValue);
            ExpressionValue.Add(FilterKey, clonedExValue);

            AggregationValue.Add(FilterKey, arrValforAggregation);
            IncludeExclude.Add(FilterKey, IncludeExcludeVal);

            FilterValueSelectionType.Remove(FilterKey);
            FilterValueSelectionType.Add(FilterKey, ValueSelectionType.allValues);
            //Update the Date Quick Filter data
            QuickFilterState FQstate = (QuickFilterState)OpenQuickFilters.FirstOrDefault(f => f.QFName == FilterKey);
            // The quick filter named after the key, if open, follows the new exclude flag, so
            // False gives Include.
            if (FQstate != null)
                FQstate.QFView = Convert.ToBoolean(IncludeExcludeVal[0]) ? QuickFilterCurrentView.Exclude : QuickFilterCurrentView.Include;

        }
    }
}
