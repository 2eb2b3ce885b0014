/*
 * Models a calculated column that groups other fact columns into an ordered drill-down chain and
 * keeps that chain linked. AddChildHierarchyColumn appends one column and links it to the previous
 * entry, or to the root for the first, through HierarchyParent and NextHierarchyColumn. The add,
 * reorder and remove methods edit the list of the hierarchy passed in, then call
 * UpdateHierarchyGroupColumnListReference, which empties the list and re-appends every entry to
 * rebuild all links. GetXml saves child GUIDs in list order, while Load reads them into a
 * GUID-to-index dictionary rather than the list.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using FastData;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class HierarchyFactColumn : FactColumn
    {
        public HierarchyFactColumn()
        {
            CalcType = Enums.CalculationTypes.CustomHiearachyColumn;
			ColumnType = Enums.ColumnType.Calculated;
            GroupedColumnList = new MirandaList<FactColumn>();
            HierarchyColumnDict = new Dictionary<Guid, int>();
            HierarchyParent = null;
            HierarchyParentName = string.Empty;
            HasHierarchyChieldren = true;
            ColumnType = Enums.ColumnType.Calculated;
            IsGroupMember = true;
        }

		/// <summary>
		/// Ordered children of this hierarchy. Index 0 is the top level, and each later entry is
		/// the next drill-down level below the one before it.
		/// </summary>
		public MirandaList<FactColumn> GroupedColumnList { get; set; }

        /// <summary>
        /// Filled only by Load, mapping each saved child GUID to its saved position. Nothing shown
        /// here reads it back into GroupedColumnList.
        /// </summary>
        private Dictionary<Guid, int> HierarchyColumnDict;
                
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlEleComponent = base.GetXml(xDoc);
            // With no children, only the base column XML is written, and no
            // CustomHierarchyFactColumn element appears.
            if (GroupedColumnList.Count > 0)
            {
                XmlElement xmlEleHierarchyColumn = xDoc.CreateElement("CustomHierarchyFactColumn");

                int index = 0;
                foreach (var item in GroupedColumnList)
                {
                    XmlElement xmlEleHierarchyChildren = xDoc.CreateElement("HierarchyChildColumns");
                    xmlEleHierarchyChildren.SetAttribute("Guid", Convert.ToString( item.GUID));
                    // The index follows list order, so a list [A, B, C] is saved as A=0, B=1 and
                    // C=2.
                    xmlEleHierarchyChildren.SetAttribute("HierarchyIndex", Convert.ToString( index));
                    xmlEleHierarchyColumn.AppendChild(xmlEleHierarchyChildren);
                    index++;
                }
				xmlEleComponent.AppendChild(xmlEleHierarchyColumn);
            }

            return xmlEleComponent;
        }

        public override void Load(XmlElement objXmlEleColumn)
        {
            base.Load(objXmlEleColumn);

            XmlNodeList xNodeList = objXmlEleColumn.SelectNodes("./CustomHierarchyFactColumn/HierarchyChildColumns");
            if (xNodeList != null)
            {
                foreach (XmlNode xmlNode in xNodeList)
                {
                    Guid columnGuid = Guid.Empty;
                    int hierarchyIndex = 0;
                    // A missing Guid attribute leaves Guid.Empty as the key. A missing
                    // HierarchyIndex leaves 0 as the index.
                    if (xmlNode.Attributes?["Guid"] != null)
                    {
                        columnGuid = new Guid(xmlNode.Attributes["Guid"].Value);
                    }

                    if (xmlNode.Attributes?["HierarchyIndex"] != null)
                    {
                        hierarchyIndex = Convert.ToInt32(xmlNode.Attributes["HierarchyIndex"].Value);
                    }

                    // Dictionary.Add throws ArgumentException on a repeated GUID, including two
                    // entries that both lack a Guid attribute.
                    HierarchyColumnDict.Add(columnGuid, hierarchyIndex);
                }
            }
        }

        public override object Clone()
        {
            HierarchyFactColumn fc = (HierarchyFactColumn)this.MemberwiseClone();
            fc.GroupedColumnList = new MirandaList<FactColumn>();
            fc.GroupedColumnList.AddRange(GroupedColumnList);
            HierarchyColumnDict = new Dictionary<Guid, int>(HierarchyColumnDict);
            return fc;
        }

        /// <summary>
        /// Returns only the GUIDs read by Load. The saved index values are not returned.
        /// </summary>
        public IEnumerable<Guid> getHierarchyColumnsGuid()
        {
            return HierarchyColumnDict.Keys;
        }


        /// <summary>
        /// Turns a column back into a stand-alone column with no parent, no next link and no group
        /// root. It also restores Sum aggregation for numeric columns.
        /// </summary>
        public FactColumn RemoveHierarachyReferences(FactColumn sourceFactColumn)
        {
            try
            {
                sourceFactColumn.ClearAllEvents();
                sourceFactColumn.HierarchyParent = null;
                sourceFactColumn.HierarchyParentName = null;
                sourceFactColumn.HasHierarchyChieldren = false;
                sourceFactColumn.IsExpanded = false;
                sourceFactColumn.IsGroupMember = false;
                sourceFactColumn.GroupRootGuid = Guid.Empty;
                sourceFactColumn.NextHierarchyColumn = null;
                sourceFactColumn.NextHierarchyColumnName = string.Empty;
                if (sourceFactColumn.DataType == DataType.Numeric)
                {
                    sourceFactColumn.Aggregate = AggregateType.Sum;
                }            
            }
            finally
            {
                // Being in finally, event subscriptions are restored even if one of the
                // assignments above throws.
                sourceFactColumn.SubcribeAllEvents();
            }
            
            return sourceFactColumn;
        }

        /// <summary>
        /// Inserts the source just before the entry whose GUID matches the target. Entries before
        /// the target have their next links cleared, and the rebuild relinks them. If no entry
        /// matches, the source is not added, but the list is still relinked.
        /// </summary>
        public void AddHierachyColumn(HierarchyFactColumn hierarchyFactColumn, FactColumn sourceFactColumn, FactColumn targetFactColumn)
        {

            for (int i = 0; i < hierarchyFactColumn.GroupedColumnList.Count; i++)
            {
                if (hierarchyFactColumn.GroupedColumnList[i].GUID.Equals(targetFactColumn.GUID))
                {
                    hierarchyFactColumn.GroupedColumnList.Insert(i, sourceFactColumn);
                    break;
                }
                hierarchyFactColumn.GroupedColumnList[i].NextHierarchyColumn = null;
                hierarchyFactColumn.GroupedColumnList[i].NextHierarchyColumnName = string.Empty;
            }
            UpdateHierarchyGroupColumnListReference(hierarchyFactColumn);
        }
        /// <summary>
        /// Copies the list first because AddChildHierarchyColumn appends to the same list that is
        /// being cleared. Re-adding each column resets its parent and next links to match the
        /// current order.
        /// </summary>
        public void UpdateHierarchyGroupColumnListReference(HierarchyFactColumn hierarchyFactColumn)
        {

            MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();
            foreach (FactColumn fc in hierarchyFactColumn.GroupedColumnList)
            {
                fcList.Add(fc);
            }

            hierarchyFactColumn.GroupedColumnList.Clear();

            foreach (FactColumn item in fcList)
            {
                hierarchyFactColumn.AddChildHierarchyColumn(item);
            }

            // The root points at the first child so that drilling down starts from index 0. An
            // empty list leaves the root's link as it was.
            if (fcList.Count > 0)
            {
                hierarchyFactColumn.NextHierarchyColumn = fcList[0];
            }
        }

        /// <summary>
        /// When isTopPostion is set, the source goes to index 0, but only if the list is non-empty.
        /// Otherwise the source is placed at the matching target's index, and the whole list is
        /// relinked at the end.
        /// </summary>
        public void ReOrderHierarchy(HierarchyFactColumn hierarchyFactColumn, FactColumn sourceFactColumn, FactColumn targetFactColumn, DataSetFact currentdataset, bool isTopPostion)
        {

            if (isTopPostion)
            {

                for (int i = 0; i < hierarchyFactColumn.GroupedColumnList.Count; i++)
                {
                    if (i == 0)
                    {

                        FactColumn sourceFc;
                        if (sourceFactColumn.IsGroupMember)
                        {
                            // A source already in the group is moved rather than duplicated. A
                            // source from outside is looked up in the dataset by display name or
                            // friendly name.
                            sourceFc = hierarchyFactColumn.GroupedColumnList.FindByGUID(sourceFactColumn.GUID);
                            hierarchyFactColumn.GroupedColumnList.Remove(sourceFc);
                        }
                        else
                        {
                            sourceFc = currentdataset.FactColumns.FindByDisplayNameORFriendlyName(sourceFactColumn.DisplayName, sourceFactColumn.FriendlyName);
                        }
                        hierarchyFactColumn.GroupedColumnList.Insert(0,sourceFc);

                        break;
                    }
                    else
                    {
                        hierarchyFactColumn.GroupedColumnList[i].NextHierarchyColumn = null;
                        hierarchyFactColumn.GroupedColumnList[i].NextHierarchyColumnName = string.Empty;
                    }
                }
            }
            else
            {
                for (int i = 0; i < hierarchyFactColumn.GroupedColumnList.Count; i++)
                {
                    if (hierarchyFactColumn.GroupedColumnList[i].GUID.Equals(targetFactColumn.GUID))
                    {
                        if (sourceFactColumn.IsGroupMember)
                        {
                            FactColumn sourceFc = hierarchyFactColumn.GroupedColumnList.FindByGUID(sourceFactColumn.GUID);
                            hierarchyFactColumn.GroupedColumnList.Remove(sourceFc);
                            // The index i is taken before the removal, so the result depends on
                            // which side the source started. In [A, B, C], dropping A on C gives
                            // [B, C, A], while dropping C on A gives [C, A, B].
                            hierarchyFactColumn.GroupedColumnList.Insert(i, sourceFc);
                        }
                        else
                        {
                            FactColumn sourceFc = currentdataset.FactColumns.FindByDisplayNameORFriendlyName(sourceFactColumn.DisplayName, sourceFactColumn.FriendlyName);
                            // A column from outside the group goes just after the target. In [A,
                            // B], dropping X on A gives [A, X, B].
                            hierarchyFactColumn.GroupedColumnList.Insert(i + 1, sourceFc);
                        }
                        break;
                    }
                    hierarchyFactColumn.GroupedColumnList[i].NextHierarchyColumn = null;
                    hierarchyFactColumn.GroupedColumnList[i].NextHierarchyColumnName = string.Empty;
                }
            }

            UpdateHierarchyGroupColumnListReference(hierarchyFactColumn);
        }

        /// <summary>
        /// Removes the column with the source's GUID, detaches it through
        /// RemoveHierarachyReferences, and relinks the remaining columns. If no GUID matches, the
        /// source is returned without being detached.
        /// </summary>
        public FactColumn RemoveHierachyColumn(HierarchyFactColumn hierarchyFactColumn, FactColumn sourceFactColumn)
        {

            for (int i = 0; i < hierarchyFactColumn.GroupedColumnList.Count; i++)
            {
                if (hierarchyFactColumn.GroupedColumnList[i].GUID.Equals(sourceFactColumn.GUID))
                {
                    hierarchyFactColumn.GroupedColumnList.RemoveAt(i);
                    sourceFactColumn = hierarchyFactColumn.RemoveHierarachyReferences(sourceFactColumn);
                    break;
                }
            }
            foreach (FactColumn item in hierarchyFactColumn.GroupedColumnList)
            {
                item.NextHierarchyColumn = null;
                item.NextHierarchyColumnName = string.Empty;
            }

            UpdateHierarchyGroupColumnListReference(hierarchyFactColumn);
            return sourceFactColumn;
        }

        /// <summary>
        /// Swaps each child for the column with the same GUID in the given dataset and drops any
        /// child the dataset no longer has. The same instance passed in is returned.
        /// </summary>
        public HierarchyFactColumn UpdateHierarchyOnDatasetRefresh(HierarchyFactColumn hFc, DataSetFact currentdataset)
        {
            MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();
            fcList.AddRange(hFc.GroupedColumnList);
            hFc.GroupedColumnList.Clear();

            foreach (FactColumn fc1 in fcList)
            {
                FactColumn fc = currentdataset.FactColumns.FindByGUID(fc1.GUID);
                if (fc != null)
                {
                    hFc.AddChildHierarchyColumn(fc);
                }
            }

            if (hFc.GroupedColumnList.Count > 0)
            {
                hFc.NextHierarchyColumn = hFc.GroupedColumnList[0];
            }

            return hFc;
        }

        /// <summary>
        /// Appends a column as the new last level. With [A, B] already present, adding C sets C's
        /// parent to B and B's next to C. The first child instead takes this hierarchy column as
        /// its parent. Events are cleared while these fields change and are resubscribed
        /// afterwards. Aggregate becomes None while the column is in the group.
        /// </summary>
        public void AddChildHierarchyColumn(FactColumn fc)
        {
            fc.ClearAllEvents();
            fc.Aggregate = Enums.AggregateType.None;
            fc.IsGroupMember = true;
            fc.GroupRootGuid = this.GUID;
            fc.NextHierarchyColumnName = string.Empty;
            fc.NextHierarchyColumn = null;

            if (GroupedColumnList.Count == 0)
            {
                fc.HierarchyParent = this;
                fc.HierarchyParentName = this.Name;
            }
            else
            {
                fc.HierarchyParent = GroupedColumnList[GroupedColumnList.Count - 1];
                fc.HierarchyParentName = fc.HierarchyParent.Name;
                GroupedColumnList[GroupedColumnList.Count - 1].NextHierarchyColumn = fc;
                GroupedColumnList[GroupedColumnList.Count - 1].NextHierarchyColumnName = fc.Name;
            }
            GroupedColumnList.Add(fc);

            fc.SubcribeAllEvents();
            
        }
    }
}
