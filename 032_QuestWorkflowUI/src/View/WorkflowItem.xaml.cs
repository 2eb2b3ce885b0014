/*
 * Shows one workflow in the list with an expander icon. The icon's rotation and tooltip follow the
 * view model's IsExtended property, and a left click on the image toggles that property. The
 * property-change subscription is made when the control loads, since DataContext is not set by
 * this code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.ViewModels;
using Quest.WorkflowUI.Interfaces;
using Quest.WorkflowUI.Controls;

using Quest.Toad.Notification;

namespace Quest.WorkflowUI.View
{
    /// <summary>
    /// Interaction logic for WorkflowItem.xaml
    /// </summary>
    public partial class WorkflowItem : UserControl
    {
        private WorkflowViewModel ViewModel
        {
            get
            {
                // Returns null when DataContext holds any other type.
                return (DataContext is WorkflowViewModel)
                    ? ((WorkflowViewModel)DataContext) : null;
            }
        }

        public WorkflowItem()
        {
            InitializeComponent();

            // The view model is reached at Loaded, after DataContext has been assigned from
            // outside.
            Loaded += WorkflowItem_Loaded;
        }


        private void WorkflowItem_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsExtended")
            {
                // Rotates the icon 45 degrees when expanded and back to 0 when collapsed; the
                // tooltip names the action a click will take.
                rotateTransform.Angle = ViewModel.IsExtended ? 45 : 0;
                tbExpanderToolTip.Text = ViewModel.IsExtended ? "Collapse" : "Expand";
            }
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button toggles, and the click is marked handled so it does not bubble
            // further.
            if (e.ChangedButton == MouseButton.Left)
            {
                ViewModel.IsExtended = !ViewModel.IsExtended;
                e.Handled = true;
            }
        }
    }
}
