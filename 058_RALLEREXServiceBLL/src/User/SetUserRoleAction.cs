/*
 * Sets a user's role and then adjusts that user's admin email subscriptions. Validate requires a
 * role and refuses the administrator account, unknown users, disabled users and non-admin callers.
 * DoProcess rereads the user, writes the role, and chooses the subscription change by comparing
 * the role held before the update with the requested one. UpdateUserAction also runs this action
 * when an admin supplies a role.
 */
using System.Net;
using Unity.Attributes;

using RALLEREXService.BLL.Email;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class SetUserRoleAction : BaseAction<object>
    {
        private UserRoleParam roleParam;

        private IUserDAL UserDal { get; set; }

        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public SetUserRoleAction(IUserDAL userDal, IEmail emailDal, IUserContext userContext)
        {
            UserDal = userDal;
            EmailDal = emailDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(UserRoleParam roleParam)
        {
            this.roleParam = roleParam;
        }

        protected override bool Validate()
        {
            // A missing role is reported with NotFound, and this check runs before the user lookup
            // and before the caller's rights are checked.
            if (string.IsNullOrEmpty(roleParam.Role))
            {
                throw new RALLEREXException(string.Format("Required field '{0}' is missing", "role"), HttpStatusCode.NotFound);
            }

            if (roleParam.UserName.EqualsIgnoreCase(ADMIN_USERNAME))
            {
                throw new RALLEREXException("Invalid operation on the Administrator.", HttpStatusCode.Forbidden);
            }

            var user = UserUtils.GetSingle(UserDal, roleParam.UserName);

            if (user == null)
            {
                throw new RALLEREXException(string.Format("User '{0}' does not exist.", roleParam.UserName), HttpStatusCode.NotFound);
            }

            if (user.Status.EqualsIgnoreCase("disabled"))
            {
                throw new RALLEREXException(string.Format("Cannot set role for a disabled user '{0}'. Please enable the user first.", roleParam.UserName), HttpStatusCode.Forbidden);
            }

            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(string.Format("You do not have the rights to update the user '{0}'", roleParam.UserName),
                                          HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // Read before SetUserRole so that IsAdministrator reflects the role held before this
            // change; the branches below depend on that.
            var user = UserUtils.GetSingle(UserDal, roleParam.UserName);

            UserDal.SetUserRole(roleParam);

            var subscriptionMgr = new EmailSubscriptionManager(EmailDal, UserDal);

            // Roles are compared case-sensitively with 'ADMIN'. For example, an administrator
            // given role 'USER' takes this first branch, while a non-admin given 'ADMIN' takes the
            // second.
            if (!string.IsNullOrEmpty(roleParam.Role) && user.IsAdministrator && roleParam.Role != "ADMIN")
            {
                subscriptionMgr.SubscribeByType(user.UserName, "DAILY_ADMIN");
                subscriptionMgr.SubscribeByType(user.UserName, "WEEKLY_ADMIN");
            }
            else
            {
                if (!user.IsAdministrator && roleParam.Role == "ADMIN")
                {
                    // Expects an unsubscriber record with a set UserUnsubscribed value for the
                    // user; the two admin types are unsubscribed only when that value is true.
                    if (EmailDal.GetEmailUnsubscriber(user.UserName).UserUnsubscribed.Value)
                    {
                        subscriptionMgr.UnsubscribeByType(user.UserName, "DAILY_ADMIN");
                        subscriptionMgr.UnsubscribeByType(user.UserName, "WEEKLY_ADMIN");
                    }
                }
            }
        }
    }
}
