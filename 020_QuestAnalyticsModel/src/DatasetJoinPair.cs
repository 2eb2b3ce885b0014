/*
 * Represents one join between two data sets: the two data set facts, a join type and the columns
 * the join uses. Clone gives a copy with its own column list. GetXml writes the pair as a JoinPair
 * element that names the data sets and columns. LoadXml reads that element back, resolving the
 * names against a supplied data set list and against the columns the two data sets share.
 * UpdateJoinCols merges an incoming column list into the pair.
 */
using Newtonsoft.Json;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Quest.Analytics.Model
{
    public class DatasetJoinPair
    {
        /// <summary>
        /// The data set references are left out of JSON and XmlSerializer output; GetXml stores
        /// their names instead, and LoadXml resolves them back.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public DataSetFact FirstDatasetFact;

        [JsonIgnore()]
        [XmlIgnore()]
        public DataSetFact SecondDatasetFact;

        public ViewDatasetJoinType JoinType;
        [JsonIgnore()]
        [XmlIgnore()]
        public MirandaList<FactColumn> JoinColumns;

        /// <summary>
        /// The constructor creates JoinColumns empty, so a new pair counts as invalid until a
        /// column is added.
        /// </summary>
        public bool isJoinPairValid
        {
            get
            {
                return this.JoinColumns.Count > 0;
            }
        }

        /// <summary>
        /// New pairs start as Dynamic with an empty column list; the two-argument constructor
        /// chains here so these defaults are set before the data sets are assigned.
        /// </summary>
        public DatasetJoinPair()
        {
            this.JoinType = ViewDatasetJoinType.Dynamic;
            this.JoinColumns = new MirandaList<FactColumn>();
        }

        public DatasetJoinPair(DataSetFact ds1, DataSetFact ds2)
            : this()
        {
            this.FirstDatasetFact = ds1;
            this.SecondDatasetFact = ds2;
        }

        /// <summary>
        /// Shallow copy: the list is new, so adding or removing columns on the clone leaves the
        /// original list unchanged, but the data sets and each FactColumn are the same objects as
        /// in the original.
        /// </summary>
        public DatasetJoinPair Clone()
        {
            DatasetJoinPair cloneJP = new DatasetJoinPair();
            cloneJP.FirstDatasetFact = this.FirstDatasetFact;
            cloneJP.SecondDatasetFact = this.SecondDatasetFact;
            cloneJP.JoinType = this.JoinType;

            // If the source list is null, the clone keeps the empty list created by its
            // constructor.
            if (this.JoinColumns != null)
            {
                cloneJP.JoinColumns = new MirandaList<FactColumn>();
                foreach (FactColumn joinCol in this.JoinColumns)
                {
                    cloneJP.JoinColumns.Add(joinCol);
                }
            }
            return cloneJP;
        }

        /// <summary>
        /// Produces, for example, JoinPair(JoinType="Dynamic") with FirstDataset, SecondDataset and
        /// a JoinColumns child holding one Column per join column, named by InternalName; both data
        /// sets must be set.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlEleJoinPair = xDoc.CreateElement("JoinPair");
            xmlEleJoinPair.SetAttribute("JoinType", this.JoinType.ToString());

            XmlElement xmlEleFirstDataset = xDoc.CreateElement("FirstDataset");
            xmlEleFirstDataset.SetAttribute("Name", this.FirstDatasetFact.Name);
            xmlEleJoinPair.AppendChild(xmlEleFirstDataset);

            XmlElement xmlEleSecondDataset = xDoc.CreateElement("SecondDataset");
            xmlEleSecondDataset.SetAttribute("Name", this.SecondDatasetFact.Name);
            xmlEleJoinPair.AppendChild(xmlEleSecondDataset);

            XmlElement xmlEleJoinColumns = xDoc.CreateElement("JoinColumns");
            foreach (FactColumn joinCol in this.JoinColumns)
            {
                XmlElement xmlEleJoinCol = xDoc.CreateElement("Column");
                xmlEleJoinCol.SetAttribute("Name", joinCol.InternalName);
                xmlEleJoinColumns.AppendChild(xmlEleJoinCol);
            }
            xmlEleJoinPair.AppendChild(xmlEleJoinColumns);

            return xmlEleJoinPair;
        }

        /// <summary>
        /// Reverses GetXml; the JoinType attribute must exist, because its Value is read directly.
        /// </summary>
        public void LoadXml(XmlNode nodePair, List<DataSetFact> allDatasets)
        {
            if (nodePair.Attributes["JoinType"].Value != null)
            {
                this.JoinType = (ViewDatasetJoinType)System.Enum.Parse(typeof(ViewDatasetJoinType), nodePair.Attributes["JoinType"].Value);
            }

            XmlNode xmlFirstDs = nodePair.SelectSingleNode("./FirstDataset");
            this.FirstDatasetFact = allDatasets.FindByName(xmlFirstDs.Attributes["Name"].Value);

            XmlNode xmlSecondDs = nodePair.SelectSingleNode("./SecondDataset");
            this.SecondDatasetFact = allDatasets.FindByName(xmlSecondDs.Attributes["Name"].Value);

            // Stored names are matched against the columns the first data set shares with the
            // second, ignoring case, so "cust_id" picks up a shared "CUST_ID". A name with no
            // match is dropped, and if the first data set does not resolve, the pair keeps an
            // empty list.
            XmlNodeList xmlEleJoinColumns = nodePair.SelectNodes("./JoinColumns/Column");

            if (xmlEleJoinColumns != null)
            {
                if (this.FirstDatasetFact != null)
                {
                    this.JoinColumns = new MirandaList<FactColumn>();
                    var sharedCols = FirstDatasetFact.GetSharedColumns(SecondDatasetFact);
                    foreach (XmlNode xmlEle in xmlEleJoinColumns)
                    {
                        string columnInternalName = xmlEle.Attributes["Name"].Value.ToUpper();
                        foreach (var fc in sharedCols)
                        {
                            if (fc.InternalName.ToUpper() == columnInternalName)
                            {
                                this.JoinColumns.Add(fc);
                                break;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Runs in two phases. First, when the incoming list is longer and the pair is Dynamic,
        /// each incoming column whose InternalName is missing is appended; a pair holding exactly
        /// one column becomes Fixed. For example, [A] merged with [A,B] gives a Fixed pair with
        /// [A,B]. Second, matching join columns take the domain mapping, DataType and ColumnType of
        /// incoming mapped columns.
        /// </summary>
        public void UpdateJoinCols(List<FactColumn> list)
        {
            if (JoinColumns.Count < list.Count)
            {
                if (this.JoinType == ViewDatasetJoinType.Dynamic)
                {
                    if (this.JoinColumns.Count == 1)
                    {
                        JoinType = ViewDatasetJoinType.Fixed;
                    }
                    foreach (var fc in list)
                    {
                        if (JoinColumns.Find(f => f.InternalName == fc.InternalName) == null)
                        {
                            JoinColumns.Add(fc);
                        }
                    }
                }
            }


            foreach (var fc in list)
            {
                if (fc.MappedDomainColumn != null)
                {
                    // This matching uses exact, case-sensitive InternalName, unlike the
                    // case-insensitive match in LoadXml.
                    var updateCol = JoinColumns.Find(f => f.InternalName == fc.InternalName);
                    if (updateCol != null)
                    {
                        if (fc.InternalName == fc.MappedDomainColumn.Properties.ColumnName.parseForInternalName())
                        {

                            updateCol.MappedDomainColumn = fc.MappedDomainColumn;
                            updateCol.DataType = fc.DataType;
                            updateCol.ColumnType = fc.ColumnType;
                        }
                    }
                }

            }
        }
    }
}
