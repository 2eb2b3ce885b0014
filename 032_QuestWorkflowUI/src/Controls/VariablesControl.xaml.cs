/*
 * Code-behind for the variables grid. Two DataGrid handlers carry the logic. Losing focus clears
 * the selection unless the mouse is still over the grid. Double-clicking a cell outside the
 * "Value" column asks the VariablesControlViewModel in DataContext to show the variables dialog.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Quest.WorkflowUI.ViewModels;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Interactivity;
using Quest.WorkflowUI.Common;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for VariablesControl.xaml
    /// </summary>
    public partial class VariablesControl : UserControl
    {
        public VariablesControl()
        {
            InitializeComponent();
        }

        private void DataGrid_LostFocus(object sender, RoutedEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            
            // Keeps the selection while the pointer is over the grid, so focus moving into the
            // grid's own cells or editors does not clear it.
            if (dg != null && dg.IsMouseOver == false)
            {
                dg.UnselectAll();
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }


        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
        }


        private void DataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void DataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid grd = sender as DataGrid;
            
            if (grd != null)
            {
                // Hit-tests at the double-click position and uses GetParentOfType to find the
                // DataGridCell that contains the visual that was hit.
                HitTestResult hitTest = VisualTreeHelper.HitTest(grd, e.GetPosition(grd));
                DataGridCell dataGridCell = DependencyObjectExtension.GetParentOfType<DataGridCell>(hitTest.VisualHit);

                // Columns are matched by the text of their header. Double-clicks in the "Value"
                // column open no dialog and are left to the grid, while any other cell calls
                // ShowVariablesDialog(true).
                if (dataGridCell != null && dataGridCell.Column.Header.ToString() != "Value")
                {
                    (DataContext as VariablesControlViewModel).ShowVariablesDialog(true);
                }
            }
        }
    }
}
