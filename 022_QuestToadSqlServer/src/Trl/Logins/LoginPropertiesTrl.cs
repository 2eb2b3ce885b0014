/*
 * Loads one login's properties with a version-specific query, passing the login name from the TRL
 * path as @LoginName, and reshapes the result for display. When the query finishes, the handler
 * hides internal columns and renames captions. It inserts a readable Type column after LoginType.
 * It rewrites flag values in the first row as LocalizedTrue, LocalizedFalse or LocalizedNA. The
 * typed accessors read Properties and compare those values against the same localized strings, so
 * they depend on that rewrite having happened. Init must run before any instance is built, because
 * the constructor copies the static query set.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Query = Quest.Toad.SqlServer.Query;
using Quest.Toad.SqlServer.Trl.Users;
using Quest.Toad.SqlServer.Doe.Logins;
using Quest.FastData;
using Quest.Toad.Util;


namespace Quest.Toad.SqlServer.Trl.Logins
{
    // This is the doe based login display control ( properties )
    // It handles many different SQL Server versions
    public sealed class LoginPropertiesTrl :
        BaseObjPropertiesTrl
    {
        #region "Private and predefined object members"

        // variables
        private static Sql _sql;

        #endregion "Private and predefined object members"

        // initializing
        public static void Init()
        {
            // Without this call _sql stays null and every new instance gets a null Sql.
            _sql = new Sql(typeof(LoginPropertiesTrl), "LoginProperties", "List Login Properties");

			// Registers one query for each of SQL Server "8.0", "9.0" and "10.0", plus separate
			// PDW and Azure queries.
			_sql.AddSqlServer(Query.Logins.LoginProperties2K, "8.0")
             	.AddSqlServer(Query.Logins.LoginProperties2005, "9.0")
            	.AddSqlServer(Query.Logins.LoginProperties2008, "10.0");
           	_sql.AddPDW(Query.Logins.PDWLoginProperties2008);
			// The migration guide says that SQL Azure Database will thrown on CREATE LOGIN, but it doesn't. It lies. You can't actually create them.
			_sql.AddAzureAll(Query.Logins.AzureLoginProperties1_0);
        }

        // instance
        public LoginPropertiesTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "TS20.chm";
            HelpTopic = @"Logins\Define_Login_Properties.htm";
            Name = Toad.SqlServer.Common.Strings.displayProperties;
            Sql = _sql;
            // Parser.Schema holds the login name taken from the TRL path, and it becomes the
            // single @LoginName parameter of the query.
            Parameters = new object[]
                {
                    new SqlParameter("@LoginName", Parser.Schema)
                };
        }

        protected override void QueryDone_EventHandler(object sender, EventArgs e)
        {
            var fTable = FastTable;
            // If the table is missing or has no columns or rows, nothing is reshaped and the base
            // handler is not called either.
            if ((fTable != null) && (fTable.Columns.Count > 0) && (fTable.Rows.Count > 0))
            {
                // Paired with EndLoadData at the end of this block, which runs after the base
                // handler.
                fTable.BeginLoadData();

                //Hide Id column which was needed to Create label links.
                FastUtil.HideColumn(fTable, "SID");
                FastUtil.HideColumn(fTable, "PrincepalID");

                FastUtil.RenameCaption(fTable, "Name", Global.GetString("Name"));
                FastUtil.RenameCaption(fTable, "Language", Global.GetString("Default language"));
                // Only the Language column stays visible; LanguageName is hidden but can still be
                // read through the LanguageName property.
                FastUtil.HideColumn(fTable, "LanguageName");

                FastUtil.RenameCaption(fTable, "DefaultDatabase", Global.GetString("Default database"));
                //DenyWindowsLogin column only exists on SQL Server.
                if(Connection.Type == ConnectionTypes.SqlServer) {
					// The caption is renamed only on SQL Server connections. DenyWindowsLogin is
					// also converted to localized text only there.
					FastUtil.RenameCaption(fTable, "DenyWindowsLogin", Global.GetString("Deny Windows login"));
				}
                // This column stays hidden and is not converted, so WindowsLoginAccessType reads
                // it as a raw int.
                FastUtil.HideColumn(fTable, "WindowsLoginAccessType");

                FastUtil.RenameCaption(fTable, "HasAccess", Global.GetString("Has access"));
                FastUtil.RenameCaption(fTable, "DateCreated", Global.GetString("Creation date"));
                FastUtil.RenameCaption(fTable, "DateModified", Global.GetString("Modification date"));

                // Type field translated from "LoginType" field.
                FastUtil.HideColumn(fTable, "LoginType");
                int index = fTable.Columns.IndexOf("LoginType");
                // The new column goes directly after LoginType. If LoginType is at index 10, the
                // pre-increment makes it 11 and Type is inserted there. The column must exist
                // before the switch below fills it.
                fTable.Columns.Insert(++index, new FastColumn("Type", typeof(string)));
                FastUtil.RenameCaption(fTable, "Type", Global.GetString("Authentication Type"));
                FastUtil.RenameCaption(fTable, "Enabled", Global.GetString("Enabled"));
                FastUtil.RenameCaption(fTable, "IsSystemObject", Global.GetString("System login"));

                // The hash is hidden from the grid but is still read by the PasswordHash property.
                FastUtil.HideColumn(fTable, "PasswordHash");

				// Credentials aren't in Azure, so we'll check if they exist for them
                if ((Connection.Type == ConnectionTypes.SqlServer) && (Connection.Version.Major == 9))
                {
                    // Applies only when the major version is exactly 9. The Credential property
                    // uses the same check and returns an empty string otherwise.
                    FastUtil.RenameCaption(fTable, "Credential", Global.GetString("Credential"));
                }

                // These columns do not exist prior to server version 9.0.0
                if (Connection.Version.Major >= 9)
                {
                    // These password captions apply to every connection type at version 9 or
                    // later, including non-SQL Server ones.
                    FastUtil.RenameCaption(
                        fTable,
                        "PasswordPolicyEnforced",
                        Global.GetString("Password policy enforced"));
                    FastUtil.RenameCaption(
                        fTable,
                        "PasswordExpirationEnabled",
                        Global.GetString("Password expiration enabled"));
                    // IsLocked etc do not exist in SQL DW
                    if (Connection.Type == ConnectionTypes.SqlServer)
                    {
                        // The locked, expired, must-change, certificate and asymmetric key columns
                        // are handled only on SQL Server connections at version 9 or later. The
                        // matching properties use the same two conditions.
                        FastUtil.RenameCaption(
                        	fTable,
                        	"IsLocked",
	                        Global.GetString("Login is locked"));
	                    FastUtil.RenameCaption(
	                        fTable,
	                        "IsExpired",
	                        Global.GetString("Login has expired"));
	                    FastUtil.RenameCaption(
	                        fTable,
	                        "MustChangePassword",
	                        Global.GetString("Must change password next time"));
						
						// not yet in Azure:
						FastUtil.RenameCaption(
							fTable,
							"Certificate",
							Global.GetString("Certificate"));
						FastUtil.RenameCaption(
							fTable,
							"AsymmetricKey",
							Global.GetString("Asymmetric key"));
						// The owner columns are hidden but stay readable through CertificateOwner
						// and AsymmetricKeyOwner.
						FastUtil.HideColumn(fTable, "CertificateOwner");
						FastUtil.HideColumn(fTable, "AsymmetricKeyOwner");
					}
                }

                // Only the first row is rewritten, because the query is run for a single login
                // name.
                FastRow onlyRow = fTable.Rows[0];

                if(Connection.Type == ConnectionTypes.SqlServer) {
					// Flags arrive as strings. Exactly "1" becomes LocalizedTrue and any other
					// string becomes LocalizedFalse. DenyWindowsLogin is converted only on SQL
					// Server, and the property of the same name relies on that.
					onlyRow["DenyWindowsLogin"] = ((string)onlyRow["DenyWindowsLogin"]).Equals("1")
					                                                  	? LocalizedTrue
					                                                  	: LocalizedFalse;
				}
                // HasAccess, Enabled and IsSystemObject are cast to string with no DBNull check.
                // Unlike the version 9 flags below, they are never turned into LocalizedNA.
                onlyRow["HasAccess"] = ((string)onlyRow["HasAccess"]).Equals("1") ? LocalizedTrue : LocalizedFalse;
                onlyRow["Enabled"] = ((string)onlyRow["Enabled"]).Equals("1") ? LocalizedTrue : LocalizedFalse;
                onlyRow["IsSystemObject"] = ((string)onlyRow["IsSystemObject"]).Equals("1") ? LocalizedTrue : LocalizedFalse;

                // Here DBNull becomes LocalizedNA, and the Nullable<bool> properties turn that
                // back into null.
                if (Connection.Version.Major >= 9)
                {
                    if (!onlyRow["PasswordPolicyEnforced"].Equals(DBNull.Value))
                    {
                        onlyRow["PasswordPolicyEnforced"] = ((string) onlyRow["PasswordPolicyEnforced"]).Equals("1")
                                                                                    ? LocalizedTrue
                                                                                    : LocalizedFalse;
                    }
                    else
                    {
                        // LocalizedNA marks a value the server left null, so
                        // PasswordPolicyEnforced later reports null rather than false.
                        onlyRow["PasswordPolicyEnforced"] = LocalizedNA;
                    }

                    if (!onlyRow["PasswordExpirationEnabled"].Equals(DBNull.Value))
                    {
                        onlyRow["PasswordExpirationEnabled"] = ((string) onlyRow["PasswordExpirationEnabled"]).Equals("1")
                                                                                       ? LocalizedTrue
                                                                                       : LocalizedFalse;
                    }
                    else
                    {
                        onlyRow["PasswordExpirationEnabled"] = LocalizedNA;
                    }

                    // Same condition as the caption block above, so these three flags exist and
                    // get converted only on SQL Server connections.
                    if (Connection.Type == ConnectionTypes.SqlServer)
                    {
                        if (!onlyRow["IsLocked"].Equals(DBNull.Value))
                        {
                            onlyRow["IsLocked"] = ((string) onlyRow["IsLocked"]).Equals("1") ? LocalizedTrue : LocalizedFalse;
                        }
                        else
                        {
                            onlyRow["IsLocked"] = LocalizedNA;
                        }

                        if (!onlyRow["IsExpired"].Equals(DBNull.Value))
                        {
                            onlyRow["IsExpired"] = ((string) onlyRow["IsExpired"]).Equals("1") ? LocalizedTrue : LocalizedFalse;
                        }
                        else
                        {
                            onlyRow["IsExpired"] = LocalizedNA;
                        }

                        if (!onlyRow["MustChangePassword"].Equals(DBNull.Value))
                        {
                            onlyRow["MustChangePassword"] = ((string) onlyRow["MustChangePassword"]).Equals("1") ? LocalizedTrue : LocalizedFalse;
                        }
                        else
                        {
                            onlyRow["MustChangePassword"] = LocalizedNA;
                        }
                    }
                }

                // Translate from LoginType to text.
                switch ((string) onlyRow["LoginType"])
                {
                    // Each login type code maps to localized text for the Type column: U, G, S, C
                    // and K. Any other code shows "Unknown". LoginListTrl.GetPrincipals filters on
                    // the same codes.
                    case "U":
                        onlyRow["Type"] = Global.GetString("Windows User");
                        break;
                    case "G":
                        onlyRow["Type"] = Global.GetString("Windows Group");
                        break;
                    case "S":
                        onlyRow["Type"] = Global.GetString("Standard");
                        break;
                    case "C":
                        onlyRow["Type"] = Global.GetString("Certificate");
                        break;
                    case "K":
                        onlyRow["Type"] = Global.GetString("Asymmetric Key");
                        break;
                    default:
                        onlyRow["Type"] = Global.GetString("Unknown");
                        break;
                }

                // The base handler runs after every cell of the row has been rewritten and before
                // EndLoadData.
                base.QueryDone_EventHandler(sender, e);
                fTable.EndLoadData();
            }
        }

        /// <summary>
        /// Get binary value of security ID.
        /// </summary>
        public byte[] SID
        {
            get
            {
                // SID is read as SqlBinary. A SqlBinary that is null gives a null array; otherwise
                // the bytes are returned.
                SqlBinary sb = (SqlBinary) Properties["SID"];
                if (sb.IsNull)
                {
                    return null;
                }
                return sb.Value;
            }
        }

        public string LoginName
        {
            get { return (string) Properties["Name"]; }
        }

        public string Language
        {
            get { return (string) Properties["Language"]; }
        }

        public string LanguageName
        {
            get { return (string) Properties["LanguageName"]; }
        }

        public string DefaultDatabase
        {
            get { return (string) Properties["DefaultDatabase"]; }
        }

		public bool DenyWindowsLogin
		{
			// Always true on connections that are not SQL Server. On SQL Server it is true only
			// when the handler stored LocalizedTrue, meaning the server returned "1".
			get { return Connection.Type != ConnectionTypes.SqlServer || ((string)Properties["DenyWindowsLogin"]).Equals(LocalizedTrue); }
		}

        public int WindowsLoginAccessType
        {
            get { return (int) Properties["WindowsLoginAccessType"]; }
        }

        public bool HasAccess
        {
            // True only when the handler turned "1" into LocalizedTrue. Enabled and IsSystemObject
            // work the same way.
            get { return ((string)Properties["HasAccess"]).Equals(LocalizedTrue); }
        }

        public DateTime DateCreated
        {
            // The value is unboxed straight to DateTime; DateModified works the same way.
            get { return (DateTime) Properties["DateCreated"]; }
        }

        public DateTime DateModified
        {
            get { return (DateTime) Properties["DateModified"]; }
        }

        public string LoginType
        {
            // Returns the raw type code such as "U" or "S", not the translated text in the Type
            // column.
            get { return (string) Properties["LoginType"]; }
        }

        public bool Enabled
        {
            get { return ((string)Properties["Enabled"]).Equals(LocalizedTrue); }
        }

        public bool IsSystemObject
        {
            get { return ((string)Properties["IsSystemObject"]).Equals(LocalizedTrue); }
        }

        /// <summary>
        /// Binary for 2K and string for 2k5
        /// </summary>
        public object PasswordHash
        {
            get
            {
                // DBNull gives null. At major version 9 and above the value is treated as
                // SqlBinary and its bytes are returned; below 9 it is returned as a string.
                object hashObj = Properties["PasswordHash"];
                if (hashObj == DBNull.Value)
                {
                    return null;
                }
                else
                {
                    if (Connection.Version.Major >= 9)
                    {
                        SqlBinary sb = (SqlBinary)hashObj;
                        if (sb.IsNull)
                            return null;
                        return sb.Value;
                    }
                    return (String) hashObj;
                }
            }
        }

        public Nullable<bool> PasswordPolicyEnforced
        {
            get
            {
                // Returns null below version 9, or when the handler stored LocalizedNA because the
                // server value was null. Otherwise it compares with LocalizedTrue.
                if (Connection.Version.Major >= 9)
                {
                    if (((string) Properties["PasswordPolicyEnforced"]).Equals(LocalizedNA))
                        return null;
                    return ((string) Properties["PasswordPolicyEnforced"]).Equals(LocalizedTrue);
                }
                return null;
            }
        }

        public Nullable<bool> PasswordExpirationEnabled
        {
            get
            {
                // Same three outcomes as PasswordPolicyEnforced: null below version 9, null for
                // LocalizedNA, otherwise a comparison with LocalizedTrue.
                if (Connection.Version.Major >= 9)
                {
                    if (((string) Properties["PasswordExpirationEnabled"]).Equals(LocalizedNA))
                        return null;
                    return ((string)Properties["PasswordExpirationEnabled"]).Equals(LocalizedTrue);
                }
                return null;
            }
        }

        public Nullable<bool> IsLocked
        {
            get
            {
                // Also requires a SQL Server connection, matching the handler, which converts
                // IsLocked, IsExpired and MustChangePassword only there.
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    if (((string)Properties["IsLocked"]).Equals(LocalizedNA))
                        return null;
                    return ((string)Properties["IsLocked"]).Equals(LocalizedTrue);
                }
                return null;
            }
        }

        public Nullable<bool> IsExpired
        {
            get
            {
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    if (((string)Properties["IsExpired"]).Equals(LocalizedNA))
                        return null;
                    return ((string)Properties["IsExpired"]).Equals(LocalizedTrue);
                }
                return null;
            }
        }

        public Nullable<bool> MustChangePassword
        {
            get
            {
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    if (((string)Properties["MustChangePassword"]).Equals(LocalizedNA))
                        return null;
                    return ((string)Properties["MustChangePassword"]).Equals(LocalizedTrue);
                }
                return null;
            }
        }

        public string Credential
        {
            get
            {
                // Only SQL Server at exactly major version 9 returns the column. Version 10, for
                // example, returns an empty string.
                if ((Connection.Type == ConnectionTypes.SqlServer) && (Connection.Version.Major == 9))
                {
                    return (string) Properties["Credential"];
                }
                return string.Empty;
            }
        }

        public string Certificate
        {
            get
            {
                // Certificate and asymmetric key values and their owners are read only on SQL
                // Server at version 9 or later; otherwise an empty string is returned.
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    return (string)Properties["Certificate"];
                }
                return string.Empty;
            }
        }

        public string CertificateOwner
        {
            get
            {
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    return (string)Properties["CertificateOwner"];
                }
                return string.Empty;
            }
        }

        public string AsymmetricKey
        {
            get
            {
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    return (string)Properties["AsymmetricKey"];
                }
                return string.Empty;
            }
        }

        public string AsymmetricKeyOwner
        {
            get
            {
                if (Connection.Type == ConnectionTypes.SqlServer && (Connection.Version.Major >= 9))
                {
                    return (string)Properties["AsymmetricKeyOwner"];
                }
                return string.Empty;
            }
        }
    }
}
