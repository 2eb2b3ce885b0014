/*
 * Stores how a view joins datasets: a join type and the fact columns used for the join, with
 * Dynamic as the default type. GetXml writes a ViewJoinSetting element whose Column children carry
 * each column's InternalName. LoadXml reverses this by looking those names up in the primary
 * dataset's columns. Clone copies the setting so its column list can be changed separately.
 */
using System;
using System.Xml;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class ViewJoinSetting
    {
        public Enums.ViewDatasetJoinType JoinType;
        public MirandaList<FactColumn> JoinColumns = new MirandaList<FactColumn>();

        public ViewJoinSetting()
        {
            this.JoinType = Enums.ViewDatasetJoinType.Dynamic;
        }

        public ViewJoinSetting Clone()
        {
            ViewJoinSetting objClone = new ViewJoinSetting();
            objClone.JoinType = this.JoinType;
            // If the source list is null, the clone keeps the empty list its constructor made.
            if (this.JoinColumns != null)
            {
                objClone.JoinColumns = new MirandaList<FactColumn>();
                foreach (FactColumn objColumn in this.JoinColumns)
                {
                    objClone.JoinColumns.Add(objColumn);
                }
            }
            return objClone;
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleParent = xDoc.CreateElement("ViewJoinSetting");
            xEleParent.SetAttribute("JoinType", this.JoinType.ToString());

            XmlElement xEleJoinColumns = xDoc.CreateElement("JoinColumns");
            foreach (FactColumn objColumn in this.JoinColumns)
            {
                XmlElement xEleColumn = xDoc.CreateElement("Column");
                xEleColumn.SetAttribute("Name", objColumn.InternalName);
                xEleJoinColumns.AppendChild(xEleColumn);
            }
            xEleParent.AppendChild(xEleJoinColumns);
            return xEleParent;
        }

        public void LoadXml(XmlElement xmlEleParent, DataSetFact PrimaryDS)
        {
            // Resetting first means a missing ViewJoinSetting element still yields Dynamic, while
            // JoinColumns keeps whatever it held before.
            this.JoinType = Enums.ViewDatasetJoinType.Dynamic;

            XmlNode xNodeViewJoinSetting = xmlEleParent.SelectSingleNode("./ViewJoinSetting");
            if (xNodeViewJoinSetting != null)
            {
                if (xNodeViewJoinSetting.Attributes["JoinType"].Value != null)
                {
                    this.JoinType = (Enums.ViewDatasetJoinType)Enum.Parse(typeof(Enums.ViewDatasetJoinType), xNodeViewJoinSetting.Attributes["JoinType"].Value);
                }
                XmlNodeList xNodesJoinColumns = xNodeViewJoinSetting.SelectNodes("./JoinColumns/Column");
                if (xNodesJoinColumns != null)
                {
                    // The list is replaced only when the element exists, so loading discards
                    // earlier columns rather than adding to them.
                    this.JoinColumns = new MirandaList<FactColumn>();
                    foreach (XmlNode xNodeColumn in xNodesJoinColumns)
                    {
                        // Names are matched case-insensitively by upper-casing both sides, so
                        // "region" finds a column named "Region"; the first match wins, and names
                        // with no match in PrimaryDS are silently dropped.
                        string sColumn = xNodeColumn.Attributes["Name"].Value.ToUpper();
                        foreach (FactColumn objColumn in PrimaryDS.FactColumns)
                        {
                            if (objColumn.InternalName.ToUpper() == sColumn)
                            {
                                this.JoinColumns.Add(objColumn);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
