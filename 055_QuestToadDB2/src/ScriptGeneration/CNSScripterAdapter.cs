/*
 * Turns a TRL object description into a scripter node identifier and asks the DB2 scripter factory
 * for the node that produces that object's DDL. GetCnsIdentifier reads the parser's type, schema,
 * object name and Extra array, maps the type string through SwitchToSQLObject and the connection
 * type through SwitchDatabaseType, and builds a NodeId path whose levels depend on the object kind
 * and the DB2 platform. GetCnsNode then borrows a database connection, applies the general and
 * per-type factory settings, fetches the node and releases the connection in a finally block. The
 * class holds no state, and each call works on a new or caller-supplied factory.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.ScriptGeneration
{
    /// <summary>
    /// Wrapper for using the CNSScripter in TOAD
    /// </summary>
    public static class CNSScripterAdapter
    {
        /// <summary>
        /// Generates the DDL for the specified node.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="trl">Script to generate into DDL.</param>
        /// <returns>The object for manipulating the generated DDL.</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static T GetCnsNode <T>(ITrl trl) where T : CNS2Node
        {
            // A new factory is built on every call. GetCnsIdentifier can return null for some
            // object kinds with no Extra data, and the overload below then throws
            // ArgumentNullException for cnsIdentifier.
            return GetCnsNode<T>(trl.Connection, GetCnsIdentifier(trl), new DB2Scripter.Factory());
        }

        ///<summary>Generate the script from the cns</summary>
        ///<param name="connection">The current database connection</param>
        ///<param name="cnsIdentifier">The cns identifier for the object whose ddl we wish to generate</param>
        ///<param name="factory">The script factory to use</param>
        ///<returns>The node of the script we have generated</returns>
        ///<exception cref="ArgumentNullException">Connection or id is null</exception>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static T GetCnsNode<T>(IConnection connection, NodeId cnsIdentifier, DB2Scripter.Factory factory) where T : CNS2Node
        {
            // Both checks run before a connection is borrowed, so a failed check leaves nothing to
            // release.
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            if (cnsIdentifier == null)
            {
                throw new ArgumentNullException("cnsIdentifier");
            }

            // The connection borrowed here is handed back through Release in the finally block, so
            // it is returned on success, on a missing object and on any other exception.
            IDbConnection conn = connection.Db();

            try
            {
                factory.SetConnection(conn, false);  // Set the current database connection

                // The general settings come first and the per-type settings second, so the option
                // set for constraints is the last one written before GetNode runs.
                DDLScriptAdapter.setFactorySettings(factory, connection);
                SetObjectSpecificSettings(factory, cnsIdentifier);

                // The cast is a plain runtime cast, so asking for a T that does not match the node
                // the factory returns throws InvalidCastException rather than returning null.
                return (T) factory.GetNode(cnsIdentifier, false);
            }
            catch (UnableToFindSqlObjectException)
            {
                // A missing database object is reported to the caller as a null result instead of
                // an exception.
                return null;
            }
            finally
            {
                connection.Release(conn);
            }
        }

        /// <summary>
        /// Only the four constraint kinds change the factory here; every other kind leaves its
        /// settings as the general settings left them.
        /// </summary>
        private static void SetObjectSpecificSettings(DB2Scripter.Factory factory, NodeId cnsIdentifier)
        {
            switch (cnsIdentifier.Type)
            {
                case SQLObject.PrimaryKey:
                case SQLObject.UniqueConstraint:
                case SQLObject.ForeignKey:
                case SQLObject.Check:
                    // Constraints are scripted as stand-alone ALTER TABLE statements instead of
                    // inside their table's definition.
                    factory.PLSettings.SetOption(ScripterOptionInd.UseAlterTableStatementForStandAloneObjectScripts, true);
                    break;
            }
        }

        /// <summary>
        /// Switches the database type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// The currently switched database type.
        /// </returns>
        public static DBInd SwitchDatabaseType(string type)
        {
            // The match is exact and case-sensitive: "DB2" maps to LUW and "DB2ZOS" to DB2ZOS. Any
            // other string, including null, yields the enum's default value.
            switch (type)
            {
                case "DB2":
                    return DBInd.LUW;
                case "DB2ZOS":
                    return DBInd.DB2ZOS;
                default:
                    return default(DBInd);
            }
        }

        /// <summary>
        /// Switches to SQLObject.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <returns>The SQLObject resulting from the switch.</returns>
        public static SQLObject SwitchToSQLObject(ITrlParser parser)
        {
            // Only a CONSTRAINT with at least two Extra entries is resolved here, using the
            // one-letter code in Extra[1]. For example, Type "CONSTRAINT" with Extra {"Y", "F"}
            // gives ForeignKey. A CONSTRAINT with fewer entries falls through to the string
            // overload, which returns the generic Constraint kind.
            if (parser.Type == "CONSTRAINT" && parser.Extra != null && parser.Extra.Length >= 2)  // Extra[0] = Inline or not, Extra[1] = constraint type
            {
                switch (parser.Extra[1])
                {
                    case "P":
                        return SQLObject.PrimaryKey;
                    case "F":
                        return SQLObject.ForeignKey;
                    case "U":
                        return SQLObject.UniqueConstraint;
                    case "K":
                    // The codes "K" and "I" both map to Check.
                    case "I":
                        return SQLObject.Check;
                }
                // This also covers a null Extra[1], because a null string matches no case.
                throw new ArgumentException("ConstraintTrl constructor: Unknown constraint type.");
            }
            else
            {
                return SwitchToSQLObject(parser.Type);
            }
        }

        /// <summary>
        /// Switches to SQLObject.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The SQLObject resulting from the switch.</returns>
        public static SQLObject SwitchToSQLObject(string type)
        {
            // The match is exact and case-sensitive, so "table" in lower case reaches the
            // NotSupportedException at the end instead of mapping to Table.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            switch (type)
            {
                // Both "LUWDATABASE" and "DATABASE" map to Database.
                case "LUWDATABASE":
                    return SQLObject.Database;
                case "SERVER":
                    return SQLObject.Server;
                case "DISTINCTTYPE":
                    return SQLObject.DistinctType;
                case "ARRAYTYPE":
                case "ASSOCIATIVEARRAYTYPE":
                    return SQLObject.ArrayType;
                case "TABLESPACE":
                    return SQLObject.TableSpace;
                // All six table variants share the Table kind, so the NodeId built later does not
                // tell them apart.
                case "TABLE":
                case "MQTABLE":
                case "AUXTABLE":
                case "CGTTABLE":
                case "CLONETABLE":
                case "EXTTABLE":
                    return SQLObject.Table;
                case "INDEX":
                    return SQLObject.DB2Index;
                case "MODULE":
                    return SQLObject.Module;
                case "BUFFERPOOL":
                case "BUFFER":
                    return SQLObject.DB2Buffer;
                case "STRUCTUREDTYPE":
                    return SQLObject.StructuredType;
                case "SYNONYM":
                    return SQLObject.Synonym;
                case "SCHEMA":
                    return SQLObject.Schema;
                case "KEYPRIMARY":
                    return SQLObject.PrimaryKey;
                case "KEYUNIQUE":
                    return SQLObject.UniqueConstraint;
                case "KEYFOREIGN":
                    return SQLObject.ForeignKey;
                case "CHECK":
                    return SQLObject.Check;
                case "CONSTRAINT":
                    return SQLObject.Constraint;
                case "VIEW":
                    return SQLObject.DB2View;
                case "SEQUENCE":
                    return SQLObject.Sequence;
                case "DATABASE":
                    return SQLObject.Database;
                case "NICKNAME":
                    return SQLObject.Nickname;
                case "FUNCTION":
                    return SQLObject.Routine;
                case "PROCEDURE":
                    return SQLObject.Procedure;
                case "ALIAS":
                    return SQLObject.Alias;
                case "TRIGGER":
                    return SQLObject.DB2Trigger;
                case "USER":
                    return SQLObject.User;
                case "GROUP":
                    return SQLObject.Group;
                case "ROLE":
                    return SQLObject.Role;
                case "COLLECTION":
                    return SQLObject.Collection;
                case "WRAPPER":
                    return SQLObject.Wrapper;
                case "STORAGEGROUP":
                    return SQLObject.StorageGroup;
                case "DBPARTITIONGROUP":
                    return SQLObject.DBPartitionGroup;
                case "PACKAGE":
                    return SQLObject.Package;
                case "PLAN":
                    return SQLObject.Plan;
                case "EVENTMONITOR":
                    return SQLObject.EventMonitor;
                case "FUNCTIONMAPPING":
                    return SQLObject.FunctionMapping;
                case "TYPEMAPPING":
                    return SQLObject.TypeMapping;
                case "USERMAPPING":
                    return SQLObject.UserMapping;
                case "THRESHOLD":
                    return SQLObject.Threshold;
                case "WORKLOAD":
                    return SQLObject.Workload;
                case "HISTOGRAM":
                    return SQLObject.HistogramTemplate;
                case "SERVICECLASS":
                    return SQLObject.ServiceClass;
                case "WORKACTIONSET":
                    return SQLObject.WorkActionSet;
                case "WORKCLASSSET":
                    return SQLObject.WorkClassSet;
                case "CURSORTYPE":
                    return SQLObject.CursorType;
                case "ROWTYPE":
                    return SQLObject.RowType;
                case "SECURITYLABELCOMPONENT":
                    return SQLObject.SecurityLabelComponent;
                case "SECURITYPOLICY":
                    return SQLObject.SecurityPolicy;
                case "SECURITYLABEL":
                    return SQLObject.SecurityLabel;
                case "TRUSTEDCONTEXT":
                    return SQLObject.TrustedContext;
                case "AUDITPOLICY":
                    return SQLObject.AuditPolicy;
                case "MASK":
                    return SQLObject.MASK;
                case "ROWPERMISSION":
                    return SQLObject.RowPermission;
                case "TRANSFORM":
                    return SQLObject.Transform;
                case "VARIABLE":
                    return SQLObject.Variable;
                case "INDEXEXTENSION":
                    return SQLObject.IndexExtension;
                case "PLSQLPACKAGE":
                    return SQLObject.PLSQLPackage;
                case "USAGELIST":
                    return SQLObject.UsageList;
            }
            // Every unlisted type string ends here. Callers such as GetCnsIdentifier do not catch
            // this exception.
            throw new NotSupportedException("Cannot switch type " + type);
        }

        /// <summary>
        /// Switches the CNS identifier.
        /// </summary>
        /// <param name="trl">The TRL.</param>
        /// <returns>The CNS identifier.</returns>
        public static NodeId GetCnsIdentifier(ITrl trl)
        {
            return GetCnsIdentifier(trl.Connection, trl.Parser);
        }

        /// <summary>
        /// Gets the CNS identifier.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parser">The parser.</param>
        /// <returns>The CNS identifier.</returns>
        public static NodeId GetCnsIdentifier(IConnection connection, ITrlParser parser)
        {
            // The kind is resolved first because the switch below picks the shape of the
            // identifier from it. An unsupported type throws here, before any other work.
            SQLObject cnsType = SwitchToSQLObject(parser);
            // The placeholder schema value is turned into null, so the checks below treat it the
            // same as having no schema.
            string schema = parser.Schema != "QUEST_SCHEMA_PLACE_HOLDER" ? parser.Schema : null;
            // A blank or whitespace object name becomes a single space, so dbObject is never null
            // or empty in the paths built below.
            string dbObject = string.IsNullOrWhiteSpace(parser.DatabaseObject) ? " " : parser.DatabaseObject;
            // The platform decides several shapes below, such as module levels on LUW and
            // collection or database parents on DB2ZOS.
            DBInd dbType = SwitchDatabaseType(connection.Type);
            switch (cnsType)
            {
                // Security labels are nested under their security policy, whose name is read from
                // Extra[0]. Without Extra there is no parent, and null is returned.
                case SQLObject.SecurityLabel:
                    if (parser.Extra != null)
                    {
                        return NodeId.Create(parser.Extra[0], SQLObject.SecurityPolicy, dbObject, cnsType);
                    }

                    return null;
                // User mappings are nested under their server, whose name is read from Extra[0];
                // without Extra the result is null.
                case SQLObject.UserMapping:
                    if (parser.Extra != null)
                    {
                        return NodeId.Create(parser.Extra[0], SQLObject.Server, dbObject, cnsType);
                    }

                    return null;
                case SQLObject.Alias:
                    if (parser.Extra != null)
                    {
                        // A null Extra[0] gives a plain alias node, optionally under a trimmed
                        // schema.
                        if (parser.Extra[0] == null)
                        {
                            if (string.IsNullOrEmpty(schema))
                            {
                                return NodeId.Create(dbObject, cnsType);
                            }
                            else
                            {
                                return NodeId.Create(schema.TrimEnd(), SQLObject.Schema, dbObject, cnsType);
                            }
                        }
                        // A non-null Extra[0] is passed as an extra part of the alias node. A
                        // placeholder or missing schema leaves out the schema level.
                        if (string.IsNullOrEmpty(schema))
                        {
                            return NodeId.Create(dbObject, cnsType, parser.Extra[0]);
                        }
                        return NodeId.Create(schema.TrimEnd(), SQLObject.Schema)
                            + NodeId.Create(dbObject, cnsType, parser.Extra[0]);
                    }
                    return null;
                case SQLObject.ServiceClass:
                    // A service class with a non-empty Extra[0] is nested under a parent service
                    // class of that name. Otherwise control breaks to the default
                    // schema-plus-object path.
                    if (parser.Extra != null && parser.Extra.Length != 0 && !string.IsNullOrEmpty(parser.Extra[0]))
                    {
                        return NodeId.Create(parser.Extra[0], SQLObject.ServiceClass, dbObject, SQLObject.ServiceClass);
                    }
                    break;
                case SQLObject.PrimaryKey:
                case SQLObject.UniqueConstraint:
                case SQLObject.ForeignKey:
                case SQLObject.Check:
                    {
                        string retCSDBobject = null;
                        SQLObject retCSDBobjecttype = SQLObject.Table;

                        // Extra[0] is taken as the name of the constrained object. The parent is a
                        // Nickname only when Extra has exactly three entries and Extra[2] is "N";
                        // otherwise it is a Table.
                        if (parser.Extra != null && parser.Extra.Length >= 1)
                        {
                            retCSDBobject = parser.Extra[0];
                            retCSDBobjecttype = (parser.Extra.Length == 3 && parser.Extra[2] == "N") ? SQLObject.Nickname : SQLObject.Table;
                        }
                        else
                        {
                            // With no Extra, the parent name is looked up through a constraint
                            // properties TRL built from the parser text.
                            ShowListTrl trl = (ShowListTrl)Toad.DB2.Trl.Constraint.ConstraintTrl.CreateConstraintPropertiesTrl(parser.ToString(), connection, "");

                            if (trl != null)
                            {
                                FastData.FastTable ft = trl.FastTable;
                                // Column 2 of the first row is used as the parent name. If the
                                // lookup returns no rows or no TRL, the name stays null.
                                if (ft.Rows.Count > 0)
                                {
                                    FastData.FastRow fr = ft.Rows[0];
                                    retCSDBobject = fr[2].ToString();
                                }
                            }
                        }

                        // The identifier is built in three levels, schema then parent then
                        // constraint, joined with +. The schema level is used here even when
                        // schema is null.
                        return NodeId.Create(schema, SQLObject.Schema)
                            + NodeId.Create(retCSDBobject, retCSDBobjecttype)
                            + NodeId.Create(dbObject ?? string.Empty, cnsType);
                    }
                case SQLObject.Variable:
                case SQLObject.DistinctType:
                case SQLObject.ArrayType:
                case SQLObject.CursorType:
                case SQLObject.RowType:
                    // On LUW, a non-blank Extra[0] names the module that holds the object, which
                    // adds a Module level between schema and object. In any other case control
                    // breaks to the default path.
                    if (dbType == DBInd.LUW
                        && CoreExtensions.HasExtra(parser)
                        && !string.IsNullOrWhiteSpace(parser.Extra[0]))
                    {
                        return
                            NodeId.Create(schema, SQLObject.Schema)
                            + NodeId.Create(parser.Extra[0], SQLObject.Module)
                            + NodeId.Create(dbObject, cnsType);
                    }
                    break;
                case SQLObject.Procedure:
                case SQLObject.Routine:
                    // On LUW, routines read their module name from Extra[1], not from Extra[0] as
                    // the type objects above do.
                    if (dbType == DBInd.LUW && parser.Extra != null && parser.Extra.Length >= 2 && !string.IsNullOrEmpty(parser.Extra[1]))
                    {
                        return
                            NodeId.Create(schema, SQLObject.Schema)
                            + NodeId.Create(parser.Extra[1], SQLObject.Module)
                            + NodeId.Create(dbObject, cnsType);
                    }

                    // On DB2ZOS from major version 9 up, a non-empty Extra[0] is passed as a third
                    // argument to the routine node. If neither condition holds, control breaks to
                    // the default path.
                    if (dbType == DBInd.DB2ZOS && connection.Version.Major >= 9 && parser.Extra != null && parser.Extra.Length >= 1 && !string.IsNullOrEmpty(parser.Extra[0]))
                    {
                        return
                            NodeId.Create(schema, SQLObject.Schema)
                            + NodeId.Create(dbObject, cnsType, parser.Extra[0]);
                    }
                    break;
                case SQLObject.TableSpace:
                    switch (dbType)
                    {
                        // LUW table spaces are top-level nodes with no schema.
                        case DBInd.LUW:
                            return NodeId.Create(dbObject, cnsType);
                        case DBInd.DB2ZOS:
                            // On DB2ZOS a table space sits under a database, and the schema value
                            // is used as the database name.
                            if (schema != null)
                            {
                                return
                                    NodeId.Create(schema, SQLObject.Database)
                                    + NodeId.Create(dbObject, cnsType);
                            }
                            else
                            {
                                // With no schema, the object name must have the form
                                // "database.tablespace". For example, "DB1.TS1" gives database
                                // "DB1" and table space "TS1".
                                string[] par = dbObject.Split('.');
                                return
                                    NodeId.Create(par[0], SQLObject.Database)
                                    + NodeId.Create(par[1], cnsType);
                            }
                        default:
                            return null;
                    }
                case SQLObject.View:
                    // A view with Extra is built as schema, then the table named by Extra[0], then
                    // the view. Without Extra the result is null.
                    if (CoreExtensions.HasExtra(parser)) // Typed Views
                    {
                        return
                             NodeId.Create(schema, SQLObject.Schema)
                             + NodeId.Create(parser.Extra[0], SQLObject.Table)
                             + NodeId.Create(dbObject ?? string.Empty, cnsType);
                    }
                    return null;
                case SQLObject.Package:
                    {
                        // The third argument is Extra[1] when there are at least two entries, and
                        // an empty string otherwise.
                        string packageCollection = parser.Extra != null && parser.Extra.Length >= 2 ? parser.Extra[1] : string.Empty;

                        // DB2ZOS packages sit under a Collection level and other platforms under a
                        // Schema level; in both cases the schema value is the name.
                        return
                            NodeId.Create(schema, dbType == DBInd.DB2ZOS ? SQLObject.Collection : SQLObject.Schema)
                            + NodeId.Create(dbObject, SQLObject.Package, packageCollection);
                    }
                case SQLObject.Database:
                    // A database is identified only by the schema value. The object name is not
                    // used.
                    return NodeId.Create(schema, SQLObject.Database);
                case SQLObject.Unknown:
                    return null;
            }  // end of switch

            // This default path is reached by every kind without its own case and by the cases
            // that break out. A null schema gives a single-level node; for example, schema "S"
            // with object "T" of kind Table gives the path S then T.
            if (schema == null)
            {
                return NodeId.Create(dbObject, cnsType);
            }

            return NodeId.Create(schema, SQLObject.Schema) + NodeId.Create(dbObject, cnsType);
        }


    }   // end of static class
}
