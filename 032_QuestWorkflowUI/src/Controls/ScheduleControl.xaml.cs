/*
 * Code-behind for the schedule control: a mouse handler on its drop-down items runs the item's
 * ShowInJobManagerCommand when the item is pressed with the left button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for ScheduleControl.xaml
    /// </summary>
    public partial class ScheduleControl : UserControl
    {
        public ScheduleControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender and its DataContext are cast directly, so an object of another type throws
        /// rather than reaching the null checks. The command is executed with a null parameter.
        /// </summary>
        private void btShareItem_Click(object sender, MouseButtonEventArgs e)
        {
            DropDownItem menuItem = (DropDownItem)sender;

            if (menuItem != null && e.LeftButton == MouseButtonState.Pressed)
            {
                ViewModels.ScheduleItemViewModel viewModel = (ViewModels.ScheduleItemViewModel)menuItem.DataContext;

                if (viewModel != null)
                {
                    viewModel.ShowInJobManagerCommand.Execute(null);
                }
            }
        }

    }
}
