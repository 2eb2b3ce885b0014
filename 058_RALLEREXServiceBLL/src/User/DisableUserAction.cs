/*
 * Disables a user account for admin callers. Validate refuses the administrator name, non-admin
 * callers, unknown users, and users whose status is already 'disabled' in any casing. DoProcess
 * marks the user as disabled in the store and then clears the cached credential for that name.
 */
using System;
using System.Globalization;
using System.Net;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class DisableUserAction : BaseAction<object>
    {
        private string userName;

        private IUserDAL UserDal { get; set; }

        [InjectionConstructor]
        public DisableUserAction(IUserDAL userDal, IUserContext userContext)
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
            // Case-insensitive, so every casing of the administrator name is refused, even before
            // the caller's rights are checked.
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

            // Disabling an already disabled user fails with Forbidden instead of silently
            // succeeding.
            if (user.Status.EqualsIgnoreCase("disabled"))
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "The user '{0}' is already in the status of 'disabled'.", userName), HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            UserDal.DisableUser(userName);

            // Clears the cached credential only after the store call succeeds.
            HubCredentialsValidator.RemoveCachedCredential(userName);
        }
    }
}
