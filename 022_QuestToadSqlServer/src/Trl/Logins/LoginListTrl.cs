using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Doe = Quest.Toad.SqlServer.Doe;
using Query = Quest.Toad.SqlServer.Query;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.FastData;
using System.Data.SqlTypes;

namespace Quest.Toad.SqlServer.Trl.Logins
{
    // This is the TRL for the login list.  It is used by all SQL Server versions.
    public sealed class LoginListTrl :
        SSFilteredSqlTrl,
        ITrlImages,
        ITrlHelpTopic,
        ITrlType,
        ITrlExtraColumnsAvailable // shows particular columns for a login list trl according to the server version
    {
        // variables
        private static Sql _sql;

        // initializing
        //
        // add ToadSql for each Server version
        // string is a specific version number.
        // it is access doe query ( not access - doe query number)
        // argument is version number of doe query
        public static void Init()
        {
            _sql = new Sql(typeof(LoginListTrl), "LoginList", "Display Login List");

            // Each query is registered against the lowest server version it serves, so 2000
            // servers get the 8.0 query and 9.0 and later get the 2005 query.
            _sql.AddSqlServer(Query.Logins.LoginList2K   , "8.0") 
            	.AddSqlServer(Query.Logins.LoginList2005 , "9.0"); 
            // Warehouse connections get their own list query, separate from the SQL Server version
            // chain.
            _sql.AddPDW(Query.Logins.PDWLoginList2005);
			// Cloud Database. Azure db logins are Database scoped.
			//
			// In Cloud Database (SQL Azure), valid login accounts must be named as username@servername. 
			// For example, if the server admin account is named sa, and the server name is n3w5xhay7d
			// then the server admin login name must be sa@n3w5xhay7d. The "sa" login name alone is not valid.
			_sql.AddAzureAll(Query.Logins.AzureLoginList1_0);
        }

        // instance
        public LoginListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // All instances share the one static Sql built in Init, so Init must run before any
            // list is constructed.
            Sql = _sql;
        }

        // properties

        public override string Name
		{
			get { return Strings.displayLogins; }
		}

		protected override object EncapsulateData(object data)
		{
			// The raw result is wrapped so the list is cached with this TRL as its owner.
			return new SqlServerListCache(this, data);
		}

		/// <summary>
		/// This is called when the mmouse is double clicked on a row of grid.
		/// </summary>
		/// <param name="row">The row that was double-clicked on.</param>
		/// <returns>The TRL based on the double-clicked row.</returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// The login name is carried in the Schema slot of the TRL path; the child LoginTrl
			// reads it back from there.
			var parser = new TrlParser(this) { Schema = (string)row["Name"] };
			// Flags absent from a server's query fall back to defaults: HasAccess and Enabled
			// default to true, the rest to false.
			var trlData = new LoginTrlData(Connection)
			              	{
			              		LoginType = (string) row["Type"],
			              		IsSA = DoeUtils.ReadBoolField(row, "IsSA", false),
			              		DenyWindowsLogin = DoeUtils.ReadBoolField(row, "DenyWindowsLogin", false),
			              		HasAccess = DoeUtils.ReadBoolField(row, "HasAccess", true),
			              		Enabled = DoeUtils.ReadBoolField(row, "Enabled", true),
			              		IsLocked = DoeUtils.ReadBoolField(row, "IsLocked", false),
			              		IsExpired = DoeUtils.ReadBoolField(row, "IsExpired", false)
			              	};

