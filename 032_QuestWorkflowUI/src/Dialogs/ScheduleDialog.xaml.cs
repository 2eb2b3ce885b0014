/*
 * Code-behind for the schedule editor, with a ScheduleDialogViewModel as DataContext. Save
 * validates only the controls that the chosen frequency uses, then asks the view model to save and
 * close. Closing without a save logs a close event. Other handlers keep the combo box
 * multi-selection in sync, revalidate the day of month on each edit and block clipboard commands
 * in text boxes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Quest.WorkflowEngine;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.ViewModels;
using Frequency = Windows.TSA.Interfaces.Frequency;
using IScheduleSetting = Windows.TSA.Interfaces.IScheduleSetting;

namespace Quest.WorkflowUI.Dialogs
{
    /// <summary>Interaction logic for ScheduleDialog.xaml</summary>
    public partial class ScheduleDialog : BaseDialog
    {
        /// <summary>
        /// Casts whatever the public constructors put in DataContext; it is null while DataContext
        /// is unset.
        /// </summary>
        public ScheduleDialogViewModel ViewModel => (ScheduleDialogViewModel)DataContext;

        /// <summary>
        /// Forwards to the view model, which holds the flag; in edit mode Save skips validating the
        /// name field.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return ViewModel.EditMode;
            }
            internal set
            {
                ViewModel.EditMode = value;
            }
        }

        /// <summary>blank constructor for the designer</summary>
        ScheduleDialog() => InitializeComponent();

        /// <summary>
        /// Wraps a raw schedule setting in a new item view model, while the other constructor takes
        /// an existing one. Both pass Close so the view model can shut the dialog.
        /// </summary>
        public ScheduleDialog(IScheduleSetting setting)
            :this()
        {
            DataContext = new ScheduleDialogViewModel(Close, new ScheduleItemViewModel(setting));
        }
        public ScheduleDialog(ScheduleItemViewModel viewModel)
            : this()
        {
            DataContext = new ScheduleDialogViewModel(Close, viewModel);
        }
 
        private void Save_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Two buttons share this handler. The one named btnAdvanced saves in advanced mode;
            // any other button, or a null sender, gives false.
            bool advancedMode = (((Button)sender)?.Name) == "btnAdvanced";
            // Every check runs even after one fails, so all invalid fields show their errors at
            // once rather than stopping at the first.
            bool valid = true;

            if (!EditMode)
            {
                if (!ValidationHelper.ValidateAll(tbName))
                {
                    valid = false;
                }
            }


            if (!ValidationHelper.ValidateAll(deStart))
            {
                valid = false;
            }

            // Daily and weekly results change the valid flag, so errors in those groups block
            // saving.
            if (ViewModel.Frequency == Frequency.Daily)
            {
                if (!ValidationHelper.ValidateAll(grDaily))
                {
                    valid = false;
                }
            }
            else if (ViewModel.Frequency == Frequency.Weekly)
            {
                if (!ValidationHelper.ValidateAll(grWeekly))
                {
                    valid = false;
                }
            }
            else if (ViewModel.Frequency == Frequency.Monthly)
            {
                // Monthly schedules check the months list plus, depending on IsSelectedByDays,
                // either the day-of-month field or the week and weekday pair.
                if (!ValidationHelper.ValidateAll(cbeMonths))
                {
                    valid = false;
                }

                if (ViewModel.IsSelectedByDays)
                {
                    if (!ValidationHelper.ValidateAll(cbDayOfMonth))
                    {
                        valid = false;
                    }
                    if (!ValidationHelper.ValidateAll(cbDayOfMonth))
                    {
                        valid = false;
                    }
                }
                else
                {
                    if (!ValidationHelper.ValidateAll(cbWeekOfMonth))
                    {
                        valid = false;
                    }
                    if (!ValidationHelper.ValidateAll(cbDayOfWeek))
                    {
                        valid = false;
                    }
                }
            }

            if (valid)
            {
                // While any check fails, nothing is saved and the dialog stays open.
                ViewModel.SaveAndClose(advancedMode);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // if save flagged by save click, don't need to log event
            if (!ViewModel.Save)
            {
                WorkflowLogging.AddEventToReactiv("WorkbookScheduler", "ButtonClose");
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// Handle selection changes in combo box - allows multi selection with ctrl key also
        /// </summary>
        private void ComboBoxEdit_PopupContentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items from each popup selection event are added to or removed from SelectedItems one
            // by one, so the selection accumulates instead of being replaced.
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                foreach (object item in e.AddedItems)
                {
                    ((ComboBoxEdit)sender).SelectedItems.Add(item);
                }
            }
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                foreach (object item in e.RemovedItems)
                {
                    ((ComboBoxEdit)sender).SelectedItems.Remove(item);
                }
            }
        }

        /// <summary>
        /// Revalidates on each edit rather than waiting for Save.
        /// </summary>
        private void CbDayOfMonth_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ValidationHelper.ValidateAll(cbDayOfMonth);
        }

        /// <summary>
        /// Disable copy/paste to/from textboxes - causes exceptions deep in system text to bubble up
        /// prob has to do with relation of text value to textbox
        /// </summary>
        private void textBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Marking the command handled in the preview phase stops it before the text box
            // executes it.
            if (e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Cut ||
                e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }

    }

}
