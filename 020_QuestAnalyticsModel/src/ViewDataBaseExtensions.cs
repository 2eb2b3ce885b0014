/*
 * Extensions on a view that attach datasets and fetch grouped data from the view's in-memory
 * database. The first dataset attached becomes the view's DataSetFact, and later ones go to
 * DataSets. GetRequiredData depends on that split. With extra datasets, it checks view
 * consistency, builds one filter per dataset name and suffixes column names with dataset friendly
 * names. With only the primary dataset, it fetches data for the dimensional browser alone.
 * getCacheKey builds a string key from the view GUID, schema state and request type.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Utils;
using System.Collections.Generic;
using Quest.Analytics.Model.DataSession.BackEnd;

namespace Quest.Analytics.Model
{
    public static class ViewDataBaseExtensions
    {
        #region Dimension Browser part

        /// <summary>
        /// The dataset is attached only when the workbook reports it has data in the in-memory
        /// database. Otherwise the result is false and the view is not changed.
        /// </summary>
        public static bool AddDataSet(this ViewDataBase view, DataSetFact dsf,DBSession session)
        {
            view.CurrentWorkbook.DatasetHasDataInIMDB(dsf, true);
            if (view.CurrentWorkbook.DatasetHasDataInIMDB(dsf, true))
            {
                view.AddDataSetToMetaData(dsf,session);
                return true;
            }
            return false;
        }

        public static void AddDataSetToMetaData(this ViewDataBase view, DataSetFact dsf,DBSession session)
        {
            if (view.DataSetFact == null)
            {
                view.DataSetFact = dsf;
            }
            else
            {
                view.DataSets.Add(dsf);
            }
        }

        public static System.Data.DataTable GetRequiredData(this ViewDataBase vd, MirandaList<FactColumn> selectedColumns, DataSheetType type)
        {
            System.Data.DataTable returnedData = new System.Data.DataTable();

            if (vd.DataSets.Count > 0)
            {
                // A failed consistency check returns null, which differs from the empty table
                // returned for other non-fetching cases.
                var retstat = vd.CheckViewConsistency(selectedColumns, CheckAction.RefreshData);
                if (retstat == true)
                {
                    Dictionary<string, string> dictFilterFact = new Dictionary<string, string>();
                    // The filters are keyed by dataset name, so a repeated name makes Add throw.
                    dictFilterFact.Add(vd.DataSetFactName, vd.objFilterClass[vd.DataSetFact.Name].ViewFilterFact);                    
                    foreach (var ds in vd.DataSets)
                    {
                        dictFilterFact.Add(ds.Name, vd.objFilterClass[ds.Name].ViewFilterFact);
                    }
                    returnedData = vd.IMDDB.GetData(selectedColumns, ResultType.GroupedByDimensions, dictFilterFact, vd.ViewJoinSettingColl);
                    int index = 0;
                    // Result columns are renamed by position, the i-th with the i-th selected
                    // column. Non-shared columns become DisplayName.FriendlyName, so the same
                    // column from two datasets stays distinct. A failed rename, such as a
                    // duplicate name or too few result columns, is skipped while the index still
                    // advances.
                    foreach (var opColumn in selectedColumns)
                    {
                        try
                        {
                            if (opColumn.ParentFactName != "Shared")
                            {
                                returnedData.Columns[index].ColumnName =  opColumn.DisplayName  + "." + vd.CurrentWorkbook.GetDatasetFriendlyNameByName(opColumn.ParentFactName);
                            }
                            else
                            {
                                returnedData.Columns[index].ColumnName = opColumn.DisplayName;
                            }

                            index++;
                        }
                        catch
                        {
                            index++;
                        }

                    }
                }
                else
                    return null;

            }


            else if (type == DataSheetType.DimensionalBrowser)
            {
                // Reached only when no extra datasets exist and the sheet is the dimensional
                // browser; any other sheet type returns the empty table. Here every column takes
                // its plain DisplayName.
                returnedData = vd.IMDDB.GetData(selectedColumns, ResultType.GroupedByDimensions, vd.objFilterClass[vd.DataSetFact.Name].ViewFilterFact);
                
                int index = 0;
                foreach (var opColumn in selectedColumns)
                {
                    try
                    {
                        if (opColumn.ParentFactName != "Shared")
                        {
                            returnedData.Columns[index].ColumnName = opColumn.DisplayName;
                        }
                        else
                        {
                            returnedData.Columns[index].ColumnName =  opColumn.DisplayName;
                        }

                        index++;
                    }
                    catch
                    {
                        index++;
                    }
                }

            }
            return returnedData;
        }

        /// <summary>
        /// Keys look like getdata-cache-{guid}-{state}-{type}, so a change in SchemaState or
        /// request type gives a different key.
        /// </summary>
        public static string getCacheKey(this ViewDataBase view, GetDataType type)
        {
            string key = string.Empty;
            key = "getdata-cache-" + view.ViewGuid.ToString() + "-" + view.SchemaState + "-" + type.ToString();
            return key; 
        }

        #endregion
    }
}
