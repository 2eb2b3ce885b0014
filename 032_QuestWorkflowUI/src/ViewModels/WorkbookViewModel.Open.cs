using System.Collections.ObjectModel;
using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.ViewModels
{
    public partial class WorkbookViewModel
    {
        /// <summary>
        /// After a workbook file is opened, builds one view model for each workflow the engine
        /// loaded, in the engine's order, in place of the workflows shown before.
        /// </summary>
        private void ReconstructionOpenedWorkflow()
        {
            WorkflowList.Clear();
            foreach (IWorkflow workflow in workflowEngine.Workflows)
            {
                AddWorkflowViewModel(workflow);
            }

            NotifyPropertyChanged("ProjectName");
            NotifyPropertyChanged("ProjectNameExtension");
            NotifyPropertyChanged("WorkflowList");
        }
    }
}
