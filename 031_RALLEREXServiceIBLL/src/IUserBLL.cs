using System.Collections.Generic;
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.Exceptions;

namespace RALLEREXService.IBLL
{
    /// <summary>
    /// User lifecycle contract. Accounts are addressed by user name, except for the parameter
    /// objects used for password and role changes.
    /// </summary>
    public interface IUserBLL
    {
        /// <summary>
        /// Filtered listing, in contrast to ListInternalUsers which takes no filter.
        /// </summary>
        ListUsers ListUsers(UserParam userParam);

        /// <summary>
        /// List all internal users
        /// </summary>
        /// <returns>Users</returns>
        ListUsers ListInternalUsers();

        /// <summary>
        /// Converts an existing user by name using the given parameters.
        /// </summary>
        void ConvertUserWindows(string username, ConvertUserWindowsParam data);

        /// <summary>
        /// Counterpart of RegisterUser, which the summary below marks as creating a user that is
        /// not authenticated.
        /// </summary>
        void CreateUser(UserEntity user);

        /// <summary>
        /// Create User that is not authenticated
        /// </summary>
        /// <param name="user">User information</param>
        void RegisterUser(UserEntity user);

        /// <summary>
        /// Takes a whole UserEntity; the user name inside it identifies the account.
        /// </summary>
        void UpdateUser(UserEntity user);

        /// <summary>
        /// Delete user
        /// </summary>
        /// <param name="userName">Username to be deleted</param>
        void DeleteUser(string userName);

        /// <summary>
        /// Disable user
        /// </summary>
        /// <param name="userName">Username to be disbled</param>
        void DisableUser(string userName);

        /// <summary>
        /// Enable a disabled user
        /// </summary>
        /// <param name="userName">Username to be enabled</param>
        /// <returns>New password</returns>
        UserNewPassword EnableUser(string userName);

        /// <summary>
        /// Reset user password
        /// </summary>
        /// <param name="userName">Username to reset their password</param>
        /// <returns>New password</returns>
        UserNewPassword ResetUserPassword(string userName);

        /// <summary>
        /// Change user password
        /// </summary>
        /// <param name="newPassword">New password parameters</param>
        void ChangeUserPassword(UserPasswordParam newPassword);

        /// <summary>
        /// Change user role
        /// </summary>
        /// <param name="roleParam">Role parameters</param>
        void SetUserRole(UserRoleParam roleParam);

        /// <summary>
        /// Truncate username
        /// </summary>
        /// <param name="userName">Username to be truncated</param>
        /// <returns>Truncated username</returns>
        string TruncateUserName(string userName);
    }
}
