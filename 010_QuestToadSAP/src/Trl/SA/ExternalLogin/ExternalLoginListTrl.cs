/*
 * Lists the external logins of the server, one node per row of SYS.SYSEXTERNLOGIN that matches
 * both a server and a user. Init fills two static queries over SYS.SYSEXTERNLOGIN joined to
 * SYS.SYSSERVER and SYS.SYSUSER: the list query this class runs, and a public lookup for one login
 * filtered by user and server name. CreateTrl copies each row into an ExternalLoginData and hands
 * it to a new ExternalLoginTrl along with the user name. The list reports InSchema as false and
 * supports scheduled jobs.
 */
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.ExternalLogin
{
    public sealed class ExternalLoginListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable, ISupportScheduleJob
    {
        private static readonly Sql _externalLoginListTrl = new Sql(typeof(ExternalLoginListTrl),
                                                                   "External Logins",
                                                                   "List of External Logins");

        /// <summary>
        /// Takes two parameters, the user name and then the server name, in the order of its
        /// placeholders.
        /// </summary>
        public static readonly Sql _externalLoginInfoTrl = new Sql(typeof(ExternalLoginListTrl),
                                                                      "External Login Info",
                                                                      "Information for a External Login");


        /// <summary>
        /// Passes no database name; InSchema is also false for this list.
        /// </summary>
        public ExternalLoginListTrl(IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ExternalLoginListTrl), null, null, null, null, conn), conn)
        {
            Sql = _externalLoginListTrl;
        }

        /// <summary>
        /// Unlike ExternalEnvironmentListTrl, only null is checked here; TryParse leaves an id at 0
        /// when its text does not parse, so an empty value gives 0.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            var userID = 0;
            var userName = string.Empty;

            var srvID = 0;
            var srvName = string.Empty;
            var srvClass = string.Empty;

            var remoteLogin = string.Empty;

            if (row["user_id"] != null)
            {
                int.TryParse(row["user_id"].ToString(), out userID);
            }
            if (row["user_name"] != null)
            {
                userName = row["user_name"].ToString();
            }
            if (row["srvid"] != null)
            {
                int.TryParse(row["srvid"].ToString(), out srvID);
            }
            if (row["srvname"] != null)
            {
                srvName = row["srvname"].ToString();
            }
            if (row["srvclass"] != null)
            {
                srvClass = row["srvclass"].ToString();
            }
            if (row["remote_login"] != null)
            {
                remoteLogin = row["remote_login"].ToString();
            }
            var extExternData = new ExternalLoginData
            {
                ServerID = srvID,
                ServerName = srvName,
                ServerClass = srvClass,

                UserID = userID,
                UserName = userName,
                ServerLogin = remoteLogin
            };

            // The user name is the node's identifying string; the server lives only in the
            // ExternalLoginData, so logins for one user on two servers differ only there.
            return new ExternalLoginTrl(Connection, userName, extExternData);
        }

        public static void Init()
        {
            var sql = new StringBuilder();
            // Inner joins drop any login whose server or user row is missing; results are ordered
            // by server name, then user name.
            sql.Append("SELECT el.srvid,\r\n        ss.srvname,\r\n        ss.srvclass,\r\n        el.user_id,\r\n        su.user_name,\r\n        el.remote_login\r\n        FROM SYS.SYSEXTERNLOGIN el\r\n        JOIN SYS.SYSSERVER ss\r\n          ON ss.srvid = el.srvid\r\n        JOIN SYS.SYSUSER su\r\n          ON su.user_id = el.user_id\r\n        ORDER BY ss.srvname, su.user_name");

            _externalLoginListTrl.Add(sql.ToString(), "IQ", "12.7.0");
            _externalLoginListTrl.Add(sql.ToString(), "SQLAnywhere", "9.0.0");

            var infoSql = new StringBuilder();
            // Same select list as the list query, narrowed to one user and one server, which
            // together pick out a single login.
            infoSql.Append("SELECT el.srvid,\r\n        ss.srvname,\r\n        ss.srvclass,\r\n        el.user_id,\r\n        su.user_name,\r\n        el.remote_login\r\n        FROM SYS.SYSEXTERNLOGIN el\r\n        JOIN SYS.SYSSERVER ss\r\n          ON ss.srvid = el.srvid\r\n        JOIN SYS.SYSUSER su\r\n          ON su.user_id = el.user_id\r\n        WHERE su.user_name = {{StringQuote(?)}} and ss.srvname = {{StringQuote(?)}}");

            // Both queries are registered for IQ and SQL Anywhere, with a separate version string
            // per server type.
            _externalLoginInfoTrl.Add(infoSql.ToString(), "IQ", "12.7.0");
            _externalLoginInfoTrl.Add(infoSql.ToString(), "SQLAnywhere", "9.0.0");
        }

        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public int ImageIndex
        {
            get { return (int)ImageEnum.DLL; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("External Logins"); }
        }

        public override string Name
        {
            get { return Global.GetString("External Logins"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Each key is a result column position in the list query: 0 srvid, 1 srvname, 2
                // srvclass, 3 user_id, 5 remote_login; position 4, user_name, is left out because
                // it already names the node. Only Server Name passes true.
                return new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("Server ID"), "0", false),
                    new SimpleExtraColumn(Global.GetString("Server Name"), "1", true),
                    new SimpleExtraColumn(Global.GetString("Server Class"), "2", false),
                    new SimpleExtraColumn(Global.GetString("User ID"), "3", false),
                    new SimpleExtraColumn(Global.GetString("Remote Login"), "5", false),
                };
            }
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
