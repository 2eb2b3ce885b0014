/*
 * Resets a local user's password to a randomly generated one and returns it. Only admins may do
 * this. Validate refuses the administrator account, non-admin callers, unknown users, disabled
 * users and non-local users, in that order. DoProcess stores the new password, puts it in the
 * result, and then clears the cached credential for the name.
 */
using System;
using System.Globalization;
using System.Net;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class ResetUserPasswordAction : BaseAction<UserNewPassword>
    {
        private string userName;

        private IUserDAL UserDal { get; set; }

        [InjectionConstructor]
        public ResetUserPasswordAction(IUserDAL userDal, IUserContext userContext)
        {
            UserDal = userDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(string userName)
        {
            this.userName = userName;
        }

        protected override bool Validate()
        {
            if (userName.Equals(ADMIN_USERNAME, StringComparison.OrdinalIgnoreCase))
            {
                throw new RALLEREXException("Invalid operation on the Administrator.", HttpStatusCode.Forbidden);
            }

            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "You do not have the rights to disable the user '{0}'.", userName),
                                          HttpStatusCode.Forbidden);
            }

            var user = UserUtils.GetSingle(UserDal, userName);

            if (user == null)
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "User '{0}' does not exist.", userName), HttpStatusCode.NotFound);
            }

            // A disabled user must be enabled first; for local users, EnableUserAction itself
            // issues a new generated password.
            if (user.Status.EqualsIgnoreCase("disabled"))
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Cannot reset the password for a disabled user '{0}'. Please enable the user first.", userName), HttpStatusCode.Forbidden);
            }

            // Non-local accounts are refused with Forbidden, so only local users ever receive a
            // generated password here.
            if (!user.IsLocalUser)
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Cannot reset the password because the user '{0}' uses Windows credentials to connect to Toad Intelligence Central.", userName),
                                          HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // The password is generated once and reused for both the store update and the result,
            // so both hold the same value.
            var userPassword = new UserPasswordParam { UserName = userName, Password = UserUtils.GenerateRandomPassword() };

            UserDal.ChangeUserPassword(userPassword);

            Result = new UserNewPassword { Password = userPassword.Password };

            HubCredentialsValidator.RemoveCachedCredential(userName);
        }
    }
}
