/*
 * Runs a user-defined filter step against the dataset in the in-memory database. First it
 * reconciles each filter key of Step.obj_FilterClass with the dataset's current fact columns.
 * Filters of renamed or retyped columns are updated, and keys whose column can no longer be
 * resolved are gathered into a remove list and dropped afterwards. If any filter, expression or
 * aggregation value remains, the selected columns and the filter are pushed to IMDDB, a filter
 * fact is fetched, and rows are deleted from the dataset by it. Success or failure is recorded on
 * DatasetFact and its step entry, and cached buffers are flushed in every case.
 */
#region Using Directives

using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace Quest.Analytics.Application
{
    public class FilterStepTask : DataStepTask
    {
        public FilterStepTask()
        {
        }

        public override string runDescription
        {
            get { return "Performing user defined filtering"; }
        }

        public override string runDisplayLabel
        {
            get { return "Filter"; }
        }

        public FilterStep Step { get; set; }

        public override void runTask()
        {
            // When the task was queued by TaskRunEngine.AddTasks, Steps[stepId].task is this same
            // instance, so these messages land in this task's own logs.
            DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "FLT", "Filter step started... " + DateTime.Now.GetDisplayTime());
            DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "FLT", "Filter dataset " + DatasetFact.FriendlyName);
            try
            {
                // Starts from the configured columns. Columns resolved from filter keys are
                // appended below, each at most once, and the final list is what IMDDB is told to
                // select.
                MirandaList<FactColumn> factColumns = new MirandaList<FactColumn>();
                factColumns.AddRange(DatasetFact.FactColumnsConfigured);
                List<FactColumn> removeList = new List<FactColumn>();

                // With no filter values the reconciliation is skipped, though expression or
                // aggregation values can still trigger filtering further down.
                if (Step.obj_FilterClass.FilterValue.Count > 0)
                {
                    // The keys are copied into a list and walked by position, so the loop covers
                    // exactly the keys present at this point.
                    List<string> key = new List<string>();
                    foreach (var pair in this.Step.obj_FilterClass.FilterValue)
                    {
                        key.Add(pair.Key);
                    }

                    for (int i = 0; i < key.Count; i++)
                    {
                        // A referenced aggregation column for this key is matched by GUID against
                        // the dataset's current columns. A column that is no longer present is
                        // handled as a delete.
                        if (Step.obj_FilterClass.ReferrencedAggregationFactColumns.Keys.Count > 0)
                        {
                            FactColumn OldrefAggCol = null;
                            if (Step.obj_FilterClass.ReferrencedAggregationFactColumns.ContainsKey(key[i]))
                            {
                                OldrefAggCol = Step.obj_FilterClass.ReferrencedAggregationFactColumns[key[i]];
                            }

                            if (OldrefAggCol != null)
                            {
                                FactColumn refAggCol = DatasetFact.FactColumns.FirstOrDefault(f => f.GUID == OldrefAggCol.GUID);
                                if (refAggCol != null)
                                {
                                    // The inner checks run only when InternalName or
                                    // FilterDataType differ. A changed FilterDataType is handled
                                    // as a delete, and a changed FriendlyName as an edit; a
                                    // FriendlyName change alone leaves the filters as they are.
                                    if (refAggCol.InternalName != OldrefAggCol.InternalName || refAggCol.FilterDataType != OldrefAggCol.FilterDataType)
                                    {
                                        if (refAggCol.FilterDataType != OldrefAggCol.FilterDataType)
                                        {
                                            Step.obj_FilterClass.UpdateColumSelectionFiltersOnReferrencedAggregatedFCDelete(Step.obj_FilterClass, OldrefAggCol);
                                        }

                                        if (refAggCol.FriendlyName != OldrefAggCol.FriendlyName)
                                        {
                                            Step.obj_FilterClass.UpdateColumSelectionFiltersOnReferrencedAggregatedFCEdit(Step.obj_FilterClass, OldrefAggCol, refAggCol);
                                        }
                                    }
                                }
                                else
                                {
                                    Step.obj_FilterClass.UpdateColumSelectionFiltersOnReferrencedAggregatedFCDelete(Step.obj_FilterClass, OldrefAggCol);
                                }
                            }
                        }

                        // The key is looked up by name first. If the name is gone, the stored
                        // filtering column is used to look the column up by GUID instead.
                        FactColumn factCol = null;
                        factCol = DatasetFact.FactColumns.findColumnByName(key[i]);
                        if (factCol == null)
                        {
                            var oldFactColumn = Step.obj_FilterClass.FilteringFactColumns.findColumnByName(key[i]);
                            if (oldFactColumn != null)
                            {
                                // A column found by GUID but not by name was renamed: the filters
                                // move to the current column, and that column is kept in the
                                // selection.
                                FactColumn factColumn = DatasetFact.FactColumns.findColumnByGuid(oldFactColumn.GUID);
                                if (factColumn != null)
                                {
                                    Step.obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnChange(oldFactColumn, factColumn);
                                    factCol = factColumn;
                                }
                                else
                                {
                                    // No current column has the GUID either. A timestamp column
                                    // with a derived date view keeps its stored definition only if
                                    // its group root column still exists. Every other case is
                                    // marked for removal.
                                    bool isAggMismatch = false;
                                    if (oldFactColumn.DataType == DataType.Timestamp || oldFactColumn.DataType == DataType.Timestamp)
                                    {
                                        // Default and plain date view options take the else
                                        // branch below and are marked for removal.
                                        if (oldFactColumn.DateViewOption != DateOptionView.Default &&
                                           oldFactColumn.DateViewOption != DateOptionView.DateToMDY &&
                                           oldFactColumn.DateViewOption != DateOptionView.DateTimeToMDY)
                                        {
                                            FactColumn refActCol = DatasetFact.FactColumns.findColumnByGuid(oldFactColumn.GroupRootGuid);
                                            if (refActCol == null)
                                            {
                                                isAggMismatch = true;
                                            }
                                            else
                                            {
                                                // The stored column itself is selected, because the
                                                // root it derives from is still in the dataset.
                                                factCol = oldFactColumn;
                                            }
                                        }
                                        else
                                        {
                                            isAggMismatch = true;
                                        }
                                    }
                                    else
                                    {
                                        isAggMismatch = true;
                                    }

                                    if (isAggMismatch)
                                    {
                                        FactColumn removedColumn = null;
                                        removedColumn = Step.obj_FilterClass.FilteringFactColumns.findColumnByName(key[i]);
                                        if (removedColumn != null)
                                        {
                                            // The Contains check keeps each column in the remove
                                            // list only once.
                                            if (!removeList.Contains(removedColumn))
                                            {
                                                removeList.Add(removedColumn);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The name still resolves. If the stored filtering column's DataType
                            // differs from the dataset's column, the filters are updated to the
                            // dataset's column.
                            FactColumn sourceColumn = factCol;

                            FactColumn filterColumn = Step.obj_FilterClass.FilteringFactColumns.findColumnByName(key[i]);
                            if (filterColumn != null)
                            {
                                if (filterColumn.DataType != sourceColumn.DataType)
                                {
                                    Step.obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnChange(filterColumn, sourceColumn);
                                }
                            }
                        }
                        // factCol stays null for keys that could not be resolved and for columns
                        // marked for removal, so neither adds anything to the selection.
                        if (factCol != null)
                        {
                            if (!factColumns.Contains(factCol))
                            {
                                factColumns.Add(factCol);
                            }
                        }
                    }
                }

                // Removals are applied only after every key has been examined. Each removed column
                // also drops any referenced aggregation stored under its FilterKeyName.
                foreach (var fc in removeList)
                {
                    Step.obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnRemove(fc);
                    // An absent key yields null, so no referenced aggregation is removed.
                    var aggFc = Step.obj_FilterClass.ReferrencedAggregationFactColumns.ContainsKey(fc.FilterKeyName()) ? Step.obj_FilterClass.ReferrencedAggregationFactColumns[fc.FilterKeyName()] : null;
                    if (aggFc != null)
                    {
                        Step.obj_FilterClass.UpdateColumSelectionFiltersOnReferrencedAggregatedFCDelete(Step.obj_FilterClass, aggFc);
                    }
                }

                // Checked after the removals, which can leave nothing to filter. In that case no
                // rows are touched, but the step is still marked refreshed and successful.
                if (Step.obj_FilterClass.FilterValue.Count > 0 || Step.obj_FilterClass.ExpressionValue.Count > 0 || Step.obj_FilterClass.AggregationValue.Count > 0)
                {
                    this.Step.IsConfigured = true;
                    // The column list, the filter and a cleared remove state are set on IMDDB
                    // before FetchFilterFact is called with the same list. The fact is stored on
                    // the step and then used to delete rows from the dataset named
                    // DatasetFact.Name.
                    this.IMDDB.SelectedColumns(factColumns);

                    this.IMDDB.SetObjClassFilter(this.Step.obj_FilterClass);
                    this.IMDDB.SetFilterRemoveState(false);
                    var filterFact = this.IMDDB.FetchFilterFact(factColumns, this.Step.obj_FilterClass);
                    this.Step.FilterFact = filterFact;
                    this.IMDDB.DeleteRowsByFilterFact(this.DatasetFact.Name, this.Step.FilterFact);
                }
                // Only the last step clears RefreshError. For example, with 3 steps, stepId 2
                // clears it, while stepIds 0 and 1 leave it unchanged.
                if (this.DatasetFact.Steps.Count == this.stepId + 1)
                    this.DatasetFact.RefreshError = "";
                this.DatasetFact.Steps[this.stepId].IsRefreshed = true;
                this.DatasetFact.Steps[this.stepId].IsModified = false;
                this.DatasetFact.RefreshStatus = RefreshStatus.Success;
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "FLT", "Filter step completed successfully. " + DateTime.Now.GetDisplayTime());
            }
            catch (Exception e)
            {
                string failMessage = e.Message;
                // An out-of-memory failure is reported with the column-cache resource message
                // instead of the exception text.
                if (e is OutOfMemoryException)
                {
                    failMessage = StringResources.Res.STSDBColumnCacheFull_OOM_Error;
                }
                MirandaLogger.LogError("Filter step error", e);
                DatasetFact.RefreshError = "During filter step, " + failMessage;
                // The exception is swallowed here, but logging an Error makes hasError true, so
                // onDone in run still marks this task Error.
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Error, "FLT", "Filter step failed");
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Error, "FLT", failMessage);
                this.DatasetFact.Steps[this.stepId].IsRefreshed = false;
                this.DatasetFact.RefreshStatus = RefreshStatus.Fail;
            }
            finally
            {
                // Runs on success and failure alike.
                IMDDB.FlushAllCachedBuffers(DatasetFact);
            }
        }
    }
}
