/*
 * Sends one ad-hoc email through the server's stored SMTP configuration. The constructor sets
 * UseSpecialUser on both injected data-access objects, and InitActionParameters stores the
 * message. Validate rejects the message with a 400 error when recipients, subject or body are
 * missing. DoProcess then hands the message and the loaded configuration to SimpleEmailManager.
 */
using RALLEREXService.Common.Exception;
using System.Net;
using RALLEREXService.IDAL;
using System.IO;
using RALLEREXService.Common.Logger;
using RALLEREXService.IBLL;
using Unity.Attributes;
using RALLEREXService.Entity.Email;
using RALLEREXService.Common;
using log4net;

namespace RALLEREXService.BLL.Email
{
	internal class SendEmailAction : BaseAction<object>
	{
		private IEmail EmailDal { get; set; }

		private INotificationDAL NotificationDal { get; set; }

        private SimpleEmail email;


        [InjectionConstructor]
        public SendEmailAction(IEmail emailDal, INotificationDAL notificationDal)
		{
			EmailDal = emailDal;

			EmailDal.UseSpecialUser = true;
            
            NotificationDal = notificationDal;

            NotificationDal.UseSpecialUser = true;			
		}

        /// <summary>
        /// Must be called before Validate or DoProcess, because both of them dereference the stored
        /// email.
        /// </summary>
        public void InitActionParameters(SimpleEmail email)
        {
            this.email = email;
        }

        protected override void DoProcess()
		{
            try
            {
                // The try covers both loading the configuration and sending, so a
                // FileNotFoundException from either call becomes the 404 below.
                SimpleEmailManager.Send(email, SmtpConfigurationManager.Get());
            }
            catch (FileNotFoundException) 
            {
                throw new RALLEREXException("There is no SMTP server configuration saved on the RALLEREX server.", HttpStatusCode.NotFound);
            }
		}

		/// <summary>
		/// Returns true only when all three checks pass. A failed check throws instead of returning
		/// false and names the request field, so an empty EmailTo list reports "email_to".
		/// </summary>
		protected override bool Validate()
		{
            // Check if the email recipients collection is empty
            if (email.EmailTo == null || email.EmailTo.Count == 0)
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "email_to"), HttpStatusCode.BadRequest);
            }

            // Check if the email subject is blank
            if (string.IsNullOrWhiteSpace(email.EmailSubject))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "email_subject"), HttpStatusCode.BadRequest);
            }

            // Check if the email body is blank
            if (string.IsNullOrWhiteSpace(email.EmailBody))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "email_body"), HttpStatusCode.BadRequest);
            }

            return true;
        }
	}
}
