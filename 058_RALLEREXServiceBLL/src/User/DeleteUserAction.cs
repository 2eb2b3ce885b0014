/*
 * Deletes a user account; this is allowed only for admin callers and never for the administrator
 * account itself. After the store deletion, DoProcess writes an email unsubscription record for
 * the name with UserUnsubscribed false and empty type and section lists, then clears any cached
 * credential for that name.
 */
using System;
using System.Globalization;
using System.Net;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Email;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class DeleteUserAction : BaseAction<object>
    {
        private string userName;

        private IUserDAL UserDal { get; set; }

        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public DeleteUserAction(IUserDAL userDal, IEmail emailDal, IUserContext userContext)
        {
            UserDal = userDal;
            EmailDal = emailDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(string userName)
        {
            this.userName = userName;
        }

        protected override bool Validate()
        {
            // The comparison ignores case, so any casing of the administrator name is refused
            // before the permission and existence checks run.
            if (userName.Equals(ADMIN_USERNAME, StringComparison.OrdinalIgnoreCase))
            {
                throw new RALLEREXException("The Administrator cannot be removed.", HttpStatusCode.Forbidden);
            }

            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "You do not have the rights to delete the user '{0}'.", userName),
                                          HttpStatusCode.Forbidden);
            }

            if (UserUtils.GetSingle(UserDal, userName) == null)
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "User '{0}' does not exist.", userName), HttpStatusCode.NotFound);
            }

            return true;
        }

        protected override void DoProcess()
        {
            UserDal.DeleteUser(userName);

            // The record is built only after DeleteUser returns, so a failed deletion leaves the
            // email settings untouched.
            var newEmailSubscriber = new EmailUnsubscriberEntity
            {
                Username = userName,
                UserUnsubscribed = false,
                UnsubscribedEmailTypes = string.Empty,
                PersonalDigestUnsubscribedSections = string.Empty
            };

            // The email store is put into special-user mode before this write.
            EmailDal.UseSpecialUser = true;
            EmailDal.CreateOrUpdateEmailUnsubscription(newEmailSubscriber);

            HubCredentialsValidator.RemoveCachedCredential(userName);
        }
    }
}
