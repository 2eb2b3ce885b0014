/*
 * Base for V1 directory actions that act as the logged-in user. Validate looks up that user's
 * stored key and splits the login name into a domain and a user name, and subclasses pass these to
 * directory calls in DoProcess.
 */
using RALLEREXService.Common.Encryption;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class ADBaseAction<T>: BaseAction<T>
    {
        protected string domainName = string.Empty;
        protected string userName = string.Empty;
        /// <summary>
        /// Holds the key only in encrypted form. The UserKey property encrypts it on set and
        /// decrypts it on every get.
        /// </summary>
        private string _userKey;
        protected string UserKey
        {
            get
            {
                return SimpleAES.SimpleAesDecrypt(_userKey);
            }
            set
            {
                _userKey = SimpleAES.SimpleAesEncrypt(value);
            }
        }

        protected override bool Validate()
        {
            // get from login context
            string adUser = LoginUserContext.ADUserName;
            UserKey = ActiveDirectoryCredentialsValidator.UserCredentials[adUser].UserKey;
            string[] adUserData = adUser.Split('\\');

            this.domainName = adUserData[0];
            this.userName = adUserData[1];

            return true;
        }

        protected override void DoProcess()
        {
        }
    }
}
