/*
 * Saves a new SMTP server configuration once three checks pass: the caller is an administrator,
 * the fields are complete, and a live connection succeeds. InitActionParameters stores the
 * caller's name and the configuration, and Validate reads both. Validate rejects bad input with a
 * RALLEREXException that carries an HTTP status. DoProcess then writes the configuration through
 * SmtpConfigurationManager.SaveToFile. The email DAL is switched to its special user in the
 * constructor, before any other call.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Email;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    internal class ConfigureSmtpServerAction : BaseAction<object>
    {
        private SmtpConfiguration config;
        private string userName;

        #region init action
        private IUserDAL UserDal { get; set; }
        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public ConfigureSmtpServerAction(IEmail emailDal, IUserDAL userDal)
        {
            this.EmailDal = emailDal;

            // set UseSpecialUser = true to make sure the BLL layer can always connect to the database.
            this.EmailDal.UseSpecialUser = true;
            this.UserDal = userDal;
        }

        public void InitActionParameters(string userName, SmtpConfiguration config)
        {
            this.userName = userName;
            this.config = config;
        }
        #endregion

        protected override void DoProcess()
        {
            SmtpConfigurationManager.SaveToFile(config);
        }

        protected override bool Validate()
        {
            // check if the user has administrator permission
            if (UserDal.GetSingle(userName).IsAdministrator == false)
            {
                throw new RALLEREXException("Only a RALLEREX administrator can configure SMTP.", HttpStatusCode.Forbidden);
            }

            // validate input
            if (string.IsNullOrWhiteSpace(config.SmtpHost))
            {
                throw new RALLEREXException("Request parameter 'smtp_host' must be specified", HttpStatusCode.BadRequest);
            }

            // Accepts the TCP port range 1 to 65535 inclusive; for example 0 or 70000 gives 400
            // Bad Request, while 25 or 587 passes.
            if (config.SmtpPort > 65535 || config.SmtpPort < 1)
            {
                throw new RALLEREXException("Port must be a valid port number between 1 and 65535.", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(config.EmailFrom))
            {
                throw new RALLEREXException("Request parameter 'email_from' must be specified", HttpStatusCode.BadRequest);
            }

            // Credentials are checked only when authentication is required; otherwise the username
            // and key may be blank.
            if (config.SmtpAuthRequired == true)
            {
                if (string.IsNullOrWhiteSpace(config.SmtpUsername))
                {
                    throw new RALLEREXException("Request parameter 'smtp_username' must be specified", HttpStatusCode.BadRequest);
                }

                // A blank key is rejected only when PreviousPasswordNull reports true, so an empty
                // key is accepted while it reports false.
                if (SmtpConfigurationManager.PreviousPasswordNull() == true)
                {
                    if (string.IsNullOrWhiteSpace(config.SmtpUserKey))
                    {
                        throw new RALLEREXException("Request parameter 'smtp_password' must be specified", HttpStatusCode.BadRequest);
                    }
                }
            }

            // test connection
            int errorCode = SimpleEmailManager.TestConnection(config);
            // TestConnection runs only after every field check has passed, so a server is
            // contacted only with complete input. Codes 1, 2 and 3 map to distinct 400 errors, and
            // any other code counts as success.
            if (errorCode == 1)
            {
                throw new RALLEREXException("The SMTP server is not responding.", HttpStatusCode.BadRequest);
            }
            else if (errorCode == 2)
            {
                throw new RALLEREXException("Cannot connect to SMTP server with the credentials.", HttpStatusCode.BadRequest);
            }
            else if (errorCode == 3)
            {
                throw new RALLEREXException("Server does not support secure connections.", HttpStatusCode.BadRequest);
            }

            return true;
        }
    }
}
