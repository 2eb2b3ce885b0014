/*
 * Sends a test email to check SMTP settings, and Validate requires only recipients. DoProcess
 * takes the SMTP settings from the request when they are complete and otherwise from the stored
 * configuration. It then overwrites the subject and body with a fixed test message naming this
 * machine and the SMTP host before sending.
 */
using System.Linq;
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.IDAL;
using System.IO;
using RALLEREXService.Common.Logger;
using RALLEREXService.IBLL;
using Unity.Attributes;
using RALLEREXService.Entity.Email;
using RALLEREXService.Common;

namespace RALLEREXService.BLL.Email
{
	public class SendTestEmailAction : BaseAction<object>
	{
		private IEmail EmailDal { get; set; }

        private TestEmail email;


        [InjectionConstructor]
        public SendTestEmailAction(IEmail emailDal)
		{
			EmailDal = emailDal;

			EmailDal.UseSpecialUser = true;
		}

        /// <summary>
        /// Must be called before Validate or DoProcess, because both of them read the stored email.
        /// </summary>
        public void InitActionParameters(TestEmail email)
        {
            this.email = email;
        }

        protected override void DoProcess()
		{
            SmtpConfiguration smtpConfiguration = null;

            // First check if the test endpoint is provided the SMTP parameters directly
            try
            {
                // Request settings are used only with a non-blank host, a non-blank sender and a
                // port from 2 to 65534. Port 587 qualifies, while port 0, 1 or 65535 falls back to
                // the saved configuration.
                if (!string.IsNullOrWhiteSpace(email.SmtpHost) &&
                        email.SmtpPort > 1 && email.SmtpPort < 65535 &&
                        !string.IsNullOrWhiteSpace(email.EmailFrom))
                {
                    // Built from the request fields, with the request's SmtpPassword carried over
                    // as SmtpUserKey.
                    smtpConfiguration = new SmtpConfiguration
                    {
                        EmailFrom = email.EmailFrom,
                        EmailSubjectPrefix = email.EmailSubjectPrefix,
                        SmtpAuthRequired = email.SmtpAuthRequired,
                        SmtpEnableSsl = email.SmtpEnableSsl,
                        SmtpHost = email.SmtpHost,
                        SmtpUserKey = email.SmtpPassword,
                        SmtpPort = email.SmtpPort,
                        SmtpUsername = email.SmtpUsername
                    };
                }
                else
                {
                    smtpConfiguration = SmtpConfigurationManager.Get();
                }
            }
            catch (FileNotFoundException)
            {
                // Only a missing stored configuration reaches this point. A FileNotFoundException
                // during the send below is outside this try and is not mapped to 404.
                throw new RALLEREXException("There is no SMTP server configuration saved on the RALLEREX server.", HttpStatusCode.NotFound);
            }

            // Set the email body and subject to test message
            email.EmailSubject = string.Format("Test email from Toad Intelligence Central");
            // Any subject or body sent by the caller is replaced. The body names this machine's
            // DNS host name and the SMTP host chosen above.
            email.EmailBody = string.Format("This is a test email from Toad Intelligence Central at {0}.\n\nThis test email confirms that this Intelligence Central can send emails successfully through the SMTP mail server '{1}'.", System.Net.Dns.GetHostName(), smtpConfiguration.SmtpHost);

            SimpleEmailManager.Send(email, smtpConfiguration);
        }

		protected override bool Validate()
		{
            // Check if the email recipients collection is empty
            if (email.EmailTo == null || email.EmailTo.Count == 0)
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "email_to"), HttpStatusCode.BadRequest);
            }
         
            return true;
        }
	}
}
