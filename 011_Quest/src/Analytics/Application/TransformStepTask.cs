/*
 * Runs one transform step of a dataset's step list. It builds a TransformStepReader over a clone
 * of the dataset, prepares it, and loads data through IMDDB only when the reader has configured
 * columns. On success it replaces the dataset's configured columns with a list built from the
 * step's deleted, transformed and added columns, and marks the step refreshed. On failure it
 * records the error on the dataset and step and does not rethrow. Cached buffers are flushed
 * either way, and a separate helper collapses DataTable rows to one row per distinct combination
 * of non-aggregated values.
 */
using Quest.Analytics.Application.Task;
using Quest.Analytics.Application.Task.MemoryViews;
using Quest.Analytics.Application.Tasks;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using MappingType = Quest.Analytics.Model.Enums.MappingType;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Quest.Analytics.Application
{
    public class TransformStepTask : DataStepTask
    {
        /// <summary>
        /// Shared by every instance; GroupData empties it before building each key, so one row's
        /// key never carries text from the previous row.
        /// </summary>
        private static readonly StringBuilder stringBuilder = new StringBuilder();
        public TransformStepTask() { }

        public override string runDescription
        {
            get
            {
                return "Performs column level transformations";
            }
        }
        public override string runDisplayLabel
        {
            get
            {
                return "Transform";
            }
        }

        /// <summary>
        /// Must be set before runTask: it is handed to the reader and supplies the deleted,
        /// transformed and added column lists that GetNewColumnList reads.
        /// </summary>
        public TransformStep TransformInfo { get; set; }

        /// <summary>
        /// Performs Transformation
        /// </summary>
        public override void runTask()
        {
            DataReader reader = null;
            try
            {
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.INFO, "TRF", "Transform step started... " + DateTime.Now.GetDisplayTime());
                // The reader reads from a clone, while ActiveDataSet points at the live dataset;
                // both properties are set before Prepare runs.
                reader = new TransformStepReader((DataSetFact)DatasetFact.Clone());
                ((TransformStepReader)reader).TStep = TransformInfo;
                ((TransformStepReader)reader).ActiveDataSet = DatasetFact;

                reader.Prepare();
                var loadedOk = true;

                // With no configured columns, loading is skipped and loadedOk stays true, so the
                // column list is still rebuilt and the step marked refreshed.
                if (reader.ConnectionFact.FactColumnsConfigured != null && reader.ConnectionFact.FactColumnsConfigured.Count > 0)
                {
                    loadedOk = IMDDB.LoadData(reader);
                }

                if (loadedOk)
                {
                    ((TransformStepReader)reader).RemoveViewCalculatedCols();
                    // View calculated columns are removed from the reader first, then the
                    // dataset's columns are replaced by the list derived from TransformInfo.
                    DatasetFact.FactColumnsConfigured = GetNewColumnList();
                    // Only the final step clears the error text: with three steps, stepId 2 clears
                    // it, while stepIds 0 and 1 leave it as it is.
                    if (DatasetFact.Steps.Count == stepId + 1)
                    {
                        DatasetFact.RefreshError = "";
                    }
                    DatasetFact.RefreshStatus = RefreshStatus.OK;
                    DatasetFact.Steps[stepId].IsRefreshed = true;
                    DatasetFact.Steps[stepId].IsModified = false;
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.INFO, "TRF", "Transform step completed successfully. " + DateTime.Now.GetDisplayTime());
                }
                else
                {
                    DatasetFact.RefreshError = "During Transform step, one or more columns could not be loaded.";
                    // The catch block below overwrites RefreshError with "During transform step: "
                    // plus this exception's message.
                    throw new Exception("One or more columns could not be loaded properly");
                }
            }
            catch (Exception ex)
            {
                // reader is null when the failure happens before the reader is built, for example
                // in the start log call or the clone.
                if (reader != null)
                    ((TransformStepReader)reader).RemoveViewCalculatedCols();

                string message = ex.Message;
                if (ex is OutOfMemoryException)
                {
                    message = Quest.Analytics.StringResources.Res.STSDBColumnCacheFull_OOM_Error;
                }
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.ERROR, "TRF", "Transform step failed");
                DatasetFact.Steps[stepId].IsRefreshed = false;
                DatasetFact.RefreshError = "During transform step: " + message;
                DatasetFact.RefreshStatus = RefreshStatus.ERROR;
                Quest.Talsaro.Logger.MirandaLogger.LogError("During transform step: ", ex);
            }
            finally
            {
                // Runs after both success and failure, so cached buffers are flushed even when the
                // step ends in ERROR.
                IMDDB.FlushAllCachedBuffers(DatasetFact);
            }
        }

        /// <summary>
        /// Builds the dataset's next column list in three passes. Kept original columns come first,
        /// in their existing order, followed by added columns; then every column gets its
        /// ColumnType. For example, an untouched column with friendly name Sales becomes Name
        /// Sales, with Expression "[Sales]" and IgnoreJoin mapping.
        /// </summary>
        private MirandaList<FactColumn> GetNewColumnList()
        {
            var newColumns = new MirandaList<FactColumn>();
            foreach (var fc in DatasetFact.FactColumnsConfigured)
            {
                // A configured column is dropped when either its Name or its FriendlyName matches
                // a deleted entry.
                if (TransformInfo.DeletedCols.Find(v => v.Name == fc.Name || v.FriendlyName == fc.FriendlyName) == null)
                {
                    // Matching is by GUID, so a transformed column replaces its original in the
                    // same position but keeps the original's friendly name as Name.
                    if (TransformInfo.Transformedcols.Find(v => v.GUID == fc.GUID) != null)
                    {
                        var transFc = TransformInfo.Transformedcols.Find(v => v.GUID == fc.GUID);
                        var newFc = (FactColumn)transFc.Clone();
                        newFc.Name = fc.FriendlyName;
                        newFc.IsCalculatedColumn = false;
                        // A domain-mapped column takes its internal name from the domain column's
                        // name, made valid by the workbook catalog.
                        if (newFc.MappedDomainColumn != null)
                            newFc.InternalName = DatasetFact.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(newFc.MappedDomainColumn.Properties.ColumnName);
                        newColumns.Add(newFc);
                    }
                    else
                    {
                        var newFc = (FactColumn)fc.Clone();
                        newFc.Name = newFc.FriendlyName;
                        newFc.Expression = newFc.Properties.SourceExpression = "[" + newFc.Name + "]";
                        newFc.MappingType = MappingType.IgnoreJoin;
                        newColumns.Add(newFc);
                    }
                }
            }

            foreach (var fc in TransformInfo.AddedCols)
            {
                var newFc = (FactColumn)fc.Clone();
                newFc.Name = fc.FriendlyName;
                newFc.IsCalculatedColumn = false;
                // The catalog-valid friendly name is the default; a domain mapping on the next
                // step overrides it.
                newFc.InternalName = DatasetFact.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(fc.FriendlyName);
                if (newFc.MappedDomainColumn != null)
                    newFc.InternalName = DatasetFact.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(newFc.MappedDomainColumn.Properties.ColumnName);
                newColumns.Add(newFc);
            }

            foreach (var fc in newColumns)
            {
                // Transformed and added columns had IsCalculatedColumn cleared, so only kept
                // original columns can end up Calculated; Binary applies only to non-calculated
                // columns.
                if (fc.IsCalculatedColumn == true)
                {
                    fc.ColumnType = ColumnType.Calculated;
                }
                else
                    if (fc.DataType == DataType.Binary)
                {
                    fc.ColumnType = ColumnType.Binary;
                }
                else
                {
                    fc.ColumnType = ColumnType.Regular;
                }
            }

            return newColumns;
        }

        //Grouping method to be used in System.Linq's GroupBy()
        public string GroupData(DataRow dataRow)
        {
            // Recomputes the grouping columns for every row and concatenates their values in table
            // column order to form the key.
            var Columns = GetColumnsToGroup(dataRow);
            stringBuilder.Remove(0, stringBuilder.Length);
            foreach (var column in Columns)
            {
                stringBuilder.Append(dataRow[column]);
            }
            return stringBuilder.ToString();
        }

        // Get the Columns where Grouping is to happen
        private string[] GetColumnsToGroup(DataRow dataRow)
        {
            var toRet = new List<string>();
            foreach (DataColumn dc in dataRow.Table.Columns)
            {
                // A table column joins the key only when a configured column has the same friendly
                // name and no aggregate; unmatched table columns are left out.
                var checkColumn = DatasetFact.FactColumnsConfigured.Find(f => f.FriendlyName == dc.ColumnName);
                // If column is grouping column, it will not be having aggregation applied on it.
                if (checkColumn != null && checkColumn.Aggregate == AggregateType.None)
                    toRet.Add(dc.ColumnName);
            }
            return toRet.ToArray();
        }

        // Groups the data on DataTable rows based on Distinct values of columns where Aggregation not applied
        public DataTable GetGroupedData(DataTable Table)
        {
            // Wraps the row collection so LINQ's GroupBy can enumerate it as typed rows.
            var rows = new EnumerableDataRowList<DataRow>(Table.Rows);
            // Each group keeps only its first row's values, so values in aggregated columns from
            // the group's other rows are discarded; ToList captures the ItemArray copies before
            // the rows are cleared.
            var groupedRows = rows.GroupBy(GroupData).Select(g => g.First().ItemArray).ToList();
            Table.Rows.Clear();
            foreach (var row in groupedRows)
            {
                Table.Rows.Add(row);
            }
            // The input table itself is modified in place and returned.
            return Table;
        }
    }

    //Class to create IEnumerable<DataRow> based on DataRowCollection
    internal class EnumerableDataRowList<T> : IEnumerable<T>
    {
        private readonly IEnumerable dataRows;

        public EnumerableDataRowList(IEnumerable items)
        {
            dataRows = items;
        }

        /// <summary>
        /// Each item is cast to T as it is enumerated, so an item of another type throws
        /// InvalidCastException at that point.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (var dataRow in dataRows)
                yield return (T)dataRow;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T>)this).GetEnumerator();
        }
    }
}
