/*
 * Represents a single DB2 role in the object tree. CreateTlrCollection builds the role's child
 * nodes. It picks a LUW or a z/OS set of authority views by connection type, and on LUW it adds
 * some nodes only when the server is federated or new enough. GetDropSql builds the statement that
 * drops the role, and EncapsulateData wraps loaded data in an AccessObjectCache tied to this role.
 */
using System.Windows.Forms;
using Quest.Toad.DB2.Trl.Security.Auth;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security
{
    public sealed class RoleTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        public RoleTrl(string trl, IConnection conn) : base(trl, conn)
        {
            // Same image index that RoleListTrl passes for its list.
            ImageIndex = 104;
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            // Any connection type other than "DB2" takes the z/OS branch below.
            if (Connection.Type == "DB2")
            {
                // The list is built in steps so that optional nodes land between the fixed ones:
                // nicknames after MQ tables, servers after sequences.
                TrlCollection children = new TrlCollection();
                children.AddRange(new TrlCollection(
                    new RolePropertyTrl(Location + "/PROPERTIES", Connection),
                    new UserDatabaseAuthTrl(Location + "/DATABASE", Connection),
                    new UserRoleAuthTrl(Location + "/ROLE", Connection),
                    new UserSchemaAuthTrl(Location + "/SCHEMA", Connection),
                    new UserTableAuthTrl(Location + "/TABLE", Connection),
                    new UserMQTableAuthTrl(Location + "/MQTABLE", Connection)
                ));
                // The cast requires the LUW connection to be of the cast-to type; any other type
                // throws InvalidCastException here and again at the server check.
                if (((DB2ToadConnection) Connection).IsDB2Federated())
                {
                    children.Add(new UserNicknameAuthTrl(Location + "/NICKNAME", Connection));
                }
                // The same UserSubroutineAuthTrl class serves procedures, functions and methods,
                // which are told apart only by the last location segment.
                children.AddRange(new TrlCollection(
                    new UserIndexAuthTrl(Location + "/INDEX", Connection),
                    new UserViewAuthTrl(Location + "/VIEW", Connection),
                    new UserTablespaceAuthTrl(Location + "/TABLESPACE", Connection),
                    new UserSubroutineAuthTrl(Location + "/PROCEDURE", Connection),
                    new UserSubroutineAuthTrl(Location + "/FUNCTION", Connection),
                    new UserSubroutineAuthTrl(Location + "/METHOD", Connection),
                    new UserPackageAuthTrl(Location + "/PACKAGE", Connection),
                    new UserSequenceAuthTrl(Location + "/SEQUENCE", Connection)
                    ));
                if (((DB2ToadConnection)Connection).IsDB2Federated())
                {
                    children.Add(new UserServerAuthTrl(Location + "/SERVER", Connection));
                }
                // Each version gate is checked on its own. At or above V97 the module node is
                // added; at or above V95 the workload, security label and session user nodes are
                // added.
                if (Connection.Version >= Constants.Versions.V97)
                {
                    children.Add(new UserModuleAuthTrl(Location + "/MODULE", Connection));                    
                }
                if (Connection.Version >= Constants.Versions.V95)
                {
                    children.Add(new UserWorkloadAuthTrl(Location + "/WORKLOAD", Connection));
                    children.Add(new UserSecurityLabelAuthTrl(Location + "/SECURITYLABEL", Connection));
                    children.Add(new UserSessionUserAuthTrl(Location + "/SESSIONUSER", Connection));
                }

                // The grants script and script history nodes always close the LUW list.
                children.Add(new RoleGrantsScriptTrl(Location + "/GRANTSSCRIPT", Connection));
                children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
                return children;
            }
            else
            {
                // z/OS adds contexts, subsystem, storage group, buffer pool, collection, distinct
                // type and plan nodes, and has no federation or version checks.
                return new TrlCollection(
                    new RolePropertyTrl(Location + "/PROPERTIES", Connection),
                    new RoleContextsTrl(Location + "/CONTEXTS", Connection),
                    new UserSubsystemAuthTrlZOS(Location + "/SUBSYSTEM", Connection),
                    new UserStogroupAuthTrlZOS(Location + "/STORAGEGROUP", Connection),
                    new UserBufferpoolAuthTrlZOS(Location + "/BUFFERPOOL", Connection),
                    new UserDatabaseAuthTrl(Location + "/DATABASE", Connection),
                    new UserTablespaceAuthTrl(Location + "/TABLESPACE", Connection),
                    new UserSchemaAuthTrl(Location + "/SCHEMA", Connection),
                    new UserTableAuthTrl(Location + "/TABLE", Connection),
                    new UserMQTableAuthTrl(Location + "/MQTABLE", Connection),
                    new UserViewAuthTrl(Location + "/VIEW", Connection),
                    new UserCollectionAuthTrl(Location + "/COLLECTION", Connection),
                    new UserDistinctTypeAuthTrlZOS(Location + "/DISTINCTTYPE", Connection),
                    new UserSubroutineAuthTrl(Location + "/PROCEDURE", Connection),
                    new UserSubroutineAuthTrl(Location + "/FUNCTION", Connection),
                    new UserPackageAuthTrl(Location + "/PACKAGE", Connection),
                    new UserPlanAuthTrlZOS(Location + "/PLAN", Connection),
                    new UserSequenceAuthTrl(Location + "/SEQUENCE", Connection),
                    new RoleGrantsScriptTrl(Location + "/GRANTSSCRIPT", Connection),
                    DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                );
            }
        }

        /// <summary>
        /// Roles are not schema objects; RoleListTrl's factory likewise ignores the schema.
        /// </summary>
        public override bool InSchema => false;

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // options is unused. The trimmed object name goes through DoubleQuote and is followed
            // by the configured statement terminator, so a location ending in "ANALYST " drops the
            // quoted ANALYST.
            return "DROP ROLE " + DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        #endregion
    }

    
}
