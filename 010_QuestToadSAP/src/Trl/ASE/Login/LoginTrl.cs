/*
 * Represents a single server login: it takes its name from the login, supplies the info,
 * membership, roles and script tabs, and can produce SQL to drop or recreate the login.
 * EnableScheduleJob combines a role check on the current session with a lookup of the login among
 * the users of sybmgmtdb. Source and RecreateSource both rebuild an sp_addlogin call from the row
 * that the info tab's query returns.
 */
using System;
using System.Windows.Forms;
using Sybase.Data.AseClient;

using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.ASE.Login;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;

using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Login
{
    public sealed class LoginTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlSource
    {
        private readonly string _loginName;

        public LoginTrl(IConnection conn, string loginName, object loginData) : base(TrlStrings.CreateNewStringTrl(typeof(LoginTrl), loginName, null, null, loginData, conn), conn)
        {
            // The name is fixed at construction; Name has an empty setter, so assignments to it
            // are ignored, and Description returns the same name.
            _loginName = loginName;
        }

        public string LoginName
        {
            get { return _loginName; }
        }

        public override string Description
        {
            get { return Name; }
        }

        public override string Name
        {
            get { return LoginName; }
            set { }
        }

        /// <summary>
        /// True only when the current session holds js_admin_role or js_user_role and this login
        /// appears in the loginName column of the sybmgmtdb user list; both queries run on every
        /// read.
        /// </summary>
        public bool EnableScheduleJob
        {
            get
            {
                try
                {
                    bool isLoginJsRole = false;
                    bool isSybmgmtLogin = false;

                    // check whether user js_admin/user
                    string SqlIsJsAdminJsUser = @"select proc_role('js_admin_role') | proc_role('js_user_role')";
                    FastTable procJsRoleTable = new FastTable();
                    Connection.Adapter(SqlIsJsAdminJsUser).Fill(procJsRoleTable);
                    if (null != procJsRoleTable && procJsRoleTable.Rows.Count > 0)
                    {
                        int rtn = 0;
                        // The proc_role results are ORed in SQL, for example 1 | 0 = 1; a value
                        // that fails to parse leaves rtn at 0, which counts as holding no role.
                        int.TryParse(procJsRoleTable.Rows[0][0].ToString(), out rtn);
                        isLoginJsRole = rtn != 0;
                    }

                    // check whether Sybmgmtlogin
                    UserListTrl userListTrl = new UserListTrl("sybmgmtdb", Connection);
                    // An empty user list leaves isSybmgmtLogin false without any search.
                    if (userListTrl.FastTable.Rows.Count > 0)
                    {
                        isSybmgmtLogin = userListTrl.FastTable.FindFirstRow("loginName", _loginName) != null;
                    }
                    return isLoginJsRole && isSybmgmtLogin;
                }
                catch (AseException e)
                {
                    // Only ASE error 10351 in the first error slot is turned into false; any other
                    // AseException, including one with no errors, is rethrown unchanged.
                    if (e.Errors.Count > 0 && e.Errors[0].MessageNumber == 10351)
                    {
                        // This error is returned by sp_js_getJobControl indicating that js-related information is not installed
                        return false;
                    }
                    else
                        throw;
                }
            }

        }

        public override TrlCollection GetTrls()
        {
            // Children are returned in this order: info, membership, roles, then the script view.
            TrlCollection trls = new TrlCollection();
            trls.Add(LoginInfoTab.CreateTrl(this, Connection));
            trls.Add(LoginInfoTab.CreateMembershipTrl(this, Connection));
            trls.Add(LoginInfoTab.CreateRolesTrl(this, Connection));

            trls.Add(LoginScriptViewControl.CreateTrl(this, Connection));
            return trls;
        }

        #region ObjectTrl Stuff

        public override bool InSchema
        {
            get { return false; }
        }

        public override string ParentDescription
        {
            get { return null; }
        }

        public override string SubFolder
        {
            get { return null; }
        }

        public override int ImageIndex
        {
            get { return (int)MainIcons.Login; }
        }

        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The clone keeps the connection and login name but passes null login data, so any
            // data given to the original is not carried over.
            return new LoginTrl(Connection, _loginName, null);
        }

        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            AseSqlBuilder sql = new AseSqlBuilder(Connection);
            sql.Batch = false;

            // Drops by Name, which equals the login name given at construction; options are
            // ignored.
            sql.DropLogin(Name);

            return sql.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlSource Members
        /// <summary>
        /// Creating sp_addlogin statement
        /// </summary>
        public string Source
        {
            get
            {
                AseSqlBuilder sql = new AseSqlBuilder(Connection);

                // Runs the same info query as the first tab and reads only its first row; when no
                // row comes back, nothing is appended to the builder.
                SybaseShowTrl trlInfo = (SybaseShowTrl)LoginInfoTab.CreateTrl(this, Connection);
                FastTable ft = trlInfo.FastTable;
                if (ft.Rows.Count > 0)
                {
                    string name = ft.Rows[0]["name"].ToString();
                    string fullName = ft.Rows[0]["fullname"].ToString();
                    string defLang = ft.Rows[0]["defaultlanguage"].ToString();
                    string defDB = ft.Rows[0]["defaultdatabase"].ToString();
                    // The password is a fixed literal rather than the login's own, and auth_mech
                    // is always ANY; every value has its single quotes doubled, so a'b is written
                    // as a''b.
                    sql.AppendLine(string.Format("exec sp_addlogin '{0}', 'changeme', @defdb='{1}'" +
                        ", @deflanguage='{2}', @auth_mech='ANY', @fullname='{3}'",
                        name.Replace("'", "''"), defDB.Replace("'", "''"), defLang.Replace("'", "''"), fullName.Replace("'", "''")));
                }
                return sql.ToString();
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion
    }
}
