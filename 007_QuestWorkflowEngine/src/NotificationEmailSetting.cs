/*
 * Pairs an optional success email and an optional error email with flags saying whether to attach
 * the log file to each. The Create methods replace the chosen email with a new EmailSetting. That
 * email shares this object's share and its single SMTP client, so both emails send through the
 * same client instance.
 */
using Quest.Toad.Utils.Email;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public class NotificationEmailSetting : INotificationEmailSetting
    {
        private IShare share;

        private IToadSmtpClient toadSmtpClient;

        /// <summary>
        /// Null until a Create method runs or a caller assigns one; WorkbookScheduler treats null
        /// as that email being switched off.
        /// </summary>
        private IEmailSetting emailSuccess;
        private IEmailSetting emailError;
        private bool attachLogError;
        private bool attachLogSuccess;

        public IEmailSetting EmailSuccess
        {
            get
            {
                return emailSuccess;
            }
            set
            {
                emailSuccess = value;
            }
        }

        public IEmailSetting EmailError
        {
            get
            {
                return emailError;
            }
            set
            {
                emailError = value;
            }
        }

        public bool AttachLogError
        {
            get
            {
                return attachLogError;
            }
            set
            {
                attachLogError = value;
            }
        }

        public bool AttachLogSuccess
        {
            get
            {
                return attachLogSuccess;
            }
            set
            {
                attachLogSuccess = value;                
            }
        }

        public void CreateErrorSetting()
        {
            emailError = new EmailSetting(share, toadSmtpClient);
        }

        public void CreateSuccessSetting()
        {
            emailSuccess = new EmailSetting(share, toadSmtpClient);
        }

        public NotificationEmailSetting(IShare share)
        {
            this.share = share;
            // Created once here and handed to every EmailSetting the Create methods make.
            toadSmtpClient = new ToadSmtpClient();
        }        
    }
}
