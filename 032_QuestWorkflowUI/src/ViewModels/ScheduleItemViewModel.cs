/*
 * Row view model for one scheduled task shown in a list. It wraps an IScheduleSetting and exposes
 * its fields as pass-through properties, most of which raise no change notification. The commands
 * route to WorkflowScheduler calls; most open the job manager first and then act on the task found
 * by ScheduleName. The create and edit flows show a ScheduleDialog and choose between simple and
 * advanced scheduling from the dialog's OpenAdvanced and Save flags. Enabled, LastResult and
 * ScheduleInfo have internal setters, and the icon and failure flag are derived from them.
 */
using Quest.Toad.Analyst;
using Quest.Toad.Util;
using Quest.Toad.WPFCommon;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.Controls;
using Quest.WorkflowUI.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Windows.TSA.Interfaces;

namespace Quest.WorkflowUI.ViewModels
{
	public class ScheduleItemViewModel : BaseExpanderItemViewModel
	{
		/// <summary>
		/// EditTask replaces this object with one fetched from the scheduler, so any earlier
		/// reference to the old object stops reflecting this item.
		/// </summary>
		private IScheduleSetting scheduleSetting;

		private string scheduleInfo;

		private bool enabled = true;

		/// <summary>
		/// LastRunFailed and IconPath treat only 0 as a failure; every other value, including this
		/// initial 5, counts as not failed.
		/// </summary>
		private int lastResult = 5;

		private ICommand showInJobManagerCommand;

		private ICommand removeShareItemCommand;

		private ICommand shareItemOptionCommand;

		private ICommand startTaskCommand;

		private ICommand editTaskCommand;

		private ICommand enableTaskCommand;

		private ICommand disableTaskCommand;

		private ICommand showLogFileCommand;

		/// <summary>
		/// Raised by Select after IsSelected has been set to true.
		/// </summary>
		public event EventHandler SelectionChanged;

		public ICommand ShowInJobManagerCommand
		{
			get
			{
				if (this.showInJobManagerCommand == null)
				{
					this.showInJobManagerCommand = new VMCommand(delegate(object p)
					{
						this.ShowInJobManager();
					});
				}
				return this.showInJobManagerCommand;
			}
		}

		public ICommand RemoveShareItemCommand
		{
			get
			{
				if (this.removeShareItemCommand == null)
				{
					this.removeShareItemCommand = new VMCommand(delegate(object p)
					{
						this.RemoveItem();
					});
				}
				return this.removeShareItemCommand;
			}
		}

		public ICommand ShareItemOptionCommand
		{
			get
			{
				if (this.shareItemOptionCommand == null)
				{
					this.shareItemOptionCommand = new VMCommand(delegate(object p)
					{
						this.ShowOption();
					});
				}
				return this.shareItemOptionCommand;
			}
		}

		public ICommand StartTaskCommand
		{
			get
			{
				if (this.startTaskCommand == null)
				{
					this.startTaskCommand = new VMCommand(delegate(object p)
					{
						this.StartTask();
					});
				}
				return this.startTaskCommand;
			}
		}

		public ICommand EditTaskCommand
		{
			get
			{
				if (this.editTaskCommand == null)
				{
					this.editTaskCommand = new VMCommand(delegate(object p)
					{
						this.EditTask();
					});
				}
				return this.editTaskCommand;
			}
		}

		public ICommand EnableTaskCommand
		{
			get
			{
				if (this.enableTaskCommand == null)
				{
					this.enableTaskCommand = new VMCommand(delegate(object p)
					{
						this.EnableTask();
					});
				}
				return this.enableTaskCommand;
			}
		}

		public ICommand DisableTaskCommand
		{
			get
			{
				if (this.disableTaskCommand == null)
				{
					this.disableTaskCommand = new VMCommand(delegate(object p)
					{
						this.DisableTask();
					});
				}
				return this.disableTaskCommand;
			}
		}

		public ICommand ShowLogFileCommand
		{
			get
			{
				if (this.showLogFileCommand == null)
				{
					this.showLogFileCommand = new VMCommand(delegate(object p)
					{
						this.ShowLogFile();
					});
				}
				return this.showLogFileCommand;
			}
		}

