/*
 * Re-enables a disabled user for admin callers and returns a UserNewPassword result. Validate
 * records whether the account is local, and DoProcess depends on that: local users get a newly
 * generated password that is sent to the store and returned, while other users get a result with
 * no password set. Validate must therefore run before DoProcess on the same instance.
 */
using System.Net;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.User;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class EnableUserAction : BaseAction<UserNewPassword>
    {
        private string userName;
        /// <summary>
        /// Set by Validate from the stored user's IsLocalUser; it stays false until Validate has
        /// run.
        /// </summary>
        private bool isNeedNewPassword;

        private IUserDAL UserDal { get; set; }

        [InjectionConstructor]
        public EnableUserAction(IUserDAL userDal, IUserContext userContext)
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
            if (userName.Equals(ADMIN_USERNAME))
            {
                throw new RALLEREXException("Invalid operation on the Administrator.", HttpStatusCode.Forbidden);
            }

            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(string.Format("You do not have the rights to disable the user '{0}'.", userName),
                                          HttpStatusCode.Forbidden);
            }

            var user = UserUtils.GetSingle(UserDal, userName);

            if (user == null)
            {
                throw new RALLEREXException(string.Format("User '{0}' does not exist.", userName), HttpStatusCode.NotFound);
            }

            // The status comparison ignores case; a user who is already enabled gets Forbidden.
            if (user.Status.EqualsIgnoreCase("enabled"))
            {
                throw new RALLEREXException(string.Format("The user '{0}' is already in the status of 'enabled'.", userName), HttpStatusCode.Forbidden);
            }

            isNeedNewPassword = user.IsLocalUser;

            return true;
        }

        protected override void DoProcess()
        {
            var userRoleParam = new UserPasswordParam { UserName = userName };

            var userNewPassword = new UserNewPassword();

            if (isNeedNewPassword)
            {
                userNewPassword.Password = UserUtils.GenerateRandomPassword();
                // The same generated value goes to the store and to the result, so the caller
                // receives the password that was actually written.
                userRoleParam.Password = userNewPassword.Password;
            }

            UserDal.EnableUser(userRoleParam);

            Result = userNewPassword;
        }
    }
}
