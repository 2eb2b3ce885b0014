/*
 * Represents a DB2 user or group node: it supplies its display text and icon, its tree of
 * privilege child nodes, and the script that revokes its grants and drops it. The constructor and
 * Description both read the node type from the location string. CreateTlrCollection builds a
 * different set of children for DB2 connections, gated by version and federation, than for other
 * connection types. GetDropSql borrows a connection without a transaction, drives the scripter
 * through it, and always releases it.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.ScriptQueries;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Trl.Security
{
    /// <summary>
    /// This class implements the <see cref="ITrl"/> interface.
    /// </summary>
    /// <remarks>
    /// Represents a user Trl.
    /// </remarks>
    public sealed class UserTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {

        /// <summary>
        /// Default constructor for <see cref="UserTrl"/>.
        /// </summary>
        /// <param name="trl">Trl string that gets passed to the base class <see cref="DB2ObjectTrl"/>.</param>
        /// <param name="conn">A <see cref="Connection"/> object.</param>
        public UserTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // The type token in the location decides the icon. Any type other than USER or GROUP
            // leaves ImageIndex at its inherited value.
            TrlParser parser = new TrlParser(trl);
            switch (parser.Type)
            {
                case "USER":
                    ImageIndex = 114;
                    break;
                case "GROUP":
                    ImageIndex = 103;
                    // Only the group named PUBLIC is flagged as a system object.
                    if (Parser.DatabaseObject == "PUBLIC")
                        SystemObject = true;
                    break;
            }
        }

        /// <summary>
        /// The user description.
        /// </summary>
        public override string Description
        {
            get
            {
                // The text is rebuilt from Location on every read, so it always follows the
                // current location. An unrecognized type gives an empty string.
                TrlParser parser = new TrlParser(Location);
                switch (parser.Type)
                {
                    case "USER":
                        return Global.GetString("User {0}", parser.DatabaseObject);
                    case "GROUP":
                        return Global.GetString("Group {0}", parser.DatabaseObject);
                    default:
                        return string.Empty;
                }
            }
            // Assignments are ignored because the text is always derived.
            set
            {
            }
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            // For DB2, children are added in display order, with optional nodes slotted in by
            // version and federation checks. Every other connection type falls through to the
            // fixed list of 17 children in the else branch. Procedure, function and method all use
            // UserSubroutineAuthTrl and differ only in the location suffix.
            if (Connection.Type == "DB2")
            {
                DatabaseVersion ver = Connection.Version;
                TrlCollection children = new TrlCollection();
                children.Add(new Auth.UserDatabaseAuthTrl(Location + "/DATABASE", Connection));
                // Major and minor are compared separately. Version 9.7 passes through Minor 7
                // being at least 5, version 10.1 passes through Major greater than 9, and version
                // 9.1 is excluded.
                if (ver.Major > 9 || (ver.Major == 9 && ver.Minor >= 5))
                    children.Add(new Auth.UserRoleAuthTrl(Location + "/ROLE", Connection));
                // schema table etc
                children.AddRange(new TrlCollection(new Auth.UserSchemaAuthTrl(Location + "/SCHEMA", Connection),
                              new Auth.UserTableAuthTrl(Location + "/TABLE", Connection),
                              new Auth.UserMQTableAuthTrl(Location + "/MQTABLE", Connection),
                              new Auth.UserCGTTableAuthTrl(Location + "/CGTTABLE", Connection)));
                // Nickname privileges appear only on federated instances. The same check later
                // gates the server node.
                if (((DB2ToadConnection)Connection).IsDB2Federated())
                    children.Add(new Auth.UserNicknameAuthTrl(Location + "/NICKNAME", Connection));
                children.AddRange(new TrlCollection(new Auth.UserIndexAuthTrl(Location + "/INDEX", Connection),
                              new Auth.UserViewAuthTrl(Location + "/VIEW", Connection), 
                              new Auth.UserTablespaceAuthTrl(Location + "/TABLESPACE", Connection),
                              new Auth.UserSubroutineAuthTrl(Location + "/PROCEDURE", Connection), 
                              new Auth.UserSubroutineAuthTrl(Location + "/FUNCTION", Connection),
                              new Auth.UserSubroutineAuthTrl(Location + "/METHOD", Connection),
                              new Auth.UserPackageAuthTrl(Location + "/PACKAGE", Connection),
                              new Auth.UserSequenceAuthTrl(Location + "/SEQUENCE", Connection)));
                if (((DB2ToadConnection)Connection).IsDB2Federated())
                    children.Add(new Auth.UserServerAuthTrl(Location + "/SERVER", Connection));
                // Module needs V97 or later. Workload, security label and session user each need
                // V95 or later.
                if (Connection.Version >= Constants.Versions.V97)
                    children.Add(new Auth.UserModuleAuthTrl(Location + "/MODULE", Connection));
                if (Connection.Version >= Constants.Versions.V95)
                    children.Add(new Auth.UserWorkloadAuthTrl(Location + "/WORKLOAD", Connection));
                if (Connection.Version >= Constants.Versions.V95)
                    children.Add(new Auth.UserSecurityLabelAuthTrl(Location + "/SECURITYLABEL", Connection));
                if (Connection.Version >= Constants.Versions.V95)
                    children.Add(new Auth.UserSessionUserAuthTrl(Location + "/SESSIONUSER", Connection));
                // Script history is appended last, after all privilege nodes.
                children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

                return children;
            }
            // this is for DB2ZOS
            else return new TrlCollection(new Auth.UserSubsystemAuthTrlZOS    (Location + "/SUBSYSTEM",     Connection),
                                          new Auth.UserStogroupAuthTrlZOS     (Location + "/STORAGEGROUP",  Connection),
                                          new Auth.UserBufferpoolAuthTrlZOS   (Location + "/BUFFERPOOL",    Connection),
                                          new Auth.UserDatabaseAuthTrl        (Location + "/DATABASE",      Connection),
                                          new Auth.UserTablespaceAuthTrl      (Location + "/TABLESPACE",    Connection),
                                          new Auth.UserSchemaAuthTrl          (Location + "/SCHEMA",        Connection),
                                          new Auth.UserTableAuthTrl           (Location + "/TABLE",         Connection),
                                          new Auth.UserMQTableAuthTrl         (Location + "/MQTABLE",       Connection),
                                          new Auth.UserViewAuthTrl            (Location + "/VIEW",          Connection),
                                          new Auth.UserCollectionAuthTrl      (Location + "/COLLECTION",    Connection),
                                          new Auth.UserDistinctTypeAuthTrlZOS (Location + "/DISTINCTTYPE",  Connection),
                                          new Auth.UserSubroutineAuthTrl      (Location + "/PROCEDURE",     Connection),
                                          new Auth.UserSubroutineAuthTrl      (Location + "/FUNCTION",      Connection),
                                          new Auth.UserPackageAuthTrl         (Location + "/PACKAGE",       Connection),
                                          new Auth.UserPlanAuthTrlZOS         (Location + "/PLAN",          Connection),
                                          new Auth.UserSequenceAuthTrl        (Location + "/SEQUENCE",      Connection),
                                          DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                                         );
        }

        /// <summary>
        /// Users do not belong to schemas.
        /// </summary>
        public override bool InSchema
        {
            // Always false, whatever the location.
            get { return false; }
        }

        #region ITrlDrop Members

        /// <summary>
        /// Generates the sql drop script for the object.
        /// </summary>
        /// <param name="optons">Scripter options.</param>
        /// <returns>The drop script.</returns>
        public string GetDropSql(object optons)
        {
            string sqlDrop;
            // The parser supplies the USER or GROUP type that chooses the scripter node class.
            TrlParser parser = new TrlParser(Location);
            DB2Scripter.Factory scripter = new DB2Scripter.Factory();
            // The connection is acquired before the try block and released in finally, so it is
            // returned even if scripting throws.
            IDbConnection conn = ((Connection)Connection).DbWithoutTransaction();
            try
            {
                // Rolls the borrowed connection back before the scripter uses it, so no pending
                // work on it carries into the catalog reads.
                Connection.RollbackConnection(conn);
                scripter.SetConnection(conn, true);
                scripter.PLSettings.SetOption(ScripterOptionInd.AllowReset, true);
                scripter.PLSettings.SetOption(ScripterOptionInd.StatementTerminator, DB2Settings.Instance.StatementTerminator);
                scripter.PLSettings.SetOption(ScripterOptionInd.DropDependentObjectsWithForceDropOption, true);

                // The node is looked up by the identifier derived from this node. It is then cast
                // to the user or group class for the connection type and has all its permissions
                // revoked, so the drop script also carries those revokes.
                NodeId id = Quest.Toad.DB2.ScriptGeneration.CNSScripterAdapter.GetCnsIdentifier(this);
                if (Connection.Type == "DB2")
                {
                    if (parser.Type == "USER")
                    {
                        CNS2User_UDB user = (CNS2User_UDB)scripter.CreateAddNode(id);
                        user.PermissionRevokeAll();
                    }
                    else
                    {
                        CNS2Group_UDB user = (CNS2Group_UDB)scripter.CreateAddNode(id);
                        user.PermissionRevokeAll();
                    }
                    // On DB2, both the user and group paths script the drop from the same id.
                    // Other connection types use the user class only.
                    sqlDrop = scripter.ScriptDrop(id);
                }
                else
                {
                    CNS2User_ZOS user = (CNS2User_ZOS)scripter.CreateAddNode(id);
                    user.PermissionRevokeAll();
                    sqlDrop = scripter.ScriptDrop(id);
                }

            }
            finally
            {
                Connection.Release(conn);
            }

            return sqlDrop;
        }

        #endregion
    }
}
