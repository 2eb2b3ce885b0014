/*
 * Describes turning several fact columns into a key/value pair of columns. TransposeColumn holds
 * the source columns plus internal and friendly names for both sides, and its XML lists the
 * sources by internal name. TransposeFactColumn is the fact column form. GetKeyColumn and
 * GetValueColumn build the two halves of a pair from the same sources and a shared pair GUID. Its
 * XML adds a child holding the pair GUID, the side and the source GUIDs, and InitialiseByOldType
 * copies names and a GUID from a TransposeColumn.
 */
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.Logger;
using FastData;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;

namespace Quest.Analytics.Model
{
    public class TransposeColumn : IComponentXML
    {
        public MirandaList<FactColumn> Columns { get; set; }
        /// <summary>
        /// Must be set before Load, which resolves the saved column names against this data set's
        /// fact columns.
        /// </summary>
        public DataSetFact DataSet { get; set; }
        public string KeyInternalName { get; set; }
        public string KeyFriendlyName { get; set; }
        public string ValueInternalName { get; set; }
        public string ValueFriendlyName { get; set; }

        public TransposeColumn()
        {
            Columns = new MirandaList<FactColumn>();
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            MirandaLogger.LogDebug("TransposeColumn.GetXml() [start]");
            XmlElement eleTransposeColumn = xDoc.CreateElement("TransposeColumn");
            eleTransposeColumn.SetAttribute("KeyInternalName", KeyInternalName);
            eleTransposeColumn.SetAttribute("KeyFriendlyName", KeyFriendlyName);
            eleTransposeColumn.SetAttribute("ValueInternalName", ValueInternalName);
            eleTransposeColumn.SetAttribute("ValueFriendlyName", ValueFriendlyName);

            foreach (FactColumn c in Columns)
            {
                XmlElement eleColumn = xDoc.CreateElement("Column");
                eleColumn.SetAttribute("InternalName", c.InternalName);
                eleTransposeColumn.AppendChild(eleColumn);
            }
            MirandaLogger.LogDebug("TransposeColumn.GetXml() [end]");
            return eleTransposeColumn;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            MirandaLogger.LogDebug("TransposeColumn.Load() [start]");
            KeyInternalName = objXmlEleComponent.Attributes["KeyInternalName"].Value;
            KeyFriendlyName = objXmlEleComponent.Attributes["KeyFriendlyName"].Value;
            ValueFriendlyName = objXmlEleComponent.Attributes["ValueFriendlyName"].Value;
            ValueInternalName = objXmlEleComponent.Attributes["ValueInternalName"].Value;

            // .//Column matches Column elements at any depth. Every fact column with a matching
            // internal name is added, so a name used by several columns adds all of them and an
            // unknown name adds none.
            XmlNodeList lstColumn = objXmlEleComponent.SelectNodes(".//Column");

            foreach (XmlNode n in lstColumn)
            {
                string columnName = n.Attributes["InternalName"].Value;

                foreach (FactColumn c in DataSet.FactColumns)
                {
                    if (c.InternalName == columnName)
                        Columns.Add(c);
                }
            }
            MirandaLogger.LogDebug("TransposeColumn.Load() [end]");

        }

        public object GetComponentType()
        {
            throw new NotSupportedException();
        }
    }

    public class TransposeFactColumn : FactColumn
    {
        public List<Guid> SourceColumnsGuids { get; set; }
        public Guid TransposePairGuid { get; set; }
        public TransposeColumnType TransposeType { get; set; }

        public TransposeFactColumn()
        {
            SourceColumnsGuids = new List<Guid>();
        }

        /// <summary>
        /// Builds the key half of a pair: a string dimension whose sample data is the first source
        /// column's Name, with the source GUIDs kept in order. At least one column is needed, since
        /// columns[0] is read.
        /// </summary>
        public static TransposeFactColumn GetKeyColumn(MirandaList<FactColumn> columns, Guid pairGuid)
        {
            MirandaLogger.LogDebug("TransposeColumn.GetKeyColumn() [start]");
            TransposeFactColumn column = new TransposeFactColumn()
            {
                SampleData = columns[0].Name,
                ColumnType = ColumnType.Dimension,
                DataType = DataType.String,
                TransposePairGuid = pairGuid,
                SourceColumnsGuids = columns.Select(c => c.GUID).ToList(),
                CalcType = CalculationTypes.TransposeColumn,
                TransposeType = TransposeColumnType.KeyColumn,
                ParentFactName = columns[0].ParentFactName
            };
            MirandaLogger.LogDebug("TransposeColumn.GetKeyColumn() [end]");
            return column;
        }

