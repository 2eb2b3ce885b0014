/*
 * Creates the dialog for adding a step below a given parent step. Its view model is built around
 * that parent step and the window's Close method, and the window grows wider when the step offers
 * many reports.
 */
using System.Windows;
using System.Windows.Controls;

using Quest.WorkflowUI.Controls;
using Quest.WorkflowUI.Common;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.ViewModels;
using Quest.Toad.Util;

namespace Quest.WorkflowUI.Dialogs
{
    /// <summary>
    /// Interaction logic for AddStepDialog.xaml
    /// </summary>
    public partial class AddStepDialog : BaseDialog
    {
        public AddStepDialogViewModel ViewModel
        {
            get
            {
                // Returns null while DataContext is unset, before the constructor assigns the view
                // model.
                if (DataContext == null)
                    return null;
                return (AddStepDialogViewModel)DataContext;
            }
        }

        public AddStepDialog(StepItemViewModel parentStep)
        {
            InitializeComponent();
            DataContext = new AddStepDialogViewModel(parentStep, this.Close);

            // More than three reports need a wider window; for example, 4 reports set the width to
            // 920, while 3 keep the default from the markup.
            if (ViewModel.ReportsList.Count > 3)
                Width = 920;
        }
    }
}