		/// <summary>
		/// The name is also the key that the start, enable, disable, show and edit calls pass to
		/// the scheduler. Renaming the item therefore changes which task those commands act on.
		/// </summary>
		public string ScheduleName
		{
			get
			{
				return this.scheduleSetting.ScheduleName;
			}
			set
			{
				this.scheduleSetting.ScheduleName = value;
				base.NotifyPropertyChanged("ScheduleName");
			}
		}

		public string FileName
		{
			get
			{
				return this.scheduleSetting.FileName;
			}
			set
			{
				this.scheduleSetting.FileName = value;
				base.NotifyPropertyChanged("FileName");
			}
		}

		/// <summary>
		/// The setters from here through DayOfWeek write straight into the setting without raising
		/// PropertyChanged. Bound views do not refresh when code changes these properties.
		/// </summary>
		public string Description
		{
			get
			{
				return this.scheduleSetting.Description;
			}
			set
			{
				this.scheduleSetting.Description = value;
			}
		}

		public DateTime StartAt
		{
			get
			{
				return this.scheduleSetting.StartAt;
			}
			set
			{
				this.scheduleSetting.StartAt = value;
			}
		}

		public Frequency Frequency
		{
			get
			{
				return this.scheduleSetting.Frequency;
			}
			set
			{
				this.scheduleSetting.Frequency = value;
			}
		}

		public int RecurDay
		{
			get
			{
				return this.scheduleSetting.RecurDay;
			}
			set
			{
				this.scheduleSetting.RecurDay = value;
			}
		}

		public int RecurWeek
		{
			get
			{
				return this.scheduleSetting.RecurWeek;
			}
			set
			{
				this.scheduleSetting.RecurWeek = value;
			}
		}

		public bool Sunday
		{
			get
			{
				return this.scheduleSetting.Sunday;
			}
			set
			{
				this.scheduleSetting.Sunday = value;
			}
		}

		public bool Monday
		{
			get
			{
				return this.scheduleSetting.Monday;
			}
			set
			{
				this.scheduleSetting.Monday = value;
			}
		}

		public bool Tuesday
		{
			get
			{
				return this.scheduleSetting.Tuesday;
			}
			set
			{
				this.scheduleSetting.Tuesday = value;
			}
		}

		public bool Wednesday
		{
			get
			{
				return this.scheduleSetting.Wednesday;
			}
			set
			{
				this.scheduleSetting.Wednesday = value;
			}
		}

		public bool Thursday
		{
			get
			{
				return this.scheduleSetting.Thursday;
			}
			set
			{
				this.scheduleSetting.Thursday = value;
			}
		}

		public bool Friday
		{
			get
			{
				return this.scheduleSetting.Friday;
			}
			set
			{
				this.scheduleSetting.Friday = value;
			}
		}

		public bool Saturday
		{
			get
			{
				return this.scheduleSetting.Saturday;
			}
			set
			{
				this.scheduleSetting.Saturday = value;
			}
		}

		public IList<MonthOfYear> MonthOfYear
		{
			get
			{
				return this.scheduleSetting.MonthOfYear;
			}
			set
			{
				this.scheduleSetting.MonthOfYear = value;
			}
		}

		public bool IsSelectedByDays
		{
			get
			{
				return this.scheduleSetting.IsSelectedByDays;
			}
			set
			{
				this.scheduleSetting.IsSelectedByDays = value;
			}
		}

		public string DayOfMonth
		{
			get
			{
				return this.scheduleSetting.DayOfMonth;
			}
			set
			{
				this.scheduleSetting.DayOfMonth = value;
			}
		}

		public IList<WeekOfMonth> WeekOfMonth
		{
			get
			{
				return this.scheduleSetting.WeekOfMonth;
			}
			set
			{
				this.scheduleSetting.WeekOfMonth = value;
			}
		}

		public IList<DayOfWeek> DayOfWeek
		{
			get
			{
				return this.scheduleSetting.DayOfWeek;
			}
			set
			{
				this.scheduleSetting.DayOfWeek = value;
			}
		}

