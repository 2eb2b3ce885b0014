/*
 * Creates an application user from an Active Directory account. The caller supplies the account's
 * distinguished name and a password. The action binds to that entry with the logged-in user's
 * stored credentials, reads its login name, display name and mail, and hands a new UserEntity to
 * CreateUserAction. Validate has to run first: it checks the parameters and, through the base
 * class, loads the userName and UserKey used for the bind.
 */
using System.DirectoryServices;
using Unity.Attributes;
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using System.Net;

namespace RALLEREXService.BLL.ActiveDirectory.V1
{
    public class CreateRALLEREXUserAction : ADBaseAction<object>
    {
        private ADUserParam adUserParam;

        private IUserDAL UserDal { get; set; }

        private ISetting SettingDal { get; set; }

        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public CreateRALLEREXUserAction(IUserDAL userDal, ISetting settingDal, IUserContext userContext, IEmail emailDal)
        {
            UserDal = userDal;
            SettingDal = settingDal;
            LoginUserContext = userContext;
            EmailDal = emailDal;
		}

        public void InitActionParameters(ADUserParam adUserParam)
        {
            this.adUserParam = adUserParam;
        }

        protected override bool Validate()
        {
            // The parameters are checked before base.Validate. A missing DN or password is
            // therefore reported as 400 Bad Request without any credential lookup.
            if (string.IsNullOrWhiteSpace(adUserParam.UserDN))
            {
                throw new RALLEREXException("Parameter '{0}' is required.".InvariantCultureFormat("user_dn"), HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(adUserParam.UserKey))
            {
                throw new RALLEREXException("Parameter '{0}' is required.".InvariantCultureFormat("password"), HttpStatusCode.BadRequest);
            }

            return base.Validate();
        }

        protected override void DoProcess()
        {
            const string key = "LDAP://";
            // The distinguished name is put into the LDAP path as given.
            string ldapPath = adUserParam.UserDN;
            
            using (DirectoryEntry entry = new DirectoryEntry(key + ldapPath, userName, UserKey))
            {
                // Each attribute is read with [0], so the account must have at least one value for
                // samaccountname, displayname and mail. The login name is lowercased with
                // invariant rules.
                string adUserName = ((string)entry.Properties["samaccountname"][0]).ToLowerInvariant();
                string fullName = (string)entry.Properties["displayname"][0];
                string email = (string)entry.Properties["mail"][0];

                UserEntity tempUser = new UserEntity
                {
                    UserName = adUserName,
                    FullName = fullName,
                    Email = email,
                    Password = adUserParam.UserKey,
                    WinDomain = string.Empty
                };
              
                // The nested action receives the same data access objects and login context this
                // action was built with.
                CreateUserAction action = new CreateUserAction(UserDal, SettingDal, LoginUserContext, EmailDal);
                action.InitActionParameters(tempUser, false);
                action.Process();
            }
        }
    }
}
