/*
 * Extension methods for pipeline steps. CanEnable checks that prior steps are valid and then the
 * step's own configuration. It shows an information box and returns false at the first failed
 * check. InitStepTaskTask creates the step's task by step type when none exists. It then always
 * rebinds the task to the step's current workbook, IMDDB and dataset.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Quest.Analytics.Application
{
    public static class DataStepApplicationExtensions
    {
        public static bool CanEnable(this Model.DataStep step)
        {
            if (!step.AllPriorStepsValid)
            {
                MessageBox.Show(Res.DataSetFactStep_info_invalid_steps, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (!step.IsConfigurationValid)
            {
                MessageBox.Show(Res.DataSetFactStep_info_invalid_step, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        public static void InitStepTaskTask(this Model.DataStep step)
        {
            #region [Task]
            // An existing task is reused; only its workbook, IMDDB and dataset bindings below are
            // refreshed.
            if (step.task == null)
            {
                switch (step.Type)
                {
                    case DataSetFactStepType.DataSource:
                        step.task = new DataSourceTask();
                        break;
                    case DataSetFactStepType.Merge:
                        step.task = new MergeStepTask();
                        (step.task as MergeStepTask).MergeInfo = step as Model.MergeStep;
                        break;
                    case DataSetFactStepType.Append:
                        step.task = new MergeStepTask();
                        (step.task as MergeStepTask).MergeInfo = step as Model.MergeStep;
                        break;
                    case DataSetFactStepType.Validate:
                        step.task = new ValidateStepTask();
                        (step.task as ValidateStepTask).validateStepInfo = step as Model.ValidateStep;
                        break;
                    case DataSetFactStepType.Transform:
                        step.task = new TransformStepTask();
                        (step.task as TransformStepTask).TransformInfo = step as Model.TransformStep;
                        break;
                    case DataSetFactStepType.Conforming:
                        // Conforming steps run the same DataSourceTask as DataSource steps.
                        step.task = new DataSourceTask();
                        break;
                    case DataSetFactStepType.Filter:
                        step.task = new FilterStepTask();
                        FilterStep s = step as FilterStep;
                        (step.task as FilterStepTask).Step = s;
                        break;
                    default:
                        break;
                }
            }
            // Reassigned on every call, so a reused task follows the step's current parent
            // dataset.
            step.task.CurrentWorkbook = step.ParentDataSet.ParentDataSheet.ParentWorkBook;
            step.task.IMDDB = step.ParentDataSet.ParentDataSheet.IMDDB;
            step.task.DatasetFact = step.ParentDataSet;
            #endregion
        }
    }
}
