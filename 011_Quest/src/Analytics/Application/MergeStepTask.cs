/*
 * Merges a secondary dataset into this dataset in the in-memory database, as either a union or a
 * join. It takes the previous step's new column list, resolves the secondary dataset from the
 * workbook and checks its mapped columns. It then calls IMDDB.FactMergeUnion or FactMergeJoin
 * according to MergeInfo.Type. On success the dataset's configured columns are replaced by the
 * merge step's columns and the step is marked refreshed. Any exception is logged, recorded as a
 * refresh failure and swallowed, and cached buffers are flushed either way.
 */
#region Using Directives

using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.Expressions;
using Quest.Talsaro.IMDDB.Extensions;
using Quest.Talsaro.Logger;
using System;
using System.Collections.Generic;

#endregion Using Directives

namespace Quest.Analytics.Application
{
    public class MergeStepTask : DataStepTask
    {
        public MergeStepTask()
        {
        }

        public MergeStep MergeInfo { get; set; }

        public override string runDescription
        {
            get { return "Merges data from one dataset into other"; }
        }

        public override string runDisplayLabel
        {
            get { return "Merge"; }
        }

        public override void runTask()
        {
            try
            {
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "MRG", "Merge step started... " + DateTime.Now.GetDisplayTime());
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "MRG", "Merging " + MergeInfo.SecondaryDatasetName + " into " + this.DatasetFact.FriendlyName);

                // Reads Steps[stepId - 1], so a merge step requires a step before it (stepId of at
                // least 1).
                MirandaList<FactColumn> newColumnList = DatasetFact.Steps[stepId - 1].GetNewColumnList();
                bool mergeSuccess = true;
                // Looked up by MergeInfo.SecondaryDatasetFact. The join call receives this
                // dataset's FriendlyName, while the union call receives the lookup key itself.
                DataSetFact scndDatasetFact = CurrentWorkbook.DataSheet.GetDataSetFactByName(MergeInfo.SecondaryDatasetFact);
                string scndDatasetFactName = scndDatasetFact.FriendlyName;


                MergeInfo.ValidateSecDatasetMappedColumns(scndDatasetFact);
   
                // A Type other than Union or Join runs neither merge but still reaches the success
                // handling below.
                switch (MergeInfo.Type)
                {
                    case DataSetFactStepType.Union:
                        DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "MRG", "Performing " + MergeInfo.SelectedSetOperation + "... " + DateTime.Now.toDisplayString(true));

                        // Only the union path refreshes global-variable sample data before
                        // merging.
                        this.UpdateGlobalVariableData(MergeInfo.MergeColumnList);
                        this.IMDDB.FactMergeUnion(MergeInfo.PrimaryDatasetFact,
                                                  MergeInfo.SecondaryDatasetFact,
                                                  MergeInfo.SelectedSetOperation,
                                                  MergeInfo.MergeColumnList,
                                                  newColumnList,
                                                  MergeInfo.ParentDataSet.EnableCaseSensitivity);
                        break;

                    case DataSetFactStepType.Join:
                        DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "MRG", "Performing " + MergeInfo.SelectedJoinOperation + "... " + DateTime.Now.toDisplayString(true));

                        this.IMDDB.FactMergeJoin(MergeInfo.PrimaryDatasetFact,
                                                    scndDatasetFactName,
                                                    MergeInfo.SelectedJoinOperation,
                                                    MergeInfo.MergeColumnList,
                                                    MergeInfo.JoinKeyColumnList,
                                                    newColumnList,
                                                    MergeInfo.ParentDataSet.EnableCaseSensitivity);
                        break;
                }

                if (mergeSuccess)
                {
                    // FilterStepTask starts its column selection from this list, so later steps
                    // see the merged columns.
                    DatasetFact.FactColumnsConfigured = GetNewColumnList();
                    if (DatasetFact.Steps.Count == stepId + 1)
                        DatasetFact.RefreshError = "";
                    DatasetFact.RefreshStatus = RefreshStatus.Success;
                    this.DatasetFact.Steps[this.stepId].IsRefreshed = true;
                    this.DatasetFact.Steps[this.stepId].IsModified = false;
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Info, "MRG", "Merge step completed successfully. " + DateTime.Now.GetDisplayTime());
                }
                else
                {
                    DatasetFact.RefreshError = "During Merge step, one or more columns could not be merged properly.";
                    throw new Exception("one or more columns could not be merged properly.");
                }
            }
            catch (Exception e)
            {
                string failMessage = e.Message;
                if (e is OutOfMemoryException)
                {
                    failMessage = StringResources.Res.STSDBColumnCacheFull_OOM_Error;
                }
                MirandaLogger.LogError("Merge step error", e);
                DatasetFact.RefreshError = "During merge step, " + failMessage;
                this.DatasetFact.Steps[this.stepId].IsRefreshed = false;
                this.DatasetFact.RefreshStatus = RefreshStatus.Fail;
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Error, "MRG", failMessage);
                DatasetFact.Steps[stepId].task.logIt(DataStepLogType.Error, "MRG", "Merge step failed");
                // This assignment raises a status change immediately. onDone in run then sets
                // Error again, because the errors logged above make hasError true.
                status = DataSetStepStatus.Error;
            }
            finally
            {
                IMDDB.FlushAllCachedBuffers(DatasetFact);
            }
        }

        /// <summary>
        /// For each pair whose Value column has InternalName "GlobalVariable", the variable is
        /// evaluated by name against the workbook's IMDDB and its text becomes the column's
        /// SampleData. Variables that are not found are left untouched.
        /// </summary>
        private void UpdateGlobalVariableData(List<KeyValuePair<FactColumn, FactColumn>> list)
        {
            foreach (var item in list)
            {
                if (item.Value.InternalName == "GlobalVariable")
                {
                    var gp = CurrentWorkbook.GlobalVariables.FindItemByName(item.Value.Name);
                    if (gp != null)
                    {
                        item.Value.SampleData = GlobalVariableEvaluator.EvaluatedValue(gp, CurrentWorkbook.IMDDB).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Built from the merge column list, using IMDDB, the merge type, the primary dataset and
        /// the secondary dataset's name.
        /// </summary>
        private MirandaList<FactColumn> GetNewColumnList()
        {
            MirandaList<FactColumn> newColumnList = MergeInfo.MergeColumnList.GetMergeStepFactColumns(this.IMDDB, MergeInfo.Type, MergeInfo.PrimaryDatasetFact, MergeInfo.SecondaryDatasetName);

            return newColumnList;
        }
    }
}
