/*
 * Extension methods on DataSheet that create datasets with generated unique names, look datasets
 * up by name or friendly name, list them by configuration status, shift their Left/Top positions
 * and trace dependencies between them. Most methods read dsheet.DataSets.Keys. The dictionary's
 * values hold per-item properties, which ReplaceDataSetFact moves from the old key to the new one.
 * Naming shares the counter mDSFactIdentityCounter: GetNextUniqueDatasetName moves it past taken
 * names, and NewDataSet then moves it one further. The dataset NewDataSet builds is not added to
 * DataSets here, so adding it is left to the caller. Dependency queries recurse through each
 * dataset's DependsOnDataSets list of names.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Utils;
    using System.Linq;
    using System.Collections.Generic;
    using System;


    public static class DataSheetExtensions
    {
        /// <summary>
        /// Builds the dataset through NewDataSet, so it gets the same generated name and counter
        /// advance, then adds an UnConfigured step before handing cols to
        /// SetSnapshotDatasetProperties.
        /// </summary>
        public static DataSetFact NewSnapShotDataSet(this DataSheet dsheet, DataSourceType sourceType, MirandaList<FactColumn> cols)
        {
            var snapDSFact = NewDataSet(dsheet, sourceType);

            snapDSFact.AddNewDataSetStep(DataSetFactStepType.UnConfigured);
            snapDSFact.SetSnapshotDatasetProperties(cols);
            return snapDSFact;

        }

        public static DataSetFact NewDataSet(this DataSheet dsheet, DataSourceType dsType)
        {
            // Name and FriendlyName start out equal; only Name is drawn from the counter-based
            // scheme, and it is checked against existing Names, not FriendlyNames.
            DataSetFact dsfnew = new DataSetFact();
            dsfnew.ParentDataSheet = dsheet;
            dsfnew.Name = dsheet.GetNextUniqueDatasetName();
            dsfnew.FriendlyName = dsfnew.Name;

            // Only FILE gets a data source here, a new DelimitedFileDataSource; for any other
            // dsType this method leaves DataSource as the constructor set it.
            if (dsType == DataSourceType.FILE)
            {
                DelimitedFileDataSource fileData = new DelimitedFileDataSource();
                dsfnew.DataSource = fileData;
            }
            // Moves the counter past the name just used. Example: the counter is 3 and Dataset3
            // exists, so GetNextUniqueDatasetName returns Dataset4 with the counter at 4, and this
            // line leaves it at 5 for the next call.
            dsheet.mDSFactIdentityCounter++;

            return dsfnew;
        }

        public static string GetNextUniqueDatasetFriendlyName(this DataSheet dsheet, string dsName)
        {
            // The name helper works on the friendly names of all current datasets, and any
            // parentheses in its result become underscores. Example: a result of Sales(1) comes
            // back as Sales_1_.
            string dsName1 = dsheet.DataSets.Keys.Select(x => x.FriendlyName).ToList().getNextUniqueName(dsName, "Dataset")
                                    .Replace("(", "_").Replace(")", "_");

            return dsName1;
        }
        public static string GetNextUniqueDatasetName(this DataSheet dsheet)
        {
            // Compares names ignoring case, so dataset7 also blocks Dataset7. SingleOrDefault
            // throws if two existing datasets share a name ignoring case.
            string strDataSetName = String.Format("Dataset{0}", dsheet.mDSFactIdentityCounter);

            while (dsheet.DataSets.Keys.SingleOrDefault(d => d.Name.ToUpper() == strDataSetName.ToUpper()) != null)
            {
                dsheet.mDSFactIdentityCounter++;
                strDataSetName = String.Format("Dataset{0}", dsheet.mDSFactIdentityCounter);
            }
            return strDataSetName;
        }

        /// <summary>
        /// Gets the list of CONFIGURED DataSets present in the DataSheet
        /// </summary>
        /// <returns>List of dataset names</returns>
        public static List<string> GetDataSetNames(this DataSheet dsheet)
        {
            List<string> dsList = new List<string>();
            // Only datasets whose status is AllStepsValid are listed. The friendly names, not the
            // internal Names, are returned, sorted with the default string comparer.
            dsList.AddRange(dsheet.DataSets.Keys.Where(entry => entry.ConfiguredStatus == ConfiguredStatus.AllStepsValid).Select(x => x.FriendlyName).ToList());
            dsList.Sort();
            return dsList;
        }

        /// <summary>
        /// Gets the list of DataSets present in the DataSheet which have no steps configured
        /// or have a connection problem, and which have not failed to refresh.
        /// </summary>
        /// <returns>List of DataSetFact objects</returns>
        public static List<DataSetFact> GetDataSetList(this DataSheet dsheet)
        {
            List<DataSetFact> dsList = new List<DataSetFact>();
            // Results keep the order of DataSets.Keys. The list is new, so adding to it or
            // removing from it does not change the sheet.
            dsList.AddRange(dsheet.DataSets.Keys.Where(entry =>
                                                 ((entry.ConfiguredStatus == ConfiguredStatus.NoStepsConfigured ||
                                                   entry.ConfiguredStatus == ConfiguredStatus.ConnectionInvalid)
                                                  && entry.RefreshStatus != RefreshStatus.FailedToRefresh
                                                   )
                                                )
                         );
            return dsList;
        }

        /// <summary>
        /// Returns the smallest Left, or 0 if none is negative. Each pass takes the first dataset
        /// left of the current minimum, so the minimum only falls, and at most one pass per dataset
        /// is needed. Example: Lefts 5, -3, -10 give -3, then -10, then no match, so the loop stops
        /// at -10.
        /// </summary>
        private static int GetDataSetsMinLeftPosition(this DataSheet dsheet)
        {
            int minLeft = 0;
            foreach (var dsf in dsheet.DataSets.Keys)
            {
                DataSetFact dsfcomp = dsheet.DataSets.Keys.FirstOrDefault(d => d.Left < minLeft);
                if (dsfcomp == null) { break; }
                else { minLeft = dsfcomp.Left; }

            }
            return minLeft;
        }
        /// <summary>
        /// Same search as GetDataSetsMinLeftPosition, applied to Top.
        /// </summary>
        private static int GetDataSetsMinTopPosition(this DataSheet dsheet)
        {
            int minTop = 0;
            foreach (var dsf in dsheet.DataSets.Keys)
            {
                DataSetFact dsfcomp = dsheet.DataSets.Keys.FirstOrDefault(d => d.Top < minTop);
                if (dsfcomp == null) { break; }
                else { minTop = dsfcomp.Top; }

            }
            return minTop;
        }
        public static void SetDataSetsPosition(this DataSheet dsheet)
        {
            // Moves every dataset right by the most negative Left, so the leftmost one ends at 0.
            // Example: a minimum of -10 moves a dataset at 5 to 15. Nothing moves when no Left is
            // negative.
            int left = GetDataSetsMinLeftPosition(dsheet);
            if (left < 0)
            {
                foreach (var ds in dsheet.DataSets.Keys)
                {
                    // Events from each dataset are suppressed only while its position is set, and
                    // the earlier IgnoreEvents value is restored rather than forced to false.
                    bool prevIgnoreStatus = ds.IgnoreEvents;
                    ds.IgnoreEvents = true;
                    ds.Left = ds.Left + (0 - left);
                    ds.IgnoreEvents = prevIgnoreStatus;
                }
            }
            // Top is corrected separately from Left, so a layout can be shifted on one axis only.
            int top = GetDataSetsMinTopPosition(dsheet);
            if (top < 0)
            {
                foreach (var ds in dsheet.DataSets.Keys)
                {
                    bool prevIgnoreStatus = ds.IgnoreEvents;
                    ds.IgnoreEvents = true;
                    ds.Top = ds.Top + (0 - top);
                    ds.IgnoreEvents = prevIgnoreStatus;
                }
            }

        }
        /// <summary>
        /// Replacing datasetfact in the dictionary, keeping its item properties
        /// </summary>
        /// <param name="dsheet"></param>
        /// <param name="oldDS"></param>
        /// <param name="newDS"></param>
        public static void ReplaceDataSetFact(this DataSheet dsheet, DataSetFact oldDS, DataSetFact newDS)
        {
            // Events on the DataSets dictionary are suppressed for the remove-and-add pair. The
            // finally block restores the earlier setting even if the lookup or Add throws.
            bool prevIgnoreStatus = dsheet.DataSets.IgnoreEvents;
            dsheet.DataSets.IgnoreEvents = true;
            try
            {

                // The properties must be read before Remove, because after that the old key can no
                // longer be looked up.
                MirandaItemProperties prop = dsheet.DataSets[oldDS];
                dsheet.DataSets.Remove(oldDS);
                dsheet.DataSets.Add(newDS, prop);
            }
            finally
            {
                dsheet.DataSets.IgnoreEvents = prevIgnoreStatus;
            }
        }
        public static void ReplaceDataSetFact(this DataSheet dsheet, string oldDSName, DataSetFact newDS)
        {
            // Matches Name exactly and case-sensitively; when no dataset matches, oldDS is null
            // and is passed on unchanged.
            DataSetFact oldDS = dsheet.GetDataSetFactByName(oldDSName);
            dsheet.ReplaceDataSetFact(oldDS, newDS);
        }
        /// <summary>
        /// Checks if the DataSheet contains a Dataset with the given name
        /// </summary>
        /// <param name="dsfName">name of the dataset</param>
        /// <returns></returns>
        public static bool ContainsDSName(this DataSheet dSheet, string dsfName)
        {
            // Exact, case-sensitive match on Name, unlike FindByName in DatasetFactListExtensions,
            // which ignores case.
            return dSheet.GetDataSetFactByName(dsfName) != null;
        }
        public static bool ContainsDSFriendlyName(this DataSheet dSheet, string dsfName)
        {
            // Exact, case-sensitive match on FriendlyName.
            return dSheet.GetDataSetFactByFriendlyName(dsfName) != null;
        }

        public static DataSetFact GetDataSetFactByName(this DataSheet dSheet, string dsfName)
        {
            return dSheet.DataSets.Keys.Where(x => x.Name == dsfName).FirstOrDefault();
        }

        public static DataSetFact GetDataSetFactByFriendlyName(this DataSheet dSheet, string dsName)
        {
            return dSheet.DataSets.Keys.Where(x => x.FriendlyName == dsName).FirstOrDefault();
        }

        /// <summary>
        /// From the datasets of the DataSheet, get the dataset name from the dataset friendly name
        /// </summary>
        /// <param name="dsheet">DataSheet object</param>
        /// <param name="friendlyName">Dataset friendly name</param>
        /// <returns>Dataset name</returns>
        public static string getDatasetNameByFriendlyName(this DataSheet dsheet, string friendlyName)
        {
            // Delegates to the IEnumerable overload, which returns an empty string when zero or
            // several datasets share the friendly name.
            return dsheet.DataSets.Keys.getDatasetNameByFriendlyName(friendlyName);
        }
        public static string getDatasetFriendlyNameByName(this DataSheet dsheet, string datasetName)
        {
            // Delegates to the IEnumerable overload, which returns "Shared" for that name and an
            // empty string when zero or several datasets match.
            return dsheet.DataSets.Keys.getDatasetFriendlyNameByName(datasetName);
        }
        /// <summary>
        /// Check whether any dataset has at least one valid step configured
        /// (checks all datasets which are not really invalid as all steps configured)
        /// </summary>
        /// <returns>true / false</returns>
        public static bool AtleastOneConfiguredDatasetIsPresent(this DataSheet dsheet)
        {
            // Any dataset whose status is neither NotAllValid nor NoStepsConfigured counts.
            return dsheet.DataSets.Keys.Where(x => x.ConfiguredStatus != ConfiguredStatus.NotAllValid
                                                && x.ConfiguredStatus != ConfiguredStatus.NoStepsConfigured).Count() >= 1;
        }




        public static List<FactColumn> GetSharedColumns(this DataSheet dsheet, string dataset1, string dataset2)
        {
            // dataset1 and dataset2 are internal Names. If either is not found, the result is the
            // empty list created here.
            List<FactColumn> sFLst = new List<FactColumn>();
            DataSetFact d1 = dsheet.GetDataSetFactByName(dataset1);
            DataSetFact d2 = dsheet.GetDataSetFactByName(dataset2);
            if (d1 != null && d2 != null)
            {
                sFLst = d1.GetSharedColumns(d2);
            }
            return sFLst;
        }
        /// <summary>
        /// Get independent dataset names for the specified dataset
        /// </summary>
        /// <param name="dsheet">DataSheet object</param>
        /// <param name="datasetName">name of the dataset</param>
        /// <returns>List of string</returns>
        public static List<string> GetIndependentDatasetsWRTDataset(this DataSheet dsheet, string datasetName, bool GetFriendlyNameList)
        {
            List<string> strDataSetList = new List<string>();
            foreach (var ds in dsheet.DataSets.Keys)
            {

                // Keeps a dataset that is not the given one and does not depend on it directly or
                // through other datasets. Example: B depends on A and C depends on B, so for A, B
                // is excluded directly and C through IsDependentDataset. An unrelated D is kept,
                // and so is a dataset A itself depends on.
                if (ds.Name != datasetName && !ds.DependsOnDataSets.Contains(datasetName) && !IsDependentDataset(dsheet, ds.Name, datasetName))
                {
                    if (GetFriendlyNameList)
                    {
                        strDataSetList.Add(ds.FriendlyName);
                    }
                    else
                    {
                        strDataSetList.Add(ds.Name);
                    }
                }
            }
            return strDataSetList;

        }

        public static DomainColumn findDomainColumnByGuid(this DataSheet dsSheet, Guid domainColumnGuid)
        {
            // Returns the first domain column with the GUID, or null.
            return dsSheet.DomainColumns.FirstOrDefault(d => d.GUID == domainColumnGuid);
        }

        public static DomainColumn findDomainColumnByGuidANDModified(this DataSheet dsSheet, Guid domainColumnGuid)
        {
            // Returns a match only when the column with that GUID is also marked IsModified;
            // otherwise null.
            return dsSheet.DomainColumns.FirstOrDefault(d => d.GUID == domainColumnGuid && d.IsModified == true);
        }
        public static bool IsAnyDomainColumnModified(this DataSheet dsSheet)
        {
            return dsSheet.DomainColumns.FirstOrDefault(d => d.IsModified == true) != null;
        }
        /// <summary>
        /// Returns true if ActiveDS depends on dataset by recursion
        /// </summary>
        /// <param name="dsfName"></param>
        /// <param name="ActiveDS"></param>
        /// <returns></returns>
        public static bool IsDependentDataset(this DataSheet dsheet, string dsfName, string ActiveDS)
        {
            bool retVal = false;
            // SingleOrDefault throws if two datasets share the Name. An unknown name makes this
            // branch false.
            DataSetFact dsf = dsheet.DataSets.Keys.SingleOrDefault(v => v.Name == dsfName);
            if (dsf != null)
            {
                if (dsf.DependsOnDataSets.Contains(ActiveDS))
                {
                    retVal = true;
                }
                else if (dsf.DependsOnDataSets.Count > 0)
                {
                    // Depth-first search: each named dependency is checked in turn for ActiveDS,
                    // and the search stops at the first one that leads to it.
                    foreach (string dsfDSName in dsf.DependsOnDataSets)
                    {
                        retVal = dsheet.IsDependentDataset(dsfDSName, ActiveDS);
                        if (retVal)
                            break;
                    }
                }

            }
            return retVal;
        }

    }

}