		public bool IsRunning
		{
			get
			{
				return false;
			}
		}

		public bool IsWaiting
		{
			get
			{
				return false;
			}
		}

		public override bool IsSelectable
		{
			get
			{
				return true;
			}
		}

		public override bool IsSelected
		{
			get
			{
				return base.IsSelected;
			}
			set
			{
				base.IsSelected = value;
				base.NotifyPropertyChanged("IsSelected");
			}
		}

		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			// IconPath is notified as well because its result depends on Enabled.
			internal set
			{
				this.enabled = value;
				base.NotifyPropertyChanged("Enabled");
				base.NotifyPropertyChanged("IconPath");
			}
		}

		public int LastResult
		{
			get
			{
				return this.lastResult;
			}
			// One change affects three bound values, since both IconPath and LastRunFailed are
			// computed from LastResult.
			internal set
			{
				this.lastResult = value;
				base.NotifyPropertyChanged("LastResult");
				base.NotifyPropertyChanged("IconPath");
				base.NotifyPropertyChanged("LastRunFailed");
			}
		}

		public bool LastRunFailed
		{
			get
			{
				return this.LastResult == 0;
			}
		}

		/// <summary>
		/// Disabled takes precedence over failure. Enabled=false with LastResult=0 gives the
		/// disabled icon. Enabled=true with LastResult=0 gives Error.png. Enabled=true with
		/// LastResult=5 gives JobManagement.png.
		/// </summary>
		public string IconPath
		{
			get
			{
				if (!this.Enabled)
				{
					return "/Quest.WorkflowUI;component/Resources/JobManagementDisabled.png";
				}
				if (this.LastResult != 0)
				{
					return "/Quest.WorkflowUI;component/Resources/JobManagement.png";
				}
				return "/Quest.WorkflowUI;component/Resources/Error.png";
			}
		}

		public string ScheduleInfo
		{
			get
			{
				return this.scheduleInfo;
			}
			internal set
			{
				this.scheduleInfo = value;
				base.NotifyPropertyChanged("ScheduleInfo");
			}
		}

		public override bool HideToolTip
		{
			get
			{
				return true;
			}
		}

		public ScheduleItemViewModel(IScheduleSetting scheduleSetting) : base(null)
		{
			this.scheduleSetting = scheduleSetting;
		}

		/// <summary>
		/// Asks for yes/no confirmation and removes the item only on Yes. If CreateNotification
		/// returns null, no handler is attached and the item is never removed.
		/// </summary>
		protected override void RemoveItem()
		{
			NotificationControl notificationControl = this.CreateNotification(this, new WorkflowNotification(string.Format("Are you sure you want to delete task {0}?", this.ScheduleName), "Delete task", null, NotificationSeverityEnum.Info, NotificationTypeEnum.YesNo));
			if (notificationControl != null)
			{
				notificationControl.NotificationAccpeted += delegate(object o, NotificationResultEventArgs e)
				{
					if (e.Result == NotificationResult.Yes)
					{
						base.RemoveItem();
					}
				};
			}
		}

		internal void Schedule()
		{
			// The job manager is opened before the task is registered; Schedule, UpdateTask,
			// StartTask, EnableTask and DisableTask all follow the same order.
			WorkflowScheduler.OpenJobManager();
			WorkflowScheduler.Schedule(this.scheduleSetting);
		}

		/// <summary>
		/// Unlike Schedule, this does not open the job manager first; it returns the task that the
		/// scheduler produced.
		/// </summary>
		internal IWindowsTask ScheduleAdvanced()
		{
			IWindowsTask windowsTask = null;
			windowsTask = WorkflowScheduler.ScheduleAdvanced(this.scheduleSetting);
			return windowsTask;
		}

		/// <summary>
		/// Any exception from either call is caught and shown as a notification that advises
		/// running as administrator; it is not rethrown to the caller.
		/// </summary>
		internal void UpdateTask()
		{
			try
			{
				WorkflowScheduler.OpenJobManager();
				WorkflowScheduler.UpdateTask(this.scheduleSetting);
			}
			catch (Exception e)
			{
				this.CreateNotification(this, new WorkflowException("Error occured during task editing. Run Toad again as administrator.", "Edit task failed", e));
			}
		}

