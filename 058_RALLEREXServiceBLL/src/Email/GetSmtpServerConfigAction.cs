/*
 * Returns the saved SMTP server configuration to an administrator. Validate loads the user named
 * in InitActionParameters and throws 403 Forbidden for a non-administrator. DoProcess reads the
 * configuration through SmtpConfigurationManager.Get and stores it in Result.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Email;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    public class GetSmtpServerConfigAction : BaseAction<SmtpConfiguration>
    {
        private string userName;

        #region init action
        private IUserDAL UserDal { get; set; }
        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public GetSmtpServerConfigAction(IEmail emailDal, IUserDAL userDal)
        {
            this.EmailDal = emailDal;

            // set UseSpecialUser = true to make sure the BLL layer can always connect to the database.
            this.EmailDal.UseSpecialUser = true;
            this.UserDal = userDal;
        }

        public void InitActionParameters(string userName)
        {
            this.userName = userName;
        }
        #endregion

        protected override void DoProcess()
        {
            // A FileNotFoundException from Get becomes 404 Not Found, and Result is left unset.
            try
            {
                var config = SmtpConfigurationManager.Get();
                // The key is cleared before the object is stored in Result, so the SMTP key is
                // never part of what callers receive.
                config.SmtpUserKey = null;

                this.Result = config;
            }
            catch (System.IO.FileNotFoundException)
            {
                throw new RALLEREXException("There is no SMTP server configuration saved on the RALLEREX server.", HttpStatusCode.NotFound);
            }
        }

        protected override bool Validate()
        {
            // check if the user has administrator permission
            if (this.UserDal.GetSingle(this.userName).IsAdministrator == false)
            {
                throw new RALLEREXException("Only a RALLEREX administrator can configure SMTP.", HttpStatusCode.Forbidden);
            }

            return true;
        }
    }
}
