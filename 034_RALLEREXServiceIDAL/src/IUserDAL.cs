/*
 * Declares user-account data access: lookups by name or group, creation (with a separate AD path),
 * update, delete, enabling and disabling, password and role changes, and status and role queries.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.User;

namespace RALLEREXService.IDAL
{
    public interface IUserDAL : IConnectionInfo
    {

        #region Get
        UserEntity GetSingle(string userName);
        /// <summary>
        /// The flag decides whether disabled users appear in the returned list.
        /// </summary>
        List<UserEntity> ListUsers(bool includeDisableUser);

        List<UserEntity> ListUsersOfGroup(string groupName);

        /// <summary>
        /// Returns UserNameBase items instead of the full UserEntity returned by ListUsersOfGroup.
        /// </summary>
        List<UserNameBase> ListUsersNameOfGroup(string groupName);

        #endregion

        #region ConvertUserWindows

        void ConvertUserWindows(ConvertUserWindowsParam data);

        #endregion

        #region Create
        void Create(UserEntity entity);
        void CreateADUser(UserEntity entity);
        #endregion

        #region Update
        void Update(UserEntity entity);
        #endregion

        #region Delete
        void DeleteUser(string userName);
        #endregion

        #region UserStatus
        void DisableUser(string userName);
        /// <summary>
        /// Unlike DisableUser, which needs only a name, enabling takes a UserPasswordParam, the
        /// same type that ChangeUserPassword uses.
        /// </summary>
        void EnableUser(UserPasswordParam userParam);
        void ChangeUserPassword(UserPasswordParam newPassword);
        #endregion

        #region SetRole
        void SetUserRole(UserRoleParam roleParam);

        #endregion

        bool IsUserActive(string userName);

        #region Get User Role
        string GetUserRole(string userName);

        #endregion

        string TruncateUserName(string userName);

    }
}
