/*
 * Lists the database's users as tree nodes. Init registers the USERS query text under
 * CommonSql.ListUsers, and the constructor binds that SQL without parameters. The base list class
 * then hands each result row to CreateTrl, which copies the columns into a UserData and wraps it
 * in a UserTrl named by USER_NAME. The remaining members supply the node's images, where it sits
 * in the tree and its optional extra columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.SQL;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.User
{
    public sealed class UserListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Creates new instance of UserListTrl
        /// </summary>
        public UserListTrl(IConnection conn):
            base(TrlStrings.CreateNewStringTrl(typeof(UserListTrl),null,null,null,null,conn), conn)

        {
            // No Parameters are set, unlike the schema-filtered trigger list, so every user
            // returned by the query is listed.
            Sql = CommonSql.ListUsers;

        }

        #region ITrlBasic Members

        public override string Description
        {
            get
            {
                return Global.GetString("List of Users");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Users");
            }
        }

        #endregion

        #region CacheableTrlBase Members

        /// <summary>
        /// Each list result is wrapped in a DBObjectLiveCache that refers back to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Each field starts from a default (empty string, 0 or false) so that a null column leaves
        /// it unchanged. Numbers and flags go through TryParse, which also writes 0 or false when
        /// the text does not parse. For example, "TRUE" gives true (bool.TryParse ignores case),
        /// and "abc" for INVALID_CONNECT_ATTEMPTS gives 0.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string userName = string.Empty;
            int userId = 0;
            bool adminGivenpassword = false;
            string userMode = string.Empty;
            string creator = string.Empty;
            string createTime = string.Empty;
            string vaildFrom = string.Empty;
            string lastSuccessConnect = string.Empty;
            string lastInvalidConnect = string.Empty;
            int invaildConnectAttempts = 0;
            string passwordChangeTime = string.Empty;
            string deactivationTime = string.Empty;
            bool passwordChangeNeeded = false;
            bool userDeactivated = false;
            bool isPasswordEnabled = false;
            bool isKerberosEnabled = false;
            bool isSAMLEnabled = false;
            bool isX509Enabled = false;
            string externalIdentity = string.Empty;
            bool isRestricted = false;

            // USER_NAME is not stored in UserData. It is passed to UserTrl separately as the
            // node's name.
            if (row["USER_NAME"]!= null)
            {
                userName = row["USER_NAME"].ToString();
            }
            if (row["USER_ID"] != null)
            {
                int.TryParse(row["USER_ID"].ToString(), out userId);
            }
            if (row["USER_MODE"] != null)
            {
                userMode = row["USER_MODE"].ToString();
            }
            if (row["CREATOR"] != null)
            {
                creator = row["CREATOR"].ToString();
            }
            if (row["CREATE_TIME"] != null)
            {
                createTime = row["CREATE_TIME"].ToString();
            }
            if (row["ADMIN_GIVEN_PASSWORD"] != null)
            {
                bool.TryParse(row["ADMIN_GIVEN_PASSWORD"].ToString(), out adminGivenpassword);
            }
            if (row["VALID_FROM"] != null)
            {
                vaildFrom = row["VALID_FROM"].ToString();
            }
            if (row["LAST_SUCCESSFUL_CONNECT"] != null)
            {
                lastSuccessConnect = row["LAST_SUCCESSFUL_CONNECT"].ToString();
            }
            if (row["LAST_INVALID_CONNECT_ATTEMPT"] != null)
            {
                lastInvalidConnect = row["LAST_INVALID_CONNECT_ATTEMPT"].ToString();
            }
            if (row["INVALID_CONNECT_ATTEMPTS"] != null)
            {
                int.TryParse(row["INVALID_CONNECT_ATTEMPTS"].ToString(),out invaildConnectAttempts);
            }
            if (row["PASSWORD_CHANGE_TIME"] != null)
            {
                passwordChangeTime = row["PASSWORD_CHANGE_TIME"].ToString();
            }
            if (row["DEACTIVATION_TIME"] != null)
            {
                deactivationTime = row["DEACTIVATION_TIME"].ToString();
            }
            if (row["PASSWORD_CHANGE_NEEDED"] != null)
            {
                bool.TryParse(row["PASSWORD_CHANGE_NEEDED"].ToString(), out passwordChangeNeeded);
            }
            if (row["USER_DEACTIVATED"] != null)
            {
                bool.TryParse(row["USER_DEACTIVATED"].ToString(), out userDeactivated);
            }
            if (row["IS_PASSWORD_ENABLED"] != null)
            {
                bool.TryParse(row["IS_PASSWORD_ENABLED"].ToString(), out isPasswordEnabled);
            }
            if (row["IS_KERBEROS_ENABLED"] != null)
            {
                bool.TryParse(row["IS_KERBEROS_ENABLED"].ToString(), out isKerberosEnabled);
            }
            if (row["IS_SAML_ENABLED"] != null)
            {
                bool.TryParse(row["IS_SAML_ENABLED"].ToString(), out isSAMLEnabled);
            }
            if (row["IS_X509_ENABLED"] != null)
            {
                bool.TryParse(row["IS_X509_ENABLED"].ToString(), out isX509Enabled);
            }
            if (row["EXTERNAL_IDENTITY"] != null)
            {
                externalIdentity = row["EXTERNAL_IDENTITY"].ToString();
            }
            // Unlike the other columns, IS_RESTRICTED is checked for the column's presence rather
            // than for a null value. A result set without that column leaves isRestricted false.
            if(row.Table.Columns.Contains("IS_RESTRICTED"))
            { 
             bool.TryParse(row["IS_RESTRICTED"].ToString(), out isRestricted);
            }

            // The password is always set to an empty string, because the query does not select
            // one.
            UserData tblData = new UserData()
            {
                ID = userId,
                Creator = creator,
                PassWord = String.Empty,
                UserMode = userMode,
                CreateTime = createTime,
                VALID_FROM = vaildFrom,
                LAST_SUCCESSFUL_CONNECT = lastSuccessConnect,
                LAST_INVALID_CONNECT_ATTEMPT = lastInvalidConnect,
                INVALID_CONNECT_ATTEMPTS = invaildConnectAttempts,
                PASSWORD_CHANGE_TIME = passwordChangeTime,
                DEACTIVATION_TIME = deactivationTime,
                PASSWORD_CHANGE_NEEDED = passwordChangeNeeded,
                USER_DEACTIVATED = userDeactivated,
                IS_PASSWORD_ENABLED = isPasswordEnabled,
                IS_KERBEROS_ENABLED = isKerberosEnabled,
                IS_SAML_ENABLED = isSAMLEnabled,
                IS_X509_ENABLED = isX509Enabled,
                ADMIN_GIVEN_PASSWORD = adminGivenpassword,
                EXTERNAL_IDENTITY = externalIdentity,
                IS_RESTRICTED = isRestricted,
            };

            UserTrl userTrl = new UserTrl(userName, tblData, this.Connection);
            return userTrl;
        }
        #endregion

        #region SQL Initialization.
        /// <summary>
        /// Initializes the List of Users
        /// </summary>
        public static void Init()
        {
            // The query has no WHERE clause, so every row of USERS becomes a node. Each selected
            // column name matches a key read in CreateTrl.
            CommonSql.ListUsers.Add(@"Select u.USER_NAME,u.USER_ID,u.USER_MODE,u.EXTERNAL_IDENTITY,u.CREATOR,u.CREATE_TIME,u.VALID_FROM,
                                u.VALID_UNTIL,u.LAST_SUCCESSFUL_CONNECT,u.LAST_INVALID_CONNECT_ATTEMPT,u.INVALID_CONNECT_ATTEMPTS,u.ADMIN_GIVEN_PASSWORD,
                                u.PASSWORD_CHANGE_TIME,u.PASSWORD_CHANGE_NEEDED,u.USER_DEACTIVATED,u.DEACTIVATION_TIME,u.IS_PASSWORD_ENABLED,u.IS_KERBEROS_ENABLED,
                                u.IS_SAML_ENABLED,u.IS_X509_ENABLED, u.IS_RESTRICTED
                                From USERS u ", "SAP Hana", "1.0.0");


        }
        #endregion
        #region ITrlImages Members

        /// <summary>
        /// The same image index as UserTrl, so the list and its user nodes share one icon.
        /// </summary>
        public int ImageIndex
        {
            get { return 114; }
        }

        public int SelectedImageIndex
        {
            get { return 114; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        /// <summary>
        /// Users are not schema objects, so the list sits under the localized "Server Security"
        /// parent instead of under a schema.
        /// </summary>
        public bool InSchema { get { return false; } }
        public string ParentDescription { get { return Global.GetString("Server Security"); } }
        public string SubFolder { get { return null; } }

        #endregion


        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// A new list is built on each access and offers a single extra column, labelled Create
        /// Time.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> extraCols = new List<TrlExtraColumn>();
                extraCols.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "5", false));
                return extraCols;
            }
        }
        #endregion
    }
}
