/*
 * Chooses the design-time info control for a workflow activity from its runtime type. Automation
 * scripts get a control without options, a fixed set of activity types gets the shared
 * BaseInfoControl, and every other activity gets null.
 */
using System.Workflow.ComponentModel;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Automation;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// Creates the control derived from BaseEntryControl that is shown for an activity at design time
    /// </summary>
    public static class InfoControlFactory
    {
        /// <summary>
        /// Returns a new control on each call. The checks use "is", so a subclass of any listed
        /// type, including the framework's SequenceActivity and ParallelActivity, gets the same
        /// control as its base. Callers must handle null for any type not listed.
        /// </summary>
        public static BaseEntryControl InfoControl(Activity activity)
        {
            // This test runs before the long list, so an automation script always receives
            // NoOptionsEntryControl, even if its type would also match an entry below.
            if (activity is Quest.Toad.Automation.ToadAutomationScript)
                return new NoOptionsEntryControl();
            else if (
                activity is ArchiveActivity ||
                activity is BatchAnalysisActivity ||
                activity is CopyFileActivity ||
                activity is DatabaseConnectionActivity ||
                activity is DataCleansingActivity ||
                activity is DataCompareActivity ||
                activity is DataProfilingActivity ||
                activity is DataVisualizationActivity ||
                activity is DefaultDescriptionActivity ||
                activity is DeleteFilesActivity ||
                activity is ExecuteToEditorActivity ||
                activity is ExportWizardActivity ||
                activity is FindAndReplaceFileActivity ||
                activity is FtpActivity ||
                activity is ImportWizardActivity ||
				activity is LogActivity ||
				activity is LoopConnectionsActivity ||
				activity is LoopConnectionsBranchActivity ||
				activity is ObjectCompareActivity ||
                activity is ParallelActivity ||
				activity is PauseActivity ||
				activity is PublishActivity ||
                activity is DimViewActivity ||
                activity is RefreshSnapshotActivity ||
                activity is RefreshPivotReportActivity ||
                activity is RunActivity ||
                activity is RunAutomationScriptActivity ||
                activity is SchemaCompareActivity ||
                activity is ServerCompareActivity ||
                activity is SelectDataActivity ||
                activity is SelectToExcelActivity ||
                activity is SendEmailActivity ||
                activity is SequenceActivity ||
				activity is SmartGridExportActivity ||
                activity is ThrowErrorActivity ||
                activity is ToadReportActivity ||
                activity is VariableActivity ||
                activity is VariableValueActivity ||
                activity is VariableIfElseActivity ||
                activity is VariableIfElseBranchActivity ||
                activity is VariableLoopDatasetActivity ||
                activity is VariableLoopDatasetBranchActivity ||
                activity is VariableWhileActivity ||
                activity is VariableWhileBranchActivity ||
                activity is RTSAnalysisActivity
             )
                return new BaseInfoControl();
            else
                return null;
        }
    }
}
