/*
 * Drives an expandable panel that lists the Windows scheduled tasks found for one workbook's
 * project path. UpdateList rebuilds the items from WorkflowScheduler.GetTasks. A handler on
 * WorkflowScheduler.JobsUpdated reruns that rebuild through Global.BeginInvoke, and Close detaches
 * the handler. Creating an item opens ScheduleDialog and schedules the task. Removing an item
 * deletes the task by name before dropping it from the list. Adding or removing an item marks the
 * workbook scheduler as modified. The email command opens ScheduleEmailDialog and stores the
 * returned setting. The header text and the email icon are recomputed from the item count and the
 * scheduler's email setup.
 */
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Common;
using Quest.Toad.Analyst;
using Windows.TSA.Interfaces;
using Quest.Toad.Windows;
using Quest.Toad.WPFCommon;
using Quest.Toad.Util;
using System;
using System.Linq;
using System.Windows.Input;
using Quest.WorkflowUI.Dialogs;
using System.Windows;

namespace Quest.WorkflowUI.ViewModels
{
    public class ScheduleControlViewModel : BaseExpanderViewModel
    {
        /// <summary>
        /// Can be replaced through WorkbookScheduler. UpdateList does nothing while it is null, but
        /// the other members dereference it without a check.
        /// </summary>
        private IWorkbookScheduler _workbookScheduler;

        #region Commands

        private ICommand createNewShareItemCommand;

        public ICommand CreateNewShareItemCommand
        {
            get
            {
                if (createNewShareItemCommand == null)
                    createNewShareItemCommand = new VMCommand(p => CreateNewItem());
                return createNewShareItemCommand;
            }
        }

        private ICommand openJobManagerCommand;

        public ICommand OpenJobManagerCommand
        {
            get
            {
                if (openJobManagerCommand == null)
                    openJobManagerCommand = new VMCommand(p => OpenJobManager());
                return openJobManagerCommand;
            }
        }

        private ICommand setupEmailCommand;

        public ICommand SetupEmailCommand
        {
            get
            {
                if (setupEmailCommand == null)
                    setupEmailCommand = new VMCommand(p => SetupEmail());
                return setupEmailCommand;
            }
        }


        #endregion

        #region ExpanderHeader
        /// <summary>
        /// Traced through the code: 0 items gives "Scheduled tasks", 1 gives "Scheduled tasks (1
        /// task)", and 3 gives "Scheduled tasks (3 tasks)".
        /// </summary>
        public override string ExpanderHeader
        {
            get
            {
                var itemCount = ItemList.Count;

                var itemText = "no";
                if(itemCount>0)
                {
                    itemText = itemCount.ToString();
                }

                var taskText = itemCount == 1 ? "" : "s";

                String taskCounter = String.Format(" ({0} task{1})", itemText, taskText);

                if (itemCount == 0)
                {
                    taskCounter = "";
                }

                return String.Format("Scheduled tasks{0}", taskCounter);
            }
        }
        #endregion

        #region Email Settings Properties
        public EmailSetupEnum EmailSetup => _workbookScheduler.EmailSetup;

        /// <summary>
        /// Maps the scheduler's email setup to a pack resource image. Any value outside the three
        /// notification cases falls to the disabled icon. Nothing raises a change notice for
        /// EmailSetup, so UpdateList and SetupEmail raise one for this property instead.
        /// </summary>
        public string EmailIconPath
        {
            get
            {
                switch (EmailSetup)
                {
                    case EmailSetupEnum.NotificationsAlways:
                        return "/Quest.WorkflowUI;component/Resources/EmailAlways.png";
                    case EmailSetupEnum.NotificationsOnSuccess:
                        return "/Quest.WorkflowUI;component/Resources/EmailOnSuccess.png";
                    case EmailSetupEnum.NotificationsOnError:
                        return "/Quest.WorkflowUI;component/Resources/EmailOnError.png";
                    default:
                        return "/Quest.WorkflowUI;component/Resources/EmailDisabled.png";
                }
            }
        }
        #endregion

        public IWorkbookScheduler WorkbookScheduler { get => _workbookScheduler; set => _workbookScheduler = value; }

        #region Constructor
        public ScheduleControlViewModel(IWorkbookScheduler workbookScheduler)
        {
            // The subscription lasts until Close removes it, so Close has to be called when this
            // panel is discarded.
            WorkflowScheduler.JobsUpdated += WorkflowScheduler_JobsUpdated;
            _workbookScheduler = workbookScheduler;
        }

        /// <summary>Stops following the scheduler's job changes when the workbook view closes.</summary>
        internal void Close()
        {
            WorkflowScheduler.JobsUpdated -= WorkflowScheduler_JobsUpdated;
        }
        #endregion

