/*
 * Runs the main workbook view. It binds to a single static WorkbookViewModel and keeps that model
 * in step with notification setting changes. It also turns the sampling popup's radio buttons and
 * row-count text into fetch-row values. The drag code sends a step or report dragged inside the
 * view out as a system drag-and-drop once the mouse leaves the view's bounds. A drag that ends
 * inside the view is finished through MouseDrop. The scroll code moves the workflow list with the
 * mouse wheel and scrolls it automatically near its edges while dragging.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Threading;

using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.ViewModels;
using Quest.WorkflowInterface;
using Quest.Toad.Notification;
using Quest.WorkflowUI.Interfaces;

namespace Quest.WorkflowUI.View
{
    /// <summary>
    /// Interaction logic for WorkbookView.xaml
    /// </summary>
    public partial class WorkbookView : UserControl
    {
        /// <summary>
        /// Casts without a check; code here relies on DataContext being the workbook model.
        /// </summary>
        WorkbookViewModel MainViewModel =>
            (WorkbookViewModel)DataContext;

        public WorkbookView()
        {
            // Every instance shares the static model, which is assigned before InitializeComponent
            // so bindings resolve against it.
            DataContext = WorkbookViewModel.WorkbookMainModel;

            // Changing and reverting settings both route to one handler, which re-reads the
            // settings.
            Toad.Notification.NotificationManager.SettingsChangedEvent += WorkbookViewModel.WorkbookMainModel.OnSettingsChanged;
            Toad.Notification.NotificationManager.RevertSettingsEvent += WorkbookViewModel.WorkbookMainModel.OnSettingsChanged;

            InitializeComponent();

            // Applies the current settings once at startup, because the events only fire on later
            // changes.
            WorkbookViewModel.WorkbookMainModel.OnSettingsChanged(this, EventArgs.Empty);
            // handledEventsToo is true, so a drag can finish even when a child control marks
            // MouseUp as handled.
            MainGrid.AddHandler(MouseUpEvent, new MouseButtonEventHandler(MainGrid_MouseUp), true);
        }

        private void btSetting_Click(object sender, RoutedEventArgs e)
        {
            // Opens the options window directly on the Workflow general settings page.
            Toad.Settings.SettingForm.ShowOptions("SettingCategory:Workflow/SettingControl:001General");
        }

        /// <summary>
        /// A null e makes it return early and do nothing.
        /// </summary>
        private void txFetchRows_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e == null)
                return;

            // Only while the popup is hidden is the event left unhandled, so it keeps routing.
            if (popupSampling.Visibility != Visibility.Visible)
                e.Handled = false;

            if (MainViewModel != null)
            {
                // Valid text updates the model. For example, "500" sets NumberFetchRowsAll to 500
                // and selects rbReadOnly if it is not already checked. Unparsable text changes
                // nothing.
                if (int.TryParse(txFetchRows.Text, out var val))
                {
                    MainViewModel.NumberFetchRowsAll = val;
                    if (val >= 0 && !rbReadOnly.IsChecked.Value)
                    {
                        rbReadOnly.IsChecked = true;
                    }
                }
                else
                {
                    e.Handled = false;
                    return;
                }
            }
        }

        private void rbSampling_Checked(object sender, RoutedEventArgs e)
        {
            // Radio changes count only while the popup is shown.
            if (popupSampling.Visibility == Visibility.Visible)
            {
                if (rbReadAllRows.IsChecked.Value)
                {
                    // The value -1 stands for reading all rows.
                    MainViewModel.NumberFetchRowsAll = -1;
                }
                else if (rbCustom.IsChecked.Value)
                {
                    MainViewModel.SetCustomSampling();
                }
                else
                {
                    // For the remaining option, the row count comes from the text box, and
                    // unparsable text is ignored.
                    if (int.TryParse(txFetchRows.Text, out var val))
                        MainViewModel.NumberFetchRowsAll = val;
                }
            }


        }
        private void rbCustom_Unchecked(object sender, RoutedEventArgs e)
        {
            // Stores the custom sampling values when the user leaves the custom option.
            MainViewModel.SaveSamplingValues();
        }

        #region Notification control footer
        private void btAccept_Click(object sender, RoutedEventArgs e)
        {
            grTip.Visibility = Visibility.Collapsed;
        }

        private void grTip_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Plays the show animation each time the tip becomes visible.
            if (grTip.Visibility == Visibility.Visible)
            {
                Storyboard storyboard = FindResource("ShowTipsAnimation") as Storyboard;
                storyboard.Begin();
            }
        }
        #endregion

        #region Drag and Drop
        private void MainGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A release inside the view ends the internal drag without starting a system drag.
            if (MouseDragHelper.IsDragging)
                MouseDrop();
        }
        private void MainGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (MouseDragHelper.IsDragging)
                MouseDropAndDragReport();
        }
        private void MainGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Leaving the view's bounds mid-drag hands the dragged object to system drag-and-drop.
            if (!IsMouseInBounds(e) && MouseDragHelper.IsDragging)
            {
                MouseDropAndDragReport();
            }
        }

        bool IsMouseInBounds(MouseEventArgs e)
        {
            // The bounds are measured in this control's own coordinates, from (0,0) to the
            // content's actual size.
            var element = (FrameworkElement)this.Content;
            Rect elementBounds = new Rect(0, 0, element.ActualWidth, element.ActualHeight);

            return elementBounds.Contains(e.GetPosition(this));
        }

        void DragStepReport(StepItemViewModel step)
        {
            // A step carrying a report that has a TRL is dragged as that report instead.
            var report = step.ReportsList.FirstOrDefault(x => x.ReportItem is IReportTrl);

            if (report == null)
            {
                // A step is dragged only when it has no INotificationControl or that control is
                // closed.
                if (!(step.NotificationControl is INotificationControl snc) || snc.IsClosed)
                {
                    var dragData = new DataObject("x-application/toad-workbook-step", "workbook");

                    // DoDragDrop blocks until the drop ends. A Copy result means the target
                    // accepted the step, so the step asks about local storage.
                    var effect = DragDrop.DoDragDrop(this, dragData, DragDropEffects.Copy);
                    if (effect == DragDropEffects.Copy)
                    {
                        step.AskForLocalStorage();
                    }
                }
            }
            else
            {
                DragReport(report);
            }
        }

        void DragReport(ReportViewModel report)
        {
            IReportTrl reportTrl = (IReportTrl)report.ReportItem;

            // If the report has not been generated yet, generation with a prompt replaces the
            // drag.
            if (!report.ReportItem.ReportExist || reportTrl.ReportTrl == null)
            {
                report.GenerateReportWithPrompt();
            }
            else if (reportTrl.ReportTrl != null)
            {
                var trl = (((IReportTrl)report.ReportItem).ReportTrl as Toad.Trl.ITrl);

                // The drop target receives the TRL's location under the custom format.
                var dragData = new DataObject("x-application/toad-trl-location", trl.Location);

                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Copy);
            }
            else
                Mouse.SetCursor(Cursors.No);
        }

        /// <summary>
        /// Because DoDragDrop pumps messages while it blocks, mouse events can call
        /// MouseDropAndDragReport again. This flag stops such nested calls.
        /// </summary>
        private bool dragReportStarted = false;

        void MouseDropAndDragReport()
        {
            if (dragReportStarted)
                return;

            try
            {
                dragReportStarted = true;

                if (MouseDragHelper.DraggedObjectData is StepItemViewModel)
                {
                    StepItemViewModel sve = MouseDragHelper.DraggedObjectData as StepItemViewModel;

                    DragStepReport(sve);
                    return;
                }

                if (MouseDragHelper.DraggedObjectData is ReportViewModel)
                {
                    ReportViewModel rve = MouseDragHelper.DraggedObjectData as ReportViewModel;

                    DragReport(rve);
                }
            }
            finally
            {
                // The flag is reset and the internal drag ends whether the drag succeeds or
                // throws.
                dragReportStarted = false;

                MouseDrop();
            }
        }

        void MouseDrop()
        {
            MouseDragHelper.Drop();
            // Only the first workflow's edit mode is refreshed, and an empty list is skipped.
            if (MainViewModel.WorkflowList.Count > 0)
                MainViewModel.WorkflowList[0].RefreshEditMode();
        }

        #endregion
        #region scroll helper
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel-up gives a positive Delta, so it is negated to scroll up; for example, Delta
            // 120 moves the offset up by 120.
            ScrollByOffset(-e.Delta);
            // Marking the event handled stops inner controls from scrolling as well.
            e.Handled = true;
        }

        /// <summary>
        /// The auto-scroll band is 70 units at the top and bottom edges, and each mouse move inside
        /// it scrolls by 1.
        /// </summary>
        const int AUTOSCROLL_FIELD_HEIGHT = 70;
        const double AUTOSCROLL_SPEED = 1;

        private void ScrollViewer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (MouseDragHelper.IsDragging)
            {
                var inRect1 = (e.GetPosition(svWorkflows).Y < AUTOSCROLL_FIELD_HEIGHT);
                // For example, with a height of 600 and the mouse at Y=550, the distance of 50 is
                // under 70, so the list scrolls down.
                var inRect2 = (svWorkflows.ActualHeight - e.GetPosition(svWorkflows).Y < AUTOSCROLL_FIELD_HEIGHT);

                if (inRect1)
                {
                    ScrollByOffset(-AUTOSCROLL_SPEED);
                }
                else if (inRect2)
                {
                    ScrollByOffset(AUTOSCROLL_SPEED);
                }
            }
        }
        private void ScrollByOffset(double offset)
        {
            svWorkflows.ScrollToVerticalOffset(svWorkflows.VerticalOffset + offset);
        }
        #endregion

        private void MainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (popupSampling.Visibility == Visibility.Visible)
            {
                popupSampling.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A click inside the already visible popup is marked handled so ancestor MouseDown
        /// handlers do not see it.
        /// </summary>
        private void PopupSampling_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (popupSampling.Visibility == Visibility.Visible)
            {
                e.Handled = true;
                return;
            }
            popupSampling.Visibility = Visibility.Visible;
        }
        private void BtSamplingText_Click(object sender, RoutedEventArgs e)
        {
            // The button toggles the popup between shown and collapsed.
            popupSampling.Visibility = popupSampling.Visibility == Visibility.Visible ?
                        Visibility.Collapsed : Visibility.Visible;
        }

        private void LbWorkflow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the workflow list closes an open sampling popup.
            if (popupSampling.Visibility == Visibility.Visible)
            {
                popupSampling.Visibility = Visibility.Collapsed;
            }
        }
    }
}