            return new LoginTrl(parser.Trl, Connection, trlData);
		}

		protected override string FilterString
		{
			// The filter clause starts with WHERE, so the list query must not already have a WHERE
			// of its own.
			get { return "WHERE"; }
		}

        /// <summary>
        /// A list of logins.
        /// </summary>
        public List<LoginRecord> LoginsList
        {
            get
            {
                List<LoginRecord> records = new List<LoginRecord>();

                // With no table or no rows, an empty list is returned rather than null.
                if (FastTable == null || FastTable.Rows.Count < 1)
                    return records;

                foreach (FastRow row in FastTable.Rows)
                {
                    LoginRecord loginRecord = new LoginRecord
                                                  {
                                                      LoginName = (string)row["Name"]
                                                  };

                    // Only plain SQL Server rows carry an IsSA column; other connection types are
                    // always reported as not SA.
                    if (Connection.Type == ConnectionTypes.SqlServer)
                    {
                        loginRecord.IsSA = (bool)row["IsSA"];
                    }
                    else
                    {
                        // SQL DW
                        loginRecord.IsSA = false;
                    }

                    loginRecord.LoginType = (string)row["Type"];
                    // The cast assumes LoginSID arrives as SqlBinary; reading Value throws on a
                    // SQL null.
                    loginRecord.LoginSID = ((SqlBinary) row["LoginSID"]).Value;
                    records.Add(loginRecord);
                }
                return records;
            }
        }

        // Returns list of extra columns
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> ret = new List<TrlExtraColumn>();
                // Three column sets: 2005 and later non-Azure servers get lock and expiry flags
                // plus create_date and modify_date, Azure gets no connect or lock columns, and
                // older servers use the createdate and updatedate names.
                if (!Utils.IsAzure(Connection) && (Connection.Version.Major >= 9))
                {
                    ret.Add(new SimpleExtraColumn(Global.GetString("Grant to Connect"), "GrantToConnect_", false));
                    // Turns Enabled_ into Y for 1, N for 0 and an empty string for anything else,
                    // including null.
                    ret.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "CASE WHEN Enabled_ = 1 THEN 'Y' WHEN Enabled_ = 0 THEN 'N' ELSE '' END", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Locked"), "IsLocked_", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Expired"), "IsExpired_", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Creation Date"), "create_date", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Modification Date"), "modify_date", false));

                } else if (Utils.IsAzure(Connection)) {
					// Azure is v12 or v13, but I don't expect they match up exactly
					ret.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "CASE WHEN Enabled_ = 1 THEN 'Y' WHEN Enabled_ = 0 THEN 'N' ELSE '' END", false));
					ret.Add(new SimpleExtraColumn(Global.GetString("Creation Date"), "create_date", false));
	                ret.Add(new SimpleExtraColumn(Global.GetString("Modification Date"), "modify_date", false));
				} else {
                    ret.Add(new SimpleExtraColumn(Global.GetString("Grant to Connect"), "GrantToConnect_", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "CASE WHEN Enabled_ = 1 THEN 'Y' WHEN Enabled_ = 0 THEN 'N' ELSE '' END", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Creation Date"), "createdate", false));
                    ret.Add(new SimpleExtraColumn(Global.GetString("Modification Date"), "updatedate", false));
                }
                return ret;
            }
        }

        #region "ITrl[...] implementation"
        public int ImageIndex
        {
            // This number is a position in the shared image list, so it must match that list.
            get { return 428; }
        }

        public int SelectedImageIndex
        {
            // The selected node uses the same icon as the unselected one.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            // -1 means no state image is shown.
            get { return -1; }
        }

        public string HelpTopic
        {
            get { return @"Logins\Define_Login_Properties.htm"; }
        }

        public string HelpFile
        {
            get { return "TS20.chm"; }
        }


        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return Toad.SqlServer.Common.Strings.displayServerSecurity; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion "ITrl[...] implementation"

        public List<string> WindowsLoginNames
        {
            // Type codes: U is a Windows user, S a SQL Server login, and G, C and K are a Windows
            // group, certificate and asymmetric key.
            get { return GetPrincipals(new string[] {"U"}); }
        }

        public List<string> SQLServerLoginNames
        {
            get { return GetPrincipals(new string[] {"S"}); }
        }

        public List<string> AllExceptSQLServerAndWindowsLogins
        {
            get
            {
                return GetPrincipals(new string[] {"G", "C", "K"});
            }
        }

        public List<string> WindowsGroupLoginNames
        {
            get { return GetPrincipals(new string[] { "G" }); }
        }

        private List<string> GetPrincipals(string[] type)
        {
            // Needs FastTable to be loaded already, otherwise this throws; rows with a null name
            // are skipped.
            List<string> result = new List<string>(FastTable.Rows.Count);

            foreach (FastRow row in FastTable.Rows)
            {
                // A row is kept when its Type code is one of those given, for example
                // {"G","C","K"} keeps a row typed "C".
                int i = Array.IndexOf(type, (string) row["Type"]);
                if (i >= 0)
                {
                    string name = (string) row["Name"];
                    if (name != null)
                        result.Add(name);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets location of login list TRL.
        /// </summary>
        /// <param name="conn">Active connection.</param>
        /// <returns>Location of login list TRL.</returns>
        public static string GetLoginListTrlLocation(IConnection conn)
        {
            var parser = new TrlParser(conn.TypeTrl)
                             {
                                 Type = "LOGIN",
                             };

            return parser.Trl;
        }

        /// <summary>
        /// Returns a login list TRL that the given connection can use.
        /// </summary>
        /// <param name="conn">Active connection.</param>
        /// <returns>The login list TRL object.</returns>
        public static LoginListTrl GetLoginListTrl(IConnection conn)
        {
            return new LoginListTrl(GetLoginListTrlLocation(conn), conn);
        }

        public static List<string> GetLoginNameList(IConnection conn, bool withGroupLogin)
        {
            // Builds a new list TRL and enumerates its child logins, so every call goes back to
            // the server.
            var loginListTrl = GetLoginListTrl(conn);
            List<string> loginNameList = new List<string>();
            foreach (LoginTrl loginTrl in loginListTrl.GetTrls())
            {
                // Group logins are left out unless withGroupLogin is true.
                if (withGroupLogin || (!loginTrl.IsGroupLogin))
                {
                    loginNameList.Add(loginTrl.Parser.Schema);
                }
            }
            return loginNameList;
        }

        public struct LoginRecord
        {
            public string LoginName;
            public bool IsSA;
            public string LoginType;
            public byte[] LoginSID;

            public override string ToString()
            {
                return LoginName;
            }
        }
    }
}
