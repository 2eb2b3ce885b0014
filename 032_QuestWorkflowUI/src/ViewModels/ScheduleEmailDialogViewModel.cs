/*
 * Backs a dialog that edits the email notifications for a scheduled run. It keeps one set of
 * From/To/CC/Subject/Body fields for the failure case and one for the success case. The
 * constructor copies an existing INotificationEmailSetting into those fields, or fills in defaults
 * (last-used sender and template text) for any branch the setting lacks. SaveAndClose writes the
 * fields back into the setting, creating a setting if there is none, and drops whichever branch
 * has its send flag off. It then records the addresses in the shared history, logs a usage event
 * and closes. The WorkflowSetting.Instance singleton supplies the last-used sender and the address
 * history on both sides.
 */
using Quest.Toad.WPFCommon;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Quest.WorkflowUI.ViewModels
{
	public class ScheduleEmailDialogViewModel : BaseDialogViewModel
	{
		/// <summary>
		/// The setting being edited. It stays null when the dialog was opened with null, until
		/// SaveAndClose creates one. A caller reads the saved result back through EmailSetting.
		/// </summary>
		private INotificationEmailSetting emailSetting;

		private ObservableCollection<ReportViewModel> selectedReports;

		/// <summary>
		/// Lazily built copy of the shared history list. It is filled once, so addresses that
		/// SaveAndClose adds later do not appear in this instance.
		/// </summary>
		private ObservableCollection<string> historyEmailList;

		private ICommand saveCommand;

		private ICommand serverSettingCommand;

		private string fromError;

		private string toError;

		private string ccError;

		private string subjectError;

		private string bodyError;

		private string fromSuccess;

		private string toSuccess;

		private string ccSuccess;

		private string subjectSuccess;

		private string bodySuccess;

		/// <summary>
		/// These backing fields are public, so writing them directly skips the change notification
		/// that the matching properties raise.
		/// </summary>
		public bool sendOnError;

		public bool sendOnSuccess;

		public bool attachLogError;

		public bool attachLogSuccess;

		public ICommand SaveCommand
		{
			get
			{
				// The command is created on the first read and the same instance is returned
				// afterwards.
				if (this.saveCommand == null)
				{
					this.saveCommand = new VMCommand(delegate(object p)
					{
						this.SaveAndClose();
					});
				}
				return this.saveCommand;
			}
		}

		public ICommand ServerSettingCommand
		{
			get
			{
				if (this.serverSettingCommand == null)
				{
					this.serverSettingCommand = new VMCommand(delegate(object p)
					{
						this.OpenServerSettingDialog();
					});
				}
				return this.serverSettingCommand;
			}
		}

		public ObservableCollection<WorkflowViewModel> WorkflowList
		{
			get
			{
				// Returns the shared main model's collection itself, so changes to it show up here
				// and the reverse.
				return WorkbookViewModel.WorkbookMainModel.WorkflowList;
			}
		}

		public ObservableCollection<ReportViewModel> SelectedReports
		{
			get
			{
				return this.selectedReports;
			}
			set
			{
				this.selectedReports = value;
				base.NotifyPropertyChanged("SelectedReports");
			}
		}

		public ObservableCollection<string> HistoryEmailList
		{
			get
			{
				// The copy is taken on the first read only; later changes to the workflow
				// setting's list are not mirrored.
				if (this.historyEmailList == null)
				{
					this.historyEmailList = new ObservableCollection<string>();
					foreach (string current in this.WorkbookSetting.HistoryEmailList)
					{
						this.historyEmailList.Add(current);
					}
				}
				return this.historyEmailList;
			}
		}

		private IWorkflowSetting WorkbookSetting
		{
			get
			{
				// Every history and last-sender read or write in this class goes to this one
				// shared instance.
				return WorkflowSetting.Instance;
			}
		}

		public string FromError
		{
			get
			{
				return this.fromError;
			}
			set
			{
				this.fromError = value;
				base.NotifyPropertyChanged("FromError");
			}
		}

		public string ToError
		{
			get
			{
				return this.toError;
			}
			set
			{
				this.toError = value;
				base.NotifyPropertyChanged("ToError");
			}
		}

		public string CcError
		{
			get
			{
				return this.ccError;
			}
			set
			{
				this.ccError = value;
				base.NotifyPropertyChanged("CcError");
			}
		}

		public string SubjectError
		{
			get
			{
				return this.subjectError;
			}
			set
			{
				this.subjectError = value;
				base.NotifyPropertyChanged("SubjectError");
			}
		}

		public string BodyError
		{
			get
			{
				return this.bodyError;
			}
			set
			{
				this.bodyError = value;
				base.NotifyPropertyChanged("BodyError");
			}
		}

		public string FromSuccess
		{
			get
			{
				return this.fromSuccess;
			}
			set
			{
				this.fromSuccess = value;
				base.NotifyPropertyChanged("FromSuccess");
			}
		}

		public string ToSuccess
		{
			get
			{
				return this.toSuccess;
			}
			set
			{
				this.toSuccess = value;
				base.NotifyPropertyChanged("ToSuccess");
			}
		}

		public string CcSuccess
		{
			get
			{
				return this.ccSuccess;
			}
			set
			{
				this.ccSuccess = value;
				base.NotifyPropertyChanged("CcSuccess");
			}
		}

		public string SubjectSuccess
		{
			get
			{
				return this.subjectSuccess;
			}
			set
			{
				this.subjectSuccess = value;
				base.NotifyPropertyChanged("SubjectSuccess");
			}
		}

		public string BodySuccess
		{
			get
			{
				return this.bodySuccess;
			}
			set
			{
				this.bodySuccess = value;
				base.NotifyPropertyChanged("BodySuccess");
			}
		}

		public INotificationEmailSetting EmailSetting
		{
			get
			{
				return this.emailSetting;
			}
			set
			{
				this.emailSetting = value;
				base.NotifyPropertyChanged("EmailSetting");
			}
		}

		/// <summary>
		/// Only SaveAndClose assigns this, and it sets it to true. A false value after the dialog
		/// closes means the fields were not written back.
		/// </summary>
		public bool SaveEmail
		{
			get;
			private set;
		}

		public bool SendAfterSave
		{
			get;
			private set;
		}

		public bool IsContactListLoaded
		{
			get
			{
				return false;
			}
		}

		public bool SendOnError
		{
			get
			{
				return this.sendOnError;
			}
			set
			{
				this.sendOnError = value;
				base.NotifyPropertyChanged("SendOnError");
			}
		}

		public bool SendOnSuccess
		{
			get
			{
				return this.sendOnSuccess;
			}
			set
			{
				this.sendOnSuccess = value;
				base.NotifyPropertyChanged("SendOnSuccess");
			}
		}

		public bool AttachLogError
		{
			get
			{
				return this.attachLogError;
			}
			set
			{
				this.attachLogError = value;
				base.NotifyPropertyChanged("AttachLogError");
			}
		}

		public bool AttachLogSuccess
		{
			get
			{
				return this.attachLogSuccess;
			}
			set
			{
				this.attachLogSuccess = value;
				base.NotifyPropertyChanged("AttachLogSuccess");
			}
		}

		/// <summary>
		/// With a null setting nothing is filled: every text field stays null and both send flags
		/// stay false. For each branch that exists, its send flag is turned on and its values are
		/// copied. For a missing branch the flag stays off and defaults are filled in, so checking
		/// the box later starts from ready text.
		/// </summary>
		public ScheduleEmailDialogViewModel(Action viewCloseAction, INotificationEmailSetting setting) : base(viewCloseAction)
		{
			this.EmailSetting = setting;
			if (setting != null)
			{
				if (this.EmailSetting.EmailError != null)
				{
					this.SendOnError = true;
					this.FromError = this.EmailSetting.EmailError.SendFrom;
					this.ToError = this.EmailSetting.EmailError.SendTo;
					this.CcError = this.EmailSetting.EmailError.SendCC;
					this.SubjectError = this.EmailSetting.EmailError.Subject;
					this.BodyError = this.EmailSetting.EmailError.Body;
					this.AttachLogError = this.EmailSetting.AttachLogError;
				}
				else
				{
					this.FromError = WorkflowSetting.Instance.EmailLastFrom;
					// The %...% tokens are stored literally in the text; nothing in this class
					// replaces them.
					this.SubjectError = "Toad Workbook: Scheduled run of %workbookname% failed";
					this.BodyError = "Your %workbookname% failed on %currentdatetime% with error %errorcode%";
				}
				if (this.EmailSetting.EmailSuccess != null)
				{
					this.SendOnSuccess = true;
					this.FromSuccess = this.EmailSetting.EmailSuccess.SendFrom;
					this.ToSuccess = this.EmailSetting.EmailSuccess.SendTo;
					this.CcSuccess = this.EmailSetting.EmailSuccess.SendCC;
					this.SubjectSuccess = this.EmailSetting.EmailSuccess.Subject;
					this.BodySuccess = this.EmailSetting.EmailSuccess.Body;
					this.AttachLogSuccess = this.EmailSetting.AttachLogSuccess;
					// This return only skips the success defaults below; the error branch has
					// already been handled above.
					return;
				}
				this.FromSuccess = WorkflowSetting.Instance.EmailLastFrom;
				this.SubjectSuccess = "Toad Workbook: Scheduled run of %workbookname% succeeded";
				this.BodySuccess = "Your %workbookname% succeeded on %currentdatetime%.";
			}
		}

		private void OpenServerSettingDialog()
		{
			ServerSettingDialog serverSettingDialog = new ServerSettingDialog();
			serverSettingDialog.ShowDialog();
		}

		/// <summary>
		/// The order matters: the setting must exist before either branch is written. The history
		/// and event logging run after both branches so they see the final field values. Close runs
		/// last because it disposes the view model.
		/// </summary>
		public void SaveAndClose()
		{
			this.SaveEmail = true;
			if (this.EmailSetting == null)
			{
				// A new setting is built from the main model's Share when the dialog started
				// without one.
				this.EmailSetting = new NotificationEmailSetting(WorkbookViewModel.WorkbookMainModel.Share);
			}
			this.EmailSetting.AttachLogError = this.AttachLogError;
			if (this.SendOnError)
			{
				// The assignments below dereference EmailError, which is null when the setting had
				// no error branch at load time, so this call has to come first.
				this.EmailSetting.CreateErrorSetting();
				this.EmailSetting.EmailError.SendFrom = this.FromError;
				this.EmailSetting.EmailError.SendTo = this.ToError;
				this.EmailSetting.EmailError.SendCC = this.CcError;
				this.EmailSetting.EmailError.Subject = this.SubjectError;
				this.EmailSetting.EmailError.Body = this.BodyError;
				this.EmailSetting.AttachLogError = this.AttachLogError;
				// When both branches are on, the success sender written below overwrites this one.
				// For example, FromError "a" and FromSuccess "b" leave "b" as the last-used
				// sender.
				WorkflowSetting.Instance.EmailLastFrom = this.EmailSetting.EmailError.SendFrom;
			}
			else
			{
				// Turning a branch off discards its text completely, so reopening the dialog later
				// shows the defaults again.
				this.EmailSetting.EmailError = null;
			}
			if (this.SendOnSuccess)
			{
				this.EmailSetting.CreateSuccessSetting();
				this.EmailSetting.EmailSuccess.SendFrom = this.FromSuccess;
				this.EmailSetting.EmailSuccess.SendTo = this.ToSuccess;
				this.EmailSetting.EmailSuccess.SendCC = this.CcSuccess;
				this.EmailSetting.EmailSuccess.Subject = this.SubjectSuccess;
				this.EmailSetting.EmailSuccess.Body = this.BodySuccess;
				this.EmailSetting.AttachLogSuccess = this.AttachLogSuccess;
				WorkflowSetting.Instance.EmailLastFrom = this.EmailSetting.EmailSuccess.SendFrom;
			}
			else
			{
				this.EmailSetting.EmailSuccess = null;
			}
			// All six address fields are passed whatever the send flags are, so addresses typed
			// into a branch that was turned off still reach the history.
			this.WorkbookSetting.AddEmailToHistoricalList(this.ToError);
			this.WorkbookSetting.AddEmailToHistoricalList(this.CcError);
			this.WorkbookSetting.AddEmailToHistoricalList(this.FromError);
			this.WorkbookSetting.AddEmailToHistoricalList(this.ToSuccess);
			this.WorkbookSetting.AddEmailToHistoricalList(this.CcSuccess);
			this.WorkbookSetting.AddEmailToHistoricalList(this.FromSuccess);
			this.AddEventsToReactive();
			this.Close();
		}

		/// <summary>
		/// Logs one or two usage events under "WorkbookScheduler". If both branches are on, it logs
		/// SendAlways, followed by SendAlwaysSame when From, To and CC match exactly, or
		/// SendAlwaysDiffers otherwise; subject and body are not compared. If only one branch is
		/// on, it logs that branch's own event, and if neither is on it logs nothing. The
		/// comparison is case-sensitive, so "A@x" against "a@x" yields SendAlwaysDiffers.
		/// </summary>
		private void AddEventsToReactive()
		{
			if (this.SendOnError && this.sendOnSuccess)
			{
				WorkflowLogging.AddEventToReactiv("WorkbookScheduler", "SendAlways");
				if (this.FromError == this.FromSuccess && this.ToError == this.ToSuccess && this.CcError == this.CcSuccess)
				{
					WorkflowLogging.AddEventToReactiv("WorkbookScheduler", "SendAlwaysSame");
					return;
				}
				WorkflowLogging.AddEventToReactiv("WorkbookScheduler", "SendAlwaysDiffers");
				return;
			}
			else
			{
				if (this.SendOnError)
				{
					WorkflowLogging.AddEventToReactiv("WorkbookScheduler", "SendOnError");
					return;
				}
				if (this.SendOnSuccess)
				{
					WorkflowLogging.AddEventToReactiv("WorkbookScheduler", "SendOnSuccess");
				}
				return;
			}
		}

		/// <summary>
		/// Runs the base close command and then disposes, so nothing should touch the view model
		/// after this call.
		/// </summary>
		private void Close()
		{
			this.CloseCommand.Execute(null);
			this.OnDispose();
		}
	}
}
