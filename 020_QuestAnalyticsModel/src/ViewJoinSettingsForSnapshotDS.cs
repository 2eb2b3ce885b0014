/*
 * Stores how a snapshot dataset is joined to view datasets: the snapshot GUID, the view dataset
 * GUIDs, a join collection and key/value filter conditions. GetXml writes these as child elements
 * and attributes. Load reads them back and resolves each view dataset against ActiveDatasheet,
 * which must be set before Load runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class ViewJoinSettingsForSnapshotDS : IComponentXML
    {
        public List<Guid> ViewDatasets { get; set; }
        public Guid SnapshotDatasetGuid { get; set; }
        public ViewJoinCollection ViewJoinCollectionSetting { get; set; }
        /// <summary>
        /// Each pair is written as a Condition element. Load adds to this dictionary without
        /// clearing it.
        /// </summary>
        public Dictionary<string, string> filterFacts = new Dictionary<string, string>();

        /// <summary>
        /// Used only by Load and GetViewDatasets to turn stored names or GUIDs into datasets of the
        /// current sheet.
        /// </summary>
        public DataSheet ActiveDatasheet;

        public ViewJoinSettingsForSnapshotDS()
        {
            ViewDatasets = new List<Guid>();
            SnapshotDatasetGuid = Guid.Empty;
            ViewJoinCollectionSetting = new ViewJoinCollection();
        }
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement oViewJoinSettingsForSnapshotDS = xDoc.CreateElement("ViewJoinSettingsForSnapshotDS");

            foreach (Guid datasetGuid in ViewDatasets)
            {
                XmlElement viewDataset = xDoc.CreateElement("ViewDataset");
                viewDataset.SetAttribute("Value", datasetGuid.ToString());
                oViewJoinSettingsForSnapshotDS.AppendChild(viewDataset);
            }

            oViewJoinSettingsForSnapshotDS.SetAttribute("SnapshotDatasetGuid", SnapshotDatasetGuid.ToString());

            // This empty element is kept only when the collection is null; otherwise the
            // collection's own element takes its place.
            XmlElement joinCollectionSetting = xDoc.CreateElement("ViewJoinCollectionSetting");

            if (ViewJoinCollectionSetting != null)
            {
                joinCollectionSetting = ViewJoinCollectionSetting.GetXml(xDoc);
            }

            oViewJoinSettingsForSnapshotDS.AppendChild(joinCollectionSetting);

            foreach (var fact in filterFacts)
            {
                XmlElement condition = xDoc.CreateElement("Condition");
                condition.SetAttribute("Key", fact.Key);
                condition.SetAttribute("Value", fact.Value);
                oViewJoinSettingsForSnapshotDS.AppendChild(condition);
            }

            return oViewJoinSettingsForSnapshotDS;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            SnapshotDatasetGuid = objXmlEleComponent.getGUIDAttributeValue("SnapshotDatasetGuid");
            XmlNodeList viewDatasetNodes = objXmlEleComponent.SelectNodes("./ViewDataset");

            foreach (XmlNode viewDataset in viewDatasetNodes)
            {
                string value = ((XmlElement)viewDataset).Attributes["Value"].Value;
                // Value is first matched against dataset names, and a name match uses that
                // dataset's current GUID. With no match the default pair's Key is null, so Value
                // is parsed as a GUID. Two datasets with the same name make SingleOrDefault throw.
                DataSetFact bridgeDataSetFact = ActiveDatasheet.DataSets.SingleOrDefault(f => f.Key.Name == value).Key;
                if (bridgeDataSetFact == null)
                {
                    ViewDatasets.Add(((XmlElement)viewDataset).getGUIDAttributeValue("Value"));
                }
                else
                {
                    ViewDatasets.Add(bridgeDataSetFact.GUID);
                }
            }

            if (objXmlEleComponent.SelectSingleNode("./ViewJoinCollection") != null)
            {
                // This runs after ViewDatasets is filled, because GetViewDatasets resolves from
                // it.
                ViewJoinCollectionSetting.LoadXml(objXmlEleComponent, GetViewDatasets());
            }

            XmlNodeList conditionList = objXmlEleComponent.SelectNodes("./Condition");
            foreach (XmlNode condition in conditionList)
            {
                if (condition.Attributes["Value"] != null)
                {
                    string key = null;
                    // A missing or empty Key becomes a null key. Conditions without a Value
                    // attribute are skipped.
                    if (condition.Attributes["Key"] != null && !string.IsNullOrEmpty(condition.Attributes["Key"].Value))
                    {
                        key = condition.Attributes["Key"].Value;
                    }
                    filterFacts.Add(key, condition.Attributes["Value"].Value);
                }
            }
        }

        private List<DataSetFact> GetViewDatasets()
        {
            List<DataSetFact> viewDatasets = new List<DataSetFact>();
            foreach (Guid dsfGuid in ViewDatasets)
            {
                // GUIDs with no dataset in the active sheet are skipped, so the result can be
                // shorter than ViewDatasets.
                var dsf = ActiveDatasheet.DataSets.Keys.Where(x => x.GUID == dsfGuid);
                if (dsf.Count() > 0)
                {
                    viewDatasets.Add(dsf.First());
                }
            }
            return viewDatasets;
        }

        public object GetComponentType()
        {
            throw new System.NotImplementedException();
        }

    }
}
