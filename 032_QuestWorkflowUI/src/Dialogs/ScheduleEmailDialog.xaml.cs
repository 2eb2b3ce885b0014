/*
 * Edits notification email settings. Save validates the error and success email sections only when
 * their check boxes are ticked. It shows an indicator image beside each section that failed, and
 * saves through the view model only when neither fails.
 */
using System.Windows;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.Dialogs
{
    /// <summary>
    /// Interaction logic for ScheduleEmailDialog.xaml
    /// </summary>
    public partial class ScheduleEmailDialog
    {
        public ScheduleEmailDialogViewModel ViewModel => (ScheduleEmailDialogViewModel)DataContext;

        public ScheduleEmailDialog(INotificationEmailSetting setting)
        {
            InitializeComponent();
            // Passes Close so the view model can shut the dialog after saving.
            DataContext = new ScheduleEmailDialogViewModel(Close, setting);
        }
        

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            bool valid = true;

            // A null IsChecked, as from an indeterminate check box, counts as unticked: the
            // section is skipped and its image hidden.
            if (cbEmailError.IsChecked != null)
            {
                if (cbEmailError.IsChecked.Value)
                {
                    // Every branch sets the image, so an indicator shown by an earlier click is
                    // hidden once the section passes or is unticked.
                    if (!ucEmailError.Validate())
                    {
                        valid = false;
                        imgError.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        imgError.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    imgError.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                imgError.Visibility = Visibility.Hidden;
            }

            // The success section is checked whatever the error section's result, so both
            // indicators update on one click.
            if (cbEmailSuccess.IsChecked != null)
            {
                if (cbEmailSuccess.IsChecked.Value)
                {
                    if (!ucEmailSuccess.Validate())
                    {
                        valid = false;
                        imgSuccess.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        imgSuccess.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    imgSuccess.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                imgSuccess.Visibility = Visibility.Hidden;
            }

            if (valid)
            {
                ViewModel.SaveAndClose();
            }
        }
    }
}