        /// <summary>
        /// Builds the value half from the first source column's data type, date view and sample
        /// data. If any later column has a different type, it falls back to String with no date
        /// view. Example: Numeric, Numeric, Date gives String, while three Date columns keep Date
        /// and the first column's date view.
        /// </summary>
        public static TransposeFactColumn GetValueColumn(MirandaList<FactColumn> columns, Guid pairGuid)
        {
            MirandaLogger.LogDebug("TransposeColumn.GetValueColumn() [start]");
            TransposeFactColumn column = new TransposeFactColumn()
            {
                SampleData = columns[0].SampleData,
                ColumnType = ColumnType.Dimension,
                DateViewOption = columns[0].DateViewOption,
                DataType = columns[0].DataType,
                TransposePairGuid = pairGuid,
                SourceColumnsGuids = columns.Select(c => c.GUID).ToList(),
                CalcType = CalculationTypes.TransposeColumn,
                TransposeType = TransposeColumnType.ValueColumn,
                ParentFactName = columns[0].ParentFactName
            };

            DataType firstColumnDataType = columns[0].DataType;
            for (int i = 1; i < columns.Count; i++)
            {
                if (columns[i].DataType != firstColumnDataType) {
                    column.DataType = DataType.String;
                    column.DateViewOption = DateOptionView.None;
                    break;
                }
            }

            MirandaLogger.LogDebug("TransposeColumn.GetValueColumn() [end]");
            return column;
        }

        /// <summary>
        /// Nests the transpose data directly under the base fact column element, which is where
        /// Load looks for ./TransposeFactColumn.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            MirandaLogger.LogDebug("TransposeColumn.GetXml() [start]");
            XmlElement eleComponent = base.GetXml(xDoc);
            XmlElement eleTransposeColumn = xDoc.CreateElement("TransposeFactColumn");
            eleTransposeColumn.SetAttribute("TransposePairGuid", TransposePairGuid.ToString());
            eleTransposeColumn.SetAttribute("TransposeType", TransposeType.ToString());

            foreach (Guid Id in SourceColumnsGuids)
            {
                XmlElement eleColumnGuid = xDoc.CreateElement("SourceColumnGuid");
                eleColumnGuid.SetAttribute("Guid", Id.ToString());
                eleTransposeColumn.AppendChild(eleColumnGuid);
            }

            eleComponent.AppendChild(eleTransposeColumn);
            MirandaLogger.LogDebug("TransposeColumn.GetXml() [end]");
            return eleComponent;
        }

        public override void Load(XmlElement objXmlEleComponent)
        {
            MirandaLogger.LogDebug("TransposeColumn.Load() [start]");
            base.Load(objXmlEleComponent);
            XmlNode eleTransposeColumn = objXmlEleComponent.SelectSingleNode("./TransposeFactColumn");

            // TransposeType is read only when TransposePairGuid is present; otherwise both keep
            // their defaults.
            if (eleTransposeColumn.Attributes["TransposePairGuid"] != null)
            {
                TransposePairGuid = new Guid(eleTransposeColumn.Attributes["TransposePairGuid"].Value);
                TransposeType = (TransposeColumnType)Enum.Parse(typeof(TransposeColumnType), eleTransposeColumn.Attributes["TransposeType"].Value);
            }

            // SelectNodes returns a list even when nothing matches, so an element without sources
            // adds no GUIDs; found GUIDs are appended to the existing list.
            if (eleTransposeColumn.SelectNodes("./SourceColumnGuid") != null)
            {
                XmlNodeList lstSourceColumnsGuids = eleTransposeColumn.SelectNodes("./SourceColumnGuid");
                foreach (XmlNode node in lstSourceColumnsGuids)
                {
                    SourceColumnsGuids.Add(new Guid(node.Attributes["Guid"].Value));
                }

            }
            MirandaLogger.LogDebug("TransposeColumn.Load() [end]");
        }

        /// <summary>
        /// Depending on TransposeType, copies the key or value side's internal name, friendly name
        /// and GUID. The GUID is looked up among the data set's fact columns by internal name. The
        /// friendly name then also becomes Name and the column name in Properties, so TransposeType
        /// must be set before this call.
        /// </summary>
        public void InitialiseByOldType(TransposeColumn column)
        {
            if (TransposeType == TransposeColumnType.KeyColumn)
            {
                InternalName = column.KeyInternalName;
                FriendlyName = column.KeyFriendlyName;
                GUID = column.DataSet.FactColumns.SingleOrDefault(v => v.InternalName == column.KeyInternalName).GUID;
            }
            else
            {   
                InternalName = column.ValueInternalName;
                FriendlyName = column.ValueFriendlyName;
                GUID = column.DataSet.FactColumns.SingleOrDefault(v => v.InternalName == column.ValueInternalName).GUID;
            }
                
            Name = FriendlyName;
            Properties.ColumnName = FriendlyName;
        }

        public void hierarchyColumnClone(HierarchyFactColumn fc, HierarchyFactColumn hFc)
        {

        }


        /// <summary>
        /// The returned clone gets its own copy of the source GUID list, so editing it does not
        /// change the original; other reference fields are shared.
        /// </summary>
        public override object Clone()
        {
            base.Clone();
            var clone = (TransposeFactColumn)MemberwiseClone();
            clone.SourceColumnsGuids = new List<Guid>(SourceColumnsGuids);
            return clone;
        }

        public override object GetComponentType()
        {
            throw new NotSupportedException();
        }
    }
}
