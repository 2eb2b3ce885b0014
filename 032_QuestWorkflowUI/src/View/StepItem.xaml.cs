/*
 * Step entry control that marks its StepItemViewModel as selected when the mouse is released over
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.View
{
    /// <summary>
    /// Interaction logic for StepItem.xaml
    /// </summary>
    public partial class StepItem : UserControl
    {
        StepItemViewModel ViewModel
        {
            // Direct cast, so a DataContext of another type throws.
            get { return (StepItemViewModel)DataContext; }
        }

        public StepItem()
        {
            InitializeComponent();
        }

        private void DropDownItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ViewModel.IsSelected = true;
        }
    }
}
