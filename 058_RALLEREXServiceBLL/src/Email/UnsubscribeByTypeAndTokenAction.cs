/*
 * Unsubscribes a user from a message type after checking an encrypted token carried with the
 * request. Both DALs are switched to their special user in the constructor. Validate first
 * decrypts the token and matches it against the user name, then checks that the user exists. Only
 * after both checks pass does DoProcess call EmailSubscriptionManager.UnsubscribeByType.
 */
using log4net;
using System;
using System.Net;
using System.Reflection;
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Encryption;
using RALLEREXService.Common.Exception;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    internal class UnsubscribeByTypeAndTokenAction : BaseAction<object>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string username;
        private string type;
        private string token;

        #region init action
        private IUserDAL UserDal { get; set; }
        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public UnsubscribeByTypeAndTokenAction(IUserDAL userDal, IEmail emailDal)
        {
            this.UserDal = userDal;
            this.EmailDal = emailDal;

            // set UseSpecialUser = true to make sure the BLL layer can always connect to the database.
            this.EmailDal.UseSpecialUser = true;
            this.UserDal.UseSpecialUser = true;
        }

        public void InitActionParameters(string username, string type, string token)
        {
            this.username = username;
            this.type = type;
            this.token = token;
        }
        #endregion

        protected override void DoProcess()
        {
            new EmailSubscriptionManager(EmailDal, UserDal).UnsubscribeByType(username, type);
        }

        protected override bool Validate()
        {
            // The token is checked before the user lookup, so an invalid token gets the same
            // generic 400 whether or not the user exists.
            if (!IsTokenValid(username, token))
            {
                throw new RALLEREXException("The request is not valid.", HttpStatusCode.BadRequest);
            }

            if (!UserUtils.CheckExists(UserDal, username))
            {
                throw new RALLEREXException("The user does not exist.", HttpStatusCode.BadRequest);
            }

            return true;
        }

        private bool IsTokenValid(string username, string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }

            string decryptedToken = "";
            try
            {
                // Any decryption failure, such as malformed input, is logged as a warning and
                // treated as an invalid token rather than thrown.
                decryptedToken = SimpleAES.SimpleAesDecrypt(token);
            }
            catch (Exception ex)
            {
                log.Warn("Can't decrypt the unsubscribe token.", ex);
                return false;
            }

            // The decrypted text must begin with the fixed header, then ###, the exact user name
            // and ### again; anything after that is not checked. For example, a token made for bob
            // fails when presented with username alice.
            if (decryptedToken.StartsWith($"RALLEREX_EMAIL_UNSUBCRIBE_HEADER###{username}###") == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
