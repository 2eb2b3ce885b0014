/*
 * Keeps the join pairs that connect the data sets of a view and answers graph questions over them.
 * Lookups, neighbour lists and path finding treat each pair as an undirected edge. Child lookup
 * and cascading delete treat it as a directed First-to-Second edge. A Fixed join spreads:
 * CreateNewJoinPairForView returns Fixed once any stored pair is Fixed, AddOrReplace of a Fixed
 * pair makes every pair Fixed, and IsJoinValid then rejects Dynamic pairs. The path search and
 * delete cascade keep their working state in instance fields, so each call overwrites the state of
 * the previous one.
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

    public class ViewJoinCollection
    {
        /// <summary>
        /// LoadXml sets this to true when the XML has no ViewJoinCollection element; no method in
        /// this class sets it back to false.
        /// </summary>
        public bool IsInitRequired = false;
        /// <summary>
        /// Holds the names of data sets the path search has visited, and GetRelationPath clears it
        /// before each search.
        /// </summary>
        private readonly List<string> processedSet = new List<string>();
        /// <summary>
        /// Holds the current depth-first path, with the start data set at the bottom; its contents
        /// become the result of GetRelationPath.
        /// </summary>
        private readonly Stack<string> stackPath = new Stack<string>();
        [JsonIgnore()]
        [XmlIgnore()]
        public List<DatasetJoinPair> ViewJoinList;
        /// <summary>
        /// startDs and endDs store the endpoints of the last GetRelationPath call, and
        /// FindPathRecursively reads endDs to know when to stop.
        /// </summary>
        private string startDs;
        private string endDs;
        /// <summary>
        /// Each GetRelatedDatasetsToDelete call creates a new queue, and GetNextDatasetToRemove
        /// fills it.
        /// </summary>
        Queue<DataSetFact> removeQueue;

        /// <summary>
        /// Converts each distinct shared column from GetAllSharedColumns with
        /// getFCInfoSerializabletoJSON, building a new list on every read.
        /// </summary>
        public List<Object> SharedCols
        {
            get
            {
                var l = new List<Object>();
                foreach (var itm in this.GetAllSharedColumns())
                {
                    l.Add(itm.getFCInfoSerializabletoJSON());

                }
                return l;
            }
        }



        public ViewJoinCollection()
        {
            this.ViewJoinList = new List<DatasetJoinPair>();
        }


        /// <summary>
        /// Appends a new Dynamic pair with no join columns, without checking whether the two data
        /// sets already have a pair.
        /// </summary>
        public void Add(DataSetFact ds1, DataSetFact ds2)
        {
            this.ViewJoinList.Add(new DatasetJoinPair(ds1, ds2));
        }

        public DatasetJoinPair GetJoinPairByDatasets(DataSetFact ds1, DataSetFact ds2)
        {
            return GetJoinPairByDatasets(ds1.Name, ds2.Name);
        }

        /// <summary>
        /// The match ignores order, so asking for (A,B) also finds a pair stored as (B,A). Returns
        /// the first match or null; every stored pair needs both data sets set, since their names
        /// are read.
        /// </summary>
        public DatasetJoinPair GetJoinPairByDatasets(string ds1, string ds2)
        {
            DatasetJoinPair targetJoinPair = null;
            foreach (var itm in ViewJoinList)
            {
                if ((itm.FirstDatasetFact.Name == ds1 && itm.SecondDatasetFact.Name == ds2) || (itm.FirstDatasetFact.Name == ds2 && itm.SecondDatasetFact.Name == ds1))
                {
                    targetJoinPair = itm;
                    break;
                }
            }
            return targetJoinPair;
        }

        /// <summary>
        /// Returns a pair for the view without storing it: a clone of the existing pair for these
        /// data sets, so the stored one is untouched, or a fresh pair. The type is Fixed for
        /// TabularBrowser and Dynamic otherwise, but becomes Fixed whenever any stored pair is
        /// Fixed.
        /// </summary>
        public DatasetJoinPair CreateNewJoinPairForView(DataSetFact ds1, DataSetFact ds2, DataSheetType viewType)
        {
            DatasetJoinPair viewJoinPair = GetJoinPairByDatasets(ds1, ds2);
            if (viewJoinPair == null)
            {
                viewJoinPair = new DatasetJoinPair();
                viewJoinPair.FirstDatasetFact = ds1;
                viewJoinPair.SecondDatasetFact = ds2;
            }
            else
            {
                viewJoinPair = viewJoinPair.Clone();
            }

            if (viewType == DataSheetType.TabularBrowser)
            {
                viewJoinPair.JoinType = ViewDatasetJoinType.Fixed;
            }
            else
            {
                viewJoinPair.JoinType = ViewDatasetJoinType.Dynamic;
            }

            if (this.ViewJoinList.Any(js => js.JoinType == ViewDatasetJoinType.Fixed))
            {
                viewJoinPair.JoinType = ViewDatasetJoinType.Fixed;
            }

            // Shared columns are appended only when the pair does not already hold a column of
            // the same name.
            List<FactColumn> sharedCols = ds1.ParentDataSheet.GetSharedColumns(ds1.Name, ds2.Name);

            foreach (FactColumn fc in sharedCols)
            {
                if (this.FindColumnByName(viewJoinPair.JoinColumns, fc) == null)
                {
                    viewJoinPair.JoinColumns.Add(fc);
                }
            }
            return viewJoinPair;
        }

        /// <summary>
        /// Returns the data set names linking ds1 to ds2 through stored pairs: empty when there are
        /// no pairs, [ds1, ds2] when the two are joined directly, and otherwise the result of the
        /// depth-first search.
        /// </summary>
        public List<string> GetRelationPath(string ds1, string ds2)
        {
            this.startDs = ds1;
            this.endDs = ds2;

            List<string> relationPath = new List<string>();

            if (this.ViewJoinList.Count == 0)
            {
                return relationPath;
            }

            DatasetJoinPair targetJoinPair = GetJoinPairByDatasets(startDs, endDs);

            if (targetJoinPair != null)
            {
                relationPath.Add(startDs);
                relationPath.Add(endDs);
            }
            else
            {
                this.processedSet.Clear();
                this.processedSet.Add(startDs);
                this.stackPath.Clear();
                this.stackPath.Push(startDs);
                this.FindPathRecursively();

                // Stack enumeration runs from top to bottom, so a searched path comes out end
                // first. With pairs A-B and B-C, GetRelationPath("A","C") returns [C, B, A], while
                // a direct join returns [A, C]. When no path exists, every entry is popped and the
                // list is empty.
                relationPath = this.stackPath.ToList();
            }
            return relationPath;
        }

        /// <summary>
        /// Depth-first walk over the stack. Each call either pops a dead end or pushes one unvisited
        /// neighbour; recursion depth grows with the number of steps, not with the number of data
        /// sets.
        /// </summary>
        private void FindPathRecursively()
        {
            // The walk stops when the stack is empty, meaning no path, or when the end data set is
            // on top; popped dead ends stay in processedSet and are never pushed again.
            if (this.stackPath.Count > 0 && this.stackPath.Peek() != this.endDs)
            {
                string top = this.stackPath.Peek();
                List<DataSetFact> relatedDatasetsNotProcessed = this.GetRelatedDatasetsNotProcessed(top);
                if (relatedDatasetsNotProcessed.Count == 0)
                {
                    this.stackPath.Pop();
                    this.processedSet.Add(top);
                }
                else
                {
                    // Only the first unvisited neighbour is pushed and explored next; the others
                    // are found again once it has been fully explored.
                    var itm = relatedDatasetsNotProcessed[0];
                    {
                        if (!this.processedSet.Contains(itm.Name))
                        {
                            this.stackPath.Push(itm.Name);
                            this.processedSet.Add(itm.Name);
                        }
                    }
                }
                this.FindPathRecursively();
            }
        }

        /// <summary>
        /// Collects the neighbours of top in either pair direction, skipping names already
        /// processed and data sets already collected; a pair with top on its First side is handled
        /// only by the first branch.
        /// </summary>
        private List<DataSetFact> GetRelatedDatasetsNotProcessed(string top)
        {
            List<DataSetFact> relatedDatasets = new List<DataSetFact>();

            foreach (var itm in this.ViewJoinList)
            {
                if (itm.FirstDatasetFact.Name == top)
                {
                    if (!relatedDatasets.Contains(itm.SecondDatasetFact) && !this.processedSet.Contains(itm.SecondDatasetFact.Name))
                    {
                        relatedDatasets.Add(itm.SecondDatasetFact);
                    }
                }
                else if (itm.SecondDatasetFact.Name == top)
                {
                    if (!relatedDatasets.Contains(itm.FirstDatasetFact) && !this.processedSet.Contains(itm.FirstDatasetFact.Name))
                    {
                        relatedDatasets.Add(itm.FirstDatasetFact);
                    }
                }
            }
            return relatedDatasets;
        }

        /// <summary>
        /// Removes up to two old pairs before adding the new one: the pair linking the new Second
        /// data set to the data set it is currently joined from (per GetJoinToDatasetByDataset),
        /// and any pair between the same two data sets in either order. For example, with A-to-C
        /// stored, adding B-to-C removes A-to-C.
        /// </summary>
        public void AddOrReplace(DatasetJoinPair newJoinPair)
        {
            DatasetJoinPair pairToSwap = null;
            DataSetFact datasetJoinTo = GetJoinToDatasetByDataset(newJoinPair.SecondDatasetFact);
            if (datasetJoinTo != null)
            {
                pairToSwap = GetJoinPairByDatasets(datasetJoinTo, newJoinPair.SecondDatasetFact);

                if (pairToSwap != null)
                {
                 
                    ViewJoinList.Remove(pairToSwap);
                }
            }

            pairToSwap = GetJoinPairByDatasets(newJoinPair.FirstDatasetFact, newJoinPair.SecondDatasetFact);

            if (pairToSwap != null)
            {
                ViewJoinList.Remove(pairToSwap);
            }

            this.ViewJoinList.Add(newJoinPair);

            // A Fixed pair turns every stored pair Fixed, including earlier Dynamic ones; adding a
            // Dynamic pair changes no other pair.
            if (newJoinPair.JoinType == ViewDatasetJoinType.Fixed)
            {
                foreach (var itm in this.ViewJoinList)
                {
                    itm.JoinType = ViewDatasetJoinType.Fixed;
                }
            }
        }

        /// <summary>
        /// Works on the collection passed in, not on this one. It edits each pair that joins
        /// dsReplacedDataset to a related data set in place, and the side to swap is chosen by
        /// FriendlyName although the pair was found by Name.
        /// </summary>
        public void UpdateViewJoinPairDatasets(ViewJoinCollection viewJoinSettingColl, DataSetFact dsReplacedDataset, DataSetFact potentialDataset)
        {
            List<DataSetFact> relatedDsReplaced = new List<DataSetFact>();
            relatedDsReplaced = viewJoinSettingColl.GetAllRelatedDatasetsByDataset(dsReplacedDataset);

            foreach (var itm in relatedDsReplaced)
            {
                DatasetJoinPair jpCurrent = viewJoinSettingColl.GetJoinPairByDatasets(dsReplacedDataset, itm);

                if (jpCurrent.FirstDatasetFact.FriendlyName.Equals(dsReplacedDataset.FriendlyName))
                {
                    jpCurrent.FirstDatasetFact = potentialDataset;
                }
                else if (jpCurrent.SecondDatasetFact.FriendlyName.Equals(dsReplacedDataset.FriendlyName))
                {
                    jpCurrent.SecondDatasetFact = potentialDataset;
                }
            }
        }

        /// <summary>
        /// Either returns true or throws: it throws only for a Dynamic pair when a Fixed pair is
        /// already stored.
        /// </summary>
        public bool IsJoinValid(DatasetJoinPair newJoinPair)
        {
            if (newJoinPair.JoinType == ViewDatasetJoinType.Dynamic)
            {
                int cnt = ViewJoinList.Count(p => p.JoinType == ViewDatasetJoinType.Fixed);
                if (cnt > 0)
                {
                    throw new Exception("Once fixed join is added then you cannot add Dynamic join.");
                }
            }
            return true;
        }

        /// <summary>
        /// A join column matches when its InternalName equals the searched one ignoring case, its
        /// DataType is equal, and it is not a ValueGroupColumn. Both data sets of a matching pair
        /// are added once each, in pair order, and the inner break moves on to the next pair after
        /// the first match.
        /// </summary>
        public List<DataSetFact> GetDatasetsWithSharedColumn(FactColumn fcToSearch)
        {
            string columnInternalName = fcToSearch.InternalName.ToUpper();
            List<DataSetFact> listDataset = new List<DataSetFact>();
            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                foreach (FactColumn fctmp in joinPair.JoinColumns)
                {
                    string groupColInternalName = fctmp.InternalName.ToUpper();
                    if (groupColInternalName == columnInternalName && fcToSearch.DataType == fctmp.DataType && (fctmp.CalcType != CalculationTypes.ValueGroupColumn))
                    {
                        if (!listDataset.Contains(joinPair.FirstDatasetFact))
                        {
                            listDataset.Add(joinPair.FirstDatasetFact);
                        }
                        if (!listDataset.Contains(joinPair.SecondDatasetFact))
                        {
                            listDataset.Add(joinPair.SecondDatasetFact);
                        }
                        break;
                    }
                }
            }
            return listDataset;
        }

        /// <summary>
        /// Uses the same name and DataType test as GetDatasetsWithSharedColumn, without the
        /// ValueGroupColumn exclusion, and stops at the first match in any pair.
        /// </summary>
        public bool IsFactColumnShared(FactColumn fcToCheck)
        {
            bool bIsSharedColumn = false;
            string columnInternalName = fcToCheck.InternalName.ToUpper();
            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                foreach (FactColumn fctmp in joinPair.JoinColumns)
                {
                    string groupColInternalName = fctmp.InternalName.ToUpper();
                    if (groupColInternalName == columnInternalName && fcToCheck.DataType == fctmp.DataType)
                    {
                        bIsSharedColumn = true;
                        break;
                    }

                }
                if (bIsSharedColumn)
                {
                    break;
                }
            }
            return bIsSharedColumn;
        }

        /// <summary>
        /// Checks only the pair between ds1 and ds2 in either order, matching InternalName after
        /// trimming and ignoring case; DataType is not compared.
        /// </summary>
        public bool IsFactColumnShared(FactColumn fcToCheck, DataSetFact ds1, DataSetFact ds2)
        {
            DatasetJoinPair joinPair = GetJoinPairByDatasets(ds1, ds2);
            if (joinPair != null)
            {
                FactColumn existingIncategoryColumn = this.FindColumnByName(joinPair.JoinColumns, fcToCheck);
                return existingIncategoryColumn != null;
            }
            return false;
        }

        /// <summary>
        /// Lists the undirected neighbours of sharedDs by Name, without duplicates; unlike
        /// GetRelatedDatasetsNotProcessed it takes no account of visited names.
        /// </summary>
        public List<DataSetFact> GetAllRelatedDatasetsByDataset(DataSetFact sharedDs)
        {
            List<DataSetFact> relatedDatasets = new List<DataSetFact>();
            foreach (var itm in this.ViewJoinList)
            {
                if (itm.FirstDatasetFact.Name == sharedDs.Name)
                {
                    if (!relatedDatasets.Contains(itm.SecondDatasetFact))
                    {
                        relatedDatasets.Add(itm.SecondDatasetFact);
                    }
                }
                else if (itm.SecondDatasetFact.Name == sharedDs.Name)
                {
                    if (!relatedDatasets.Contains(itm.FirstDatasetFact))
                    {
                        relatedDatasets.Add(itm.FirstDatasetFact);
                    }
                }
            }
            return relatedDatasets;
        }

        /// <summary>
        /// Directed lookup: returns only the Second data sets of pairs whose First is sharedDs.
        /// </summary>
        public List<DataSetFact> GetRelatedChildDatasetsByDataset(DataSetFact sharedDs)
        {
            List<DataSetFact> relatedDatasets = new List<DataSetFact>();
            foreach (var itm in this.ViewJoinList)
            {
                if (itm.FirstDatasetFact.Name == sharedDs.Name)
                {
                    if (!relatedDatasets.Contains(itm.SecondDatasetFact))
                    {
                        relatedDatasets.Add(itm.SecondDatasetFact);
                    }
                }
            }
            return relatedDatasets;
        }

        /// <summary>
        /// The loop does not break, so this returns the First data set of the last pair whose
        /// Second is sharedDs, or null when there is none.
        /// </summary>
        public DataSetFact GetJoinToDatasetByDataset(DataSetFact sharedDs)
        {
            DataSetFact datasetParent = null;
            foreach (var itm in this.ViewJoinList)
            {
                if (itm.SecondDatasetFact.Name == sharedDs.Name)
                {
                    datasetParent = itm.FirstDatasetFact;
                }
            }
            return datasetParent;
        }

        /// <summary>
        /// Builds a delete order: every data set reachable from dsRemoved along First-to-Second
        /// pairs, in depth-first pre-order, followed by dsRemoved itself unless a cycle already
        /// queued it. For pairs A-B, B-C and A-D, removing A yields B, C, D, A.
        /// </summary>
        public Queue<DataSetFact> GetRelatedDatasetsToDelete(DataSetFact dsRemoved)
        {
            removeQueue = new Queue<DataSetFact>();

            this.GetNextDatasetToRemove(dsRemoved);

            if (!removeQueue.Any(d => d.Name == dsRemoved.Name))
            {
                removeQueue.Enqueue(dsRemoved);
            }

            return removeQueue;
        }

        /// <summary>
        /// Data sets already queued are skipped, which stops a cycle of pairs from recursing
        /// without end.
        /// </summary>
        private void GetNextDatasetToRemove(DataSetFact dsRemoved)
        {
            List<DataSetFact> listRelatedDataset = this.GetRelatedChildDatasetsByDataset(dsRemoved);
            foreach (var dsRelated in listRelatedDataset)
            {
                if (!removeQueue.Any(d => d.Name == dsRelated.Name))
                {
                    removeQueue.Enqueue(dsRelated);
                    GetNextDatasetToRemove(dsRelated);
                }
            }
        }

        /// <summary>
        /// Reads the passed collection, not this one, and copies the column references of its pair
        /// between the two data sets; the result is empty when there is no such pair.
        /// </summary>
        public MirandaList<FactColumn> GetRequiredJoinColumns(ViewJoinCollection ViewJoinSettingColl, DataSetFact dsReplacedDataset, DataSetFact dsSelecedDataset)
        {
            MirandaList<FactColumn> requiredJoinCols = new MirandaList<FactColumn>();
            DatasetJoinPair dsPair = ViewJoinSettingColl.GetJoinPairByDatasets(dsReplacedDataset, dsSelecedDataset);
            if (dsPair != null)
            {
                requiredJoinCols.AddRange(dsPair.JoinColumns);
            }
            return requiredJoinCols;
        }

        /// <summary>
        /// Returns a dictionary with exactly one entry: the key is a list of tooltip texts and the
        /// value a list of distinct join columns, aligned by index. The first time a column appears
        /// it adds "[First]-[Second] " built from friendly names, and each later pair using the
        /// same column appends its own text to that entry.
        /// </summary>
        public Dictionary<List<string>, List<FactColumn>> GetAllSharedColumnsWithTooltip()
        {

            Dictionary<List<string>, List<FactColumn>> toolTips = new Dictionary<List<string>, List<FactColumn>>();
            List<string> tooltipName = new List<string>();
            List<FactColumn> columnNames = new List<FactColumn>();
            toolTips.Add(tooltipName, columnNames);

            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                string ttMessage = string.Empty;
                if (joinPair.FirstDatasetFact != null)
                {
                    ttMessage = string.Format("[{0}]-[{1}] ", joinPair.FirstDatasetFact.FriendlyName, joinPair.SecondDatasetFact.FriendlyName);
                }
                foreach (FactColumn fc in joinPair.JoinColumns)
                {

                    bool isExists = false;
                    int recordIndex = -1;
                    string fcName = fc.InternalName.Trim();
                    for (int i = 0; i < columnNames.Count; i++)
                    {
                        FactColumn fc1 = columnNames[i];
                        // The trimmed name is compared case-sensitively with the untrimmed
                        // InternalName of columns already collected.
                        if (fc1.InternalName == fcName)
                        {
                            isExists = true;
                            recordIndex = i;
                            break;
                        }

                    }

                    if (!isExists)
                    {
                        columnNames.Add(fc);
                        tooltipName.Add(ttMessage);
                    }
                    else
                    {
                        tooltipName[recordIndex] = string.Format("{0} {1} ", tooltipName[recordIndex], ttMessage);
                    }


                }
            }
            return toolTips;
        }

        /// <summary>
        /// Removes every pair with dsRemoved on either side, matched by Name. Matches are gathered
        /// first so the list is not changed while it is scanned, and pairs beyond them are not
        /// cascaded.
        /// </summary>
        public void UpdateOnDatasetRemoved(DataSetFact dsRemoved)
        {
            List<DatasetJoinPair> pairRemoveLst = new List<DatasetJoinPair>();
            for (int j = 0; j < this.ViewJoinList.Count; j++)
            {
                DatasetJoinPair joinPair = this.ViewJoinList[j];
                if (joinPair.FirstDatasetFact.Name == dsRemoved.Name || joinPair.SecondDatasetFact.Name == dsRemoved.Name)
                {
                    pairRemoveLst.Add(joinPair);
                }
            }

            foreach (var jp in pairRemoveLst)
            {
                this.ViewJoinList.Remove(jp);
            }
        }
        /// <summary>
        /// Keeps one column per IMDBColumnName across all pairs, the first one seen in pair order;
        /// SharedCols and the date-component variant build on this.
        /// </summary>
        public Utils.MirandaList<FactColumn> GetAllSharedColumns()
        {
            Utils.MirandaList<FactColumn> SharedCols = new MirandaList<FactColumn>();

            foreach (var itm in this.ViewJoinList)
            {
                foreach (FactColumn fc in itm.JoinColumns)
                {
                    var eFc = SharedCols.FindByIMDBColumnName(fc.IMDBColumnName);
                    if (eFc == null)
                    {
                        SharedCols.Add(fc);
                    }
                }
            }
            return SharedCols;
        }

        public Utils.MirandaList<FactColumn> GetAllSharedColumnsIncludingDateComponents()
        {
            return this.GetAllSharedColumns().GetFactColumnsIncludingDateComponents();
        }

        /// <summary>
        /// Returns each data set name that appears in any pair, in first-seen order, without
        /// duplicates; data sets without a pair are not listed.
        /// </summary>
        public List<string> GetAllDatasetsinView()
        {
            List<string> lst = new List<string>();
            foreach (var itm in this.ViewJoinList)
            {

                if (!lst.Contains(itm.FirstDatasetFact.Name))
                {
                    lst.Add(itm.FirstDatasetFact.Name);
                }
                if (!lst.Contains(itm.SecondDatasetFact.Name))
                {
                    lst.Add(itm.SecondDatasetFact.Name);
                }
            }

            return lst;
        }

        /// <summary>
        /// For each pair that touches dsChanged, drops join columns that no longer fit. An unmapped
        /// column stays only if dsChanged still has a column of that name, ignoring case. A mapped
        /// column stays only if both data sets have a column with the same DomainColumGUID, and
        /// then it takes its FriendlyName and InternalName from the first data set's column.
        /// Removals are applied after the scan.
        /// </summary>
        public void UpdateOnFactColumnListChange(DataSetFact dsChanged)
        {
            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                if (joinPair.FirstDatasetFact.Name == dsChanged.Name || joinPair.SecondDatasetFact.Name == dsChanged.Name)
                {
                    List<FactColumn> joinColToRemove = new List<FactColumn>();
                    for (int i = 0; i < joinPair.JoinColumns.Count; i++)
                    {
                        FactColumn fcJoinCol = joinPair.JoinColumns[i];

                        if (fcJoinCol.MappedDomainColumn == null)
                        {
                            var existingDCInc = this.FindColumnByName(dsChanged.FactColumns, fcJoinCol);
                            if (existingDCInc == null)
                            {
                                joinColToRemove.Add(fcJoinCol);
                            }
                        }
                        else
                        {
                            FactColumn fcDS1 = null;
                            FactColumn fcDS2 = null;
                            fcDS1 = this.FindColumnByDomainGUID(joinPair.FirstDatasetFact.FactColumns, fcJoinCol);
                            if (fcDS1 != null)
                            {
                                fcDS2 = this.FindColumnByDomainGUID(joinPair.SecondDatasetFact.FactColumns, fcJoinCol);
                            }
                            if (fcDS1 == null || fcDS2 == null)
                            {
                                joinColToRemove.Add(fcJoinCol);
                            }
                            else if (fcDS1 != null || fcDS2 != null)
                            {
                                fcJoinCol.FriendlyName = fcDS1.MappedDomainColumn.Properties.ColumnName;
                                fcJoinCol.InternalName = fcDS1.InternalName;
                            }
                        }
                    }

                    foreach (FactColumn fctmp in joinColToRemove)
                    {
                        joinPair.JoinColumns.Remove(fctmp);
                    }
                }
            }
        }

        /// <summary>
        /// Renames the first shared column whose display or friendly name equals the old domain
        /// column name. It then repoints each join column whose mapping has the GUID of
        /// args.DomainColumn to that new object, calling ClearAllEvents before each change and
        /// SubcribeAllEvents after.
        /// </summary>
        public void UpdateOnDomainFactColumnChange(DomainColumnEventArgs args)
        {
            var fcIncat = this.GetAllSharedColumns().FindByDisplayNameORFriendlyName(args.OldDomainColumn.Properties.ColumnName, args.OldDomainColumn.Properties.ColumnName);

            if (fcIncat != null)
            {

                fcIncat.ClearAllEvents();
                fcIncat.FriendlyName = args.DomainColumn.Properties.ColumnName;
                fcIncat.SubcribeAllEvents();
            }

            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                foreach (FactColumn fctmp in joinPair.JoinColumns)
                {
                    if (fctmp.MappedDomainColumn != null)
                    {
                        if (fctmp.MappedDomainColumn.GUID.Equals(args.DomainColumn.GUID))
                        {

                            fctmp.ClearAllEvents();
                            fctmp.MappedDomainColumn = args.DomainColumn;
                            fctmp.SubcribeAllEvents();


                        }
                    }

                }
            }

        }

        /// <summary>
        /// Checks the First then the Second data set of each pair in list order, and returns the
        /// first name match or null.
        /// </summary>
        public DataSetFact GetDatasetFactByname(String name)
        {
            foreach (var itm in this.ViewJoinList)
            {
                if (itm.FirstDatasetFact.Name == name)
                {
                    return itm.FirstDatasetFact;
                }

                if (itm.SecondDatasetFact.Name == name)
                {
                    return itm.SecondDatasetFact;
                }
            }

            return null;
        }

        /// <summary>
        /// Only the searched name is trimmed; list names are upper-cased but not trimmed, so " id"
        /// finds "ID" while a listed "ID " does not match "ID".
        /// </summary>
        private FactColumn FindColumnByName(List<FactColumn> fcList, FactColumn fcToSearch)
        {
            var factColumnName = fcToSearch.InternalName.Trim().ToUpper();
            FactColumn lstDC = null;
            var foundCols = from f in fcList.Cast<FactColumn>() where f.InternalName.ToUpper() == factColumnName select f;
            if (foundCols.Count() > 0)
            {
                lstDC = foundCols.First<FactColumn>();
            }
            return lstDC;
        }

        private FactColumn FindColumnByGUID(MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            var lstDC = fcList.FirstOrDefault(fc => fc.GUID.Equals(fcToSearch.GUID));
            return lstDC;
        }
        /// <summary>
        /// Returns the first column whose DomainColumGUID equals that of fcToSearch, or null.
        /// </summary>
        private FactColumn FindColumnByDomainGUID(MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            var lstDC = fcList.FirstOrDefault(fc => fc.DomainColumGUID.Equals(fcToSearch.DomainColumGUID));
            return lstDC;
        }

        /// <summary>
        /// Each pair is cloned with its own column list but shares its data set and column objects;
        /// IsInitRequired is not copied and starts false.
        /// </summary>
        public ViewJoinCollection Clone()
        {
            ViewJoinCollection cloneJoinSettingColl = new ViewJoinCollection();
            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                cloneJoinSettingColl.ViewJoinList.Add(joinPair.Clone());
            }
            return cloneJoinSettingColl;
        }

        #region Serialization

        /// <summary>
        /// Emits a ViewJoinCollection element with one JoinPair child per pair, in list order;
        /// LoadXml expects this element as a direct child of the element it receives.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xmlEleViewJoinSetting = xDoc.CreateElement("ViewJoinCollection");
            foreach (DatasetJoinPair joinPair in this.ViewJoinList)
            {
                xmlEleViewJoinSetting.AppendChild(joinPair.GetXml(xDoc));
            }
            return xmlEleViewJoinSetting;
        }

        /// <summary>
        /// Appends loaded pairs to the current list without clearing it, so loading twice doubles
        /// them. Pairs are added even when a data set name did not resolve.
        /// </summary>
        public void LoadXml(XmlElement xmlEleParent, List<DataSetFact> allDatasets)
        {

            XmlNode xmlEle = xmlEleParent.SelectSingleNode("./ViewJoinCollection");

            if (xmlEle != null)
            {
                XmlNodeList xNodeJoinPairlist = xmlEle.SelectNodes("./JoinPair");
                if (xNodeJoinPairlist != null)
                {
                    foreach (XmlNode nodePair in xNodeJoinPairlist)
                    {
                        DatasetJoinPair joinPair = new DatasetJoinPair();
                        joinPair.LoadXml(nodePair, allDatasets);
                        this.ViewJoinList.Add(joinPair);
                    }
                }
            }
            else
            {
                this.IsInitRequired = true;
            }
        }

        #endregion
    }
}
