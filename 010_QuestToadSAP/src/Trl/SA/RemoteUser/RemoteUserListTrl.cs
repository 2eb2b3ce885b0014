/*
 * Lists SQL Remote users, the database users that have a remote message address, and builds one
 * RemoteUserTrl per row carrying a RemoteUserData. Init builds a single large catalog query and
 * registers it for IQ and SQL Anywhere at 15.0.0. The constructor makes that query this list's
 * Sql, and CreateTrl turns each returned FastRow into a TRL. The query returns many authority,
 * status and messaging columns, but CreateTrl copies only user_id, user_name, type, dbaauth,
 * password_creation_time and login_policy_name. EncapsulateData wraps the data in a
 * DBObjectLiveCache tied to this list, so the cache can drop it and re-run the query later.
 */
using System.Collections.Generic;
using System.Text;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.SAP.Trl.SA.RemoteUser
{
    /// <summary>
    /// Holds the few user values that CreateTrl copies; IfDBA holds the 'Y' or 'N' text produced
    /// for dbaauth.
    /// </summary>
    public sealed class RemoteUserData
    {
        public int UserId { get; set; }
        public string UserType { get; set; }
        public string IfDBA { get; set; }
        public string PasswordCreationTime { get; set; }
        public string LoginPolicyName { get; set; }
    }

    public sealed class RemoteUserListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Static and shared by every instance; Init is what adds the SQL text to it.
        /// </summary>
        private static readonly Sql SqlRemoteUserList = new Sql(typeof (RemoteUserListTrl), "SqlRemoteUserList", "Listing remote users");

        /// <summary>
        /// Only the database name goes into the TRL string; this TRL stands for the whole list.
        /// </summary>
        public RemoteUserListTrl(string database, IConnection conn) 
            : base (TrlStrings.CreateNewStringTrl(typeof(RemoteUserListTrl), database,
                null, null, null, conn), conn)
        {
            Sql = SqlRemoteUserList;
        }

        /// <summary>
        /// Example: user_id "105", user_name "rem1", dbaauth "Y" and login_policy_name "root" give
        /// UserId 105, IfDBA "Y", LoginPolicyName "root", and a RemoteUserTrl named "rem1".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            // These defaults stay when a column is null or converts to an empty string; a user_id
            // that does not parse becomes 0.
            int userID = 0;
            string userName = string.Empty;
            string userType = string.Empty;
            string ifDBA = string.Empty;
            string createTime = string.Empty;
            string loginPoliscyName = string.Empty;

            if (row["user_id"] != null && !string.IsNullOrEmpty(row["user_id"].ToString()))
                int.TryParse(row["user_id"].ToString(), out userID);

            if (row["user_name"] != null && !string.IsNullOrEmpty(row["user_name"].ToString()))
                userName = row["user_name"].ToString();

            // The query sets "type" to the constant 'Remote user', so every row gets that
            // UserType.
            if (row["type"] != null && !string.IsNullOrEmpty(row["type"].ToString()))
                userType = row["type"].ToString();

            if (row["dbaauth"] != null && !string.IsNullOrEmpty(row["dbaauth"].ToString()))
                ifDBA = row["dbaauth"].ToString();

            // The timestamp is kept as its string form and is not parsed.
            if (row["password_creation_time"] != null && !string.IsNullOrEmpty(row["password_creation_time"].ToString()))
                createTime = row["password_creation_time"].ToString();

            if (row["login_policy_name"] != null && !string.IsNullOrEmpty(row["login_policy_name"].ToString()))
                loginPoliscyName = row["login_policy_name"].ToString();

            var remoteUserData =  new RemoteUserData
            {
                UserId = userID,
                UserType = userType,
                IfDBA = ifDBA,
                LoginPolicyName = loginPoliscyName,
                PasswordCreationTime = createTime
            };

            // The parser's schema is passed as the database and the owner argument is null.
            return new RemoteUserTrl(base.Parser.Schema,userName, null, remoteUserData, Connection);

        }
        public static void Init()
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT ");
            // Each IFNULL(x.auth, 'N', 'Y') returns 'N' when the left join found no authority row
            // and 'Y' when it found one.
            sb.AppendLine("U.user_id, U.object_id, U.user_name, IFNULL( AG.auth, 'N', 'Y' ) AS user_group,  ");
            sb.AppendLine("IFNULL( AP.auth, 'N', 'Y' ) AS publishauth, M.\"consolidate\", IFNULL( AD.auth, 'N', 'Y' ) AS dbaauth,  ");
            sb.AppendLine("IFNULL( AR.auth, 'N', 'Y' ) AS resourceauth, IFNULL( AM.auth, 'N', 'Y' ) AS remotedbaauth,  ");
            sb.AppendLine("IFNULL( AB.auth, 'N', 'Y' ) AS backupauth, IFNULL( AV.auth, 'N', 'Y' ) AS validateauth,  ");
            sb.AppendLine("IFNULL( AF.auth, 'N', 'Y' ) AS profileauth, IFNULL( ARF.auth, 'N', 'Y' ) AS readfileauth,  ");
            sb.AppendLine("IFNULL( ARCF.auth, 'N', 'Y' ) AS readclientfileauth, IFNULL( AWCF.auth, 'N', 'Y' ) AS writeclientfileauth,  ");
            sb.AppendLine("U.login_policy_id, L.login_policy_name, U.password_creation_time, U.expire_password_on_login,  ");
            sb.AppendLine("S.last_login_time, S.failed_logins, S.locked, S.reason_locked, T.type_name, M.\"address\", M.frequency,  ");
            sb.AppendLine("M.send_time, R.remarks, IFNULL( AUADM.auth, 'N', 'Y' ) AS useradminauth, IFNULL( ASADM.auth, 'N', 'Y' ) AS spaceadminauth,  ");
            sb.AppendLine("IFNULL( AMADM.auth, 'N', 'Y' ) AS mpxadminauth, IFNULL( APADM.auth, 'N', 'Y' ) AS permsadminauth, ");
            sb.AppendLine("IFNULL( AOPER.auth, 'N', 'Y' ) AS operatorauth,  ");
            // A constant column that CreateTrl copies into UserType.
            sb.AppendLine("'Remote user' as type ");
            sb.AppendLine("FROM SYS.SYSUSER U  ");
            // Each authority is joined through its own alias, so each one becomes a separate Y/N
            // column on the same user row.
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AG ON AG.user_id = U.user_id AND AG.auth = 'GROUP'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AP ON AP.user_id = U.user_id AND AP.auth = 'PUBLISH'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AD ON AD.user_id = U.user_id AND AD.auth = 'DBA'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AR ON AR.user_id = U.user_id AND AR.auth = 'RESOURCE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AM ON AM.user_id = U.user_id AND AM.auth = 'REMOTE DBA'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AB ON AB.user_id = U.user_id AND AB.auth = 'BACKUP'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AV ON AV.user_id = U.user_id AND AV.auth = 'VALIDATE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AF ON AF.user_id = U.user_id AND AF.auth = 'PROFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARF ON ARF.user_id = U.user_id AND ARF.auth = 'READFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARCF ON ARCF.user_id = U.user_id AND ARCF.auth = 'READCLIENTFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AWCF ON AWCF.user_id = U.user_id AND AWCF.auth = 'WRITECLIENTFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AUADM ON AUADM.user_id = U.user_id AND AUADM.auth = 'User Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ASADM ON ASADM.user_id = U.user_id AND ASADM.auth = 'Space Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AMADM ON AMADM.user_id = U.user_id AND AMADM.auth = 'MULTIPLEX Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY APADM ON APADM.user_id = U.user_id AND APADM.auth = 'Perms Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AOPER ON AOPER.user_id = U.user_id AND AOPER.auth = 'Operator'  ");
            // This join is inner, so a user whose login_policy_id has no SYSLOGINPOLICY row is
            // dropped.
            sb.AppendLine("JOIN SYS.SYSLOGINPOLICY L ON L.login_policy_id = U.login_policy_id  ");
            // Last login, failed logins and lock state come from the sa_get_user_status procedure
            // and stay null for users it does not return.
            sb.AppendLine("LEFT OUTER JOIN dbo.sa_get_user_status() S ON S.user_id = U.user_id  ");
            // The remote user and its remote type are joined as one unit, so T columns appear only
            // when an M row exists.
            sb.AppendLine("LEFT OUTER JOIN ( SYS.SYSREMOTEUSER M JOIN SYS.SYSREMOTETYPE T ON T.type_id = M.type_id ) ON M.user_id = U.user_id  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = U.object_id ");
            // The unqualified address is M."address", so only users with a SYSREMOTEUSER row and a
            // non-null address remain.
            sb.AppendLine("where address is not null ");
            sb.AppendLine("ORDER BY U.user_name;");
            // The same text is registered for both server types at version "15.0.0".
            SqlRemoteUserList.Add(sb.ToString(), "IQ", "15.0.0");
            SqlRemoteUserList.Add(sb.ToString(), "SQLAnywhere", "15.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // Fixed index 113, the same as the publication list.
            get { return 113; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        public override string Description
        {
            get { return Global.GetString("Listing remote users"); }
        }

        public override string Name
        {
            get { return Global.GetString("SQL Remote Users"); }
        }

        public bool InSchema
        {
            // True, unlike the remote server list.
            get { return true ; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        /// <summary>
        /// Returns an object that internally encapsulates the object passed in.  This encapsulation keeps
        /// a handle on the TRL and the data passed in to the extent that if the cache begins to run low
        /// on memory, that TRL and data can be freed.  If data is accessed on an object after it's
        /// been freed, then a re-execution of the TRL will take place to get a new copy fo the data.  This
        /// is all transparent to the object's consumer. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// A new empty list is built on every read, so no extra columns are offered.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>
                {
                };
                return columns;
            }
        }


        #endregion
        #endregion
    }
}
