/*
 * Shows one user's properties as a single-row table in a property view. Init registers two
 * variants of the main query. The DBA variant reads dba_users joined to dba_profiles for the
 * password verification limit. The non-DBA variant reads all_users, fills most columns with blanks
 * and sets SYSDBA and SYSOPER to 'No'. After each query, CheckSysDbaLogId overwrites SYSDBA and
 * SYSOPER from a separate node; the typed properties read row 0, and
 * PasswordVerificationFunctionUsed may run a second query for the DEFAULT profile.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.GlobalizedProperties;

using Quest.Toad.Oracle.Doe.Users;

namespace Quest.Toad.Oracle.Trl.Users
{
    /// <summary>
    /// User(schema) info
    /// </summary>
    public sealed class UserInfoTrl : BaseSqlTrl, ITrlShowExtended
    {
        private static Sql UserInfoSql = new Sql(typeof(UserInfoTrl),
                                "UserInfo",
                                "Get information for a User");

        static Sql defaultProfileSql = new Sql(typeof(UserInfoTrl), "defaultProfileSql", "Get the default password verification function profile");
        /// <summary>
        /// Reads the DEFAULT profile's PASSWORD_VERIFY_FUNCTION limit. This query is registered for
        /// the DBA variant only.
        /// </summary>
        static string getDefaultProfile = "select limit from dba_profiles where profile = 'DEFAULT' and resource_name = 'PASSWORD_VERIFY_FUNCTION'";

        static string GetUserInfo = @"Select  username ""Username"", user_id ""User Id"", created ""Created"", 'No' SYSDBA, 'No' SYSOPER,  '' ""Default Tablespace"",  ''  ""Default Quota"", '' ""Temp Tablespace"", ''  ""Temp Quota"",  '' ""Profile"", '' ""Account Status"", '' ""Lock Date"",  '' ""Expiry Date"", '' ""External Name"", '' ""Password"", '' ""Password Verification Function"" FROM all_users  WHERE username = :f1
";
        /// <summary>
        /// The inner join on dba_profiles keeps a user only if the user's profile has a
        /// PASSWORD_VERIFY_FUNCTION row. DECODE maps the password column to blank, External or
        /// Anonymous.
        /// </summary>
        static string GetUserInfoDba = @"SELECT a.username ""Username"", a.user_id ""User Id"", a.created ""Created"", 'No' SYSDBA, 'No' SYSOPER, a.default_tablespace ""Default Tablespace"", ''  ""Default Quota"", a.temporary_tablespace ""Temp Tablespace"", '' ""Temp Quota"",  a.PROFILE ""Profile"", a.account_status ""Account Status"", a.lock_date ""Lock Date"", a.expiry_date ""Expiry Date"", a.external_name ""External Name"", DECODE (a.PASSWORD, NULL, '', 'EXTERNAL', 'External', 'anonymous', 'Anonymous', '') ""Password"", p.LIMIT ""Password Verification Function"" FROM dba_users a, dba_profiles p WHERE a.username = :f1 AND a.PROFILE = p.PROFILE AND p.resource_name = 'PASSWORD_VERIFY_FUNCTION'";

        public static void Init()
        {
            UserInfoSql.Add(GetUserInfo,
                                  "Oracle", "8.1", "NONDBA");
            UserInfoSql.Add(GetUserInfoDba,
                                  "Oracle", "8.1", "DBA");
            defaultProfileSql.Add(getDefaultProfile, "Oracle", "8.1", "DBA");
        }

        public UserInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = UserInfoSql;
            TrlParser parser = new TrlParser(uri);
            // The schema part of the uri binds to :f1 in both query variants.
            Parameters = new object[] { parser.Schema };
            Name = Global.GetString("Properties");
            // The handler is added once per instance, so the SYSDBA/SYSOPER fix-up runs after
            // every completed query.
            QueryDone += (CheckSysDbaLogId);
        }

        #region Public Properties
        /// <summary>
        /// These getters index row 0 directly, so they need the query to have returned the user's
        /// row.
        /// </summary>
        public string Username
        {
            get { return FastTable.Rows[0]["Username"].ToString(); }
        }
        public string UserId
        {
            get { return FastTable.Rows[0]["User Id"].ToString(); }
        }
        public string Created
        {
            get { return FastTable.Rows[0]["Created"].ToString(); }
        }

        public string DefaultTablespace
        {
            get { return FastTable.Rows[0]["Default Tablespace"].ToString(); }
        }

        public string DefaultTablespaceQuota
        {
            get { return FastTable.Rows[0]["Default Quota"].ToString(); }
        }

        public string TemporaryTablespace
        {
            get { return FastTable.Rows[0]["Temp Tablespace"].ToString(); }
        }

        public string TemporaryTablespaceQuota
        {
            get { return FastTable.Rows[0]["Temp Quota"].ToString(); }
        }

        public string Profile
        {
            get { return FastTable.Rows[0]["Profile"].ToString(); }
        }

        public string AccountStatus
        {
            get
            {
                // Unlike the other getters, this one checks for an empty result and returns an
                // empty string. As a result, Expired and Locked are false when no row came back.
                FastTable t = FastTable;

                if (t.Rows.Count > 0)
                {
                    return t.Rows[0]["Account Status"].ToString();
                }
                else
                {
                    return "";
                }                
            }
        }

        public string LockDate
        {
            get { return FastTable.Rows[0]["Lock Date"].ToString(); }
        }

        public string ExpiryDate
        {
            get { return FastTable.Rows[0]["Expiry Date"].ToString(); }
        }

        public string ExternalName
        {
            get { return FastTable.Rows[0]["External Name"].ToString(); }
        }
        /// <summary>
        /// This is the authenticaton information
        /// </summary>
        public UserAuthenticationEnum Authentication
        {
            get
            {
                // A non-empty external name gives Enterprise. Otherwise a DECODE value of
                // 'External' matches EXTERNAL when case is ignored and gives System. Anything
                // else, including the blank from the non-DBA query, gives Database.
                if (!String.IsNullOrEmpty(ExternalName))
                    return UserAuthenticationEnum.Enterprise;
                else
                {
                    if (FastTable.Rows[0]["Password"].ToString().Equals("EXTERNAL", StringComparison.OrdinalIgnoreCase))
                        return UserAuthenticationEnum.System;
                    else
                        return UserAuthenticationEnum.Database;
                }
            }
        }

        public bool Expired
        {
            get
            {
                return AccountStatus.IndexOf("EXPIRED") >= 0;
            }
        }

        public bool Locked
        {
            get
            {
                return AccountStatus.IndexOf("LOCKED") >= 0;
            }
        }

        public bool PasswordVerificationFunctionUsed 
        {
            get
            {
                string passwordVerifyFunction = FastTable.Rows[0]["Password Verification Function"].ToString();
                // A missing limit or the literal text NULL means no function is set.
                if (string.IsNullOrEmpty(passwordVerifyFunction) || passwordVerifyFunction.Equals("NULL"))
                {
                    return false;
                }

                // DEFAULT defers to the DEFAULT profile. If that query returns a row, its limit
                // replaces the value, and the result is true unless that limit is NULL.
                if (passwordVerifyFunction.Equals("DEFAULT"))
                {
                    try
                    {
                        try
                        {
                            using (System.Data.IDataReader rs = this.Connection.Query(defaultProfileSql.String(this.Connection), (object[])Parameters))
                            {
                                if (rs.Read())
                                {
                                    passwordVerifyFunction = rs.GetString(0);
                                }
                            }
                        }
                        catch (System.Reflection.TargetInvocationException tie)
                        {
                            Devart.Data.Oracle.OracleException oe = tie.InnerException as Devart.Data.Oracle.OracleException;
                            if (oe != null)
                                throw oe;
                            else
                                throw;
                        }
                    }
                    catch (Devart.Data.Oracle.OracleException)
                    {
                        // Any Oracle error during the lookup makes the property report false.
                        return false;
                    }
                    
                    return !passwordVerifyFunction.Equals("NULL");
                }

                return false;
            }
        }
        #endregion

        private void CheckSysDbaLogId(object sender, EventArgs e)
        {
            BaseSqlTrl trl = sender as BaseSqlTrl;
            if (trl != null)
            {
                // A separate node at Location plus /SysDbaInfo supplies the SYSDBA and SYSOPER
                // values. If that node returns no row, the 'No' defaults from the main query stay
                // in place.
                UserSysDbaLogIdTrl admin = new UserSysDbaLogIdTrl(trl.Location + "/SysDbaInfo", Connection);
                // will this user be a sysdba?
                if (admin.FastTable.Rows.Count > 0)
                {
                    trl.FastTable.Rows[0]["SYSDBA"] = admin.FastTable.Rows[0]["SYSDBA"];
                    trl.FastTable.Rows[0]["SYSOPER"] = admin.FastTable.Rows[0]["SYSOPER"];
                    trl.FastTable.AcceptChanges();
                }
            }
        }

        #region ITrlShowExtended meembers
        public Control Show(Control previous)
        {
            // The control returned by CheckControl gets this node as its Trl. The parameterless
            // interface Show passes null as the previous control.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }
        #endregion
    }
}
