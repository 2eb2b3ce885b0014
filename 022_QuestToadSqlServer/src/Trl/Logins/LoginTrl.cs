/*
 * Represents one server login whose name is the Schema part of its TRL. Data handed in by a list
 * is cached at construction. Otherwise GenerateData reads the login's type and disabled flag from
 * sys.server_principals, and IsGroupLogin depends on that type. The child tabs are built from the
 * node's own location.
 */
using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Logins
{
    /// <summary>
    /// A login of the server (TRL type LOGIN, the login name in the Schema part); its tabs are
    /// properties, server roles, permissions and script.
    /// </summary>
    public sealed class LoginTrl : LhsObjectTrl, ITrlObject
    {
        private const string TypeQuery = "SELECT type AS Type, is_disabled AS IsDisabled FROM sys.server_principals WHERE name = @LoginName";

        public LoginTrl(string trl, IConnection conn, LoginTrlData data)
            : base(trl, conn)
        {
            // When data is null, nothing is cached and the data comes from GenerateData.
            if (data != null)
                CacheData(data);
        }

        /// <summary>Without list data the login's type is read from the server.</summary>
        protected override object GenerateData
        {
            get
            {
                LoginTrlData data = new LoginTrlData(Connection);
                FastTable table = ((Connection)Connection).QueryTable(TypeQuery, new SqlParameter("@LoginName", Parser.Schema));
                // When no login matches, the data keeps its initial values instead of failing.
                if (table.Rows.Count > 0)
                {
                    data.LoginType = table.Rows[0]["Type"].ToString();
                    // The server stores a disabled flag, so Enabled is its negation.
                    data.Enabled = !System.Convert.ToBoolean(table.Rows[0]["IsDisabled"]);
                }
                return data;
            }
        }

        public LoginTrlData TrlData
        {
            // The cast relies on the data being a LoginTrlData, which both the constructor and
            // GenerateData provide.
            get { return (LoginTrlData)Data; }
        }

        public override string Name
        {
            get { return Parser.Schema; }
            set { base.Name = value; }
        }

        public string FilterName
        {
            get { return Name; }
        }

        public override string DisplayName
        {
            get { return Name; }
        }

        /// <summary>A Windows group login.</summary>
        public bool IsGroupLogin
        {
            // In sys.server_principals, type G marks a group login.
            get { return TrlData.LoginType == "G"; }
        }

        protected override int GetImageIndex()
        {
            return 428;
        }

        protected override TrlCollection GetListOfTrls()
        {
            // The properties and permissions tabs append a fixed suffix to this location, while
            // the server-roles tab builds its own location from the login name.
            return new TrlCollection
            {
                new LoginPropertiesTrl(Location + "/PROPERTIES", Connection),
                new LoginServerRolesTrl(LoginServerRolesTrl.GetTrlLocation(Connection, Name), Connection),
                new ObjectPermissionsTrl(Location + "/PERMISSIONS", Connection, "TS20.chm", @"Logins\Define_Login_Properties.htm"),
                LoginObjectScriptTrl.GetLoginObjectScriptTrl(Location, Connection)
            };
        }

        public static string GetTrlLocation(IConnection conn, string loginName)
        {
            return new TrlParser(conn.TypeTrl) { Type = "LOGIN", Schema = loginName }.Trl;
        }

        public static LoginTrl GetTrl(IConnection conn, string loginName)
        {
            return new LoginTrl(GetTrlLocation(conn, loginName), conn, null);
        }
    }
}