		internal void UpdateTaskAdvanced()
		{
			try
			{
				WorkflowScheduler.OpenJobManager();
				WorkflowScheduler.UpdateTaskAdvanced(this.scheduleSetting);
			}
			catch (Exception e)
			{
				this.CreateNotification(this, new WorkflowException("Error occured during task editing. Run Toad again as administrator.", "Edit task failed", e));
			}
		}

		internal void ShowInJobManager()
		{
			WorkflowScheduler.ShowInJobManager(this.ScheduleName);
			this.Select();
		}

		/// <summary>
		/// OpenAdvanced is checked before Save, so the advanced path wins if both are set. If
		/// neither is set, the dialog counts as cancelled and nothing is scheduled.
		/// </summary>
		private void ShowOption()
		{
			ScheduleDialog scheduleDialog = new ScheduleDialog(this);
			scheduleDialog.ShowDialog();
			if (scheduleDialog.ViewModel.OpenAdvanced)
			{
				this.ScheduleAdvanced();
				return;
			}
			if (scheduleDialog.ViewModel.Save)
			{
				this.Schedule();
			}
		}

		public void Select()
		{
			this.IsSelected = true;
			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The background task does nothing but queue the work through Global.BeginInvoke. This
		/// method returns before the scheduler is called.
		/// </summary>
		private void StartTask()
		{
			Task.Run(delegate
			{
				Global.BeginInvoke(delegate
				{
					WorkflowScheduler.OpenJobManager();
					WorkflowScheduler.StartTask(this.ScheduleName);
				});
			});
		}

		/// <summary>
		/// The setting is reloaded from the scheduler by name and stamped with the current
		/// workbook's file name before any prompt, so the replacement stands even if the user
		/// cancels. A task with Frequency.None goes through a confirmation and then an advanced
		/// update. Any other task opens the simple dialog in edit mode, which applies the same
		/// OpenAdvanced-over-Save priority as ShowOption but updates the task instead of creating
		/// one.
		/// </summary>
		private void EditTask()
		{
			this.scheduleSetting = WorkflowScheduler.GetTaskInfo(this.ScheduleName);
			this.scheduleSetting.FileName = WorkbookViewModel.WorkbookMainModel.FileName;
			if (this.scheduleSetting.Frequency == Frequency.None)
			{
				NotificationControl notificationControl = this.CreateNotification(this, new WorkflowNotification(string.Format("Toad will open this task in advanced mode. Do you want to edit it?", this.ScheduleName), "Edit task", null, NotificationSeverityEnum.Info, NotificationTypeEnum.EditTask));
				if (notificationControl != null)
				{
					notificationControl.NotificationAccpeted += delegate(object o, NotificationResultEventArgs e)
					{
						if (e.Result == NotificationResult.Yes)
						{
							this.UpdateTaskAdvanced();
						}
					};
				}
			}
			else
			{
				// The dialog is built from the reloaded setting rather than from this view model,
				// as ShowOption does.
				ScheduleDialog scheduleDialog = new ScheduleDialog(this.scheduleSetting);
				scheduleDialog.EditMode = true;
				scheduleDialog.ShowDialog();
				if (scheduleDialog.ViewModel.OpenAdvanced)
				{
					this.UpdateTaskAdvanced();
					return;
				}
				if (scheduleDialog.ViewModel.Save)
				{
					this.UpdateTask();
				}
			}
		}

		private void EnableTask()
		{
			WorkflowScheduler.OpenJobManager();
			WorkflowScheduler.EnableTask(this.ScheduleName);
		}

		private void DisableTask()
		{
			WorkflowScheduler.OpenJobManager();
			WorkflowScheduler.DisableTask(this.ScheduleName);
		}

		private void ShowLogFile()
		{
			// Nothing happens when the log file does not exist; no error is reported.
			if (File.Exists(WorkflowLogging.SilentLogFile))
			{
				Process.Start(new ProcessStartInfo(WorkflowLogging.SilentLogFile));
			}
		}
	}
}
