/*
 * Backs a modal dialog that edits one email report. The constructor loads the report's sender,
 * recipients, subject, body and attachments into bindable properties that raise change notices,
 * and the view edits those properties. SaveAndClose writes them back to the report, rebuilds the
 * report's attachment guid list from the selected reports, adds the three addresses to the shared
 * workflow setting's history, then closes. SaveEmail and SendAfterSave stay false unless a save
 * command ran, so the caller reads them after the dialog returns to decide whether to keep the
 * edit and whether to send.
 */
using Quest.WorkflowInterface;
using Quest.Toad.WPFCommon;
using Quest.WorkflowEngine;
using System;
using System.Windows.Input;
using Quest.Toad.Util;
using DevExpress.Xpf.Editors.Settings;
using Windows.TSA.Interfaces;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Collections.ObjectModel;
using Quest.WorkflowUI.Dialogs;

namespace Quest.WorkflowUI.ViewModels
{
    public class EmailSettingDialogViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// The report being edited. It is set once in the constructor through EmailItem, and
        /// SaveAndClose writes every field back to it.
        /// </summary>
        EmailReportViewModel emailItem;
        #region Public properties
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // Ignores the command parameter and saves without sending, so SendAfterSave
                    // ends up false.
                    saveCommand = new VMCommand((p) =>
                    {
                        SaveAndClose(false);
                    });
                }
                return saveCommand;
            }
        }

        public ICommand SaveAndSendCommand
        {
            get
            {
                if (saveAndSendCommand == null)
                {
                    saveAndSendCommand = new VMCommand((p) =>
                    {
                        SaveAndClose(true);
                    });
                }
                return saveAndSendCommand;
            }
        }

        public ICommand ServerSettingCommand
        {
            get
            {
                if (serverSettingCommand == null)
                {
                    serverSettingCommand = new VMCommand((p) =>
                    {
                        OpenServerSettingDialog();
                    });
                }
                return serverSettingCommand;
            }
        }

        /// <summary>
        /// Shows the server dialog modally and reads nothing back from it, so any change it makes
        /// has to be stored by that dialog itself.
        /// </summary>
        void OpenServerSettingDialog()
        {
            var serverSettingDialog = new ServerSettingDialog();
            serverSettingDialog.ShowDialog();
        }

        /// <summary>
        /// Not cached: each read goes through to the main model's current list.
        /// </summary>
        public ObservableCollection<WorkflowViewModel> WorkflowList => WorkbookViewModel.WorkbookMainModel.WorkflowList;

        ObservableCollection<ReportViewModel> selectedReports;

        public ObservableCollection<ReportViewModel> SelectedReports
        {
            set
            {
                selectedReports = value;
                NotifyPropertyChanged(nameof(SelectedReports));
            }
            get => selectedReports;
        }

        ObservableCollection<string> historyEmailList;

        public ObservableCollection<string> HistoryEmailList
        {
            get
            {

                // Built lazily on first read by copying the strings from WorkbookSetting.
                // Addresses that SaveAndClose later adds to the setting do not appear here,
                // because this collection is filled only once.
                if (historyEmailList == null)
                {
                    historyEmailList = new ObservableCollection<string>();

                    foreach (string e in WorkbookSetting.HistoryEmailList)
                    {
                        historyEmailList.Add(e);
                    }
                }
                return historyEmailList;
            }
        }

        #region Private properties
        /// <summary>
        /// Every dialog instance reads and writes the same shared setting instance, so the address
        /// history is common to all of them.
        /// </summary>
        IWorkflowSetting WorkbookSetting => WorkflowSetting.Instance;
        #endregion
        
        string fromEmail;
        public string FromEmail
        {
            set
            {
                fromEmail = value;
                NotifyPropertyChanged(nameof(FromEmail));
            }
            get => fromEmail;
        }

        string toEmail;
        public string ToEmail
        {
            set
            {
                toEmail = value;
                NotifyPropertyChanged(nameof(ToEmail));
            }
            get => toEmail;
        }

        string cCEmail;
        public string CCEmail
        {
            set
            {
                cCEmail = value;
                NotifyPropertyChanged(nameof(CCEmail));
            }
            get => cCEmail;
        }

        string subjectEmail;
        public string SubjectEmail
        {
            set
            {
                subjectEmail = value;
                NotifyPropertyChanged(nameof(SubjectEmail));
            }
            get => subjectEmail;
        }

        string bodyEmail;
        public string BodyEmail
        {
            set
            {
                bodyEmail = value;
                NotifyPropertyChanged(nameof(BodyEmail));
            }
            get => bodyEmail;
        }

        public EmailReportViewModel EmailItem
        {
            set
            {
                emailItem = value;
                NotifyPropertyChanged(nameof(EmailItem));
            }
            get => emailItem;
        }

        /// <summary>
        /// Set to true only inside SaveAndClose. Closing the dialog any other way leaves both flags
        /// false.
        /// </summary>
        public bool SaveEmail { get; private set; }
        public bool SendAfterSave { get; private set; }

        #endregion

        #region Constructor
        ICommand saveCommand;
        ICommand saveAndSendCommand;
        ICommand serverSettingCommand;
        /// <summary>
        /// shareReport must not be null, because its fields are read right after it is stored.
        /// </summary>
        public EmailSettingDialogViewModel(Action viewCloseAction, EmailReportViewModel shareReport) : base(viewCloseAction)
        {
            // Assigned through the property so the view is notified. The field reads that follow
            // use the value it just stored.
            EmailItem = shareReport;

            selectedReports = new ObservableCollection<ReportViewModel>();

            FromEmail = emailItem.FromEmail;
            ToEmail = emailItem.ToEmail ;
            CCEmail = emailItem.CCEmail;
            SubjectEmail = emailItem.SubjectEmail;
            BodyEmail = emailItem.BodyEmail;
            SelectedReports = emailItem.EmailAttachments;
        }
#endregion

        #region Public Methods
        public bool IsContactListLoaded => false;

        public void SaveAndClose(bool send)
        {
            SaveEmail = true;
            SendAfterSave = send;

            emailItem.FromEmail = FromEmail;
            emailItem.ToEmail = ToEmail;
            if (String.IsNullOrWhiteSpace(emailItem.EmailName))
            {
                emailItem.EmailName = ToEmail;
            }
            emailItem.CCEmail = CCEmail;
            emailItem.SubjectEmail = SubjectEmail;
            emailItem.BodyEmail = BodyEmail;
            emailItem.EmailAttachments = SelectedReports;
            // Cleared and refilled so the guid list matches SelectedReports exactly. With two
            // selected reports, it ends with their two guids and nothing from before.
            emailItem.EmailSetting.ReportsGuid.Clear();
            foreach (ReportViewModel reportItem in SelectedReports)
            {
                emailItem.EmailSetting.ReportsGuid.Add(reportItem.ReportItem.Guid);
            }

            // Each address is passed on its own, whatever its value. Handling of empty or repeated
            // entries is left to the setting.
            WorkbookSetting.AddEmailToHistoricalList(ToEmail);
            WorkbookSetting.AddEmailToHistoricalList(CCEmail);
            WorkbookSetting.AddEmailToHistoricalList(FromEmail);

            // Runs last, so the flags and the report fields are already set when the view closes
            // and the caller reads them.
            Close();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Executes the inherited close command first, then OnDispose.
        /// </summary>
        void Close()
        {
            CloseCommand.Execute(null);
            OnDispose();
        }

        #endregion
    }
}