        #region BaseEditorViewModel Overrides
        protected override void CreateNewItem()
        {
            //Check if wokflow has model and can create new task
            if (!_workbookScheduler.CheckIfCanSchedule())
            {
                // If the workbook cannot be scheduled, the method returns before any dialog opens,
                // and base.CreateNewItem is skipped as well.
                return;
            }

            // The task name is generated from the project name, and the file name comes from the
            // main model's file.
            ScheduleSetting newSetting = new ScheduleSetting()
            {
                ScheduleName = WorkflowScheduler.GenerateTaskNameByMask(WorkbookViewModel.WorkbookMainModel.ProjectName),
                FileName = WorkbookViewModel.WorkbookMainModel.FileName,
            };
            ScheduleDialog scheduleDialog = new ScheduleDialog(newSetting);
            scheduleDialog.ShowDialog();

            // When both flags are set, OpenAdvanced wins, and the plain Schedule call is not made.
            if (scheduleDialog.ViewModel.Save || scheduleDialog.ViewModel.OpenAdvanced)
            {
                try
                {
                    if (scheduleDialog.ViewModel.OpenAdvanced)
                    {
                        // A null result from the advanced path returns at once. The body is not
                        // made visible, and base.CreateNewItem does not run.
                        if (scheduleDialog.ViewModel.ScheduleItem.ScheduleAdvanced() == null)
                        {
                            return;
                        }
                    }
                    else if (scheduleDialog.ViewModel.Save)
                    {
                        scheduleDialog.ViewModel.ScheduleItem.Schedule();
                    }
                }
                catch (Exception e)
                {
                    // Scheduling failures become a notification rather than propagating, and the
                    // steps after the try block still run.
                    CreateNotification(this, new WorkflowException("Error occured during task scheduling. Run Toad again as administrator.", "Task creation failed", e));
                }

                IsBodyVisible = true;
            }

            // Also reached when the dialog was closed without saving or opening the advanced
            // setup.
            base.CreateNewItem();
        }

        protected override void AddNewItem(BaseExpanderItemViewModel item)
        {
            // Items of any other type are ignored silently, and the modified flag is left
            // unchanged.
            if (item is ScheduleItemViewModel scheduleItem)
            {
                base.AddNewItem(scheduleItem);
                _workbookScheduler.SetModified(true);
            }
        }

        protected override void RemoveItem(BaseExpanderItemViewModel item)
        {
            if (item is ScheduleItemViewModel scheduleItem)
            {
                try
                {
                    // The Windows task is deleted first. If that throws, the item stays in the
                    // list and the scheduler is not marked modified.
                    WorkflowScheduler.DeleteTask(scheduleItem.ScheduleName);
                    base.RemoveItem(item);
                    _workbookScheduler.SetModified(true);
                } catch (Exception e)
                {
                    CreateNotification(this, new WorkflowException("Error occured during task deletion. Run Toad again as administrator.", "Task deletion failed", e));
                }
            }
        }

        //Sync collection of schedules bitween windows task scheduler and SSIT
        public override void UpdateList()
        {
            if (_workbookScheduler == null)
                return;

            // The list is cleared before the path check, so a null ProjectPath leaves the panel
            // empty.
            ItemList.Clear();

            if (_workbookScheduler.ProjectPath != null)
            {
                foreach (IWindowsTask task in WorkflowScheduler.GetTasks(_workbookScheduler.ProjectPath))
                {
                    // Each task becomes a new item whose setting holds only the task name. The
                    // task's schedule descriptions are joined with "; " for display.
                    var scheduleItem = new ScheduleItemViewModel(new ScheduleSetting() { ScheduleName = task.Name });
                    scheduleItem.Enabled = task.Enabled;
                    scheduleItem.LastResult = task.LastResult;
                    scheduleItem.ScheduleInfo = String.Join("; ", task.Schedules);
                    // Every rebuilt item gets the selection handler, so selecting any item re-runs
                    // the exclusive selection below.
                    scheduleItem.SelectionChanged += ScheduleItem_SelectionChanged;
                    ItemList.Add(scheduleItem);
                }
            }
            // The email setup may have changed since the last rebuild, so the icon binding is
            // refreshed here too.
            NotifyPropertyChanged(nameof(EmailIconPath));
            base.UpdateList();
        }

        #endregion

        #region Event handler
        /// <summary>
        /// Marks selected every item whose ScheduleName equals the sender's and clears the rest.
        /// Two tasks with the same name would therefore both end up selected.
        /// </summary>
        private void ScheduleItem_SelectionChanged(object sender, EventArgs e)
        {
            //Unselect all other
            foreach(var item in ItemList)
            {
                // If the sender is not a schedule item, no item's selection changes, but the
                // workflow selection below is still cleared.
                var scheduleItem = sender as ScheduleItemViewModel;
                var currentItem = item as ScheduleItemViewModel;
                if (scheduleItem != null && currentItem != null)
                {
                    currentItem.IsSelected = (currentItem.ScheduleName == scheduleItem.ScheduleName);
                }
            }
            // Also clears the workflow selection in the main model.
            WorkbookViewModel.WorkbookMainModel.UnselectAllWorkflows(null);
        }

        private void WorkflowScheduler_JobsUpdated(object sender, EventArgs e)
        {
            // The rebuild is posted through Global.BeginInvoke, so it runs later rather than
            // inside the call that raised the event.
            Global.BeginInvoke((Action)(() =>
            {
                UpdateList();
            }));
        }
#endregion


        private void OpenJobManager()
        {
            WorkflowScheduler.OpenJobManager();
        }

        /// <summary>
        /// Unselcts all selected items in the child list.
        /// </summary>
        internal void UnselectAll()
        {
            // Clears only this panel's items. Unlike the selection handler, it leaves the workflow
            // selection alone.
            foreach (BaseExpanderItemViewModel item in ItemList)
            {
                item.IsSelected = false;
            }
        }

        private void SetupEmail()
        {
            // The dialog is given the scheduler's current notification setting to edit.
            ScheduleEmailDialog settingsDialog = new ScheduleEmailDialog(_workbookScheduler.NotificationEmailSetting);
            settingsDialog.ShowDialog();

            // The returned setting is stored only when the dialog reports a save. Either way, the
            // icon is re-read afterwards.
            if (settingsDialog.ViewModel.SaveEmail)
            {
                _workbookScheduler.NotificationEmailSetting = settingsDialog.ViewModel.EmailSetting;
            }

            NotifyPropertyChanged(nameof(EmailIconPath));
        }

    }
}
