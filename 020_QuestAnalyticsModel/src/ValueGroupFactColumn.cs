/*
 * Turns a source column into a calculated, string-typed column that sorts the source's values into
 * numeric/date groups and string groups, and saves these groups to XML and reads them back. The
 * constructor taking a source column copies the base column, then builds new names, an expression
 * and a link back to the source GUID. GetXml and Load call the base versions first and add the
 * group sections after them. Clone makes its own copies of the group lists, so a clone can be
 * edited without changing the original.
 */
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Definition of Value Group Column
    /// </summary>
    public class ValueGroupFactColumn : FactColumn
    {
        public ValueGroupFactColumn()
        {
            // Both group lists are created here because GetXml reads their Count and Load adds to
            // them, and neither checks for null.
            this.CalcType = CalculationTypes.ValueGroupColumn;
            this.ColumnType = ColumnType.Calculated;
            this.ColumnNumericDateGroupsList = new List<NumericDateGroup>();
            this.ColumnStringGroupsList = new List<StringGroup>();
        }

        /// <summary>
        /// To initialize valueGroupFactColumn as a FactColumn, keeping all properties same along with a few extra properties
        /// </summary>
        /// <param name="sourceFc">Parent FactColumn object - Will be replaced </param>
        public ValueGroupFactColumn(FactColumn sourceFc) : base(sourceFc)
        {
            this.ColumnNumericDateGroupsList = new List<NumericDateGroup>();
            this.ColumnStringGroupsList = new List<StringGroup>();
            this.CalcType = CalculationTypes.ValueGroupColumn;
            this.ColumnType = ColumnType.Calculated;
            this.IsCalculatedColumn = true;
            this.DataType = DataType.String;

            this.VisibleWidth = 100;
            // Example: a source with Name "Sales", InternalName "sales" and FriendlyName "Sales"
            // gets "G-Sales", "g_sales" and "G-Sales".
            this.Name = "G-" + sourceFc.Name;
            this.InternalName = "g_" + sourceFc.InternalName;
            this.FriendlyName = "G-" + sourceFc.FriendlyName;
            this.SourceColumnGuid = sourceFc.GUID;
            this.Properties.ColumnName = sourceFc.FriendlyName;

            //For setting the default Expression when created for the first time(a unique way of identifying it's a CalculatedValueGroupColumn)
            this.Expression = "[G-" + sourceFc.FriendlyName + "]";
            this.Properties.SourceExpression = "[G-" + sourceFc.FriendlyName + "]";
            this.SampleData = sourceFc.SampleData;
            this.ParentFactName = sourceFc.ParentFactName;
            this.IsVisible = true;
        }

        /// <summary>
        /// GUID of the source factcolumn/dimension to which this column points to
        /// </summary>
        public Guid SourceColumnGuid { get; set; }

        /// <summary>
        /// Check if other groups are added
        /// </summary>
        public bool IsPlacedOtherGroup { get; set; }

        public List<NumericDateGroup> ColumnNumericDateGroupsList { get; set; }

        public List<StringGroup> ColumnStringGroupsList { get; set; }

        #region Published Methods
        #region IComponentXML Members
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement element = base.GetXml(xDoc);

            #region Value Group Section   
            // A group section is written only when its list has items, and Load treats a missing
            // section as having no groups.
            if (this.ColumnNumericDateGroupsList.Count > 0)
            {
                XmlElement xGroupNumericDates = xDoc.CreateElement("ValueGroupsNumericDate");

                foreach (NumericDateGroup globalGroup in this.ColumnNumericDateGroupsList)
                {
                    XmlElement xGroup = globalGroup.GetXml(xDoc);
                    xGroupNumericDates.AppendChild(xGroup);
                }

                element.AppendChild(xGroupNumericDates);
            }

            if (this.ColumnStringGroupsList.Count > 0)
            {
                XmlElement xGroupsStrings = xDoc.CreateElement("ValueGroupsString");

                foreach (StringGroup globalGroup in this.ColumnStringGroupsList)
                {
                    XmlElement xGroup = globalGroup.GetXml(xDoc);
                    xGroupsStrings.AppendChild(xGroup);
                }

                element.AppendChild(xGroupsStrings);
            }

            // Both flag elements are always written, so a saved column always carries its own
            // source GUID and "Other" flag.
            XmlElement isPlacedOtherGoupVariable = xDoc.CreateElement("IsPlacedOtherGroup");
            // Convert.ToString writes a bool as "True" or "False", which Convert.ToBoolean in Load
            // reads back.
            isPlacedOtherGoupVariable.SetAttribute("value", Convert.ToString(this.IsPlacedOtherGroup));
            element.AppendChild(isPlacedOtherGoupVariable);

            XmlElement sourceColumnVariable = xDoc.CreateElement("SourceColumnGuid");
            sourceColumnVariable.SetAttribute("value", Convert.ToString(this.SourceColumnGuid));
            element.AppendChild(sourceColumnVariable);
            #endregion

            return element;
        }

        /// <summary>
        /// Function to load valuegroup factcolumn's properties
        /// </summary>
        /// <param name="objXmlEleColumn">Xml element of valuegroup's factcolumn</param>
        public override void Load(XmlElement objXmlEleColumn)
        {
            // The base part is loaded first, and the groups below are then added to the lists this
            // instance already holds, without clearing them first.
            base.Load(objXmlEleColumn);

            #region Value Group Section
            XmlNodeList valueGroupsNumericDate = objXmlEleColumn.SelectNodes("./ValueGroupsNumericDate/Group");
            if (valueGroupsNumericDate != null && valueGroupsNumericDate.Count > 0)
            {
                foreach (XmlNode node in valueGroupsNumericDate)
                {
                    // A numeric/date group whose text is "Other" is skipped without setting
                    // IsPlacedOtherGroup. Only the string branch below sets that flag.
                    if (node.InnerText != "Other")
                    {
                        NumericDateGroup newComponent = new NumericDateGroup();
                        // Each group is passed this column while it loads.
                        newComponent.Load((XmlElement)node, this);
                        this.ColumnNumericDateGroupsList.Add(newComponent);
                    }
                }
            }

            XmlNodeList valueGroupsStrings = objXmlEleColumn.SelectNodes("./ValueGroupsString/Group");
            if (valueGroupsStrings != null && valueGroupsStrings.Count > 0)
            {
                foreach (XmlNode node in valueGroupsStrings)
                {
                    if (node.InnerText != "Other")
                    {
                        StringGroup newComponent = new StringGroup();
                        newComponent.Load((XmlElement)node, this);
                        this.ColumnStringGroupsList.Add(newComponent);
                    }
                    else
                    {
                        // This flag may be overwritten below by the explicit IsPlacedOtherGroup
                        // element, and is kept when that element is missing.
                        this.IsPlacedOtherGroup = true;
                    }
                }
            }

            // When the element is missing, the GUID is taken from GroupRootGuid. That value is
            // then reset to Guid.Empty, so it feeds only one load.
            XmlNode sourceColumnVariable = objXmlEleColumn.SelectSingleNode("./SourceColumnGuid");
            if (sourceColumnVariable != null)
            {
                this.SourceColumnGuid = new Guid(sourceColumnVariable.Attributes["value"].Value);
            }
            else
            {
                this.SourceColumnGuid = GroupRootGuid;
                GroupRootGuid = Guid.Empty;
            }

            XmlNode isPlacedOtherGoupVariable = objXmlEleColumn.SelectSingleNode("./IsPlacedOtherGroup");
            // A missing element keeps the current value, so the value set from an "Other" node
            // above survives on its own.
            this.IsPlacedOtherGroup = isPlacedOtherGoupVariable != null ? Convert.ToBoolean(isPlacedOtherGoupVariable.Attributes?["value"].Value) : this.IsPlacedOtherGroup;
            #endregion
        }
        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // MemberwiseClone copies only references, so the properties, display properties and
            // group lists are replaced below. Otherwise the clone and the original would share and
            // change the same objects.
            ValueGroupFactColumn newcolumn = (ValueGroupFactColumn)this.MemberwiseClone();

            newcolumn._properties = (DomainColumnProperties)_properties.Clone();
            newcolumn.IsTreatAsDim = this.IsTreatAsDim;
            newcolumn.DisplayProperties = (FactColumnDisplayProperties)this.DisplayProperties.Clone();
            // New lists filled with cloned groups mean that adding, removing or editing a group on
            // the clone leaves the original's groups unchanged.
            newcolumn.ColumnNumericDateGroupsList = new List<NumericDateGroup>();
            foreach (NumericDateGroup valueGroup in this.ColumnNumericDateGroupsList)
            {
                newcolumn.ColumnNumericDateGroupsList.Add((NumericDateGroup)valueGroup.Clone());
            }

            newcolumn.ColumnStringGroupsList = new List<StringGroup>();
            foreach (StringGroup valueGroup in this.ColumnStringGroupsList)
            {
                newcolumn.ColumnStringGroupsList.Add((StringGroup)valueGroup.Clone());
            }

            return newcolumn;
        }

        #endregion
        #endregion
    }
}
