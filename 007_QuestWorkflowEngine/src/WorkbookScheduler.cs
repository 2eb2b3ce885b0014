/*
 * Tracks a workbook's scheduling state and sends its notification email at the end of a run. The
 * notification settings start as a NotificationEmailSetting built over the engine, which serves as
 * its share. Replacing them through the property marks the scheduler modified, and EmailSetup
 * summarises which emails are configured. CheckNotificationEmail picks the error or success email
 * from the global exit code and waits for it to be sent.
 */
using Quest.Toad.SupportBundle;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public class WorkbookScheduler : IWorkbookScheduler, IModified
    {
        private bool _isModified;
        private INotificationEmailSetting notificationEmailSetting;
        
        private IWorkflowEngine _engine;

        public bool IsModified
        {
            get { return _isModified; }
        }

        public INotificationEmailSetting NotificationEmailSetting
        {
            get
            {
                return notificationEmailSetting;
            }
            set
            {
                notificationEmailSetting = value;
                // Only assignments through this setter set the flag; the constructor writes the
                // field directly, so a new scheduler starts unmodified.
                _isModified = true;
            }
        }

        public string ProjectPath
        {
            get { return _engine.ProjectPath; }
        }

        public EmailSetupEnum EmailSetup
        {
            get
            {
                if (NotificationEmailSetting == null)
                {
                    return EmailSetupEnum.None;
                }
                // Both emails set gives Both; one set gives Error or Success; none set, or no
                // settings object, gives None.
                if (NotificationEmailSetting.EmailError != null && NotificationEmailSetting.EmailSuccess != null)
                {
                    return EmailSetupEnum.Both;
                }
                if (NotificationEmailSetting.EmailError != null)
                {
                    return EmailSetupEnum.Error;
                }
                if (NotificationEmailSetting.EmailSuccess != null)
                {
                    return EmailSetupEnum.Success;
                }
                return EmailSetupEnum.None;
            }
        }
        
        public WorkbookScheduler(IWorkflowEngine engine)
        {
            _engine = engine;          
            notificationEmailSetting = new NotificationEmailSetting(engine);
        }

        public bool CheckIfCanSchedule()
        {
            // A blank file name means the workbook has not been saved, so the user gets an error
            // notification and scheduling is refused.
            if (string.IsNullOrWhiteSpace(_engine.FileName))
            {
                WorkflowNotification workflowNotification =
                        new WorkflowNotification(
                            "You need to save your Workbook file before you schedule it.",
                            "Save Workbook first", null, NotificationSeverityEnum.Error, NotificationTypeEnum.WorkbookScheduler);
                _engine.SendNotification(workflowNotification, null);
                return false;
            }
            
            return true;
        }

        public void SetModified(bool isModified)
        {
            _isModified = isModified;
        }

        public void CheckNotificationEmail()
        {
            if (NotificationEmailSetting != null)
            {
                // A nonzero exit code selects the error email and zero selects the success email,
                // so at most one email goes out per call.
                if (NotificationEmailSetting.EmailError != null && Quest.Toad.Util.Global.ExitCode != 0)
                {
                    if (NotificationEmailSetting.AttachLogError)
                    {
                        // The log path is appended on each call, so repeated calls add it to the
                        // list again.
                        NotificationEmailSetting.EmailError.ReportsPath.Add(WorkflowLogging.LogFile);
                    }
                    WorkflowLogging.LogInfo("Error notification. Sending email.");
                    // Wait blocks the caller until the background send finishes; send failures are
                    // caught inside the task and reported as notifications.
                    NotificationEmailSetting.EmailError.SendEmail().Wait();
                }
                if (NotificationEmailSetting.EmailSuccess != null && Quest.Toad.Util.Global.ExitCode == 0)
                {
                    if (NotificationEmailSetting.AttachLogSuccess)
                    {
                        NotificationEmailSetting.EmailSuccess.ReportsPath.Add(WorkflowLogging.LogFile);
                    }
                    WorkflowLogging.LogInfo("Success notification. Sending email.");
                    NotificationEmailSetting.EmailSuccess.SendEmail().Wait();
                }
            }
        }
    }
}
