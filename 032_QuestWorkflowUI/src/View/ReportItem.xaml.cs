/*
 * Shows one ReportViewModel and applies its start mode when loaded. Renaming the header saves the
 * report and reveals the run button, and mouse down, move and up together start a drag for items
 * whose ReportItem is an IReportTrl.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.ViewModels;
using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.View
{
    public partial class ReportItem : UserControl
    {
        /// <summary>
        /// Set on mouse down and cleared on mouse up inside the grid, so a drag starts only from a
        /// press that began here.
        /// </summary>
        private bool DragDropStarted;

        public ReportItem()
        {
            InitializeComponent();
            this.Loaded += ReportItem_Loaded;
        }

        ReportViewModel ViewModel
        {
            // Uses as, so a missing or other DataContext gives null instead of throwing.
            get { return DataContext as ReportViewModel; }
        }

        private void ReportItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Loaded can fire again when the control re-enters the visual tree, which repeats
                // the start mode.
                StartReportInMode(ViewModel.ReportStartMode);
            }
        }

        private void StartReportInMode(ReportStartModeEnum startMode)
        {
            switch (startMode)
            {
                case ReportStartModeEnum.New: // do nothing
                    break;
                case ReportStartModeEnum.ShowSettings:
                    ViewModel.ShowSetting(true);
                    break;
                default:
                    // Every value other than New and ShowSettings throws.
                    throw new NotImplementedException("Unhandled ReportStartMode");
            }
        }

        private void TxReportName_HeaderNameChanged(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                // A false result from UpdateReport(false) returns before the run button is shown.
                if (!ViewModel.UpdateReport(false))
                {
                    return;
                }
            }
            ViewModel.ShowRunningButton = true;
        }


        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DragDropStarted = true;
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DragDropStarted = false;
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (!DragDropStarted
                || !(ViewModel.ReportItem is IReportTrl))
            {
                return;
            }

            // Checks the left button too, since a release outside the grid never clears
            // DragDropStarted.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Package the data.
                MouseDragHelper.Drag(ddStep, ViewModel);
            }
        }
    }
}
