/*
 * Runs one validation step on a dataset. It builds a ValidationStepReader over a clone of the
 * dataset, prepares it, and always loads through IMDDB.LoadValidateStepData. Success marks the
 * step refreshed and the dataset OK. Failure is caught, sorted by exception message text into a
 * non-unique key, a file in use by another process, or any other error, and recorded as a FAILED
 * status plus error text on the dataset. Cached buffers are flushed in every case.
 */
using Quest.Analytics.Application.Task;
using Quest.Analytics.Application.Tasks;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Windows.Forms;

namespace Quest.Analytics.Application
{
    public class ValidateStepTask : DataStepTask
    {
        public ValidateStepTask() { }

        public override string runDescription
        {
            get
            {
                return "Performs Validation on dataset";
            }
        }
        public override string runDisplayLabel
        {
            get
            {
                return "Validate";
            }
        }

        /// <summary>
        /// Must be set before runTask; it is passed to the reader as valStep.
        /// </summary>
        public Quest.Analytics.Model.ValidateStep validateStepInfo { get; set; }

        /// <summary>
        /// Performs Validation
        /// </summary>
        public override void runTask()
        {
            // Read again after a successful load, so the completion message shows the dataset's
            // name at that point.
            var wbFileName = DatasetFact.FriendlyName;
            DatasetFact.Steps[stepId].task.logIt(DataStepLogType.INFO, "VDT", "Validation step started... " + DateTime.Now.GetDisplayTime());
            DatasetFact.Steps[stepId].task.logIt(DataStepLogType.INFO, "VDT", "Validating dataset " + wbFileName);
            try
            {
                DataReader reader = new ValidationStepReader((DataSetFact)DatasetFact.Clone());
                ((ValidationStepReader)reader).valStep = validateStepInfo;
                ((ValidationStepReader)reader).ActiveDataSet = (DataSetFact)DatasetFact;

                reader.Prepare();
                var loadedOk = true;
                // Overwrites the initial true straight away; unlike the transform step, loading is
                // never skipped.
                loadedOk = IMDDB.LoadValidateStepData(reader);
                if (loadedOk)
                {
                    wbFileName = DatasetFact.FriendlyName;
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.INFO, "VDT", "Validation of dataset " + wbFileName + " done successfully. " + DateTime.Now.GetDisplayTime());
                    // Only the final step in the list clears the dataset's error text.
                    if (DatasetFact.Steps.Count == stepId + 1)
                    {
                        DatasetFact.RefreshError = "";
                    }
                    DatasetFact.RefreshStatus = RefreshStatus.OK;
                    DatasetFact.Steps[stepId].IsRefreshed = true;
                    DatasetFact.Steps[stepId].IsModified = false;
                }
                else
                {
                    // Caught below and, having neither special text, ends in the generic branch,
                    // giving "During validate step, One or more columns could not be loaded
                    // properly".
                    throw new Exception("One or more columns could not be loaded properly");
                }
            }
            catch (Exception ex)
            {
                // The failure kind is chosen by substring match on the message, so it depends on
                // the exception's exact wording.
                if (ex.Message.Contains("column key is not unique"))
                {
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.ERROR, "MRG", "Column key is not unique.validate step failed");
                    // status is set only on failure paths; the success path leaves it untouched.
                    status = DataSetStepStatus.FAILED;
                    DatasetFact.Steps[stepId].IsRefreshed = false;
                    DatasetFact.RefreshError = "During validate step, Column key is not unique.";
                    DatasetFact.RefreshStatus = RefreshStatus.ERROR;
                }
                else if (ex.Message.Contains("is being used by another process"))
                {
                    // The process cannot access the file 'dataset_v6_dash_v6_dash_pr_id.srt' because it is being used by another process.
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.ERROR, "MRG", "Log file is opened.validate step failed");
                    // The underlying I/O exception message is not logged here; only a fixed text
                    // is recorded.
                    status = DataSetStepStatus.FAILED;
                    DatasetFact.Steps[stepId].IsRefreshed = false;
                    DatasetFact.RefreshError = "During validate step, Log file is opened.";
                    DatasetFact.RefreshStatus = RefreshStatus.ERROR;
                }
                else
                {
                    // For out of memory, the resource text about a full column cache replaces the
                    // raw message in both the log and RefreshError.
                    string message = ex.Message;
                    if (ex is OutOfMemoryException)
                    {
                        message = Quest.Analytics.StringResources.Res.STSDBColumnCacheFull_OOM_Error;
                    }
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.ERROR, "MRG", message);
                    DatasetFact.Steps[stepId].task.logIt(DataStepLogType.ERROR, "MRG", "Validate step failed");
                    status = DataSetStepStatus.FAILED;
                    DatasetFact.Steps[stepId].IsRefreshed = false;
                    DatasetFact.RefreshError = "During validate step, " + message;
                    DatasetFact.RefreshStatus = RefreshStatus.ERROR;
                }
            }
            finally
            {
                // Runs on success and on every failure branch.
                IMDDB.FlushAllCachedBuffers(DatasetFact);
            }
        }
    }

}
