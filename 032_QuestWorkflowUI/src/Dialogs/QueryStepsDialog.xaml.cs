/*
 * Shows the step types that can be added. The window width is sized from how many types there are,
 * and the flag for whether this is the first step is passed on to the view model.
 */
using System.Collections.ObjectModel;

using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.Dialogs
{
    /// <summary>
    /// Interaction logic for QueryStepsDialog.xaml
    /// </summary>
    public partial class QueryStepsDialog : BaseDialog
    {
        public StepDialogViewModel ViewModel
        {
            get
            {
                if (DataContext == null)
                    return null;
                return (StepDialogViewModel)DataContext;
            }
        }

        public QueryStepsDialog(ObservableCollection<StepDialogItemViewModel> stepsTypeList, bool IsFirstStep)
        {
            InitializeComponent();
            DataContext = new StepDialogViewModel(stepsTypeList, this.Close, IsFirstStep);
            // Each type gets 300 units plus a 50 margin, so 3 types give 950. Five or more types
            // use a fixed width of 1220.
            Width = stepsTypeList.Count < 5 ? stepsTypeList.Count * 300 + 50 : 1220;
        }
    }
}
