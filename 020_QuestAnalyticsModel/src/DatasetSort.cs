/*
 * Orders datasets for refresh so that each comes after the datasets it depends on, and limits the
 * result to the requested names plus the dependencies they pull in. GetSequenceForRefresh drives
 * the work: it links each fact to its dependency objects, widens the requested list through
 * GetdependentDatasets, then runs a topological sort over lightweight copies made by
 * GetDatasetFactClone. The working lists are instance fields reset on each call, so one instance
 * must not serve two calls at once. AllDataSets must be assigned first, and names must be unique
 * in it or Single/SingleOrDefault throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
namespace Quest.Analytics.Model
{
    public class DatasetSort
    {
        public List<DataSetFact> AllDataSets { get; set; }
        List<string> sequenceOfDatasets { get; set; }
        List<string> SetOfIndependantDatasets { get; set; }
        List<DataSetFact> TempDatasetFactList { get; set; }
        HashSet<string> VisitedDatasets { get; set; }
        public List<DataSetFact> GetSequenceForRefresh(List<string> RefreshingDatasets, bool automaticRefresh)
        {
            // Copies the caller's list so the names GetdependentDatasets adds do not change it.
            List<string> RefDatasets = new List<string>();
            foreach (string dsfactname in RefreshingDatasets) { RefDatasets.Add(dsfactname); }
            sequenceOfDatasets = new List<string>();
            SetOfIndependantDatasets = new List<string>();
            TempDatasetFactList = new List<DataSetFact>();
            VisitedDatasets = new HashSet<string>();
            List<DataSetFact> SequenceForRefresh = new List<DataSetFact>();
            AddRequiredDatasetFactList();
            // Every fact is copied for the sort, and the requested set is widened starting from
            // each fact; the walk only descends from facts already listed or visited.
            foreach (DataSetFact df in AllDataSets)
            {
                TempDatasetFactList.Add(GetDatasetFactClone(df));
                GetdependentDatasets(df.Name, ref RefDatasets, automaticRefresh);
            }
            foreach (DataSetFact dfrf in TempDatasetFactList)
            {
                if (dfrf.DependsOnDataSets.Count == 0)
                {
                    SetOfIndependantDatasets.Add(dfrf.Name);
                }
            }
            // Topological sort: take the first ready name, append it, and release each copy that
            // lists it; a copy is queued only once its dependency count reaches zero, so members
            // of a dependency cycle never reach the sequence.
            while (SetOfIndependantDatasets.Count != 0)
            {
                string DatasetFactName = SetOfIndependantDatasets[0];
                sequenceOfDatasets.Add(SetOfIndependantDatasets[0]);
                SetOfIndependantDatasets.Remove(DatasetFactName);
                List<DataSetFact> dependsoncols = new List<DataSetFact>();
                dependsoncols = GetDatasetsDependsOn(DatasetFactName);
                foreach (DataSetFact df in dependsoncols)
                {
                    df.RemoveDependencyOfDataSet(DatasetFactName, true);
                    if (df.DependsOnDataSets.Count == 0)
                    {
                        SetOfIndependantDatasets.Add(df.Name);
                    }
                }
            }

            // Keeps only requested names and the dependencies added for them; counter-- after
            // RemoveAt keeps the next name, which shifts into this slot, from being skipped.
            for (int counter = 0; counter < sequenceOfDatasets.Count; counter++)
            {
                if (!RefDatasets.Contains(sequenceOfDatasets[counter]))
                {
                    sequenceOfDatasets.RemoveAt(counter);
                    counter--;
                }
            }
            // Maps names back to the original facts in AllDataSets rather than the copies, keeping
            // the sorted order.
            for (int counter = 0; counter < sequenceOfDatasets.Count; counter++)
            {
                foreach (DataSetFact dfrf in AllDataSets)
                {
                    if (dfrf.Name == sequenceOfDatasets[counter])
                    {
                        SequenceForRefresh.Add(dfrf);
                    }
                }
            }
            return SequenceForRefresh;
        }
        /// <summary>
        /// Recursively adds to RefreshingDatasets the dependencies of a listed or visited dataset.
        /// Example: request A, A needs B, B needs C, B refreshed successfully, C not,
        /// automaticRefresh false: B is skipped but visited, so the walk still reaches C, giving A
        /// and C.
        /// </summary>
        void GetdependentDatasets(string dsfName, ref List<string> RefreshingDatasets, bool automaticRefresh)
        {
            DataSetFact currentdf = AllDataSets.SingleOrDefault(v => v.Name == dsfName);
            if (currentdf != null)
            {
                if (RefreshingDatasets.Contains(currentdf.Name) || VisitedDatasets.Contains(currentdf.Name))
                {
                    foreach (string dependantdataset in currentdf.DependsOnDataSets)
                    {
                        // Dependencies absent from AllDataSets are ignored, and VisitedDatasets
                        // stops repeat visits and endless recursion.
                        if (!RefreshingDatasets.Contains(dependantdataset) && !VisitedDatasets.Contains(dependantdataset) && AllDataSets.Any(v => v.Name == dependantdataset))
                        {
                            // A dependency is added when it has not refreshed successfully, or
                            // regardless of status when automaticRefresh is true.
                            if (AllDataSets.SingleOrDefault(v => v.Name == dependantdataset).RefreshStatus != RefreshStatus.RefreshedSuccessfully)
                            {
                                RefreshingDatasets.Add(dependantdataset);
                            }
                            else if ((AllDataSets.SingleOrDefault(v => v.Name == dependantdataset).RefreshStatus == RefreshStatus.RefreshedSuccessfully) & automaticRefresh)
                            {
                                RefreshingDatasets.Add(dependantdataset);
                            }
                            // Marked visited even when not added, so the recursive call passes the
                            // check at the top and still reaches its own dependencies.
                            VisitedDatasets.Add(dependantdataset);
                            GetdependentDatasets(dependantdataset, ref RefreshingDatasets, automaticRefresh);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills each fact's ReqDataSetFacts with the fact objects named in its DependsOnDataSets,
        /// skipping names absent from AllDataSets and ones already present, so repeated calls add
        /// no duplicates.
        /// </summary>
        void AddRequiredDatasetFactList()
        {
            foreach (DataSetFact datasetfact in AllDataSets)
            {
                foreach (string dependantdataset in datasetfact.DependsOnDataSets)
                {
                    if (AllDataSets.Any(v => v.Name == dependantdataset) && !datasetfact.ReqDataSetFacts.Any(v => v.Name == dependantdataset))
                    {
                        datasetfact.ReqDataSetFacts.Add(AllDataSets.Single(v => v.Name == dependantdataset));
                    }
                }
            }
        }

        /// <summary>
        /// Copies only the name and dependency names, so the sort's pruning works on these copies
        /// and leaves the facts in AllDataSets untouched.
        /// </summary>
        private DataSetFact GetDatasetFactClone(DataSetFact dsf)
        {
            DataSetFact tempdsf = new DataSetFact();
            foreach (string str in dsf.DependsOnDataSets)
            {
                tempdsf.AddToDependentDataSets((string)str.Clone());
            }
            tempdsf.Name = dsf.Name;
            return tempdsf;
        }

        /// <summary>
        /// Scans the copies, not AllDataSets, for those still listing datasetName as a dependency.
        /// </summary>
        private List<DataSetFact> GetDatasetsDependsOn(string datasetName)
        {
            List<DataSetFact> temp = new List<DataSetFact>();
            foreach (DataSetFact col in TempDatasetFactList)
            {
                if (col.DependsOnDataSets.Contains(datasetName))
                {
                    temp.Add(col);
                }
            }
            return temp;
        }
    }
}
