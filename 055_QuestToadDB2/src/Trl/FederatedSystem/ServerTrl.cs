/*
 * Represents one federated server node in the DB2 object tree. It supplies the server's child
 * nodes (options, nicknames, user, type and function mappings, grants, script history), its
 * caption, and its DROP SERVER statement. The grants child is a ShowListTrl that runs the static
 * privileges query bound to the server name. When results arrive, ServerPrivilegesQueryDone
 * relabels and condenses them. Init must run before CreateServerGrantsTrl, because the query
 * object it assigns is only built there.
 */
using System;
using System.Linq;
using Quest.FastData;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    public sealed class ServerTrl : DB2ObjectTrl, ITrlSource, ITrlDrop
    {
        #region Private Fields
        /// <summary>
        /// Shared by every grants list. It stays null until Init runs, and CreateServerGrantsTrl
        /// copies whatever it holds at call time.
        /// </summary>
        private static Sql _sqlServerPrivileges;
        #endregion Private Fields

        public ServerTrl(string trl, IConnection conn) : base(trl, conn)
        {
            ImageIndex = 621;
        }

        /// <summary>
        /// Each child URI is this node's Location plus a fixed suffix, so every child stays under
        /// the server's URI. The array order is the order of the returned collection.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            ServerOptionsTrl optionsFull = new ServerOptionsTrl(Location + "/OPTIONS", Connection);
            ServerNicknameListTrl nickNameFull = new ServerNicknameListTrl(Location + "/NICKNAMES", Connection);
            UserServerMappingListTrl userMapping = new UserServerMappingListTrl(Location + "/USERMAPPING", Connection);
            TypeServerMappingListTrl typeMapping = new TypeServerMappingListTrl(Location + "/TYPEMAPPING", Connection);
            FunctionServerMappingListTrl functionMapping = new FunctionServerMappingListTrl(Location + "/FUNCTIONMAPPING", Connection);
            ITrl grants = CreateServerGrantsTrl(Location + "/GRANTS", Connection, Description);

            TrlCollection trls = new TrlCollection(new ITrl[] {
                optionsFull,
                nickNameFull,
                userMapping,
                typeMapping,
                functionMapping,
                grants,
                DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
            });
            return trls;
        }

        /// <summary>
        /// Static, so a grants list can be built from a URI alone. The server name for the query's
        /// single ? comes from the URI's DatabaseObject, not from Extra as in Description.
        /// </summary>
        public static ITrl CreateServerGrantsTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl sql = new ShowListTrl(uri, conn, ObjectGrantsViewControl.CreateControl, ObjectGrantsViewControl.CreateChildTrl);
            TrlParser parser = new TrlParser(uri);
            sql.Sql = _sqlServerPrivileges;
            sql.Name = GlobalString.Grants;
            sql.Description = description;
            sql.HelpFile = "Toad.chm";
            sql.HelpTopic = "1003";
            sql.Parameters = new object[] { parser.DatabaseObject };
            sql.QueryDone += ServerPrivilegesQueryDone;

            return sql;
        }

        public override string Description
        {
            get
            {
                TrlParser parser = new TrlParser(Location);

                // Uses the second Extra entry when Extra has more than one; otherwise it falls
                // back to DatabaseObject. For example, a null or one-entry Extra yields
                // DatabaseObject.
                return Global.GetString("Server {0}", (parser.Extra != null && parser.Extra.Count() > 1 ? parser.Extra[1] : parser.DatabaseObject));
            }
            // The setter ignores assignments, so the caption always follows Location.
            set { }
        }

        public static string GetHelpTopic(IConnection connection)
        {
            return "1003";

        }

        /// <summary>
        /// Dresses up the grants results.
        /// </summary>
        public static void ServerPrivilegesQueryDone(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);

            if (table == null)
            {
                return;
            }
            TrlUtil.SetColumnCaption(table, "GRANTEE", DB2Captions.Grantee);
            TrlUtil.SetColumnCaption(table, "TYPE", DB2Captions.Type);
            TrlUtil.SetColumnCaption(table, "GRANTOR", DB2Captions.Grantor);
            TrlUtil.SetColumnCaption(table, "PASSTHRU", DB2Captions.Passthru);

            // Condensing runs only for ShowListTrl senders. Other senders keep one row per grant
            // but still get the value replacements below.
            if (sender is ShowListTrl)
            {
                DBUtil.CondenseGrants(table, true);
            }
            DBUtil.ReplaceGrant(table, new string[] { "PASSTHRU" });
            DBUtil.ReplaceUGtoUserGroup(table, new string[] { "TYPE" });
        }

        public static void Init()
        {
            // PassThru is the literal 'Y' in each returned row, and ReplaceGrant rewrites it
            // later. The ? takes the server name bound in CreateServerGrantsTrl.
            _sqlServerPrivileges = new Sql(typeof(ServerTrl), "ShowServerAuth", "Show Server Auth",
@"
select Grantee, GranteeType as Type, 'Y' as PassThru, Grantor 
from SysCat.PassThruAuth 
where ServerName = ? 
for fetch only with UR", "DB2", "8.1");
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        public override bool InSchema
        {
            get { return false; }
        }

        #region ITrlDrop Members
        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(Location);
            // Trims the name before quoting it, then appends the configured statement terminator.
            // For example, 'SRV1 ' becomes DROP SERVER followed by the quoted SRV1 and the
            // terminator.
            return "DROP SERVER " + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }
        #endregion
    }
}
