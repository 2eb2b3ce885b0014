/*
 * Changes a user's password. The caller passes the new password object through
 * InitActionParameters. Validate confirms the object is present, looks the user up and applies the
 * permission rules. DoProcess writes the password and clears the cached credential for that name.
 * Admins may change the password of any existing user; other callers may change only their own,
 * and only if that account is local.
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
    public class ChangeUserPasswordAction : BaseAction<object>
    {
        /// <summary>
        /// Holds both the target user name and the new password; it stays null until
        /// InitActionParameters is called.
        /// </summary>
        private UserPasswordParam newPassword;

        private IUserDAL UserDal { get; set; }

        
        [InjectionConstructor]
        public ChangeUserPasswordAction(IUserDAL userDal, IUserContext userContext)
        {
            UserDal = userDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(UserPasswordParam newPassword)
        {
            this.newPassword = newPassword;
        }

        protected override bool Validate()
        {
            if (newPassword == null)
            {
                throw new RALLEREXException("Required new_password JSON object is missing", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(newPassword.Password))
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Required field '{0}' is missing from new password object", "new_password"),
                                          HttpStatusCode.BadRequest);
            }

            // The lookup runs after the field checks, so an empty request fails with BadRequest
            // before the store is touched; an unknown name gives NotFound.
            UserEntity foundUser = UserUtils.GetSingle(UserDal, newPassword.UserName);

            if (null == foundUser)
            {
                throw new RALLEREXException(String.Format(CultureInfo.InvariantCulture, "User '{0}' does not exist.", newPassword.UserName),
                                         HttpStatusCode.NotFound);
            }

            // If the user is not admin, can only change password of himself
            if (!IsLoginUserAdmin())
            {
                if (!foundUser.IsLocalUser)
                {
                    throw new RALLEREXException("You cannot change your password because you use your Windows credentials to connect to Toad Intelligence Central.",
                                             HttpStatusCode.Forbidden);
                }

                // The name match ignores case, so a caller logged in as 'Bob' may change the
                // password of 'bob'.
                if (!newPassword.UserName.EqualsIgnoreCase(LoginUserContext.UserName))
                {
                    throw new RALLEREXException("You cannot change the password of any user other than yourself.", HttpStatusCode.Forbidden);
                }
            }

            return true;
        }

        protected override void DoProcess()
        {
            UserDal.ChangeUserPassword(newPassword);

            // Runs only after the store update succeeds, so the cached entry for this name is
            // cleared once the new password is in place and the next credential check does not
            // reuse that entry.
            HubCredentialsValidator.RemoveCachedCredential(newPassword.UserName);
        }
    }
}
