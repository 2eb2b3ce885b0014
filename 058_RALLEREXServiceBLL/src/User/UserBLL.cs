/*
 * Facade for user management. Every method except ListInternalUsers resolves an action from the
 * Unity container, passes its input through InitActionParameters, calls Process and, where the
 * operation has one, returns the action's Result. CreateUser and RegisterUser share one action and
 * differ only in the useSpecialUser flag.
 */
using RALLEREXService.Entity.User;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.User
{
    public class UserBLL : IUserBLL
    {
        public ListUsers ListUsers(UserParam userParam)
        {
            var action = UnityIocHelper.DALInstance.GetService<ListUsersAction>();
            action.InitActionParameters(userParam);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// List internal users(Administrator, nobody and any others).
        /// </summary>
        /// <returns>Internal users.</returns>
        public ListUsers ListInternalUsers()
        {
            // Unlike the other actions here, this one is constructed directly with new and
            // receives no parameters.
            var action = new ListInternalUsersAction();
            action.Process();
            return action.Result;
        }

        public void ConvertUserWindows(string username, ConvertUserWindowsParam data)
        {
            // The caller's data object is modified in place, so the username argument overwrites
            // any UserName it already held; a null data throws before any action is resolved.
            data.UserName = username; //Update UserName property for logging
            var action = UnityIocHelper.DALInstance.GetService<ConvertUserWindowsAction>();
            action.InitActionParameters(data);
            action.Process();
        }

        public void CreateUser(UserEntity user)
        {
            var action = UnityIocHelper.DALInstance.GetService<CreateUserAction>();
            action.InitActionParameters(user, useSpecialUser: false);
            action.Process();
        }

        public void RegisterUser(UserEntity user)
        {
            var action = UnityIocHelper.DALInstance.GetService<CreateUserAction>();
            // Registration passes true where CreateUser passes false; what the flag changes is
            // decided inside CreateUserAction.
            action.InitActionParameters(user, useSpecialUser: true);
            action.Process();
        }

        public void UpdateUser(UserEntity user)
        {
            var action = UnityIocHelper.DALInstance.GetService<UpdateUserAction>();
            action.InitActionParameters(user);
            action.Process();
        }

        public void DeleteUser(string userName)
        {
            // Delete and disable both take only the user name; the rules they apply live inside
            // their actions.
            var action = UnityIocHelper.DALInstance.GetService<DeleteUserAction>();
            action.InitActionParameters(userName);
            action.Process();
        }

        public void DisableUser(string userName)
        {
            var action = UnityIocHelper.DALInstance.GetService<DisableUserAction>();
            action.InitActionParameters(userName);
            action.Process();
        }

        public UserNewPassword EnableUser(string userName)
        {
            // EnableUser and ResetUserPassword both hand the action's UserNewPassword result back
            // to the caller.
            var action = UnityIocHelper.DALInstance.GetService<EnableUserAction>();
            action.InitActionParameters(userName);
            action.Process();
            return action.Result;
        }

        public UserNewPassword ResetUserPassword(string userName)
        {
            var action = UnityIocHelper.DALInstance.GetService<ResetUserPasswordAction>();
            action.InitActionParameters(userName);
            action.Process();
            return action.Result;
        }

        public void ChangeUserPassword(UserPasswordParam newPassword)
        {
            var action = UnityIocHelper.DALInstance.GetService<ChangeUserPasswordAction>();
            action.InitActionParameters(newPassword);
            action.Process();
        }

        public void SetUserRole(UserRoleParam roleParam)
        {
            var action = UnityIocHelper.DALInstance.GetService<SetUserRoleAction>();
            action.InitActionParameters(roleParam);
            action.Process();
        }

        public string TruncateUserName(string userName)
        {
            // Returns the action's string result; the input name itself cannot change because
            // strings are immutable.
            var action = UnityIocHelper.DALInstance.GetService<TruncateUserNameAction>();
            action.InitActionParameters(userName);
            action.Process();
            return action.Result;
        }
    }
}
