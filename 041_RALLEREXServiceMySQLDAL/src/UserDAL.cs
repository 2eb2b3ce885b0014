/*
 * Reads hub users and changes them through stored procedures. Reads select from the all-users view
 * with a shared column list, then set each entity's Status text from its Enabled flag. Writes
 * build a parameter dictionary and call one procedure each, and Create picks the local or Windows
 * procedure by IsLocalUser. The scalar helpers return a user's role, active state and truncated
 * Windows name straight from database queries and functions.
 */
using System;
using System.Collections.Generic;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public class UserDAL : BaseDAL, IUserDAL
    {
        /// <summary>
        /// The aliases match UserEntity property names so rows can be mapped; ListUsersOfGroup
        /// repeats the same list inline, so any change here must be made there as well.
        /// </summary>
        const string SQL_QUERY_COLUMNS = "u.username as UserName, u.fullname as FullName, u.email as Email, u.win_domain as WinDomain, u.enabled as Enabled, u.role as Role";

        public UserEntity GetSingle(string userName)
        {
            string sql = $"select {SQL_QUERY_COLUMNS} from hub_get_all_users u where u.username = @username";
            var param = new
            {
                username = userName
            };
            UserEntity user = DBHelper.QueryOne<UserEntity>(sql, param);
            // An unknown user name returns null without setting Status.
            if (user == null)
                return user;

            // Status is enabled only when Enabled is true, and disabled for any other value.
            user.Status = (user.Enabled == true) ? "enabled" : "disabled";
            return user;
        }

        public List<UserEntity> ListUsers(bool includeDisableUser)
        {
            string sql = $"select {SQL_QUERY_COLUMNS} from hub_get_all_users u";
            if (!includeDisableUser)
            {
                // The unqualified enabled refers to u, the only table in this query.
                sql += " where enabled = 1";
            }
            List<UserEntity> list = DBHelper.Query<UserEntity>(sql);
            // ForEach is called on the result directly, so this relies on Query returning a list
            // even when no rows match.
            list.ForEach(new Action<UserEntity>(x => x.Status = (x.Enabled == true) ? "enabled" : "disabled"));
            return list;
        }

        public List<UserEntity> ListUsersOfGroup(string groupName)
        {
            // The inner join keeps only users that belong to the group, one row for each
            // membership row.
            string sql = "select u.username as UserName, u.fullname as FullName, u.email as Email, u.win_domain as WinDomain, u.enabled as Enabled, u.role as Role from hub_get_all_users u inner join hub_get_group_users gu on gu.username = u.username where gu.groupname = @groupname";
            var param = new
            {
                groupname = groupName
            };
            List<UserEntity> list = DBHelper.Query<UserEntity>(sql, param);
            list.ForEach(new Action<UserEntity>(x => x.Status = (x.Enabled == true) ? "enabled" : "disabled"));
            return list;
        }

        public List<UserNameBase> ListUsersNameOfGroup(string groupName)
        {
            // Member names are read straight from the membership view, with no check that each
            // user exists in the all-users view.
            string sql = "select username as UserName from hub_get_group_users where groupname = @groupname";
            var param = new
            {
                groupname = groupName
            };

            return DBHelper.Query<UserNameBase>(sql, param);
        }

        public void ConvertUserWindows(ConvertUserWindowsParam data)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", data.UserName);
            parameters.Add("domain", data.Domain);

            DBHelper.CallStoredProcedure("hub_user_convert_windows", parameters);
        }

        public void Create(UserEntity entity)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", entity.UserName);
            parameters.Add("fullname", entity.FullName);
            parameters.Add("email", entity.Email);
            // Local users are created with a password; all other users get their Windows domain
            // and the Windows procedure, and no password is sent.
            if (entity.IsLocalUser)
            {
                parameters.Add("password", entity.Password);
                DBHelper.CallStoredProcedure("hub_create_user", parameters);
            }
            else
            {
                parameters.Add("domain", entity.WinDomain);
                DBHelper.CallStoredProcedure("hub_create_user_windows", parameters);
            }
        }

        public void CreateADUser(UserEntity entity)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", entity.UserName);
            parameters.Add("fullname", entity.FullName);
            parameters.Add("email", entity.Email);
            parameters.Add("domain", entity.WinDomain);
            
            // Unlike Create, this always uses the Windows procedure, whatever IsLocalUser holds.
            DBHelper.CallStoredProcedure("hub_create_user_windows", parameters);
        }

        public void Update(UserEntity entity)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", entity.UserName);
            parameters.Add("fullname", entity.FullName);
            parameters.Add("email", entity.Email);

            DBHelper.CallStoredProcedure("hub_user_modify", parameters);
        }

        public void DeleteUser(string userName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", userName);

            DBHelper.CallStoredProcedure("hub_drop_user", parameters);
        }

        public void DisableUser(string userName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", userName);

            DBHelper.CallStoredProcedure("hub_user_disable", parameters);
        }

        public void EnableUser(UserPasswordParam userParam)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", userParam.UserName);
            // A null or empty password is sent as DBNull, so the procedure receives a database
            // NULL rather than an empty string.
            if (string.IsNullOrEmpty(userParam.Password))
            {
                parameters.Add("password", DBNull.Value);
            }
            else
            {
                parameters.Add("password", userParam.Password);
            }

            DBHelper.CallStoredProcedure("hub_user_enable", parameters);
        }

        public void ChangeUserPassword(UserPasswordParam newPassword)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", newPassword.UserName);
            parameters.Add("password", newPassword.Password);

            DBHelper.CallStoredProcedure("hub_set_user_password", parameters);
        }

        public void SetUserRole(UserRoleParam roleParam)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("username", roleParam.UserName);
            parameters.Add("role", roleParam.Role);

            DBHelper.CallStoredProcedure("hub_set_user_role", parameters);
        }

        /// <summary>
        /// The value returned is the negation of hub_is_user_inactive for the user name.
        /// </summary>
        public bool IsUserActive(string userName)
        {
            return !DBHelper.ExecuteScalar<bool>("SELECT hub_is_user_inactive(@username)", new { username = userName });
        }

        public string GetUserRole(string userName)
        {
            // Returns null through ExecuteScalar when no user has this name, since no row is
            // found.
            return DBHelper.ExecuteScalar<string>("SELECT role from hub_get_all_users where username = @username", new { username = userName });
        }

        public string TruncateUserName(string userName)
        {
            string sql = "SELECT hub_user_windows_truncate(@userName)";
            // The anonymous object { userName } creates a property named userName, which binds to
            // @userName.
            return DBHelper.ExecuteScalar<string>(sql, new { userName });
        }
    }
}
