/*
 * Updates a user's profile. Validate applies the shared field rules, requires the stored user to
 * exist and not be disabled, and allows callers to edit themselves or, if they are admins, anyone.
 * DoProcess handles the administrator account separately: only its email is saved, as a server
 * property. Other users are written to the user store and, for admin callers that supply a role,
 * also passed through SetUserRoleAction. The reserved-name list drops the administrator name so
 * that account can pass BaseValidate.
 */
using System.Collections.Generic;
using System.Net;
using log4net.Core;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.Common;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class UpdateUserAction : BaseUserAction<object>
    {
        private IEmail EmailDal { get; set; }
        
        private ISetting SettingDal { get; set; }

        [InjectionConstructor]
        public UpdateUserAction(IUserDAL userDal, IEmail emailDal, ISetting settingDal, IUserContext userContext)
        {
            UserDal = userDal;
            EmailDal = emailDal;
            SettingDal = settingDal;
            LoginUserContext = userContext;
        }

        public void InitActionParameters(UserEntity user)
        {
            this.user = user;
        }

        protected override bool Validate()
        {
            BaseValidate();

            var currentUser = UserDal.GetSingle(user.UserName);

            if (currentUser == null)
            {
                throw new RALLEREXException(string.Format("User '{0}' does not exist.", user.UserName), HttpStatusCode.NotFound);
            }

            // A disabled stored user blocks the update, and this case is reported with NotFound.
            if (currentUser.Status.Equals("disabled"))
            {
                throw new RALLEREXException(string.Format("Cannot update a disabled user '{0}'. Please enable the user first.", user.UserName), HttpStatusCode.NotFound);
            }

            // User update self
            if (LoginUserContext.UserName.EqualsIgnoreCase(user.UserName))
            {
                // Self-updates return before the admin check, so any caller may edit their own
                // profile.
                return true;
            }

            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(string.Format("You do not have the rights to update the user '{0}'", user.UserName),
                                         HttpStatusCode.Forbidden);
            }

            return true;
        }

        protected override void DoProcess()
        {
            if (IsUpdateRootUser)
            {
                UpdateRootUser();
            }
            else
            {
                UpdateNormalUser();
            }
        }

        /// <summary>
        /// Omits the administrator name from the base list, so updates to that account pass
        /// BaseValidate and reach UpdateRootUser.
        /// </summary>
        protected override List<string> GetReservedUserNames()
        {
            return new List<string>
                        {
                            "event_scheduler",
                            "mobile"
                        };
        }

        private bool IsUpdateRootUser
        {
            get
            {
                // A case-insensitive match on the administrator name selects the root path.
                return user.UserName.EqualsIgnoreCase(ADMIN_USERNAME);
            }
        }

        /// <summary>
        /// Only the email is kept: it is saved as the 'user.root.email' setting, and the name, full
        /// name and role in the request are not stored.
        /// </summary>
        private void UpdateRootUser()
        {
            PropertyEntity propertyEntity = new PropertyEntity
            {
                PropertyName = "user.root.email",
                PropertyValue = user.Email
            };

            SettingDal.CreateOrUpdate(propertyEntity);
        }

        private void UpdateNormalUser()
        {
            // The user row is written first, so if the role step that follows throws, the profile
            // update has already been stored.
            UserDal.Update(user);

            // Role changes are applied only for admin callers that supply a role, through the full
            // role action with its checks and mail updates.
            if (IsLoginUserAdmin() && !string.IsNullOrEmpty(user.Role))
            {
                var userRoleParam = new UserRoleParam
                {
                    UserName = user.UserName,
                    Role = user.Role
                };

                // Reuses this action's stores and login context, so the nested action checks the
                // same caller.
                var setUserRoleAction = new SetUserRoleAction(UserDal, EmailDal, LoginUserContext);
                setUserRoleAction.InitActionParameters(userRoleParam);
                setUserRoleAction.Process();
            }
        }
    }
}
