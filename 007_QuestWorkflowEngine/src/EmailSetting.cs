/*
 * Holds one notification email's addresses, text and attachment lists, and sends it in the
 * background through the SMTP client given at construction. SendEmail starts a task that builds
 * the message, fills in placeholders and attaches existing report files plus those the share
 * resolves from report GUIDs. It then either autodetects the server or adds one built from the
 * global workflow settings. Success and each caught failure end as a notification sent from the
 * finally block, so callers learn the result through notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using System.Threading.Tasks;
using Quest.Toad.Utils.Email;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    class EmailSetting : WorkflowElement, IEmailSetting
    {
        /// <summary>
        /// Supplies the workbook name for placeholders and turns report GUIDs into file paths.
        /// </summary>
        private IShare share;

        private IToadSmtpClient toadSmtpClient;

        public string EmailName { get; set; }

        public string SendTo { get; set; }

        public string SendFrom { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string SendCC { get; set; }

        public List<string> ReportsPath { get; set; }

        public List<Guid> ReportsGuid { get; set; }

        public StepStateEnum EmailState { get; set; }

        public EmailSetting(IShare share, IToadSmtpClient client)
            : base(Guid.Empty)
        {
            this.share = share;
            this.toadSmtpClient = client;
            // Both lists start empty, so callers can add to them without a null check.
            ReportsPath = new List<string>();
            ReportsGuid = new List<Guid>();
        }

        public Task SendEmail()
        {
            // The task wraps SendEmailInThread, which catches exceptions from building and sending
            // the message itself.
            return Task.Run(() =>
            {
                SendEmailInThread();
            });
        }

        private void SendEmailInThread()
        {
            // Stays null until the send succeeds or an exception is caught; the finally block
            // forwards whatever it then holds.
            IWorkflowNotification notification = null;
            try
            {
                ToadMailMessage message = new ToadMailMessage();
                message.ToAsString = SendTo.Replace("'", "'");
                message.From.AsString = SendFrom.Replace("'", "'");
                if (!String.IsNullOrWhiteSpace(SendCC))
                    message.CcAsString = SendCC.Replace("'", "'");
                // Placeholders are filled before truncation, so a subject that grows past 78
                // characters after substitution is still cut to its first 78.
                message.Subject = Truncate(ReplaceVariables(Subject), 78);
                message.BodyPlainText = ReplaceVariables(Body);

                // Blank paths and paths to files that do not exist are skipped instead of failing
                // the send.
                foreach (string reportPath in ReportsPath)
                {
                    if (!String.IsNullOrWhiteSpace(reportPath))
                        if (File.Exists(reportPath))
                            message.Attachments.Add(reportPath);
                }

                foreach (Guid reportGuid in ReportsGuid)
                {
                    string reportPath;
                    if (share.GetReportPath(reportGuid, out reportPath))
                        message.Attachments.Add(reportPath);
                }

                try
                {
                    // The global setting chooses between autodetection and an explicitly built
                    // server description.
                    if (WorkflowSetting.Instance.EmailUseAutodetect)
                    {
                        //autodetect
                        toadSmtpClient.Autodetect();
                    }
                    else
                    {
                        toadSmtpClient.Add(SetupSmtpServer());
                    }

                    toadSmtpClient.Message = message;

                    toadSmtpClient.Send();

                    if (notification == null)
                    {
                        notification = new WorkflowNotification("Email was successfully sent", "Email sent", null,
                        NotificationSeverityEnum.Information, NotificationTypeEnum.SendEmail);
                    }
                }
                catch (ToadMailSocketRefusedException smtpExc)
                {
                    // A refused socket is reported to the user as missing server information.
                    notification = new WorkflowException("Your settings could not be determined automatically. Add your server information to email settings",
                        "Server information missing", smtpExc);
                }
                catch (ToadMailSmtpMessageSizeOutOfRangeException exc)
                {
                    notification = new WorkflowException(exc.Message, "Email error", exc);
                }
                catch (Exception exc)
                {
                    // Any other send failure gets a generic message; the outer catch covers
                    // failures while building the message, such as a null SendTo.
                    notification = new WorkflowException("Some errors occurred during sending", "Email error", exc);
                }
            }
            catch (Exception ex)
            {
                notification = new WorkflowException("Some errors occurred during sending", "Send email error", ex);
            }
            finally
            {
                // The state returns to Initial whether or not sending succeeded.
                EmailState = StepStateEnum.Initial;
                if (notification is WorkflowNotification)
                {
                    WorkflowLogging.LogInfo(string.Format("Notification: {0}", notification.Message));
                }
                SendNotification(notification, null);
            }
        }

        /// <summary>
        /// Substitutes the share's name, the local time and the global exit code for the three
        /// placeholders. If anything throws, including on a null text, the text comes back
        /// unchanged, so a null Subject or Body stays null.
        /// </summary>
        private string ReplaceVariables(string text)
        {
            try
            {
                return text.Replace("%workbookname%", share.NameOrDefault)
                .Replace("%currentdatetime%", DateTime.Now.ToString()).Replace("%errorcode%", Global.ExitCode.ToString());
            }
            catch
            {
                return text;
            }
        }

        private static string Truncate(string value, int maxLength)
        {
            // Null or empty input is returned as is; a 100-character value with maxLength 78 keeps
            // characters 0 to 77.
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        private ToadSmtpServer SetupSmtpServer()
        {
            var server = new ToadSmtpServer(WorkflowSetting.Instance.EmailServer);

            server.Port = WorkflowSetting.Instance.EmailPort;
            server.SmtpOptions = ExtendedSmtpOptions.NoSendEHLO;

            // Credentials are set only when a user name is configured, with every listed
            // authentication method allowed and TryAll selected.
            if (!string.IsNullOrEmpty(WorkflowSetting.Instance.EmailUserName))
            {
                server.AuthMethods =
                    AuthenticationMethods.Plain |
                    AuthenticationMethods.Login |
                    AuthenticationMethods.CramMD5 |
                    AuthenticationMethods.CramSha1 |
                    AuthenticationMethods.NTLM |
                    AuthenticationMethods.DigestMD5 |
                    AuthenticationMethods.AuthExternal |
                    AuthenticationMethods.AuthAnonymous |
                    AuthenticationMethods.AuthGssApi |
                    AuthenticationMethods.AuthKrb4 |
                    AuthenticationMethods.AuthKrb5 |
                    AuthenticationMethods.SecureLink |
                    AuthenticationMethods.ActiveDirectoryMail;
                server.AuthOptions = AuthenticationOptions.TryAll;
                server.AccountName = WorkflowSetting.Instance.EmailUserName;
                // The stored password is passed through Global.EncryptOrDecrypt with the key from
                // Global.GetDecryptKey before the server gets it.
                server.Password = Global.EncryptOrDecrypt(WorkflowSetting.Instance.EmailPassword, Global.GetDecryptKey());
            }

            // With any security mode other than None, the same methods and options are set even
            // without a user name. SslTls selects SslTls startup, and every other mode selects
            // Explicit.
            if (WorkflowSetting.Instance.EmailSecurity != ServerSecureEnum.None)
            {
                server.AuthMethods =
                    AuthenticationMethods.Plain |
                    AuthenticationMethods.Login |
                    AuthenticationMethods.CramMD5 |
                    AuthenticationMethods.CramSha1 |
                    AuthenticationMethods.NTLM |
                    AuthenticationMethods.DigestMD5 |
                    AuthenticationMethods.AuthExternal |
                    AuthenticationMethods.AuthAnonymous |
                    AuthenticationMethods.AuthGssApi |
                    AuthenticationMethods.AuthKrb4 |
                    AuthenticationMethods.AuthKrb5 |
                    AuthenticationMethods.SecureLink |
                    AuthenticationMethods.ActiveDirectoryMail;
                server.AuthOptions = AuthenticationOptions.TryAll;
                if (WorkflowSetting.Instance.EmailSecurity == ServerSecureEnum.SslTls)
                    server.SslMode = SslStartupMode.SslTls;
                else
                    server.SslMode = SslStartupMode.Explicit;
            }

            return server;
        }
    }
}
