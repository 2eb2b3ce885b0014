/*
 * Code-behind for a step item that lists report checkboxes and keeps them in sync with the
 * SelectedReports collection of the dialog view model held in Tag. On load, each checkbox is
 * ticked if its report is already selected. Later check changes add the report to the collection
 * or remove it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for SimpleStepItemControl.xaml
    /// </summary>
    public partial class SimpleStepItemControl : UserControl
    {
        /// <summary>
        /// Read from Tag on each access. A null Tag gives null, which the handlers test for; a Tag
        /// of another type throws on the cast.
        /// </summary>
        private EmailSettingDialogViewModel ParentViewModel => (EmailSettingDialogViewModel)this.Tag;

        public SimpleStepItemControl()
        {
            InitializeComponent();
            Loaded += SimpleStepItemControl_Loaded;
        }

        private void SimpleStepItemControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles both states: a checked box adds its report and an unchecked box removes it. The
        /// Contains tests keep the collection free of duplicates. The indeterminate (null) state
        /// changes nothing.
        /// </summary>
        private void chReport_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cBox = (CheckBox)sender;

            ReportViewModel report = (ReportViewModel)cBox.DataContext;

            if(ParentViewModel != null && report != null)
            {
                if (cBox.IsChecked.HasValue)
                {
                    if (cBox.IsChecked.Value && !ParentViewModel.SelectedReports.Contains(report))
                    {
                        ParentViewModel.SelectedReports.Add(report);
                    }
                    else if (!cBox.IsChecked.Value && ParentViewModel.SelectedReports.Contains(report))
                    {
                        ParentViewModel.SelectedReports.Remove(report);
                    }
                }
            }
        }

        /// <summary>
        /// Only ever ticks a box, and never unticks one. A report already in SelectedReports is not
        /// added twice, because the Contains guard in chReport_Checked stops it.
        /// </summary>
        private void chReport_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cBox = (CheckBox)sender;
            ReportViewModel report = (ReportViewModel)cBox.DataContext;

            if (ParentViewModel != null && ParentViewModel.SelectedReports.Contains(report))
            {
                cBox.IsChecked = true;
            }
        }
    }
}
