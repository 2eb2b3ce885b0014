/*
 * Turns DB2 object property bags from editor forms, or a parsed object reference, into CREATE and
 * ALTER DDL text. It fills nodes of a DB2Scripter.Factory model and asks the factory to script
 * them. The public entry points dispatch on the runtime type of the property object to private
 * builders. Create builders fill a fresh node, while most alter builders load the existing node
 * with GetNode, copy it into a second node, apply the edits and call ScriptAlter. Most builders
 * borrow a connection with DbWithoutTransaction and hand it back with Release in a finally block.
 * A static shared factory serves the create paths and the schema alter, most other alter paths
 * build their own factory, and AppendCommitStatement adds a trailing COMMIT to most results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Quest.Common.Exceptions;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.Bufferpool;
using Quest.Toad.DB2.Doe.Schema;
using Quest.Toad.DB2.Doe.Sequence;
using Quest.Toad.DB2.Doe.Subroutine;
using Quest.Toad.DB2.Doe.TypeMapping;
using Quest.Toad.DB2.Doe.Uddt;
using Quest.Toad.DB2.Doe.UDDT;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.ScriptGeneration
{
    /// <summary>
    /// All members are static, and the only mutable state is the factory field, which every caller
    /// of the shared-factory paths sees.
    /// </summary>
    internal sealed class DDLScriptAdapter
    {
        /// <summary>
        /// Shared scripter for GetDDLScript(object), the create builders it reaches, and
        /// GetAlterSchemaScript. The field is not readonly: GetTypeMappingScript and
        /// GetAlterTypeMappingScript assign a fresh Factory to it, so later callers get that
        /// instance. setFactorySettings writes only the options it names, so it does not reset
        /// alter-only options such as ALTER_OPTION or PRESERVE_DATA that setFactorySettingsForAlter
        /// or DisableAdvancedAlter wrote on this instance.
        /// </summary>
        private static DB2Scripter.Factory factory = new DB2Scripter.Factory();
        /// <summary>
        /// Compared by AppendCommitStatement, which returns a script equal to this text without
        /// adding a COMMIT. The text is built once through Global.GetString.
        /// </summary>
        private static readonly string advancedAlterNotSupportedMessage =
            Global.GetString("-- The changes you have requested require a drop and \n-- recreate of the object which is currently not supported.");

        /// <summary>
        /// Also handed to the scripter as ONLYALTER_MSG in setFactorySettingsForAlter. If a builder
        /// returns exactly this text, AppendCommitStatement leaves it without a COMMIT.
        /// </summary>
        private static readonly string advancedAlterNotLicensedMessage =
            Global.GetString("-- The extended alter feature requires a Toad DB2/DBA License. \n-- Please contact your sales representative for details.");

        /// <summary>
        /// Gets the advanced alter not supported message.
        /// </summary>
        /// <value>
        /// The advanced alter not supported message.
        /// </value>
        public static string AdvancedAlterNotSupportedMessage
        {
            get { return advancedAlterNotSupportedMessage; }
        }

        /// <summary>
        /// Gets the advanced alter not licensed message.
        /// </summary>
        /// <value>
        /// The advanced alter not licensed message.
        /// </value>
        public static string AdvancedAlterNotLicensedMessage
        {
            get { return advancedAlterNotLicensedMessage; }
        }

        /// <summary>
        /// Gets the DDL script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        public static string GetDDLScript(IConnection connection, object property)
        {
            // Stays empty when the property type matches none of the branches below, and is
            // returned as is in that case.
            var retVal = string.Empty;
            // Options are set before the connection is attached, and both go on the shared
            // factory. Every builder reached from here that uses factory sees this connection and
            // these settings unless it attaches its own connection.
            setFactorySettings(factory, connection);
            // No RollbackConnection is done here; the builders that take their own connection roll
            // it back themselves.
            IDbConnection con = connection.DbWithoutTransaction();
            factory.SetConnection(con, false);

            try
            {
                // Branches are tested in order with IsAssignableFrom, so a subclass of a property
                // type is routed to the first branch that matches. The constraint check comes
                // before the z/OS UDDT check.
                var objType = property.GetType();
                if (typeof(UDDTProperty).IsAssignableFrom(objType))
                {
                    // Only the two UDDT branches get a COMMIT appended here. Constraint,
                    // bufferpool, schema, sequence and type-mapping scripts are returned without
                    // one.
                    retVal = GetUDDTScript(connection, property as UDDTProperty);
                    retVal = AppendCommitStatement(retVal);
                }
                else if (typeof(Quest.Toad.DB2.Doe.Constraint.ConstraintProperties).IsAssignableFrom(objType))
                {
                    retVal = GetConstraintScript(connection, property as Quest.Toad.DB2.Doe.Constraint.ConstraintProperties);
                }
                else if (typeof(UDDTPropertyZOS).IsAssignableFrom(objType))
                {
                    retVal = GetUDDT_zOSScript(connection, property as UDDTPropertyZOS);
                    retVal = AppendCommitStatement(retVal);
                }
                else if (typeof(BufferpoolProperty).IsAssignableFrom(objType))
                {
                    // The bufferpool, sequence and UDDT builders each fetch another connection and
                    // attach it to the shared factory, replacing the one attached above. The
                    // type-mapping builder instead attaches its connection to a brand-new factory.
                    retVal = GetBufferPoolScript(connection, property as BufferpoolProperty);
                }
                else if (typeof(SchemaProperties).IsAssignableFrom(objType))
                {
                    // GetSchemaScript and GetConstraintScript take no connection of their own, so
                    // they script with the connection attached at the top of this method.
                    retVal = GetSchemaScript(connection, property as SchemaProperties);
                }
                else if (typeof(SequenceProperty).IsAssignableFrom(objType))
                {
                    retVal = GetSequenceScript(connection, property as SequenceProperty);
                }
                else if (typeof(TypeMappingProperty).IsAssignableFrom(objType))
                {
                    retVal = GetTypeMappingScript(connection, property as TypeMappingProperty);
                }
            }
            finally
            {
                // Returns the connection taken above even when a builder throws; the builders
                // release their own connections separately.
                connection.Release(con);
            }

            return retVal;
        }

        /// <summary>
        /// Appends the commit statement.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        public static string AppendCommitStatement(string script)
        {
            // A COMMIT is added only when the script is non-empty, is not one of the two alter
            // messages, and GenerateSyncpoints is off. For example, with terminator ';', "ALTER
            // SEQUENCE S RESTART;" followed by trailing spaces becomes that statement, a blank
            // line, and "COMMIT;".
            if (!string.IsNullOrEmpty(script) &&
                script != AdvancedAlterNotLicensedMessage && 
                script != AdvancedAlterNotSupportedMessage && 
                !DB2Settings.Instance.GenerateSyncpoints)
            {
                // TrimEnd(null) strips all trailing whitespace first, so the script always ends
                // with exactly one blank line before COMMIT, whatever the scripter left at the
                // end.
                script = script.TrimEnd(null) + "\n\nCOMMIT" + DB2Settings.Instance.StatementTerminator;
            }
            return script;
        }

        /// <summary>
        /// Gets the grant statement for procedure.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="schema">The schema.</param>
        /// <param name="specificName">Name of the specific.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public static string GetGrantStatementForProcedure(IConnection connection, string schema, string specificName, string version)
        {
            // Stays empty when the procedure cannot be found.
            string retVal = string.Empty;
            // A private factory is used, so the option changes below never reach the shared
            // factory.
            DB2Scripter.Factory tempFact = new DB2Scripter.Factory();
            setFactorySettings(tempFact, connection);
            // Casts to the concrete Connection class, so an IConnection of any other class makes
            // the cast throw.
            var con = ((Connection)connection).DbWithoutTransaction();
            try
            {
                // Open work on the borrowed connection is rolled back before the factory is
                // attached to it.
                connection.RollbackConnection(con);
                tempFact.SetConnection(con, false);
                tempFact.PLSettings.SetOption(ScripterOptionInd.GENERATE_PERMISSION_COMMANDS, false);
                // The schema id and the procedure id, which is made of the specific name plus the
                // version, are joined with NodeId's + operator into one path.
                var routineId = NodeId.Create(schema, SQLObject.SCHEMA) + NodeId.Create(specificName, SQLObject.PROCEDURE, version);
                // A missing procedure raises UnableToFindSqlObjectException, which is swallowed,
                // so the method returns an empty string.
                try
                {
                    // Loads the existing routine, then creates a second node at the same id and
                    // copies the loaded routine into it.
                    var tmpOldRoutine = (CNS2Routine)tempFact.GetNode(routineId, false);
                    var tmpNewRoutine = (CNS2Routine)tempFact.CreateAddNode(routineId);
                    tmpOldRoutine.CopyTo(tmpNewRoutine);
                    // Permissions are revoked on the old node only after the copy. The new node
                    // therefore keeps whatever permissions CopyTo carried over, and the alter
                    // scripted from old to new is driven by those permission differences.
                    tmpOldRoutine.PermissionRevokeAll();
                    retVal = tempFact.ScriptAlter(tmpOldRoutine, tmpNewRoutine, false);
                }
                catch (UnableToFindSqlObjectException)
                { }
            }
            finally
            {
                connection.Release(con);
            }

            return retVal;
        }

        /// <summary>
        /// Gets the DDL script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parser">The parser.</param>
        /// <param name="serverType">Type of the server.</param>
        /// <param name="includeDependencies">if set to <c>true</c> [include dependencies].</param>
        /// <returns></returns>
        public static string GetDDLScript(IConnection connection, ITrlParser parser, string serverType, bool includeDependencies)
        {
            var retVal = string.Empty;
            // A fresh factory built with the logger, so the options set here, including the
            // per-type ones below, stay local to this call.
            DB2Scripter.Factory tempFact = new DB2Scripter.Factory(Logger.LoggerInstance);
            var con = ((Connection)connection).DbWithoutTransaction();
            // Open work on the borrowed connection is rolled back before the factory is attached.
            connection.RollbackConnection(con);
            try
            {
                // SetConnection is called with true here, while every other caller in this class
                // passes false.
                tempFact.SetConnection(con, true);
                // Options are applied after the connection is attached.
                // SetFactorySettingsScriptDOV is the create-style configuration that only this
                // method uses.
                SetFactorySettingsScriptDOV(tempFact, connection);
                // Resolves the parsed reference to the scripter's node id. Failures here, in the
                // dependency lookup and in the tablespace lookup are not caught by the inner try;
                // they propagate after the connection is released.
                var nodeID = CNSScripterAdapter.GetCnsIdentifier(connection, parser);

                // Filled only for AUXTABLE, with the table's indexes, the table itself and, if one
                // is found, its tablespace.
                ICollection<NodeId> nodeIDCollection = null;
                // Filled only when dependencies are requested for a non-constraint type. The
                // dependents come first and the object itself is appended last.
                List<NodeId> scriptableNodeIdCollection = new List<NodeId>();
                if (parser.Type == "AUXTABLE")
                {
                    // GetTablesIndexes returns the collection, which is then extended in place
                    // with the table and tablespace ids.
                    nodeIDCollection = tempFact.GetTablesIndexes(nodeID);
                    nodeIDCollection.Add(nodeID);
                    // Returns null when the aux table's properties give no row or lack DBNAME or
                    // TSNAME; only the indexes and the table are scripted then.
                    var ts = GetAuxTableTS(connection, parser, serverType);
                    if (ts != null)
                        nodeIDCollection.Add(ts);

                }
                else if ((parser.Type != "KEYPRIMARY" && parser.Type != "KEYUNIQUE" && parser.Type != "KEYFOREIGN" &&
                    parser.Type != "CHECK" && parser.Type != "CONSTRAINT") && includeDependencies)
                {
                    // Constraint types (primary, unique, foreign, check and generic constraint)
                    // never reach this branch, even with includeDependencies true. Dependents are
                    // copied one by one so the object id can be appended after them.
                    IList<NodeId> deps = tempFact.GetDependentObjectList(nodeID);
                    for (int i = 0; i < deps.Count; i++)
                    {
                        scriptableNodeIdCollection.Add(deps[i]);
                    }
                    scriptableNodeIdCollection.Add(nodeID);
                }
                try
                {
                    // Branch order matters: LUWDATABASE first, then any node typed DATABASE or
                    // Tablespace, then AUXTABLE, then the dependency list. Once filled, the
                    // dependency list always holds at least nodeID, so that branch catches every
                    // non-constraint type not handled above whenever includeDependencies is true.
                    // The METHOD and MODULE branches are therefore reached only when
                    // includeDependencies is false.
                    if (parser.Type == "LUWDATABASE")
                    {
                        // A database create is scripted with both flags false, so no dependencies
                        // are included.
                        retVal = tempFact.ScriptCreate(nodeID, false, false);
                    }
                    else if (nodeID.Type == SQLObject.DATABASE || nodeID.Type == SQLObject.Tablespace)
                    {
                        // Permission commands are turned on for databases and tablespaces. SYSIBM
                        // objects are emitted only when the node's name is SYSIBM.
                        tempFact.PLSettings.SetOption(ScripterOptionInd.GENERATE_PERMISSION_COMMANDS, true);
                        tempFact.PLSettings.SetOption(ScripterOptionInd.EMIT_SYSIBM, nodeID.Name == "SYSIBM");
                        retVal = tempFact.ScriptCreate(nodeID);
                    }
                    else if (parser.Type == "AUXTABLE")
                    {
                        // Scripts the whole AUXTABLE collection (indexes, table and tablespace) in
                        // one call.
                        retVal = tempFact.ScriptCreate(nodeIDCollection);
                    }
                    else if ((parser.Type != "KEYPRIMARY" && parser.Type != "KEYUNIQUE" && parser.Type != "KEYFOREIGN" &&
                        parser.Type != "CHECK" && parser.Type != "CONSTRAINT") && includeDependencies && scriptableNodeIdCollection.Count > 0)
                    {
                        retVal = tempFact.ScriptCreate(scriptableNodeIdCollection);
                    }
                    else if (parser.Type == "METHOD")
                    {
                        // Returns a fixed comment line in place of DDL; nothing is scripted for
                        // methods.
                        retVal = "-- Script not available for Methods in Structured Types";
                    }
                    else if (parser.Type == "MODULE")
                    {
                        // Modules always use complete timestamps. Capitals and SYSIBM emission are
                        // switched on only for modules owned by SYSIBMADM.
                        tempFact.PLSettings.SetOption(ScripterOptionInd.USE_COMPLETE_TIMESTAMPS, true);
                        tempFact.PLSettings.SetOption(ScripterOptionInd.FORCE_CAPITALS, nodeID.Owner == "SYSIBMADM");
                        tempFact.PLSettings.SetOption(ScripterOptionInd.EMIT_SYSIBM, nodeID.Owner == "SYSIBMADM");
                        retVal = tempFact.ScriptCreate(nodeID, false, includeDependencies);
                    }
                    else
                    {
                        retVal = tempFact.ScriptCreate(nodeID, false, includeDependencies);
                    }
                }
                catch (Exception ex)
                {
                    // Scripting failures become the returned text. The exception and its inner
                    // exceptions are rendered by ToStringWithInners, so the caller receives that
                    // text where DDL would be.
                    retVal = ex.ToStringWithInners();
                }
            }
            finally
            {
                connection.Release(con);
            }

            return retVal;
        }

        /// <summary>
        /// Gets the alter DDL script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="properties">The obj.</param>
        /// <param name="origProperties">The orig obj.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        public static string GetAlterDDLScript(IConnection connection, object properties, object origProperties, out bool validObject)
        {
            string retVal = string.Empty;
            // Stays true unless a helper finds no existing object. A property type with no branch
            // leaves it true and the result empty.
            validObject = true;
            // Configures the shared factory with create options. The sequence and type-mapping
            // alter helpers below each configure a factory of their own for the alter.
            setFactorySettings(factory, connection);
            var objType = properties.GetType();
            // The original property object is cast to the same type as the edited one. It builds
            // the old side of the comparison in place of reading the database.
            if (typeof(SequenceProperty).IsAssignableFrom(objType))
            {
                retVal = GetAlterSequenceScript(connection, properties as SequenceProperty, origProperties as SequenceProperty, out validObject);
            }
            else if (typeof(TypeMappingProperty).IsAssignableFrom(objType))
            {
                retVal = GetAlterTypeMappingScript(connection, properties as TypeMappingProperty, origProperties as TypeMappingProperty, out validObject);
            }

            // An empty result stays empty after AppendCommitStatement.
            retVal = AppendCommitStatement(retVal);
            return retVal;
        }

        /// <summary>
        /// Gets the alter DDL script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        public static string GetAlterDDLScript(IConnection connection, object properties, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            // Dispatches on the edited object's runtime type. Unlike the overload above, each
            // helper here reads the current definition through GetNode to form the old side.
            setFactorySettings(factory, connection);
            Type objType = properties.GetType();
            if (typeof(Quest.Toad.DB2.Doe.Constraint.ConstraintProperties).IsAssignableFrom(objType))
            {
                retVal = GetAlterConstraintScript(connection, properties as Quest.Toad.DB2.Doe.Constraint.ConstraintProperties, out validObject);
            }
            else if (typeof(BufferpoolProperty).IsAssignableFrom(objType))
            {
                retVal = GetAlterBufferPoolScript(connection, properties as BufferpoolProperty, out validObject);
            }
            else if (typeof(SubroutineProperty).IsAssignableFrom(objType))
            {
                retVal = GetAlterSubroutineScript(connection, properties as SubroutineProperty, out validObject);
            }
            else if (typeof(UDDTProperty).IsAssignableFrom(objType))
            {
                retVal = GetAlterUDDTScript(connection, properties as UDDTProperty, out validObject);
            }
            else if (typeof(UDDTPropertyZOS).IsAssignableFrom(objType))
            {
                retVal = GetAlterUDDT_zOSScript(connection, properties as UDDTPropertyZOS, out validObject);
            }
            else if (typeof(SchemaProperties).IsAssignableFrom(objType))
            {
                // Schema alter is the only branch that reuses the shared factory, reconfiguring it
                // for alter and disabling advanced alter on it.
                retVal = GetAlterSchemaScript(connection, properties as SchemaProperties, out validObject);
            }
            else if (typeof(Quest.Toad.DB2.Doe.PackageLUW.AlterPackageProperty).IsAssignableFrom(objType))
            {
                // Package alter writes its ALTER PACKAGE text directly. It still gets a COMMIT
                // appended when the text is non-empty.
                retVal = GetAlterPackageScript(connection, properties as Quest.Toad.DB2.Doe.PackageLUW.AlterPackageProperty, out validObject);
            }
            // The not-licensed and not-supported texts pass through unchanged. Any other non-empty
            // script gets a trailing COMMIT unless syncpoints are generated.
            retVal = AppendCommitStatement(retVal);
            return retVal;
        }

        /// <summary>
        /// Sets the factory settings.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="connection">The connection.</param>
        public static void setFactorySettings(DB2Scripter.Factory factory, IConnection connection)
        {
            // Create-style configuration, used for the shared factory and for
            // GetGrantStatementForProcedure's own factory. The terminator set here is the same one
            // AppendCommitStatement appends after COMMIT.
            factory.PLSettings.SetOption(ScripterOptionInd.TERMINATOR_CHAR, DB2Settings.Instance.StatementTerminator);
            factory.PLSettings.SetOption(ScripterOptionInd.ALL_OBJECTS, true);
            // The QuoteIdentifiers module setting is unboxed to bool: true quotes every
            // identifier, false quotes none.
            bool option = (bool)ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            factory.PLSettings.SetOption(ScripterOptionInd.QUOTE_IDENTIFIERS, option ? QuotingTypeInd.Always : QuotingTypeInd.Never);
            // In create scripts, views keep their generated columns; the alter configuration sets
            // this the other way.
            factory.PLSettings.SetOption(ScripterOptionInd.USE_COMPLETE_DATA_TYPES, true);
            factory.PLSettings.SetOption(ScripterOptionInd.REMOVE_GENERATED_COLUMNS_FROM_VIEWS, false);
            // Connection-specific defaults are applied only for a DB2ToadConnection. Any other
            // IConnection gets just the general options above.
            var con = connection as DB2ToadConnection;
            if (con != null)
            {
                factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_SCHEMA, con.DefaultSchema);
                factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_PATH, con.DefaultPath);
                // Connection type "DB2ZOS" gets the default SQLID as qualifier plus the z/OS
                // runstats and index-statistics options. Every other type gets only the LUW
                // runstats flag.
                if (connection.Type == "DB2ZOS")
                {
                    factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_QUALIFIER, con.DefaultSQLID);
                    factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS_ZOS, DB2Settings.Instance.ZOSSettings.RunstatsSettings.EnableRunstats);
                    factory.PLSettings.SetOption(ScripterOptionInd.COLLECT_INDEX_STATS, DB2Settings.Instance.ZOSSettings.RunstatsSettings.AlwaysCollectIndexStatistics);
                }
                else // Luw
                {
                    factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS, DB2Settings.Instance.LUWSettings.RunstatsSettings.EnableRunstats);
                }
            }
        }

        /// <summary>
        /// Sets the factory settings for alter.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="connection">The connection.</param>
        public static void setFactorySettingsForAlter(DB2Scripter.Factory factory, IConnection connection)
        {
            // ALTER_OPTION receives the inverse of the licence check. It is therefore true for a
            // connection without the advanced alter option, the same value DisableAdvancedAlter
            // forces.
            var localFeatureLevel = IsAdvancedAlterLicensed(connection);
            factory.PLSettings.SetOption(ScripterOptionInd.ALTER_OPTION, !localFeatureLevel); //should block extended alter
            factory.PLSettings.SetOption(ScripterOptionInd.TERMINATOR_CHAR, DB2Settings.Instance.StatementTerminator);
            factory.PLSettings.SetOption(ScripterOptionInd.ALL_OBJECTS, true);
            bool option = (bool)ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            factory.PLSettings.SetOption(ScripterOptionInd.QUOTE_IDENTIFIERS, option ? QuotingTypeInd.Always : QuotingTypeInd.Never);
            // Preserve-data and DML generation come straight from DB2Settings. IGNORE_QUERIES is
            // the negation of LogTableChangesOnRecreate, so when logging is on, queries are not
            // ignored.
            factory.PLSettings.SetOption(ScripterOptionInd.PRESERVE_DATA, DB2Settings.Instance.AdvancedAlterPreserveData);
            factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_DML_COMMANDS, DB2Settings.Instance.AlwaysGenerateDmlComands);
            factory.PLSettings.SetOption(ScripterOptionInd.IGNORE_QUERIES, !DB2Settings.Instance.LogTableChangesOnRecreate);
            // The not-licensed text is handed to the scripter here; AppendCommitStatement later
            // matches the same text to skip the COMMIT.
            factory.PLSettings.SetOption(ScripterOptionInd.ONLYALTER_MSG, AdvancedAlterNotLicensedMessage);
            factory.PLSettings.SetOption(ScripterOptionInd.USE_COMPLETE_DATA_TYPES, true);
            // Alter scripts use RESTRICT in place of CASCADE and leave out implicit schema
            // objects, the opposite of SetFactorySettingsScriptDOV.
            factory.PLSettings.SetOption(ScripterOptionInd.EMIT_CASCADE, false);
            factory.PLSettings.SetOption(ScripterOptionInd.EMIT_INCLUDE_IMPLICIT_SCHEMA_OBJECTS, false);
            factory.PLSettings.SetOption(ScripterOptionInd.EMIT_RESTRICT, true);
            // Unlike setFactorySettings, alter removes generated columns from views.
            factory.PLSettings.SetOption(ScripterOptionInd.REMOVE_GENERATED_COLUMNS_FROM_VIEWS, true);
            // The connection defaults and runstats options are the same as in setFactorySettings.
            var con = connection as DB2ToadConnection;
            if (con != null)
            {
                factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_SCHEMA, con.DefaultSchema);
                factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_PATH, con.DefaultPath);
                if (connection.Type == "DB2ZOS")
                {
                    factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_QUALIFIER, con.DefaultSQLID);
                    factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS_ZOS, DB2Settings.Instance.ZOSSettings.RunstatsSettings.EnableRunstats);
                    factory.PLSettings.SetOption(ScripterOptionInd.COLLECT_INDEX_STATS, DB2Settings.Instance.ZOSSettings.RunstatsSettings.AlwaysCollectIndexStatistics);
                }
                else // Luw
                {
                    factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS, DB2Settings.Instance.LUWSettings.RunstatsSettings.EnableRunstats);
                }
            }
        }

        /// <summary>
        /// Sets the factory settings script DOV.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="connection">The connection.</param>
        private static void SetFactorySettingsScriptDOV(DB2Scripter.Factory factory, IConnection connection)
        {
            // Configuration for scripting an existing object from a parsed reference.
            // SUPPRESS_DEFAULTS follows OmitDefaults, capitals are forced, and CASCADE and
            // implicit schema objects are emitted. No quoting option is set here.
            factory.PLSettings.SetOption(ScripterOptionInd.TERMINATOR_CHAR, DB2Settings.Instance.StatementTerminator);
            factory.PLSettings.SetOption(ScripterOptionInd.SUPPRESS_DEFAULTS, DB2Settings.Instance.OmitDefaults);
            factory.PLSettings.SetOption(ScripterOptionInd.ALL_OBJECTS, true);
            factory.PLSettings.SetOption(ScripterOptionInd.FORCE_CAPITALS, true);
            factory.PLSettings.SetOption(ScripterOptionInd.EMIT_CASCADE, true);
            factory.PLSettings.SetOption(ScripterOptionInd.EMIT_INCLUDE_IMPLICIT_SCHEMA_OBJECTS, true);
            factory.PLSettings.SetOption(ScripterOptionInd.EMIT_RESTRICT, false);

            var con = connection as DB2ToadConnection;
            if (con != null)
            {
                factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_SCHEMA, con.DefaultSchema);
                // On z/OS, complete data types and the SQLID qualifier are set; on other
                // connection types, only the LUW runstats flag is set. DEFAULT_PATH is never set
                // by this method.
                if (connection.Type == "DB2ZOS")
                {
                    factory.PLSettings.SetOption(ScripterOptionInd.USE_COMPLETE_DATA_TYPES, true);
                    factory.PLSettings.SetOption(ScripterOptionInd.DEFAULT_QUALIFIER, con.DefaultSQLID);
                }
                else
                {
                    factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS, DB2Settings.Instance.LUWSettings.RunstatsSettings.EnableRunstats);
                }
            }
        }

        /// <summary>
        /// Disables the advanced alter.
        /// </summary>
        /// <param name="factory">The factory.</param>
        public static void DisableAdvancedAlter(DB2Scripter.Factory factory)
        {
            // Sets ALTER_OPTION to true, the same value setFactorySettingsForAlter uses for
            // connections without the option. Call it after that method, because
            // setFactorySettingsForAlter writes ALTER_OPTION itself.
            factory.PLSettings.SetOption(ScripterOptionInd.ALTER_OPTION, true);
        }

        /// <summary>
        /// Determines whether [is advanced alter licensed].
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>
        ///   <c>true</c> if [is advanced alter licensed] [the specified connection]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsAdvancedAlterLicensed(IConnection connection)
        {
            // Each check can only switch the result on. Beta builds always pass, "DB2" connections
            // need the LUW DBA option and "DB2ZOS" connections need the z/OS one; any other
            // connection type depends on the beta flag alone.
            bool retVal = false;
            if (Global.IsBeta)
                retVal = true;
            if (connection.Type == "DB2")
            {
                if (MapValidation.CurrToadOptions.Db2LuwDba)
                    retVal = true;
            }
            else if (connection.Type == "DB2ZOS")
            {
                if (MapValidation.CurrToadOptions.Db2ZOSDba)
                    retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Finds an auxiliary table's tablespace by opening its properties TRL and reading DBNAME
        /// and TSNAME from the first row. Returns null when the TRL is not a ShowTrl or the data is
        /// missing.
        /// </summary>
        private static NodeId GetAuxTableTS(IConnection connection, ITrlParser parser, string serverType)
        {
            // The TRL path is the parser's base path followed by /AUXTABLE/, the encoded schema, a
            // slash, the encoded object name and /PROPERTIES. The last argument is a caption built
            // from the unencoded schema and object names.
            var trl = Trl.AuxTable.AuxTableTrl.CreateAuxTablePropertiesTrl(parser.BaseTrl + "/AUXTABLE/" +
                TrlParser.Encode(parser.Schema) + "/" + TrlParser.Encode(parser.DatabaseObject) + "/PROPERTIES", connection,
                string.Format(Quest.Toad.DB2.Common.GlobalString.AuxTable + " {0}.{1}", parser.Schema, parser.DatabaseObject)) as ShowTrl;
            if (trl == null)
                return null;
            trl.BackgroundProcessing = false;

            var data = trl.FastTable;
            int dbNameIndex;
            int tsNameIndex;
            // The assignments inside the condition run only if the earlier tests passed. A missing
            // column gives -1 and makes the method return null.
            if (data != null && data.Rows.Count > 0 &&
                (dbNameIndex = data.Columns.IndexOf("DBNAME")) >= 0 &&
                (tsNameIndex = data.Columns.IndexOf("TSNAME")) >= 0)
            {
                // Values are trimmed of trailing whitespace, so a padded "DB1     " becomes "DB1".
                // The id nests the tablespace under its database.
                return NodeId.Create(data.Rows[0][dbNameIndex].ToString().TrimEnd(null), SQLObject.DATABASE, 
                    data.Rows[0][tsNameIndex].ToString().TrimEnd(null), SQLObject.TABLESPACE);
            }
            return null;
        }

        /// <summary>
        /// Gets the UDDT script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        private static string GetUDDTScript(IConnection connection, UDDTProperty property)
        {
            string retVal = string.Empty;

            // A type inside a module is addressed under its schema and then the module. A null,
            // empty or whitespace Module places it directly under the schema.
            var schemaS = string.IsNullOrWhiteSpace(property.Module)
                    ? NodeId.Create(property.Schema, SQLObject.SCHEMA)
                    : NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Module, SQLObject.MODULE);
            NodeId nodeId; 
            // This connection replaces the one GetDDLScript attached to the shared factory; each
            // connection is released by its own finally block.
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                factory.SetConnection(con, false);

                // Both ordinary and associative arrays become ArrayType nodes, filled by the array
                // overload of MapUddtPropertyToCnsObject. Any other MetaType is treated as a
                // distinct type.
                if (property.MetaType == DistinctTypePropertyTrl.ArrayMetaName || property.MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
                {
                    nodeId = NodeId.Create(schemaS, NodeId.Create(property.Name, SQLObject.ArrayType));
                    // The node is added to the shared factory's model, filled from the property,
                    // and scripted as a create.
                    var tempFactory = (CNS2ArrayType_UDB)factory.CreateAddNode(nodeId);
                    MapUddtPropertyToCnsObject(property, tempFactory, connection);
                    retVal = factory.ScriptCreate(tempFactory);
                }
                else
                {
                    nodeId = NodeId.Create(schemaS, NodeId.Create(property.Name, SQLObject.DISTINCT));
                    var tempFactory = (CNS2DistinctType)factory.CreateAddNode(nodeId);
                    MapUddtPropertyToCnsObject(property, tempFactory, connection);
                    retVal = factory.ScriptCreate(tempFactory);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Maps the UDDT property to CNS object.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="type">The type.</param>
        /// <param name="connection">The connection.</param>
        private static void MapUddtPropertyToCnsObject(UDDTProperty property, CNS2DistinctType type, IConnection connection)
        {
            // Before V9, the older SourceDataType enum selects the base type; from V9 on, the V9
            // enum does. In both cases Length is the default precision, and DECIMAL (plus DECFLOAT
            // from V9) replaces it with PrecisionInt.
            if (connection.Version < Constants.Versions.V9)
            {
                type.BaseType.TypeInd = mapSourceType(((UDDTProperty)property).SourceDataType);
                type.BaseType.Scale = ((UDDTProperty)property).ScaleInt;
                type.BaseType.Precision = ((UDDTProperty)property).Length;
                if (((UDDTProperty)property).SourceDataType == UDDTProperty.BuildInType.DECIMAL)
                {
                    type.BaseType.Precision = ((UDDTProperty)property).PrecisionInt;
                }
            }
            else
            {
                type.BaseType.TypeInd = mapSourceType(((UDDTProperty)property).SourceDataTypeV9);
                type.BaseType.Scale = ((UDDTProperty)property).ScaleInt;
                type.BaseType.Precision = ((UDDTProperty)property).Length;
                if (((UDDTProperty)property).SourceDataTypeV9 == UDDTProperty.BuildInTypeV9.DECIMAL ||
                    ((UDDTProperty)property).SourceDataTypeV9 == UDDTProperty.BuildInTypeV9.DECFLOAT)
                {
                    type.BaseType.Precision = ((UDDTProperty)property).PrecisionInt;
                }

                // From V9.7, a TIMESTAMP base takes Length as precision and PrecisionInt as scale,
                // overriding the values set above. For example, Length 10 and PrecisionInt 3 give
                // precision 10 and scale 3.
                if (connection.Version >= Constants.Versions.V97 && ((UDDTProperty)property).SourceDataTypeV9 == UDDTProperty.BuildInTypeV9.TIMESTAMP)
                {
                    type.BaseType.Precision = ((UDDTProperty)property).Length;
                    type.BaseType.Scale = ((UDDTProperty)property).PrecisionInt;
                }
                // From V10.5 the node is cast to the UDB distinct type, so it can carry the type
                // rules, the Nulls flag and the constraint text. A TypeRules value outside the
                // three cases leaves the node's existing rule in place.
                if (connection.Version >= Constants.Versions.V105)
                {
                    var udbType = (CNS2DistinctType_UDB)type;
                    switch (((UDDTProperty)property).TypeRules)
                    {
                        case UDDTProperty.TypeRulesInd.Default:
                            udbType.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.NotApplicable;
                            break;
                        case UDDTProperty.TypeRulesInd.Strong:
                            udbType.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.StrongTyping;
                            break;
                        case UDDTProperty.TypeRulesInd.Weak:
                            udbType.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.WeakTyping;
                            break;
                    }
                    udbType.Nulls = ((UDDTProperty)property).Nulls;
                    udbType.ConstrainText = ((UDDTProperty)property).ConstraintText;
                }
            }
            // Applied on every version: the FOR BIT DATA subtype, the comments and, for UDB nodes,
            // the Published flag.
            type.BaseType.Subtype = ((UDDTProperty)property).ForBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
            type.Comments = property.Comment;
            var tType = type as CNS2DistinctType_UDB;
            if (tType != null)
            {
                tType.Published = ((UDDTProperty)property).Published;
            }
        }

        /// <summary>
        /// Maps the UDDT property to CNS object.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="type">The type.</param>
        /// <param name="connection">The connection.</param>
        private static void MapUddtPropertyToCnsObject(UDDTProperty property, CNS2ArrayType_UDB type, IConnection connection)
        {
            // The base type is mapped as in the distinct overload up to the V9 rules, without the
            // V9.7 timestamp or V10.5 type-rule handling.
            if (connection.Version < Constants.Versions.V9)
            {
                type.BaseType.TypeInd = mapSourceType(((UDDTProperty)property).SourceDataType);
                type.BaseType.Scale = ((UDDTProperty)property).ScaleInt;
                type.BaseType.Precision = ((UDDTProperty)property).Length;
                if (((UDDTProperty)property).SourceDataType == UDDTProperty.BuildInType.DECIMAL)
                {
                    type.BaseType.Precision = ((UDDTProperty)property).PrecisionInt;
                }
            }
            else
            {
                type.BaseType.TypeInd = mapSourceType(((UDDTProperty)property).SourceDataTypeV9);
                type.BaseType.Scale = ((UDDTProperty)property).ScaleInt;
                type.BaseType.Precision = ((UDDTProperty)property).Length;
                if (((UDDTProperty)property).SourceDataTypeV9 == UDDTProperty.BuildInTypeV9.DECIMAL ||
                    ((UDDTProperty)property).SourceDataTypeV9 == UDDTProperty.BuildInTypeV9.DECFLOAT)
                {
                    type.BaseType.Precision = ((UDDTProperty)property).PrecisionInt;
                }
            }
            type.BaseType.Subtype = ((UDDTProperty)property).ForBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
            type.Comments = property.Comment;
            type.Published = ((UDDTProperty)property).Published;
            // An ArrayLength of 0 is stored as int.MaxValue; any other value, such as 100, is used
            // as is.
            if (((UDDTProperty)property).ArrayLength == 0)
            {
                type.ARRAY_LENGTH = int.MaxValue;
            }
            else
            {
                type.ARRAY_LENGTH = ((UDDTProperty)property).ArrayLength;
            }

            // Associative arrays take their index type from ArrayIndexDataTypeV97: INTEGER on its
            // own, or VARCHAR with ArrayIndexTypeLength as precision. Other values leave the index
            // type unchanged.
            if (property.MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
            {
                type.ArraySubType = ArraySubTypeInd.AssociativeArray;
                switch (((UDDTProperty)property).ArrayIndexDataTypeV97)
                {
                    case UDDTProperty.BuildInAssociativeType.INTEGER:
                        type.ArrayIndexType.TypeInd = DataTypeInd.INTEGER;
                        break;
                    case UDDTProperty.BuildInAssociativeType.VARCHAR:
                        type.ArrayIndexType.TypeInd = DataTypeInd.VARCHAR;
                        type.ArrayIndexType.Precision = ((UDDTProperty)property).ArrayIndexTypeLength;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the alter UDDT script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="property">The property.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        private static string GetAlterUDDTScript(IConnection connection, UDDTProperty property, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);

            // A private alter-configured factory, so the temporary-table and view options below
            // stay off the shared factory.
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            tempFactory.SetConnection(con, false);
            // Writes the property's temp-table choice into the global LUW utility settings, then
            // passes that settings object as VIEW_OPTION. The change therefore remains in
            // DB2Settings after this call.
            DB2Settings.Instance.LUWSettings.AllUtilSettings.UseTempTables = property.UseTemporaryTables;
            tempFactory.PLSettings.SetOption(ScripterOptionInd.VIEW_OPTION, DB2Settings.Instance.LUWSettings.AllUtilSettings);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.TEMP_TABLES, property.UseTemporaryTables);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS, DB2Settings.Instance.LUWSettings.RunstatsSettings.EnableRunstats);
            
            var schemaS = string.IsNullOrWhiteSpace(property.Module) ? NodeId.Create(property.Schema, SQLObject.SCHEMA) :
                                                                               NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Module, SQLObject.MODULE);
            // Same MetaType split as in creation: both array kinds use ArrayType, and everything
            // else uses DISTINCT.
            var sqlType = property.MetaType == DistinctTypePropertyTrl.ArrayMetaName || property.MetaType == DistinctTypePropertyTrl.AssociatedMetaName ? SQLObject.ArrayType : SQLObject.DISTINCT;

            var udtID = NodeId.Create(schemaS, NodeId.Create(property.Name, sqlType));
            try
            {
                if (property.MetaType == DistinctTypePropertyTrl.ArrayMetaName || property.MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
                {
                    // The pattern shared by the alter builders: read the current node, and mark
                    // the object invalid if it is missing. Then create a second node at the same
                    // id, copy the old node into it, apply the edits and script the difference.
                    // With no old node, the result is empty.
                    CNS2ArrayType_UDB oldOne = null;
                    try
                    {
                        oldOne = (CNS2ArrayType_UDB)tempFactory.GetNode(udtID, false);
                    }
                    catch (UnableToFindSqlObjectException)
                    {
                        validObject = false;
                    }
                    // The new node is created even when the old one was not found, but it is then
                    // never scripted.
                    var newOne = (CNS2ArrayType_UDB)tempFactory.CreateAddNode(udtID);
                    if (oldOne != null)
                    {
                        oldOne.CopyTo(newOne);
                        // Edits are applied after CopyTo, so they override the copied values.
                        // Fields the mapper does not set keep the values read from the database.
                        MapUddtPropertyToCnsObject(property, newOne, connection);
                        retVal = tempFactory.ScriptAlter(oldOne, newOne, true);
                    }
                }
                else
                {
                    CNS2DistinctType oldOne = null;
                    try
                    {
                        oldOne = (CNS2DistinctType)tempFactory.GetNode(udtID, false);
                    }
                    catch (UnableToFindSqlObjectException)
                    {
                        validObject = false;
                    }
                    var newOne = (CNS2DistinctType)tempFactory.CreateAddNode(udtID);
                    if (oldOne != null)
                    {
                        oldOne.CopyTo(newOne);
                        MapUddtPropertyToCnsObject(property, newOne, connection);
                        retVal = tempFactory.ScriptAlter(oldOne, newOne, true);
                    }
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the alter UDDT_z OS script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="property">The property.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        private static string GetAlterUDDT_zOSScript(IConnection connection, UDDTPropertyZOS property, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);

            // A private factory that also receives the z/OS-only view, runstats, index-statistics
            // and CHECK DATA options.
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            tempFactory.SetConnection(con, false);
            // As in the LUW path, the temp-table flag is written into the global z/OS utility
            // settings before they are passed as VIEW_OPTION_ZOS.
            DB2Settings.Instance.ZOSSettings.AllUtilSettings.UseTempTables = property.UseTemporaryTables;
            tempFactory.PLSettings.SetOption(ScripterOptionInd.VIEW_OPTION_ZOS, DB2Settings.Instance.ZOSSettings.AllUtilSettings);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.TEMP_TABLES, property.UseTemporaryTables);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.GENERATE_RUNSTATS_ZOS, DB2Settings.Instance.ZOSSettings.RunstatsSettings.EnableRunstats);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.COLLECT_INDEX_STATS, DB2Settings.Instance.ZOSSettings.RunstatsSettings.AlwaysCollectIndexStatistics);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.GENERATE_CHECKDATA, DB2Settings.Instance.ZOSSettings.CheckDataSettings.EnableCheckData);

            NodeId udtId;
            // Both array kinds map to ArrayType ids and everything else to DISTINCT. Module
            // placement is not considered here.
            if (property.MetaType == DistinctTypePropertyTrl.ArrayMetaName)
            {
                udtId = NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Name, SQLObject.ArrayType);
            }
            else if (property.MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
            {
                udtId = NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Name, SQLObject.ArrayType);
            }
            else
            {
                udtId = NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Name, SQLObject.DISTINCT);
            }
            try
            {
                CNS2DistinctType_ZOS oldUDT = null;
                try
                {
                    // Every kind is read and created as CNS2DistinctType_ZOS. The array handling
                    // below tests for the CNS2ArrayType_ZOS subtype.
                    oldUDT = (CNS2DistinctType_ZOS)tempFactory.GetNode(udtId, false);
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                var newUDT = (CNS2DistinctType_ZOS)tempFactory.CreateAddNode(udtId);
                if (oldUDT != null)
                {
                    oldUDT.CopyTo(newUDT);
                    // The base type comes from the source type's name, with LengthInt as the
                    // default precision and ScaleInt as the default scale.
                    newUDT.BaseType.TypeInd = Constants.DataTypes.ConvertToCnsTypeInd(property.SourceDataType.Name);
                    newUDT.BaseType.Scale = property.ScaleInt;
                    newUDT.BaseType.Precision = property.LengthInt;
                    // For types that support an inline length, the scale slot carries InlineLength
                    // in place of the scale.
                    if (Constants.DataTypes.SupportsInlineLength(property.SourceDataType.Name, connection))
                    {
                        //Here Inline length is different
                        newUDT.BaseType.Scale = property.InlineLength;
                    }
                    // This test runs after the inline length, so on V10 and later a TIMESTAMP base
                    // overwrites that slot with PrecisionInt, or with 6 when PrecisionInt is 0 or
                    // negative (12 gives scale 12, 0 gives 6). In the other branch, DECIMAL and
                    // DECFLOAT take PrecisionInt as their precision.
                    if (connection.Version >= Constants.Versions.V10 &&
                        ("TIMESTAMP".Equals(property.SourceDataType.Name) ||
                         "TIMESTAMP WITH TIME ZONE".Equals(property.SourceDataType.Name)))
                    {
                        newUDT.BaseType.Scale = property.PrecisionInt > 0 ? property.PrecisionInt : 6;
                    }
                    else if ("DECIMAL".Equals(property.SourceDataType.Name) || "DECFLOAT".Equals(property.SourceDataType.Name))
                    {
                        newUDT.BaseType.Precision = property.PrecisionInt;
                    }
                    // CHARACTER and VARCHAR use the general subtype mapping, which allows BIT;
                    // every other source type uses the CLOB mapping. Both mappings throw on an
                    // unknown value.
                    if ("CHARACTER".Equals(property.SourceDataType.Name) || "VARCHAR".Equals(property.SourceDataType.Name))
                    {
                        newUDT.Subtype = mapSubtype(property.SubType);
                    }
                    else
                    {
                        newUDT.Subtype = mapSubtype_CLOB(property.SubType_CLOB);
                    }

                    // The array subtype is read from the copied node, not from the property.
                    // Associative arrays update their index type, and ordinary arrays update their
                    // length, with 0 stored as int.MaxValue.
                    if (newUDT is CNS2ArrayType_ZOS)
                    {
                        if ((newUDT as CNS2ArrayType_ZOS).ArraySubType == ArraySubTypeInd.AssociativeArray)
                        {
                            switch (property.ArrayIndexDataType)
                            {
                                case UDDTPropertyZOS.BuildInAssociativeType.INTEGER:
                                    (newUDT as CNS2ArrayType_ZOS).ArrayIndexType.TypeInd = DataTypeInd.INTEGER;
                                    break;
                                case UDDTPropertyZOS.BuildInAssociativeType.VARCHAR:
                                    (newUDT as CNS2ArrayType_ZOS).ArrayIndexType.TypeInd = DataTypeInd.VARCHAR;
                                    (newUDT as CNS2ArrayType_ZOS).ArrayIndexType.Precision = property.ArrayIndexTypeLength;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            if (property.ArrayLength == 0)
                            {
                                (newUDT as CNS2ArrayType_ZOS).ARRAY_LENGTH = int.MaxValue;
                            }
                            else
                            {
                                (newUDT as CNS2ArrayType_ZOS).ARRAY_LENGTH = property.ArrayLength;
                            }
                        }
                    }
                    // The encoding mapping throws on an unknown scheme. The name is reassigned
                    // from the property before the alter is scripted.
                    newUDT.Encoding = mapEncoding(property.EncodingScheme);
                    newUDT.Comments = property.Comment;
                    newUDT.Name = property.Name;
                    retVal = tempFactory.ScriptAlter(oldUDT, newUDT, true);
                }
            }
            finally
            {
                connection.Release(con);
            }

            return retVal;
        }

        /// <summary>
        /// Builds a create script for a new LUW bufferpool on the shared factory from the form
        /// values.
        /// </summary>
        private static string GetBufferPoolScript(IConnection connection, BufferpoolProperty property)
        {
            string retVal = string.Empty;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            // Attaches another connection to the shared factory; it is released after
            // ScriptCreate.
            factory.SetConnection(con, false);

            var bpId = NodeId.Create(property.Name, SQLObject.BUFFERPOOL);
            var bp = (CNS2Bufferpool_UDB)factory.CreateAddNode(bpId);

            bp.BlockSize = property.BlockSizeInt;
            bp.NPages = property.Size;
            bp.NumBlockPages = property.NumBlockPagesInt;
            bp.PageSize = property.PageSizeInt;
            // Before major version 9, extended storage is on only for ExtendedStorage. Every other
            // Storage value, and every later version, gives false.
            if (connection.Version.Major < 9)
            {
                bp.UseExtStorage = property.Storage == BufferpoolExtendedStorage.ExtendedStorage ? true : 
                    property.Storage == BufferpoolExtendedStorage.NotExtendedStorage ? false : false;
            }
            else
            {
                bp.UseExtStorage = false;
            }
            // AUTOMATIC is applied only from major version 9 on; on earlier versions the node
            // keeps its default.
            if (connection.Version.Major > 8)
            {
                bp.Automatic = property.Automatic;
            }
            // IMMEDIATE, and any value other than DEFERRED, gives true; only DEFERRED gives false.
            bp.CreateImmediate = property.CreateImmediate == BufferpoolProperty.CreateType.IMMEDIATE ? true :
                property.CreateImmediate == BufferpoolProperty.CreateType.DEFERRED ? false : true;
            
            foreach (var pg in property.Partitions.SelectedPartitionList)
            {
                // Each selected partition group is double-quoted before being stored.
                bp.PartitionGroups.Add(DB2TrlParser.DoubleQuote((string)pg));
            }
            
            // The exception list pairs each key with the value at the same index, Keys[i] with
            // Values[i]. A null list adds no per-partition entries.
            if (property.PartNumExceptionList != null)
            {
                for (int i = 0; i < property.PartNumExceptionList.Count; i++)
                {
                    bp.DBPartitions.Add(property.PartNumExceptionList.Keys[i], property.PartNumExceptionList.Values[i]);
                }
            }
            try
            {
                retVal = factory.ScriptCreate(bp);
            }
            finally
            {
                connection.Release(con);
            }

            return retVal;
        }

        private static string GetSequenceScript(IConnection connection, SequenceProperty property)
        {
            string retVal = string.Empty;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            factory.SetConnection(con, false);

            var seqId = NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Name, SQLObject.SEQUENCE);
            var seq = (CNS2Sequence)factory.CreateAddNode(seqId);
            // A base type in the SYSIBM schema is treated as built-in and sets TypeInd directly.
            // Any other schema makes the sequence use the user-defined type named by that schema
            // and object, with the built-in source type as BaseTypeInd.
            if (property.BaseType.Parser.Schema == "SYSIBM")
            {
                // Here an Unknown source type leaves TypeInd unchanged, while the user-defined
                // branch throws NotSupportedException for it.
                switch (property.SourceType)
                {
                    case SequenceProperty.BaseSourceType.Bigint:
                        seq.Datatype.TypeInd = DataTypeInd.BIGINT;
                        break;
                    case SequenceProperty.BaseSourceType.Int:
                        seq.Datatype.TypeInd = DataTypeInd.INTEGER;
                        break;
                    case SequenceProperty.BaseSourceType.Decimal:
                        seq.Datatype.TypeInd = DataTypeInd.Decimal;
                        break;
                    case SequenceProperty.BaseSourceType.Smallint:
                        seq.Datatype.TypeInd = DataTypeInd.SMALLINT;
                        break;
                }
            }
            else
            {
                seq.Datatype.TypeInd = DataTypeInd.Custom;
                seq.Datatype.SetCustom(property.BaseType.Parser.Schema, property.BaseType.Parser.DatabaseObject);

                switch (property.SourceType)
                {
                    case SequenceProperty.BaseSourceType.Bigint:
                        seq.Datatype.BaseTypeInd = DataTypeInd.BIGINT;
                        break;
                    case SequenceProperty.BaseSourceType.Decimal:
                        seq.Datatype.BaseTypeInd = DataTypeInd.Decimal;
                        break;
                    case SequenceProperty.BaseSourceType.Int:
                        seq.Datatype.BaseTypeInd = DataTypeInd.INTEGER;
                        break;
                    case SequenceProperty.BaseSourceType.Smallint:
                        seq.Datatype.BaseTypeInd = DataTypeInd.SMALLINT;
                        break;
                    case SequenceProperty.BaseSourceType.Unknown:
                        throw new NotSupportedException();
                }
            }

            seq.Start = property.StartWith;
            seq.MinValue = property.MinValue;
            seq.MaxValue = property.MaxValue;
            seq.Increment = property.IncrementBy;
            // Precision is copied whatever the source type.
            seq.Datatype.Precision = property.Precision;
            // A null or empty cache becomes 0. Any other text must parse as an int, or int.Parse
            // throws; for example, "20" gives 20.
            if (string.IsNullOrEmpty(property.Cache))
            {
                seq.Cache = 0;
            }
            else
            {
                seq.Cache = int.Parse(property.Cache);
            }
            seq.Cycled = property.Cycle == SequenceProperty.YesNo.Yes;
            seq.Ordered = property.Order == SequenceProperty.YesNo.Yes;
            // The no-max and no-min flags are applied after MaxValue and MinValue have been
            // assigned.
            if (property.NoMaxValue)
            {
                seq.SetNoMaxvalue();
            }
            if (property.NoMinValue)
            {
                seq.SetNoMinvalue();
            }
            try
            {
                retVal = factory.ScriptCreate(seq);
            }
            finally
            {
                connection.Release(con);
            }
            
            return retVal;
        }

        private static string GetTypeMappingScript(IConnection connection, TypeMappingProperty property)
        {
            // Replaces the shared factory with a new instance configured for alter. The
            // replacement stays in the static field for later callers, and the connection
            // GetDDLScript attached to the old instance is not used by it.
            factory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(factory, connection);
            string retVal;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            factory.SetConnection(con, false);

            var tmId = NodeId.Create(property.Name, SQLObject.TypeMapping);
            var tm = (CNS2TypeMapping_UDB)factory.CreateAddNode(tmId);
            // The create and alter paths both fill the node through FillTypeMappingNode.
            FillTypeMappingNode(property, tm);
            try
            {
                retVal = factory.ScriptCreate(tm);
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Fills a sequence node for either side of an alter comparison; GetAlterSequenceScript
        /// calls it for both the edited and the original properties.
        /// </summary>
        private static void FillSequenceNode(SequenceProperty property, CNS2Sequence type)
        {
            // With Restart set, StartWith becomes the restart value and the start stays at
            // OriginalStart; for example, original 1 and StartWith 500 give Start 1 and Restart
            // 500. Without Restart, StartWith is the start.
            if (property.Restart == SequenceProperty.YesNo.Yes)
            {
                type.Restart = property.StartWith;
                type.Start = property.OriginalStart;
            }
            else
            {
                type.Start = property.StartWith;
            }
            type.MinValue = property.MinValue;
            type.MaxValue = property.MaxValue;
            type.Increment = property.IncrementBy;
            type.Cache = string.IsNullOrEmpty(property.Cache) ? 0 : int.Parse(property.Cache);
            type.Cycled = property.Cycle == SequenceProperty.YesNo.Yes;
            type.Ordered = property.Order == SequenceProperty.YesNo.Yes;
            if (property.BaseType.Parser.Schema == "SYSIBM")
            {
                switch (property.SourceType)
                {
                    case SequenceProperty.BaseSourceType.Bigint:
                        type.Datatype.TypeInd = DataTypeInd.BIGINT;
                        break;
                    case SequenceProperty.BaseSourceType.Int:
                        type.Datatype.TypeInd = DataTypeInd.INTEGER;
                        break;
                    case SequenceProperty.BaseSourceType.Decimal:
                        type.Datatype.TypeInd = DataTypeInd.Decimal;
                        // Here precision is set only for a built-in DECIMAL; other types keep the
                        // node's default.
                        type.Datatype.Precision = property.Precision;
                        break;
                    case SequenceProperty.BaseSourceType.Smallint:
                        type.Datatype.TypeInd = DataTypeInd.SMALLINT;
                        break;
                }
            }
            else
            {
                type.Datatype.TypeInd = DataTypeInd.Custom;
                type.Datatype.SetCustom(property.BaseType.Parser.Schema, property.BaseType.Parser.DatabaseObject);

                switch (property.SourceType)
                {
                    case SequenceProperty.BaseSourceType.Bigint:
                        type.Datatype.BaseTypeInd = DataTypeInd.BIGINT;
                        break;
                    case SequenceProperty.BaseSourceType.Decimal:
                        type.Datatype.BaseTypeInd = DataTypeInd.Decimal;
                        break;
                    case SequenceProperty.BaseSourceType.Int:
                        type.Datatype.BaseTypeInd = DataTypeInd.INTEGER;
                        break;
                    case SequenceProperty.BaseSourceType.Smallint:
                        type.Datatype.BaseTypeInd = DataTypeInd.SMALLINT;
                        break;
                    case SequenceProperty.BaseSourceType.Unknown:
                        throw new NotSupportedException();
                }
            }

            if (property.NoMaxValue)
            {
                type.SetNoMaxvalue();
            }
            if (property.NoMinValue)
            {
                type.SetNoMinvalue();
            }
        }

        private static void FillTypeMappingNode(TypeMappingProperty property, CNS2TypeMapping_UDB tm)
        {

            tm.Comments = property.Remarks;
            tm.MappingDirectionForward = property.MappingDirection == MappingDirection.Forward;
            tm.RemoteForBitData = property.RemoteIsForBitData;
            // A missing remote lower length or scale is stored as -1.
            tm.RemoteLowerLen = property.RemoteLowerLen ?? -1;
            tm.RemoteLowerScale = property.RemoteLowerScale ?? -1;
            tm.RemotePrecScaleRelationship = TypeMappingProperty.OperationType2String(property.RemoteOperationType);
            // The remote type schema is upper-cased, or left null when empty. The name is
            // upper-cased before it goes through NameToModel.
            tm.RemoteType = new CNS2FullName(
                string.IsNullOrEmpty(property.RemoteTypeSchema) ? null : property.RemoteTypeSchema.ToUpper(),
                DB2BaseDoeForm.NameToModel(property.RemoteTypeName.ToUpper()));
            // The upper bound is used only when both bounds are set; otherwise the lower bound, or
            // -1, is repeated. Lower 10 with upper 20 gives 20, lower 10 with no upper gives 10,
            // and no lower gives -1 even when an upper is set.
            tm.RemoteUpperLen = property.RemoteLowerLen.HasValue && property.RemoteUpperLen.HasValue ? property.RemoteUpperLen ?? -1 : property.RemoteLowerLen ?? -1;
            // The scale bounds follow the same rule as the length bounds above.
            tm.RemoteUpperScale = property.RemoteLowerScale.HasValue && property.RemoteUpperScale.HasValue ? property.RemoteUpperScale ?? -1 : property.RemoteLowerScale ?? -1;
            // Only the server's Name is kept, or null when no server is set.
            tm.ServName = property.ServerName == null ? null : property.ServerName.Name;
            tm.ServType = property.ServerType;
            tm.ServVersion = property.ServerVersion;
            tm.WrapName = property.WrapName;
            // The local type comes from the base type's item type, with LengthInt as precision.
            tm.LocalType.TypeInd = BuildInTypeConvertor.BuildInTypeToDataTypeInd(property.BaseType.ItemType);
            tm.LocalType.Precision = property.BaseType.LengthInt;
            tm.LocalType.Scale = property.BaseType.Scale;
            tm.LocalForBitData = property.BaseType.ForBitData;
        }

        /// <summary>
        /// Scripts the alter by comparing two nodes built only from property objects, one from the
        /// edited values and one from the original ones. No GetNode call is made, so validObject
        /// stays true.
        /// </summary>
        private static string GetAlterSequenceScript(IConnection connection, SequenceProperty property, SequenceProperty origProperty, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                tempFactory.SetConnection(con, false);
                var seqId = NodeId.Create(property.Schema, SQLObject.SCHEMA, property.Name, SQLObject.SEQUENCE);
                var seq = (CNS2Sequence)tempFactory.CreateAddNode(seqId);
                FillSequenceNode(property, seq);
                // The original-side node is made through the new node's ParentDatabase with the
                // same id, giving ScriptAlter a second node to compare against.
                var origSeq = (CNS2Sequence)seq.ParentDatabase.CreateNode(seqId);
                FillSequenceNode(origProperty, origSeq);
                retVal = tempFactory.ScriptAlter(origSeq, seq, true);
            }
            finally
            {
                connection.Release(con);
            }

            return retVal;
        }
        
        private static string GetAlterTypeMappingScript(IConnection connection, TypeMappingProperty property, TypeMappingProperty origProperty, out bool validObject)
        {
            validObject = true;
            // Like GetTypeMappingScript, this replaces the shared static factory, which then stays
            // configured for alter.
            factory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(factory, connection);
            string retVal;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                factory.SetConnection(con, false);
                var tmId = NodeId.Create(property.Name, SQLObject.TypeMapping);
                var tm = (CNS2TypeMapping_UDB)factory.CreateAddNode(tmId);
                FillTypeMappingNode(property, tm);

                var oldTm = (CNS2TypeMapping_UDB)tm.ParentDatabase.CreateNode(tmId);
                FillTypeMappingNode(origProperty, oldTm);
                retVal = factory.ScriptAlter(oldTm, tm, true);
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        private static string GetAlterSubroutineScript(IConnection connection, SubroutineProperty property, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                bool isMethod = false;
                tempFactory.SetConnection(con, false);
                SQLObject sqlType = SQLObject.Unknown;
                // Function and procedure set the node type, while a method is altered through its
                // structured type. Any other kind leaves sqlType as Unknown and takes the
                // non-method path.
                switch (property.SubroutineType)
                {
                    case SubroutineTrl.Type.Function:
                        sqlType = SQLObject.FUNCTION;
                        break;
                    case SubroutineTrl.Type.Procedure:
                        sqlType = SQLObject.PROCEDURE;
                        break;
                    case SubroutineTrl.Type.Method:
                        isMethod = true;
                        break;
                }

                if (!isMethod)
                {
                    // Routines are addressed by specific name, so an overloaded routine resolves
                    // to a single node.
                    var srId = NodeId.Create(property.Schema, SQLObject.SCHEMA, property.SpecificName, sqlType);
                    // Here the new node is created before the old one is read, the reverse of the
                    // order in the other alter builders.
                    var newOne = (CNS2Routine_UDB)tempFactory.CreateAddNode(srId);
                    CNS2Routine_UDB oldOne = null;
                    try
                    {
                        oldOne = (CNS2Routine_UDB)tempFactory.GetNode(srId, false);
                    }
                    catch (UnableToFindSqlObjectException)
                    {
                        validObject = false;
                    }
                    if (oldOne != null)
                    {
                        // Only the external name, fenced, external action and thread-safe settings
                        // come from the property; everything else keeps the copied definition.
                        oldOne.CopyTo(newOne);
                        newOne.ExternalName = property.ExternalName;
                        newOne.Fenced = property.Fenced;
                        newOne.HasExternalAction = property.ExternalAction;
                        newOne.Threadsafe = property.ThreadSafe;
                        retVal = tempFactory.ScriptAlter(oldOne, newOne, true);
                    }
                }
                else
                {
                    // A method is changed by altering its whole structured type. The type is
                    // copied, the method found by specific name gets the new external name, and
                    // ScriptAlter compares the two type nodes.
                    var typeId = NodeId.Create(property.StructuredTypeSchema, SQLObject.SCHEMA, property.StructuredTypeName, SQLObject.TYPE);
                    var structuredType = (CNS2StructuredType_UDB)tempFactory.CreateAddNode(typeId);
                    CNS2StructuredType_UDB oldOne = null;
                    try
                    {
                        oldOne = (CNS2StructuredType_UDB)tempFactory.GetNode(typeId, false);
                    }
                    catch (UnableToFindSqlObjectException)
                    {
                        validObject = false;
                    }
                    if (oldOne != null)
                    {
                        oldOne.CopyTo(structuredType);
                        var newOne = structuredType.GetMethod(property.SpecificName);
                        newOne.ExternalName = property.ExternalName;
                        retVal = tempFactory.ScriptAlter(oldOne, structuredType, true);
                    }
                }
            }
            finally
            {
                connection.Release(con);
            }

            return retVal;
        }

        private static string GetAlterBufferPoolScript(IConnection connection, BufferpoolProperty property, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);

            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                tempFactory.SetConnection(con, false);
                var bpId = NodeId.Create(property.Name, SQLObject.BUFFERPOOL);
                CNS2Bufferpool_UDB oldOne = null;
                try
                {
                    oldOne = (CNS2Bufferpool_UDB)tempFactory.GetNode(bpId, false);
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                var newOne = (CNS2Bufferpool_UDB)tempFactory.CreateAddNode(bpId);
                if (oldOne != null)//If old is null then bp doesn't exists
                {
                    oldOne.CopyTo(newOne);
                    newOne.BlockSize = property.BlockSizeInt;
                    newOne.NPages = property.Size;
                    newOne.NumBlockPages = property.NumBlockPagesInt;
                    newOne.PageSize = property.PageSizeInt;
                    // Extended storage follows the same rule as in the create path, but here
                    // without a version check.
                    newOne.UseExtStorage = property.Storage == BufferpoolExtendedStorage.ExtendedStorage ? true : property.Storage == BufferpoolExtendedStorage.NotExtendedStorage ? false : false;
                    // Only IMMEDIATE gives true. For DEFERRED, the CreateImmediate property is
                    // also hidden on the new node, which the create path does not do.
                    newOne.CreateImmediate = property.CreateImmediate == BufferpoolProperty.CreateType.IMMEDIATE ? true : false;
                    if (property.CreateImmediate == BufferpoolProperty.CreateType.DEFERRED)
                    {
                        newOne.HideProperty(PropertyToHideInd.Bufferpool_CreateImmediate);
                    }
                    // Partition groups are replaced wholesale by the selected list. They are added
                    // through AddPartitionGroupsItem without the double quoting the create path
                    // applies.
                    newOne.PartitionGroups.Clear();
                    foreach (string pg in property.Partitions.SelectedPartitionList)
                    {
                        newOne.AddPartitionGroupsItem(pg);
                    }
                    // Per-partition entries are replaced only when an exception list exists; a
                    // null list keeps the copied entries.
                    if (property.PartNumExceptionList != null)
                    {
                        newOne.DBPartitions.Clear();
                        for (int i = 0; i < property.PartNumExceptionList.Count; i++)
                        {
                            newOne.DBPartitions.Add(property.PartNumExceptionList.Keys[i], property.PartNumExceptionList.Values[i]);
                        }
                    }
                    // AUTOMATIC is set without the version check used in the create path.
                    newOne.Automatic = property.Automatic;
                    retVal = tempFactory.ScriptAlter(oldOne, newOne, true);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        private static string GetUDDT_zOSScript(IConnection connection, UDDTPropertyZOS property)
        {
            // Stays empty when MetaType matches none of the three branches below.
            string retVal = string.Empty;
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                // Create options are reapplied and the shared factory is switched to this
                // connection. CHECK DATA generation is turned off for creation.
                setFactorySettings(factory, connection);
                factory.SetConnection(con, false);
                factory.PLSettings.SetOption(ScripterOptionInd.GENERATE_CHECKDATA, false);
                // A schema that is empty after trimming trailing whitespace is replaced with the
                // literal "Fake" for the node id. The distinct branch also marks such a node's
                // ForcedState as SCHEMA_MODE_UNKNOWN.
                var schemaName = string.IsNullOrEmpty(property.Schema.TrimEnd(null)) ? "Fake" : property.Schema;
                // Ordinary arrays take the base type, LengthInt as precision, ScaleInt as scale
                // and the array length, with 0 stored as int.MaxValue. No encoding is set for
                // them.
                if (property.MetaType == DistinctTypePropertyTrl.ArrayMetaName)
                {
                    var udtId = NodeId.Create(schemaName, SQLObject.SCHEMA, property.Name, SQLObject.ArrayType);
                    var udt = (CNS2ArrayType_ZOS)factory.CreateAddNode(udtId);
                    udt.Comments = property.Comment;
                    udt.BaseType.TypeInd = Constants.DataTypes.ConvertToCnsTypeInd(property.SourceDataType.Name);
                    udt.BaseType.Precision = property.LengthInt;
                    udt.BaseType.Scale = property.ScaleInt;
                    udt.Name = property.Name;
                    if (property.ArrayLength == 0)
                    {
                        udt.ARRAY_LENGTH = int.MaxValue;
                    }
                    else
                    {
                        udt.ARRAY_LENGTH = property.ArrayLength;
                    }
                    retVal = factory.ScriptCreate(udt);
                }
                else if (property.MetaType == DistinctTypePropertyTrl.DistinctMetaName)
                {
                    // Distinct types set their subtype and encoding before the base type; both
                    // mappers throw on unknown values.
                    var udtID = NodeId.Create(schemaName, SQLObject.SCHEMA, property.Name, SQLObject.DISTINCT);
                    var udt = (CNS2DistinctType_ZOS)factory.CreateAddNode(udtID);
                    if (string.IsNullOrEmpty(property.Schema.TrimEnd(null)))
                    {
                        udt.ForcedState = SchemaStateInd.SCHEMA_MODE_UNKNOWN;
                    }
                    udt.Subtype = mapSubtype(property.SubType);
                    udt.Encoding = mapEncoding(property.EncodingScheme);
                    udt.Comments = property.Comment;
                    udt.BaseType.TypeInd = Constants.DataTypes.ConvertToCnsTypeInd(property.SourceDataType.Name);
                    udt.BaseType.Precision = property.LengthInt;
                    udt.Name = property.Name;
                    // On V10 and later, a TIMESTAMP base gets PrecisionInt as scale, or 6 when it
                    // is not positive. Otherwise DECIMAL and DECFLOAT take PrecisionInt as
                    // precision, and every type takes ScaleInt as scale.
                    if (connection.Version >= Constants.Versions.V10 &&
                        ("TIMESTAMP".Equals(property.SourceDataType.Name) ||
                         "TIMESTAMP WITH TIME ZONE".Equals(property.SourceDataType.Name)))
                    {
                        udt.BaseType.Scale = property.PrecisionInt > 0 ? property.PrecisionInt : 6;
                    }
                    else
                    {
                        if ("DECIMAL".Equals(property.SourceDataType.Name) || "DECFLOAT".Equals(property.SourceDataType.Name))
                        {
                            udt.BaseType.Precision = property.PrecisionInt;
                        }
                        udt.BaseType.Scale = property.ScaleInt;
                    }
                    // Checked last, so an inline length overrides whichever scale was set above.
                    // This is the reverse of the alter path, where the timestamp rule wins.
                    if (Constants.DataTypes.SupportsInlineLength(property.SourceDataType.Name, connection))
                    {
                        //Here Inline length is different
                        udt.BaseType.Scale = property.InlineLength;
                    }
                    retVal = factory.ScriptCreate(udt);
                }
                else if (property.MetaType == DistinctTypePropertyTrl.AssociatedMetaName)
                {
                    // Associative arrays also set the encoding and the index type; a VARCHAR index
                    // takes ArrayIndexTypeLength as precision.
                    var udtId = NodeId.Create(schemaName, SQLObject.SCHEMA, property.Name, SQLObject.ArrayType);
                    var udt = (CNS2ArrayType_ZOS)factory.CreateAddNode(udtId);
                    udt.Comments = property.Comment;
                    udt.BaseType.TypeInd = Constants.DataTypes.ConvertToCnsTypeInd(property.SourceDataType.Name);
                    udt.Encoding = mapEncoding(property.EncodingScheme);
                    udt.BaseType.Precision = property.LengthInt;
                    udt.BaseType.Scale = property.ScaleInt;
                    udt.Name = property.Name;
                    udt.ArraySubType = ArraySubTypeInd.AssociativeArray;
                    switch (property.ArrayIndexDataType)
                    {
                        case UDDTPropertyZOS.BuildInAssociativeType.INTEGER:
                            udt.ArrayIndexType.TypeInd = DataTypeInd.INTEGER;
                            break;
                        case UDDTPropertyZOS.BuildInAssociativeType.VARCHAR:
                            udt.ArrayIndexType.TypeInd = DataTypeInd.VARCHAR;
                            udt.ArrayIndexType.Precision = property.ArrayIndexTypeLength;
                            break;
                        default:
                            break;
                    }
                    if (property.ArrayLength == 0)
                    {
                        udt.ARRAY_LENGTH = int.MaxValue;
                    }
                    else
                    {
                        udt.ARRAY_LENGTH = property.ArrayLength;
                    }
                    retVal = factory.ScriptCreate(udt);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Maps the form's z/OS encoding choice to the scripter enum, where NONE becomes
        /// NOT_SPECIFIED. Any other value throws.
        /// </summary>
        private static DB2EncodingInd mapEncoding(UDDTPropertyZOS.zOS_EncodingScheme encoding)
        {
            switch (encoding)
            {
                case UDDTPropertyZOS.zOS_EncodingScheme.ASCII:
                    return DB2EncodingInd.ASCII;
                case UDDTPropertyZOS.zOS_EncodingScheme.EBCDIC:
                    return DB2EncodingInd.EBCDIC;
                case UDDTPropertyZOS.zOS_EncodingScheme.NONE:
                    return DB2EncodingInd.NOT_SPECIFIED;
                case UDDTPropertyZOS.zOS_EncodingScheme.UNICODE:
                    return DB2EncodingInd.UNICODE;
                default:
                    throw new Exception("Unsupported encoding");
            }
        }

        /// <summary>
        /// Four subtype choices, including BIT; an unknown value throws.
        /// </summary>
        private static CNS2DistinctType_ZOS.SubtypeInd mapSubtype(UDDTPropertyZOS.zOS_SubType subType)
        {
            switch (subType)
            {
                case UDDTPropertyZOS.zOS_SubType.BIT:
                    return CNS2DistinctType_ZOS.SubtypeInd.FOR_BIT_DATA;
                case UDDTPropertyZOS.zOS_SubType.MIXED:
                    return CNS2DistinctType_ZOS.SubtypeInd.FOR_MIXED_DATA;
                case UDDTPropertyZOS.zOS_SubType.NONE:
                    return CNS2DistinctType_ZOS.SubtypeInd.None;
                case UDDTPropertyZOS.zOS_SubType.SBCS:
                    return CNS2DistinctType_ZOS.SubtypeInd.FOR_SBCS_DATA;
                default:
                    throw new Exception("Unsupported Sub type");
            }
        }

        /// <summary>
        /// The CLOB-style subtype choices have no BIT entry; an unknown value throws.
        /// </summary>
        private static CNS2DistinctType_ZOS.SubtypeInd mapSubtype_CLOB(UDDTPropertyZOS.zOS_SubType_CLOB subType)
        {
            switch (subType)
            {
                case UDDTPropertyZOS.zOS_SubType_CLOB.MIXED:
                    return CNS2DistinctType_ZOS.SubtypeInd.FOR_MIXED_DATA;                   
                case UDDTPropertyZOS.zOS_SubType_CLOB.NONE:
                    return CNS2DistinctType_ZOS.SubtypeInd.None;
                case UDDTPropertyZOS.zOS_SubType_CLOB.SBCS:
                    return CNS2DistinctType_ZOS.SubtypeInd.FOR_SBCS_DATA;
                default:
                    throw new Exception("Unsupported Sub type");
            }
        }

        /// <summary>
        /// Maps the pre-V9 built-in types, with REAL mapped to FLOAT. Unlisted values give
        /// Undefined rather than throwing.
        /// </summary>
        private static DataTypeInd mapSourceType(UDDTProperty.BuildInType type)
        {
            switch (type)
            {
                case UDDTProperty.BuildInType.BIGINT:
                    return DataTypeInd.BIGINT;
                case UDDTProperty.BuildInType.BLOB:
                    return DataTypeInd.BLOB;
                case UDDTProperty.BuildInType.CHARACTER:
                    return DataTypeInd.CHAR;
                case UDDTProperty.BuildInType.CLOB:
                    return DataTypeInd.CLOB;
                case UDDTProperty.BuildInType.DATALINK:
                    return DataTypeInd.DATALINK;
                case UDDTProperty.BuildInType.DATE:
                    return DataTypeInd.Date;
                case UDDTProperty.BuildInType.DECIMAL:
                    return DataTypeInd.Decimal;
                case UDDTProperty.BuildInType.DOUBLE:
                    return DataTypeInd.DOUBLE;
                case UDDTProperty.BuildInType.INTEGER:
                    return DataTypeInd.INTEGER;
                case UDDTProperty.BuildInType.LONG_VARCHAR:
                    return DataTypeInd.LONG_VARCHAR;
                case UDDTProperty.BuildInType.REAL:
                    return DataTypeInd.FLOAT;
                case UDDTProperty.BuildInType.SMALLINT:
                    return DataTypeInd.SMALLINT;
                case UDDTProperty.BuildInType.TIME:
                    return DataTypeInd.Time;
                case UDDTProperty.BuildInType.TIMESTAMP:
                    return DataTypeInd.TIMESTAMP;
                case UDDTProperty.BuildInType.VARCHAR:
                    return DataTypeInd.VARCHAR;
                case UDDTProperty.BuildInType.DBCLOB:
                    return DataTypeInd.DBCLOB;
                case UDDTProperty.BuildInType.VARGRAPHIC:
                    return DataTypeInd.VARGRAPHIC;
                case UDDTProperty.BuildInType.LONG_VARGRAPHIC:
                    return DataTypeInd.LONG_VARGRAPHIC;
                case UDDTProperty.BuildInType.GRAPHIC:
                    return DataTypeInd.GRAPHIC;
                default:
                    return DataTypeInd.Undefined;
            }
        }

        /// <summary>
        /// The V9 mapping adds DECFLOAT, which maps to the DataTypeInd.DECIMAL member rather than
        /// the Decimal member used for DECIMAL. DATALINK is not listed, and unlisted values give
        /// Undefined.
        /// </summary>
        private static DataTypeInd mapSourceType(UDDTProperty.BuildInTypeV9 type)
        {
            switch (type)
            {
                case UDDTProperty.BuildInTypeV9.BIGINT:
                    return DataTypeInd.BIGINT;
                case UDDTProperty.BuildInTypeV9.BLOB:
                    return DataTypeInd.BLOB;
                case UDDTProperty.BuildInTypeV9.CHARACTER:
                    return DataTypeInd.CHAR;
                case UDDTProperty.BuildInTypeV9.CLOB:
                    return DataTypeInd.CLOB;
                case UDDTProperty.BuildInTypeV9.DATE:
                    return DataTypeInd.Date;
                case UDDTProperty.BuildInTypeV9.DECFLOAT:
                    return DataTypeInd.DECIMAL;
                case UDDTProperty.BuildInTypeV9.DECIMAL:
                    return DataTypeInd.Decimal;
                case UDDTProperty.BuildInTypeV9.DOUBLE:
                    return DataTypeInd.DOUBLE;
                case UDDTProperty.BuildInTypeV9.INTEGER:
                    return DataTypeInd.INTEGER;
                case UDDTProperty.BuildInTypeV9.LONG_VARCHAR:
                    return DataTypeInd.LONG_VARCHAR;
                case UDDTProperty.BuildInTypeV9.REAL:
                    return DataTypeInd.FLOAT;
                case UDDTProperty.BuildInTypeV9.SMALLINT:
                    return DataTypeInd.SMALLINT;
                case UDDTProperty.BuildInTypeV9.TIME:
                    return DataTypeInd.Time;
                case UDDTProperty.BuildInTypeV9.TIMESTAMP:
                    return DataTypeInd.TIMESTAMP;
                case UDDTProperty.BuildInTypeV9.VARCHAR:
                    return DataTypeInd.VARCHAR;
                case UDDTProperty.BuildInTypeV9.DBCLOB:
                    return DataTypeInd.DBCLOB;
                case UDDTProperty.BuildInTypeV9.VARGRAPHIC:
                    return DataTypeInd.VARGRAPHIC;
                case UDDTProperty.BuildInTypeV9.LONG_VARGRAPHIC:
                    return DataTypeInd.LONG_VARGRAPHIC;
                case UDDTProperty.BuildInTypeV9.GRAPHIC:
                    return DataTypeInd.GRAPHIC;
                default:
                    return DataTypeInd.Undefined;
            }
        }

        /// <summary>
        /// Matches exact upper-case type names, including the binary types and ROWID. Any other
        /// string, including lower-case names, gives Undefined.
        /// </summary>
        private static DataTypeInd mapSourceType(string type)
        {
            switch (type)
            {
                case "BIGINT":
                    return DataTypeInd.BIGINT;
                case "BINARY":
                    return DataTypeInd.BINARY;
                case "BLOB":
                    return DataTypeInd.BLOB;
                case "CHARACTER":
                    return DataTypeInd.CHAR;
                case "CLOB":
                    return DataTypeInd.CLOB;
                case "DATE":
                    return DataTypeInd.Date;
                case "DBCLOB":
                    return DataTypeInd.DBCLOB;
                case "DECFLOAT":
                    return DataTypeInd.DECIMAL;
                case "DECIMAL":
                    return DataTypeInd.Decimal;
                case "DOUBLE":
                    return DataTypeInd.DOUBLE;
                case "GRAPHIC":
                    return DataTypeInd.GRAPHIC;
                case "INTEGER":
                    return DataTypeInd.INTEGER;
                case "REAL":
                    return DataTypeInd.FLOAT;
                case "ROWID":
                    return DataTypeInd.ROWID;
                case "SMALLINT":
                    return DataTypeInd.SMALLINT;
                case "TIME":
                    return DataTypeInd.Time;
                case "TIMESTAMP":
                    return DataTypeInd.TIMESTAMP;
                case "VARBINARY":
                    return DataTypeInd.VARBINARY;
                case "VARCHAR":
                    return DataTypeInd.VARCHAR;
                case "VARGRAPHIC":
                    return DataTypeInd.VARGRAPHIC;
                default:
                    return DataTypeInd.Undefined;
            }
        }

        /// <summary>
        /// Gets the constraint script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="constraintProperties">The constraint properties.</param>
        /// <returns></returns>
        private static string GetConstraintScript(IConnection connection, Quest.Toad.DB2.Doe.Constraint.ConstraintProperties constraintProperties)
        {
            // Column constraints become primary keys, or unique constraints when IsPrimary is
            // false; foreign-key and check properties go to their own builders. Any other subclass
            // gives an empty string.
            var retVal = string.Empty;
            var objType = constraintProperties.GetType();
            if (typeof(Quest.Toad.DB2.Doe.Constraint.ColumnConstraintProperties).IsAssignableFrom(objType))
            {
                var key = constraintProperties as Quest.Toad.DB2.Doe.Constraint.ColumnConstraintProperties;
                var type = SQLObject.PRIMARY_KEY;
                if (!key.IsPrimary)
                    type = SQLObject.UniqueConstraint;
                retVal = createKey(connection, type, key);
            }
            else if (typeof(Quest.Toad.DB2.Doe.Constraint.ForeignKeyProperties).IsAssignableFrom(objType))
            {
                retVal = createForeignKey(connection, constraintProperties as Quest.Toad.DB2.Doe.Constraint.ForeignKeyProperties);
            }
            else if (typeof(Quest.Toad.DB2.Doe.Constraint.CheckConstraintProperties).IsAssignableFrom(objType))
            {
                retVal = createCheckConstraint(connection, constraintProperties as Quest.Toad.DB2.Doe.Constraint.CheckConstraintProperties);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the alter constraint script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="constraintProperties">The constraint properties.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        private static string GetAlterConstraintScript(IConnection connection, Quest.Toad.DB2.Doe.Constraint.ConstraintProperties constraintProperties, out bool validObject)
        {
            // Same dispatch as for creation, but routed to alter builders that read the current
            // constraint.
            var retVal = string.Empty;
            validObject = true;
            var objType = constraintProperties.GetType();
            if (typeof(Quest.Toad.DB2.Doe.Constraint.ColumnConstraintProperties).IsAssignableFrom(objType))
            {
                var key = constraintProperties as Quest.Toad.DB2.Doe.Constraint.ColumnConstraintProperties;
                var type = SQLObject.PRIMARY_KEY;
                if (!key.IsPrimary)
                    type = SQLObject.UniqueConstraint;
                retVal = AlterPrimaryKey(connection, type, key, out validObject);
            }
            else if (typeof(Quest.Toad.DB2.Doe.Constraint.ForeignKeyProperties).IsAssignableFrom(objType))
            {
                retVal = AlterForeignKey(connection, constraintProperties as Quest.Toad.DB2.Doe.Constraint.ForeignKeyProperties, out validObject);
            }
            else if (typeof(Quest.Toad.DB2.Doe.Constraint.CheckConstraintProperties).IsAssignableFrom(objType))
            {
                retVal = AlterCheckConstraint(connection, constraintProperties as Quest.Toad.DB2.Doe.Constraint.CheckConstraintProperties, out validObject);
            }
            return retVal;
        }

        /// <summary>
        /// Alters the primary key.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="keyType">Type of the key.</param>
        /// <param name="columnConstraintProperties">The column constraint properties.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        private static string AlterPrimaryKey(IConnection connection, SQLObject keyType, Quest.Toad.DB2.Doe.Constraint.ColumnConstraintProperties columnConstraintProperties, out bool validObject)
        {
            var retVal = string.Empty;
            validObject = true;
            // Each constraint alter builder makes its own alter-configured factory with capitals
            // forced.
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.FORCE_CAPITALS, true);
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                tempFactory.SetConnection(con, false);
                // The id nests the constraint under the schema and table, and is typed
                // PRIMARY_KEY.
                var pkId = NodeId.Create(NodeId.Create(columnConstraintProperties.TableSchema, SQLObject.SCHEMA, columnConstraintProperties.TableName, SQLObject.TABLE), NodeId.Create(columnConstraintProperties.Name, SQLObject.PRIMARY_KEY));
                CNS2Constraint oldPK = null;
                CNS2Constraint newPK = null;
                
                try
                {
                    // The node class depends on the factory's DBType. For any other DBType both
                    // nodes stay null, and the result is empty.
                    if (tempFactory.DBType == DBInd.UDB_LUW)
                    {
                        oldPK = (CNS2Constraint_UDB)tempFactory.GetNode(pkId, false);
                        newPK = (CNS2Constraint_UDB)tempFactory.CreateAddNode(pkId);
                    }
                    else if (tempFactory.DBType == DBInd.ZOS)
                    {
                        oldPK = (CNS2Constraint_ZOS)tempFactory.GetNode(pkId, false);
                        newPK = (CNS2Constraint_ZOS)tempFactory.CreateAddNode(pkId);
                    }
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                if (oldPK != null)//If old is null then constraint doesn't exists
                {
                    oldPK.CopyTo(newPK);
                    // The key columns are replaced with the property's list, in its order. The
                    // comments come from the property and everything else from the copy.
                    newPK.KeyColumns.Clear();
                    newPK.KeyColumns.AddRange(columnConstraintProperties.Columns);
                    newPK.Comments = columnConstraintProperties.Comment;
                    retVal = tempFactory.ScriptAlter(oldPK, newPK, true);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Alters the foreign key.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="foreignKeyProperties">The foriegn key properties.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        private static string AlterForeignKey(IConnection connection, Quest.Toad.DB2.Doe.Constraint.ForeignKeyProperties foreignKeyProperties, out bool validObject)
        {
            var retVal = string.Empty;
            validObject = true;
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.FORCE_CAPITALS, true);
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                tempFactory.SetConnection(con, false);
                // Typed with SQLObject.PRIMARY_KEY under the table, the same id form
                // createForeignKey uses.
                var fkId = NodeId.Create(NodeId.Create(foreignKeyProperties.TableSchema, SQLObject.SCHEMA, foreignKeyProperties.TableName, SQLObject.TABLE),
                                         NodeId.Create(foreignKeyProperties.Name, SQLObject.PRIMARY_KEY));
                CNS2Constraint oldFK = null;
                CNS2Constraint newFK = null;

                try
                {
                    if (tempFactory.DBType == DBInd.UDB_LUW)
                    {
                        oldFK = (CNS2Constraint_UDB)tempFactory.GetNode(fkId, false);
                        newFK = (CNS2Constraint_UDB)tempFactory.CreateAddNode(fkId);
                    }
                    else if (tempFactory.DBType == DBInd.ZOS)
                    {
                        oldFK = (CNS2Constraint_ZOS)tempFactory.GetNode(fkId, false);
                        newFK = (CNS2Constraint_ZOS)tempFactory.CreateAddNode(fkId);
                    }
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                if (oldFK != null)//If oldFK is null then constraint doesn't exists
                {
                    oldFK.CopyTo(newFK);
                    // The parent table, comments and both column lists apply on every platform.
                    // Columns are added as given, without the double quoting applied at creation.
                    newFK.RefTable = NodeId.Create(foreignKeyProperties.ParentSchema, SQLObject.SCHEMA, foreignKeyProperties.ParentTable, SQLObject.TABLE);
                    newFK.Comments = foreignKeyProperties.Comment;
                    newFK.KeyColumns.Clear();
                    foreach (var col in foreignKeyProperties.Columns)
                    {
                        newFK.KeyColumns.Add(col);
                    }
                    newFK.RefColumns.Clear();
                    foreach (var col in foreignKeyProperties.ParentColumns)
                    {
                        newFK.RefColumns.Add(col);
                    }
                    // Delete and update rules and enforcement are applied only on LUW; z/OS keeps
                    // the copied values. An update rule other than NoAction or Restrict leaves the
                    // copied rule.
                    if (tempFactory.DBType == DBInd.UDB_LUW)
                    {
                        switch (foreignKeyProperties.OnDelete)
                        {
                            case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.NoAction:
                                newFK.OnDelete = CNS2Constraint.DB2FKeyAction.NO_ACTION;
                                break;
                            case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.Cascade:
                                newFK.OnDelete = CNS2Constraint.DB2FKeyAction.CASCADE;
                                break;
                            case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.SetToNull:
                                newFK.OnDelete = CNS2Constraint.DB2FKeyAction.SET_NULL;
                                break;
                            case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.Restrict:
                                newFK.OnDelete = CNS2Constraint.DB2FKeyAction.RESTRICT;
                                break;
                        }
                        switch (foreignKeyProperties.OnUpdate)
                        {
                            case Quest.Toad.DB2.Doe.Constraint.OnUpdateOption.NoAction:
                                (newFK as CNS2Constraint_UDB).OnUpdate = CNS2Constraint.DB2FKeyAction.NO_ACTION;
                                break;
                            case Quest.Toad.DB2.Doe.Constraint.OnUpdateOption.Restrict:
                                (newFK as CNS2Constraint_UDB).OnUpdate = CNS2Constraint.DB2FKeyAction.RESTRICT;
                                break;
                        }
                        newFK.Enforced = foreignKeyProperties.Enforce;
                    }
                    retVal = tempFactory.ScriptAlter(oldFK, newFK, true);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Replaces the check condition on both platforms; comments, enforcement and query
        /// optimization are applied only on LUW.
        /// </summary>
        private static string AlterCheckConstraint(IConnection connection, Quest.Toad.DB2.Doe.Constraint.CheckConstraintProperties checkConstraintProperties, out bool validObject)
        {
            var retVal = string.Empty;
            validObject = true;
            DB2Scripter.Factory tempFactory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(tempFactory, connection);
            tempFactory.PLSettings.SetOption(ScripterOptionInd.FORCE_CAPITALS, true);
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                tempFactory.SetConnection(con, false);
                var checkId = NodeId.Create(NodeId.Create(checkConstraintProperties.TableSchema, SQLObject.SCHEMA, checkConstraintProperties.TableName, SQLObject.TABLE),
                                         NodeId.Create(checkConstraintProperties.Name, SQLObject.CHECK));
                CNS2Constraint oldCheck = null;
                CNS2Constraint newCheck = null;
                try
                {
                    if (tempFactory.DBType == DBInd.UDB_LUW)
                    {
                        oldCheck = (CNS2Constraint_UDB)tempFactory.GetNode(checkId, false);
                        newCheck = (CNS2Constraint_UDB)tempFactory.CreateAddNode(checkId);
                    }
                    else if (tempFactory.DBType == DBInd.ZOS)
                    {
                        oldCheck = (CNS2Constraint_ZOS)tempFactory.GetNode(checkId, false);
                        newCheck = (CNS2Constraint_ZOS)tempFactory.CreateAddNode(checkId);
                    }
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                if (oldCheck != null)//If oldCheck is null then constraint doesn't exists
                {
                    oldCheck.CopyTo(newCheck);
                    newCheck.CheckText = checkConstraintProperties.CheckCondition;
                    if (tempFactory.DBType == DBInd.UDB_LUW)
                    {
                        newCheck.Comments = checkConstraintProperties.Comment;
                        newCheck.Enforced = checkConstraintProperties.Enforce;
                        newCheck.Optimized = checkConstraintProperties.EnableQueryOptimization;
                    }
                    retVal = tempFactory.ScriptAlter(oldCheck, newCheck, true);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Creates the check constraint.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="checkConstraintProperties">The check constraint properties.</param>
        /// <returns></returns>
        private static string createCheckConstraint(IConnection connection, Quest.Toad.DB2.Doe.Constraint.CheckConstraintProperties checkConstraintProperties)
        {
            var retVal = string.Empty;
            // The schema and table names are double-quoted for the id; the constraint name is not.
            var branchID = NodeId.Create(
                NodeId.Create(DB2TrlParser.DoubleQuote(checkConstraintProperties.TableSchema), SQLObject.SCHEMA,
                    DB2TrlParser.DoubleQuote(checkConstraintProperties.TableName), SQLObject.TABLE),
                NodeId.Create(checkConstraintProperties.Name, SQLObject.CHECK));
            // The using block disposes the node after scripting. The shared factory's options and
            // connection come from GetDDLScript.
            using (var type = (CNS2Constraint)factory.CreateAddNode(branchID))
            {
                type.CheckText = checkConstraintProperties.CheckCondition;
                // On z/OS only the condition is set.
                if (factory.DBType != DBInd.ZOS)
                {
                    type.Comments = checkConstraintProperties.Comment;
                    type.Enforced = checkConstraintProperties.Enforce;
                    type.Optimized = checkConstraintProperties.EnableQueryOptimization;
                }
                retVal = factory.ScriptCreate(type);
            }
            return retVal;
        }

        /// <summary>
        /// Creates the foreign key.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="foreignKeyProperties">The foreign key properties.</param>
        /// <returns></returns>
        private static string createForeignKey(IConnection connection, Quest.Toad.DB2.Doe.Constraint.ForeignKeyProperties foreignKeyProperties)
        {
            var retVal = string.Empty;
            // Unlike the other two key builders, this one leaves the schema and table unquoted in
            // the id, while the key and parent columns are double-quoted.
            var branchID = NodeId.Create(NodeId.Create(foreignKeyProperties.TableSchema, SQLObject.SCHEMA, foreignKeyProperties.TableName, SQLObject.TABLE),
                                         NodeId.Create(foreignKeyProperties.Name, SQLObject.PRIMARY_KEY));
            using (var type = (CNS2Constraint)factory.CreateAddNode(branchID))
            {
                type.Comments = foreignKeyProperties.Comment;
                type.RefTable = NodeId.Create(foreignKeyProperties.ParentSchema, SQLObject.SCHEMA, foreignKeyProperties.ParentTable, SQLObject.TABLE);
                foreach (var col in foreignKeyProperties.Columns)
                {
                    type.KeyColumns.Add(DB2TrlParser.DoubleQuote(col));
                }
                foreach (var col in foreignKeyProperties.ParentColumns)
                {
                    type.RefColumns.Add(DB2TrlParser.DoubleQuote(col));
                }
                switch (foreignKeyProperties.OnDelete)
                {
                    case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.NoAction:
                        type.OnDelete = CNS2Constraint.DB2FKeyAction.NO_ACTION;
                        break;
                    case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.Cascade:
                        type.OnDelete = CNS2Constraint.DB2FKeyAction.CASCADE;
                        break;
                    case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.Restrict:
                        type.OnDelete = CNS2Constraint.DB2FKeyAction.RESTRICT;
                        break;
                    case Quest.Toad.DB2.Doe.Constraint.OnDeleteOption.SetToNull:
                        type.OnDelete = CNS2Constraint.DB2FKeyAction.SET_NULL;
                        break;
                }

                // Enforcement and optimization are set on every platform. Only the update rule is
                // limited to non-z/OS, and only NoAction or Restrict is applied.
                type.Enforced = foreignKeyProperties.Enforce;
                type.Optimized = foreignKeyProperties.EnableQueryOptimization;
                if (factory.DBType != DBInd.ZOS)
                {
                    switch (foreignKeyProperties.OnUpdate)
                    {
                        case Quest.Toad.DB2.Doe.Constraint.OnUpdateOption.NoAction:
                            (type as CNS2Constraint_UDB).OnUpdate = CNS2Constraint.DB2FKeyAction.NO_ACTION;
                            break;
                        case Quest.Toad.DB2.Doe.Constraint.OnUpdateOption.Restrict:
                            (type as CNS2Constraint_UDB).OnUpdate = CNS2Constraint.DB2FKeyAction.RESTRICT;
                            break;
                    }
                }
                retVal = factory.ScriptCreate(type);
            }
            return retVal;
        }

        /// <summary>
        /// Creates the key.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="keyType">Type of the key.</param>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        private static string createKey(IConnection connection, SQLObject keyType, Quest.Toad.DB2.Doe.Constraint.ColumnConstraintProperties properties)
        {
            var retVal = string.Empty;
            // The node type follows IsPrimary: PRIMARY_KEY or UniqueConstraint.
            var branchID = NodeId.Create(
                NodeId.Create(DB2TrlParser.DoubleQuote(properties.TableSchema), SQLObject.SCHEMA, DB2TrlParser.DoubleQuote(properties.TableName), SQLObject.TABLE),
                NodeId.Create(properties.Name, properties.IsPrimary ? SQLObject.PRIMARY_KEY : SQLObject.UniqueConstraint));
            using (var type = (CNS2Constraint)factory.CreateAddNode(branchID))
            {
                type.Comments = properties.Comment;
                foreach (var col in properties.Columns)
                {
                    type.KeyColumns.Add(DB2TrlParser.DoubleQuote(col));
                }
                // With CreateIndex set, the node is treated as a CNS2Constraint_ZOS and asked to
                // generate its index before scripting.
                if (properties.CreateIndex)
                {
                    (type as CNS2Constraint_ZOS).GenerateIndex();
                };
                retVal = factory.ScriptCreate(type);
            }
            return retVal;
        }

        private static string GetAlterPackageScript(IConnection connection, Quest.Toad.DB2.Doe.PackageLUW.AlterPackageProperty property, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            // This local factory hides the static field of the same name, so the shared factory is
            // not touched.
            DB2Scripter.Factory factory = new DB2Scripter.Factory();
            setFactorySettingsForAlter(factory, connection);

            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            try
            {
                factory.SetConnection(con, false);
                // Schema, name and version all pass through NameToModel before the package id is
                // joined with NodeId's + operator.
                var pkgId = NodeId.Create(DB2BaseDoeForm.NameToModel(property.Schema), SQLObject.SCHEMA) + NodeId.Create(DB2BaseDoeForm.NameToModel(property.Name), SQLObject.PACKAGE, DB2BaseDoeForm.NameToModel(property.Version));
                CNS2Package_UDB oldOne = null;
                try
                {
                    oldOne = (CNS2Package_UDB)factory.GetNode(pkgId, false);
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                if (oldOne != null)//If old is null then package doesn't exists
                {
                    bool reuse = property.AccessPlanReuse == Quest.Toad.DB2.Doe.PackageLUW.ReuseType.YES;
                    // Text is produced only if access plan reuse or the optimization profile
                    // differs from the package's current values. Otherwise the result stays empty
                    // and no COMMIT is added.
                    if (oldOne.Apreuse != reuse || oldOne.Optprofile != property.OptimizationProfileName)
                    {
                        // Built by hand rather than through ScriptAlter. Take a package with
                        // version V1 where only reuse changes to YES, with terminator ';': the
                        // result is the ALTER PACKAGE line, a VERSION line with the double-quoted
                        // version, an ACCESS PLAN REUSE YES line, then ';'.
                        retVal = "ALTER PACKAGE " + CNSTextHelper.NameToUI(oldOne.ParentSchema.Name, false) + "." + CNSTextHelper.NameToUI(oldOne.PackageName.TrimEnd(null), false);
                        if (!string.IsNullOrEmpty(oldOne.Version))
                        {
                            retVal += "\r\n  VERSION " + DB2TrlParser.DoubleQuote(oldOne.Version);
                        }
                        if (oldOne.Apreuse != reuse)
                        {
                            retVal += "\r\n  ACCESS PLAN REUSE " + (reuse ? "YES" : "NO");
                        }
                        if (oldOne.Optprofile != property.OptimizationProfileName)
                        {
                            // An empty profile name clears the profile with NONE; a non-empty one
                            // is written with its trailing whitespace trimmed.
                            if (string.IsNullOrEmpty(property.OptimizationProfileName))
                            {
                                retVal += "\r\n  OPTIMIZATION PROFILE NONE";
                            }
                            else
                            {
                                retVal += "\r\n  OPTIMIZATION PROFILE " + property.OptimizationProfileName.TrimEnd(null);
                            }
                        }
                        retVal += Toad.DB2.DB2Settings.Instance.StatementTerminator;
                    }
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the schema script.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        private static string GetSchemaScript(IConnection connection, Quest.Toad.DB2.Doe.Schema.SchemaProperties property)
        {
            // Uses the shared factory without attaching a connection itself; GetDDLScript has
            // already set the factory's options and connection.
            var schemaID = NodeId.Create(property.Name, SQLObject.SCHEMA);

            var schemaN = (CNS2Schema)factory.CreateAddNode(schemaID);
            schemaN.Owner = property.AuthorizationName;
            // Comments are set only when non-empty, so an empty comment leaves the node's default.
            if (property.Comment != null && property.Comment.Length != 0) schemaN.Comments = property.Comment;
            return factory.ScriptCreate(schemaN);
        }

        /// <summary>
        /// Gets the alter schema script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="property">The property.</param>
        /// <param name="validObject">if set to <c>true</c> [valid object].</param>
        /// <returns></returns>
        private static string GetAlterSchemaScript(IConnection connection, Quest.Toad.DB2.Doe.Schema.SchemaProperties property, out bool validObject)
        {
            string retVal = string.Empty;
            validObject = true;
            
            IDbConnection con = ((Connection)connection).DbWithoutTransaction();
            connection.RollbackConnection(con);
            // Reconfigures the shared factory for alter and then forces ALTER_OPTION on. Later
            // calls to setFactorySettings do not reset ALTER_OPTION on this instance.
            setFactorySettingsForAlter(factory, connection);
            DisableAdvancedAlter(factory);
            factory.SetConnection(con, false);
            try
            {
                var schemaID = NodeId.Create(property.Name, SQLObject.SCHEMA);
                CNS2Schema oldSchema = null;
                var newSchema = (CNS2Schema)factory.CreateAddNode(schemaID);
                try
                {
                    oldSchema = (CNS2Schema)factory.GetNode(schemaID, false);
                    // CopyTo is inside the try, so when the schema is missing the new node stays
                    // uncopied and no alter is scripted.
                    oldSchema.CopyTo(newSchema);
                }
                catch (UnableToFindSqlObjectException)
                {
                    validObject = false;
                }
                if (oldSchema != null)//If old is null then schema doesn't exists
                {
                    // Only the comment is changed on the copy before the two schema nodes are
                    // compared.
                    newSchema.Comments = property.Comment;
                    retVal = factory.ScriptAlter(oldSchema, newSchema, true);
                }
            }
            finally
            {
                connection.Release(con);
            }
            return retVal;
        }
    }
}
