/*
 * Shows the server roles of one login in a grid. The login name from the TRL path is passed as
 * @LoginName to a version-specific query registered in Init. When the query finishes, the handler
 * puts an image index column first, hides IsFixedRole and picks one image for fixed roles and
 * another for the rest. ServerRoles returns the role names from the loaded rows. GetTrl and
 * GetTrlLocation build an instance for a connection and login name. Init must run before
 * construction, because the constructor copies the static query set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.Trl;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Util;
// ReSharper disable RedundantBaseQualifier
namespace Quest.Toad.SqlServer.Trl.Logins
{
    // Return the list of server roles for a given login name.
    public sealed class LoginServerRolesTrl :
        Quest.Toad.Trl.ShowTrl
    {
        #region "Private and predefined object members"

        // variables
        private static Sql _sql;

        #endregion "Private and predefined object members"

        // initializing
        public static void Init()
        {
            _sql = new Sql(typeof(LoginServerRolesTrl), "LoginServerRoles", "List Login Server Roles");

            // Registers SQL Server queries for "8.0", "9.0" and "11.0", plus a separate PDW query.
            _sql.AddSqlServer(Query.Logins.LoginServerRoles2K, "8.0")
	            .AddSqlServer(Query.Logins.LoginServerRoles2005, "9.0")
	        ;
			_sql.AddPDW(Query.Logins.PDWLoginServerRoles2005);
        	_sql.AddSqlServer(Query.Logins.LoginServerRoles2012, "11.0")
        		;
        }

        // instance
        public LoginServerRolesTrl(string trl, IConnection conn)
            : base(trl, conn, new Quest.Toad.Trl.ShowTrlCallback(CreateControl))
        {
            HelpFile = "TS20.chm";
            HelpTopic = @"Logins\Define_Login_Properties.htm";
            Name = Toad.SqlServer.Common.Strings.displayServerRoles;
            Sql = _sql;
            Parameters = new object[]
                {
                    new SqlParameter("@LoginName", Parser.Schema)
                };

            // Each instance subscribes its own handler, so reshaping happens whenever this TRL's
            // query completes.
            this.QueryDone += new EventHandler(this.QueryDone_EventHandler);
        }

        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            FastTable dt = this.FastTable;
            if (dt != null && dt.Columns.Count > 0)
            {
                dt.BeginLoadData();
                // Inserted at index 0 so the role image is the first column; its caption is a
                // single space.
                dt.Columns.Insert(0, new FastColumn("SpecialImageIndexColumn", typeof(int)));
                FastUtil.RenameCaption(dt, "SpecialImageIndexColumn", " ");
                FastUtil.HideColumn(dt, "IsFixedRole");
                FastUtil.RenameCaption(dt, ConstStrings.SqlTrlColumnName_Name, Global.GetString("Role"));
                foreach (FastRow row in dt.Rows)
                {
                    // A null IsFixedRole counts as 0; other values are parsed from their text. A
                    // value of "1" gives image 104, while "0" or any other number gives 775.
                    int intValue = (row["IsFixedRole"] == null) ? 0 : int.Parse(row["IsFixedRole"].ToString());
                    row["SpecialImageIndexColumn"] = ( intValue == 1 ) ? 104 : 775;
                }
                dt.EndLoadData();
            }
        }

        /// <summary>
        /// Collects the Name column of every loaded row, in row order.
        /// </summary>
        public List<string> ServerRoles
        {
            get
            {
                List<string> result = new List<string>();
                foreach (FastRow row in this.FastTable.Rows)
                {
                    result.Add((string)row[ConstStrings.SqlTrlColumnName_Name]);
                }
                return result;
            }
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // CheckControl may return the old control or a new one; either way it is bound to this
            // TRL before being returned.
            BaseGridViewControl ret = BaseGridViewControl.CheckControl(trl, oldControl, null);
            ret.Trl = trl;
            return ret;
        }

        public static LoginServerRolesTrl GetTrl(IConnection iconnection, string loginName)
        {
            return new LoginServerRolesTrl(GetTrlLocation(iconnection, loginName), iconnection);
        }

        public static string GetTrlLocation(IConnection iconnection, string loginName)
        {
            // The path has type LOGIN, the login name as schema and SERVERROLES as the object. The
            // constructor reads the login name back from that schema part.
            TrlParser rl = new TrlParser(iconnection.TypeTrl)
                               {
                                   Type = "LOGIN",
                                   Schema = loginName,
                                   DatabaseObject = "SERVERROLES"
                               };
            return rl.Trl;
        }
    }
}
