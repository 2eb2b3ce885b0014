/*
 * Generates DB2 DDL text (create, drop, alter and rebuild scripts) by driving a root manager that
 * holds two server-side models, ServerFirst and ServerSecond, and a tree of pairs linking their
 * objects. The nested Factory creates one DB2Scripter in Init and wires a logger, a progress
 * adapter and scripter settings around it. A connection must be set before any scripting:
 * SetConnection for a real server, or CreateFakeConnection for a placeholder. Both end in SetDBs,
 * which fills both servers and records the DB type. Each scripting call sets a sync ID list and
 * loads the model, then generates text through ScriptGenerate2 or the script machine. The text is
 * then post-processed: duplicate COMMITs are collapsed, trailing SET statements are appended, z/OS
 * utility steps are added when enabled, and sync points are rewritten. The root pair, the
 * ServerFirst content and the cached reference graph are shared between calls, so methods clear
 * them at the start or in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Base;
using ICommandProgress = DorleRia.General.SysInterfaces.ICommandProgress;
using QP5 = Quest.QP5;

namespace DorleRia.Schema.DB2.Scripter
{
    /// <summary>
    /// Root manager in scripter mode. Its constructor is private, so instances come only from the
    /// nested Factory, whose Init creates one per Factory.
    /// </summary>
    public sealed class DB2Scripter : CNS2RootManager
    {
        /// <summary>
        /// Sets scripter mode and initialises the process-wide CNSSwitcher once, with NTLUW as its
        /// starting DB kind and the shared resource helper. The lock on the singleton stops two
        /// scripters built at the same time from both running Init.
        /// </summary>
        private DB2Scripter()
        {
            this.ManageMode = ManageModeInd.Scripter;
            // The Initialized test sits inside the lock, so a second thread that waited here sees
            // the flag already set and skips Init.
            lock (CNSSwitcher.Instance)
            {
                if (!CNSSwitcher.Instance.Initialized)
                {
                    CNSSwitcher.Instance.Init(DBInd.NTLUW, PLHelper.ResHelper);
                }
            }
        }

        /// <summary>
        /// Public entry point for scripting. Every instance method works on the same m_db2Scripter,
        /// so the loaded model, the settings changed by earlier calls and the cached
        /// ReferencesGraph carry over from one call to the next on the same Factory.
        /// </summary>
        public class Factory : IScriptFactory
        {
            /// <summary>
            /// Subclass of HashIndex whose only purpose is to expose the protected m_hdIndex
            /// dictionary of the base class through RootDictionary.
            /// </summary>
            protected class HashIndexMod : HashIndex
            {
                /// <summary>
                /// Returns the live HybridDictionary, not a copy, so entries added or removed
                /// through it change the index itself.
                /// </summary>
                public HybridDictionary RootDictionary
                {
                    get
                    {
                        return this.m_hdIndex;
                    }
                }
                public HashIndexMod()
                {
                }
            }

            /// <summary>
            /// Script compares these values with &lt;=, so their order matters: Objects (0) and
            /// ObjectsUsingReferences (1) are the modes that collect z/OS tablespaces to drop,
            /// while Schema and DB are handled separately.
            /// </summary>
            protected enum ScriptModeInd
            {
                Objects = 0,
                ObjectsUsingReferences = 1,
                Schema = 2,
                DB = 0x3,
            }
            #region Members

            /// <summary>
            /// Static and built lazily by ResHelper, so every Factory in the process shares one
            /// resource helper.
            /// </summary>
            private static ResourceHelper m_resHelper;
            /// <summary>
            /// Assigned once in Init. The scripting methods here read and replace its ServerFirst,
            /// its ServerSecond, its root pair and its SyncIdList.
            /// </summary>
            private DB2Scripter m_db2Scripter;
            /// <summary>
            /// Scripter-level options. BasePlSettings points at m_db2Scripter.PLSettings, so model
            /// options stay reachable through this object.
            /// </summary>
            private IScripterPlSettings m_iPlSettings;
            /// <summary>
            /// DB kind set by SetDBs, CreateFakeConnection, CreateFakeIfNotExists or the IndDB
            /// setter. The GetNode methods throw while it is Undefined. It picks the z/OS-only
            /// branches in Script and ScriptRegistersSettings and the LUW-only branch in
            /// AppendSchemas, and it sets the sync point language.
            /// </summary>
            private DBInd m_indDB;
            /// <summary>
            /// Built on first use by RefreshLimitationsGenerator and then only updated, so one
            /// generator serves every refresh.
            /// </summary>
            private CNS2Loader.LimitationsGenerator m_oLimitationsGenerator;
            /// <summary>
            /// Progress adapter bound to m_db2Scripter. FillModel resets it, and the script machine
            /// and AssemblePairSchema report through it.
            /// </summary>
            private CNSPLProgress m_plProgress;
            /// <summary>
            /// Cached regex built the first time ScriptRegistersSettings finds a SET SCHEMA or SET
            /// CURRENT SQLID in a script.
            /// </summary>
            private Regex m_regexFinalSETs;

            /// <summary>
            /// Lazy getter with no lock. Two threads reading it at the same time can each build a
            /// helper, and the last one assigned is kept.
            /// </summary>
            public static ResourceHelper ResHelper
            {
                get
                {
                    if (m_resHelper == null)
                    {
                        m_resHelper = new ResourceHelper(Assembly.GetExecutingAssembly(), ScripterHelper.s_sResourcesPath);
                    }
                    return m_resHelper;
                }
            }
            
            /// <summary>
            /// Exposes the driven scripter. Script passes it to ContainsDropDependent so the
            /// extension method can inspect the model.
            /// </summary>
            public DB2Scripter Db2Scripter => m_db2Scripter;

            /// <summary>
            /// The setter overwrites the DB kind that SetDBs detected. It does not change the
            /// connections, so DBType, which reads ServerFirst, can differ from this value.
            /// </summary>
            public DBInd IndDB
            {
                get
                {
                    return m_indDB;
                }
                set
                {
                    m_indDB = value;
                }
            }
            
            /// <summary>
            /// Script's preface runs ScriptDbCollection once for each type listed here, before the
            /// main generated script. The array starts empty.
            /// </summary>
            protected static SQLObject[] s_arCollectionTypesBeforeSchemas = new SQLObject[0];

            /// <summary>
            /// Script's postface runs once for each type listed here, after the main generated
            /// script. The array starts empty.
            /// </summary>
            protected static SQLObject[] s_arCollectionTypesAfterSchemas = new SQLObject[0];

            #endregion


            #region Get Class Instance Methods
            
            /// <summary>
            /// Empties the schema pairs of <paramref name="pairDb"/> so the next scripting run builds
            /// them afresh; with null, the whole root pair is dropped.
            /// </summary>
            private void Clear(CNS2PairDatabase pairDb)
            {
                // Script calls this with the root pair before and after each run.
                // ScriptCreate(ICNSNode) passes null so the whole root pair is discarded.
                if (pairDb != null)
                    pairDb.Schemas.Clear();
                else
                    m_db2Scripter.ClearRootPair();
            }

            /// <summary>
            /// Casts whatever root pair the scripter holds, so the cast throws when that pair is
            /// not a CNS2PairDatabase. GetNode(list) and ScriptConstraint test the result for null
            /// before using it.
            /// </summary>
            private CNS2PairDatabase RootPairDBs
            {
                [DebuggerStepThrough]
                get
                {
                    return (CNS2PairDatabase)m_db2Scripter.GetRootPair();
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Reads DBType, so it throws until a connection has been set. The first call builds
            /// the generator and later calls only refresh its DB type and flags.
            /// </summary>
            private void RefreshLimitationsGenerator()
            {
                if (m_oLimitationsGenerator == null)
                    m_oLimitationsGenerator = new CNS2Loader.LimitationsGenerator(DBType, m_db2Scripter);
                else
                    m_oLimitationsGenerator.DBType = DBType;
                // Casts the option straight to bool, so the option must hold a boolean when this
                // runs.
                m_oLimitationsGenerator.PermissionsUnderUsers = (bool)PLSettings.GetOption(ScripterOptionInd.ScriptPermissionsUnderUsers);
                m_oLimitationsGenerator.CatchPackages = true;
                m_oLimitationsGenerator.CatchPermissions = true;
            }

            

            /// <summary>
            /// Passes a null version, so a newly built fake connection gets the default version and
            /// an existing placeholder keeps its current version.
            /// </summary>
            public void CreateFakeIfNotExists(DBInd indDB)
            {
                CreateFakeIfNotExists(indDB, null);
            }
            
            /// <summary>
            /// Handles three cases. With no server yet, it builds a fake connection. With a
            /// placeholder connection, it retypes both servers. With a real connection, it leaves
            /// everything unchanged.
            /// </summary>
            public void CreateFakeIfNotExists(DBInd indDB, ICNSVersion iServerVersion)
            {
                // Covers a scripter with no first server yet. A null version is replaced by
                // CNSVersion(8) before the fake connection is built.
                if (m_db2Scripter == null || m_db2Scripter.ServerFirst == null)
                {
                    if (iServerVersion == null)
                        iServerVersion = new CNSVersion(8);
                    CreateFakeConnection(indDB, iServerVersion);
                }
                else if (m_db2Scripter.ServerFirst.Connection.Parameters.NotExists)
                {
                    // Reached only when the existing first connection is itself a placeholder
                    // (Parameters.NotExists). Both servers take the requested DB type, and m_indDB
                    // is updated to match.
                    m_indDB = indDB;
                    ((CNS2Connection)m_db2Scripter.ServerFirst.Connection).DB2ServerType = indDB;
                    ((CNS2Connection)m_db2Scripter.ServerSecond.Connection).DB2ServerType = indDB;
                    // Versions are overwritten only when one is supplied, so the single-argument
                    // overload keeps whatever version the placeholder already has.
                    if (iServerVersion != null)
                    {
                        m_db2Scripter.ServerFirst.Connection.ServerVersion = iServerVersion;
                        m_db2Scripter.ServerSecond.Connection.ServerVersion = iServerVersion;
                    }
                }
            }

            /// <summary>
            /// Same as the two-argument overload, with CNSVersion(8) as the server version.
            /// </summary>
            public void CreateFakeConnection(DBInd indDB)
            {
                CreateFakeConnection(indDB, new CNSVersion(8));
            }
            /// <summary>
            /// Builds a connection-less model. The options carry only a placeholder database name
            /// and the Standard type, and SetDBs sets them on the first side.
            /// </summary>
            public void CreateFakeConnection(DBInd indDB, ICNSVersion iServerVersion)
            {
                var connOptions = new ConnectionOptions()
                {
                    CurrentDB = "[FAKE DB]",
                    ConnectionType = ConnectionTypeInd.Standard
                    
                };
                // SetDBs calls Connect on the first side and copies its detected type and version
                // to the second. The lines that follow then overwrite both with the caller's
                // values.
                this.SetDBs(connOptions);
                ((CNS2Connection)m_db2Scripter.ServerFirst.Connection).DB2ServerType = indDB;
                m_db2Scripter.ServerFirst.Connection.ServerVersion = iServerVersion;
                ((CNS2Connection)m_db2Scripter.ServerSecond.Connection).DB2ServerType = indDB;
                m_db2Scripter.ServerSecond.Connection.ServerVersion = iServerVersion;
                // Assigned last, so it replaces the type that SetDBs had recorded from the
                // placeholder connection.
                m_indDB = indDB;
            }
            
            /// <summary>
            /// Chains to the ILogger constructor with null, which then uses the shared
            /// Logger.LoggerInstance.
            /// </summary>
            public Factory() : this(null as ILogger)
            {
            }

            /// <summary>
            /// Field initialisers run before any constructor body, so this is true when Init runs
            /// unless the bool constructor set it first. When false, Init skips reading module
            /// settings.
            /// </summary>
            private bool _useModuleSettings = true;

            /// <summary>
            /// Logs to a DB2Scripter.log file in the given folder. Init(string) uses the
            /// application startup folder when the path is null.
            /// </summary>
            public Factory(string sLogPath)
            {
                this.Init(sLogPath);
            }

            public Factory(ILogger iLogger)
            {
                if (iLogger == null)
                    this.Init(Logger.LoggerInstance);
                else
                    this.Init(iLogger);
            }

            /// <summary>
            /// Sets the flag before calling Init, so Init sees the caller's choice about module
            /// settings.
            /// </summary>
            public Factory(bool useModuleSettings)
            {
                _useModuleSettings = useModuleSettings;
                this.Init(Logger.LoggerInstance);
            }
            
            
            /// <summary>
            /// Builds a file logger and caps its size with SetMaxLogfileSize(5000) before handing
            /// it to Init(ILogger). The cast to Logger is valid because the object was just created
            /// as one.
            /// </summary>
            private void Init(String sLogPath)
            {
                if (sLogPath == null)
                    sLogPath = Application.StartupPath;
                // The logger source name and the file name are fixed, so every Factory built this
                // way writes to the same file name in the chosen folder.
                ILogger oLogger = new Logger("DB2Scripter", sLogPath, "DB2Scripter.log");

                ((Logger)oLogger).SetMaxLogfileSize(5000);
                Init(oLogger);
            }

            // ReSharper disable once FunctionComplexityOverflow
            private void Init(ILogger iLogger)
            {
                // The scripter is created first because the logger, the progress adapter and the
                // settings wrapper created below all hang off it.
                m_db2Scripter = new DB2Scripter();

                m_db2Scripter.PLLogger.Logger = iLogger;

                // Receives the logger the scripter now holds, so this call logs to the same logger
                // as the scripter.
                CNS2Connection.StartDB2InfoExtraction(m_db2Scripter.PLLogger.Logger);

                m_plProgress = new CNSPLProgress(m_db2Scripter);

                // Builds the wrapper eagerly, as the PLSettings getter would do lazily, and binds
                // it to the model settings.
                m_iPlSettings = new DB2ScripterPlSettings();
                ((DB2ScripterPlSettings)m_iPlSettings).BasePlSettings = m_db2Scripter.PLSettings;

                // These two model options are switched on for every Factory. RunScriptMachine
                // turns KeepObjStatusBetwAlterOnTwoServers off for one run and back to true
                // afterwards.
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.UseSqlAError, true);
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.KeepObjStatusBetwAlterOnTwoServers, true);
                
                // Without module settings, the options below keep their defaults.
                if (!_useModuleSettings)
                    return;

                string sSubKey = "ZOSSettings.AllUtilSettings";

                // Reads the DB2 module's util settings. Only a non-null value is copied into
                // AdditionalUtilOptions.
                object val = global::Quest.Toad.Settings.ModuleSettings.GetSetting("DB2", sSubKey);
                if (val != null)
                {
                    m_db2Scripter.PLSettings.SetOption(PlOptionIdx.AdditionalUtilOptions, val);
                }

                // Each read below is applied only when non-null. A NullReferenceException from the
                // settings store ends the block silently, and options already applied before the
                // failure stay applied.
                try
                {
                    val = Quest.Toad.Settings.ModuleSettings.GetSetting("DB2", "GenerateSyncpoints");
                    if (val != null)
                    {
                        this.PLSettings.SetOption(ScripterOptionInd.ScriptSyncPoints, val);
                    }
                    val = Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.EnableCopyB4Reorg");
                    if (val != null)
                    {
                        this.PLSettings.SetOption(ScripterOptionInd.EnableCopyB4Reorg, val);
                    }
                    val = Quest.Toad.Settings.ModuleSettings.GetSetting(null, "QuoteIdentifiers");
                    if (val != null)
                    {
                        // A true QuoteIdentifiers setting maps to Quotes and false maps to Blanks.
                        // The value is cast to bool, so it must be boxed as a boolean.
                        this.PLSettings.SetOption(ScripterOptionInd.Identifiers, (bool)val ? QuotingTypeInd.Quotes : QuotingTypeInd.Blanks);
                    }
                }
                catch (NullReferenceException)
                {

                }
            }
         
            /// <summary>
            /// Returns null until a first server exists. Other members cast this result to
            /// CNS2Connection.
            /// </summary>
            public ICNSConnection Connection
            {
                get
                {
                    return m_db2Scripter == null || m_db2Scripter.ServerFirst == null ? null : m_db2Scripter.ServerFirst.Connection;
                }
            }

            /// <summary>
            /// Provides access to compare settings (like in compare dialog)
            /// </summary>
            public ICNSPLSettings ModelPLSettings => m_db2Scripter.PLSettings;
            
            /// <summary>
            /// Provides access to scripter settings
            /// </summary>
            public IScripterPlSettings PLSettings
            {
                // Rebuilds the wrapper if it is missing and binds it again to the model settings.
                // Callers therefore always get a non-null wrapper whose base is the current
                // scripter's settings.
                get
                {
                    if (m_iPlSettings == null)
                    {
                        m_iPlSettings = new DB2ScripterPlSettings();
                        ((DB2ScripterPlSettings)m_iPlSettings).BasePlSettings = m_db2Scripter.PLSettings;
                    }
                    return m_iPlSettings;
                }
                // Null is refused. Any value that is not a DB2ScripterPlSettings makes the cast on
                // the next line throw InvalidCastException after m_iPlSettings has already been
                // replaced.
                set
                {
                    if (value == null)
                        throw new ApplicationException("PLSettings cannot be null.");
                    m_iPlSettings = value;
                    ((DB2ScripterPlSettings)m_iPlSettings).BasePlSettings = m_db2Scripter.PLSettings;
                }
            }

            /// <summary>
            /// Type of db.
            /// </summary>
            public DBInd DBType
            {
                // Reads the type from the first server's database node rather than from m_indDB,
                // and throws ApplicationException when no connection has been set.
                get
                {
                    if (m_db2Scripter.ServerFirst == null)
                        throw new ApplicationException("Connection was not set.");
                    return ((CNS2Database)m_db2Scripter.ServerFirst).DBType;
                }
            }

            /// <summary>
            /// Generates rebuild script for UDB pre/post scripts. Rebuild is similar to create except for objects that have own implementation of rebuild (like primary key).
            /// </summary>
            /// <param name="arDB2Objs"></param>
            /// <returns></returns>
            public string ScriptRebuild(ICollection<NodeId> arDB2Objs)
            {
                // The four options set here are not restored afterwards, so later scripting on
                // this Factory runs with them still on.
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.PreScriptIfChangeTypeIsAlter, true);
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.ScriptAlterIfChangeTypeIsAlter, true);
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.ForceAlterDependencies, true);
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.RebuildDependencies, true);
                m_db2Scripter.ClearRootPair();
                // Both sides now refer to the second server's database. This lasts beyond the
                // call, so later members that read ServerFirst, such as DBType and GetNode, see
                // that database too.
                m_db2Scripter.ServerFirst = m_db2Scripter.ServerSecond;
                m_db2Scripter.SyncIdList = arDB2Objs;
                // Loads the model only for the ids in SyncIdList, so the rebuild covers just the
                // requested objects.
                m_db2Scripter.LoadModel(null);

                // Generates in the create direction, which is the same value Script passes for
                // creation.
                return m_db2Scripter.ScriptGenerate2(true).Text;
            }

            /// <summary>
            /// Returns iCNS node presentation of specified idb2Obj.
            /// </summary>
            /// <param name="idb2Obj"></param>
            /// <param name="forServerFirst"></param>
            /// <returns></returns>
            public ICNSNode GetNode(NodeId idb2Obj, bool forServerFirst = false)
            {
                // Logs the call, then requires a known DB kind.
                m_db2Scripter.PLLogger.LogTrace("GetNode({0})", idb2Obj);
                if (m_indDB == DBInd.Undefined)
                    throw new ApplicationException("Unknown DB type.");
                // Loads only this id into the side selected by forServerFirst. The lookup below
                // searches that same side.
                CNS2Loader.FillNode(m_db2Scripter, forServerFirst, new[] { idb2Obj }, null);
                CNS2Database cnsDatabase = (CNS2Database)(forServerFirst ? m_db2Scripter.ServerFirst : m_db2Scripter.ServerSecond);
                var sfIdForKey = idb2Obj;
                ICNSNode iResultNode = cnsDatabase.FindNode(sfIdForKey);
                // A miss falls back only for users and groups. Every other type throws
                // UnableToFindSqlObjectException.
                if (iResultNode == null)
                {
                    SQLObject ibType = idb2Obj.Type;
                    // CreateAddNode always adds to ServerFirst, even when forServerFirst is false.
                    if (ibType == SQLObject.Userid || ibType == SQLObject.Group)
                        return CreateAddNode(idb2Obj);
                }
                if (iResultNode == null)
                    throw new UnableToFindSqlObjectException(idb2Obj);
                return iResultNode;
            }
             
            /// <summary>
            /// Returns iCNS node presentation of specified idb2Obj.
            /// </summary>
            /// <param name="idb2Obj"></param>
            /// <returns></returns>
            private IList<ICNSNode> GetNode(IList<NodeId> idb2Obj)
            {
                // Unlike the single-id overload, this one needs a real connection and an existing
                // root pair. It loads every id through FillModel and searches ServerFirst only.
                // The results come back in input order, and the first id with no node throws.
                m_db2Scripter.PLLogger.LogTrace("GetNode(list of objects)");
                if (RootPairDBs == null || Connection.Parameters.NotExists)
                    throw new ApplicationException("It looks like connection wasn't passed to Scripter.");

                if (m_indDB == DBInd.Undefined)
                    throw new ApplicationException("Unknown DB type.");
                // FillModel replaces SyncIdList with this list and reloads the model, so earlier
                // model content for other ids is no longer what the lookups see.
                FillModel(idb2Obj);

                CNS2Database cnsDatabase = (CNS2Database)m_db2Scripter.ServerFirst;
                IList<ICNSNode> results = new List<ICNSNode>(idb2Obj.Count);
                // Each id is looked up on its own. A missing user, group or index is created and
                // added to ServerFirst instead of failing.
                foreach (var sfIdForKey in idb2Obj)
                {
                    ICNSNode iResultNode = cnsDatabase.FindNode(sfIdForKey);
                    if (iResultNode == null)
                    {
                        SQLObject wtype = sfIdForKey.Type;
                        if (wtype == SQLObject.Userid || wtype == SQLObject.Group ||
                            wtype == SQLObject.Index)
                            iResultNode = CreateAddNode(sfIdForKey);
                    }

                    if (iResultNode == null)
                        throw new UnableToFindSqlObjectException(sfIdForKey);
                    results.Add(iResultNode);
                }
                return results;
            }

            /// <summary>
            /// Appends z/OS utility steps to currentScript under two model options: RUNSTATS after
            /// index scripts, and CHECK DATA for tables or constraints. It returns currentScript
            /// unchanged when neither applies.
            /// </summary>
            private string ScriptUtilitiesZOS(ICNSPair iPairNode, ICNSNode iNode, bool direction, string currentScript)
            {
                String retScript = currentScript;
                // RUNSTATS handling: the catalog row count of the index's table decides whether
                // the table holds data.
                if (iPairNode.RootManager.PLSettings.GetBoolean(PlOptionIdx.ShowLOADCollectStats))
                {
                    switch (iNode.ItemType)
                    {
                        case SQLObject.Index:
                            {
                                // Both flags start false, so a failed count query or a pair
                                // without IScriptRunStats leaves RUNSTATS out.
                                Boolean bWithData = false;
                                Boolean bRunStatNeed = false;
                                IDataReader iRdr = null;
                                // Counts rows of the index's table on the first server's live
                                // connection. Errors from the query are swallowed, and the reader
                                // is closed in finally.
                                var sSQL = $"SELECT count(*) COUNTER FROM {((CNS2Index)iNode).Table}";
                                try
                                {
                                    iRdr = iPairNode.RootManager.ServerFirst.Connection.ExecuteReader(ref sSQL);
                                    while (iRdr.Read())
                                    {
                                        // COUNT(*) returns one row, so the loop assigns the flag
                                        // once. Any non-zero count means the table has data.
                                        bWithData = Convert.ToInt32(iRdr["COUNTER"]) != 0;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                finally
                                {
                                    try
                                    {
                                        if (iRdr != null)
                                            iRdr.Close();
                                    }
                                    catch (Exception e)
                                    {
                                    }
                                }
                                // Only pairs implementing IScriptRunStats can ask for RUNSTATS,
                                // through RunStatsNeeded.
                                var updatedIPN = (iPairNode as IScriptRunStats);
                                if (updatedIPN != null && updatedIPN.RunStatsNeeded)
                                {
                                    bRunStatNeed = true;
                                }

                                // With the ';' delimiter, the appended text is "COMMIT;" plus a
                                // blank line, followed by the RUNSTATS utility text for this pair
                                // and direction.
                                if (bWithData && bRunStatNeed)
                                {
                                    String sStatementDelim = this.PLSettings.GetOption(ScripterOptionInd.StatementDelimiter).ToString();
                                    retScript += "COMMIT" +
                                                    sStatementDelim + "\r\n\r\n" +
                                                    DBModel.Base.ToadDB2UtilityWrapper.Runstats(iPairNode, direction, DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd.Standard);
                                }

                                break;
                            }
                    }
                }

                // CHECK DATA handling: work out the table that the node is, or that its constraint
                // belongs to.
                if (iPairNode.RootManager.PLSettings.GetBoolean(PlOptionIdx.ShowCHECKsForTS))
                {
                    NodeId sID = null;
                    switch (iNode.ItemType)
                    {
                        case SQLObject.Table:
                            sID = iNode.FullID;
                            break;
                        case SQLObject.Constraint:
                        case SQLObject.ForeignKey:
                        case SQLObject.PrimaryKey:
                        case SQLObject.UniqueConstraint:
                            sID = ((CNS2Constraint)iNode).Parent.FullID;
                            break;
                    }
                    // Any other item type returns here, so only tables and the four constraint
                    // kinds reach the CHECK DATA logic.
                    if (sID == null)
                        return retScript;
                    // Rebuilds the table id with surrounding double quotes trimmed from owner and
                    // name, so "APP" in quotes becomes APP. This lets it match ids returned by
                    // GetTablesWithNoData.
                    sID = NodeId.Create(sID.Owner.Trim('"'), SQLObject.Schema, sID.Name.Trim('"'), SQLObject.Table);
                    NodeId[] arrId = { sID };
                    IList<NodeId> tablesWNoData;
                    try
                    {
                        // A failed lookup is treated as finding no empty tables, so the check then
                        // depends only on IsCheckDataNeeded.
                        tablesWNoData = ((DBModel.CNS2Connection)Connection).GetTablesWithNoData(arrId);
                    }
                    catch
                    {
                        tablesWNoData = new List<NodeId>();
                    }
                    // CHECK DATA is added only for a table that is not reported as empty and only
                    // when the script machine says this pair and direction need it.
                    if (!tablesWNoData.Contains(sID) && DBModel.CNS2ScriptMachine.IsCheckDataNeeded(iPairNode, direction))
                    {
                        var sfIdForKey = sID;
                        // Loads the source table from ServerFirst. GetNode throws if the table
                        // cannot be found.
                        CNS2Table_ZOS ztSrcTable = (CNS2Table_ZOS)GetNode(sfIdForKey, true);
                        CNS2Table_ZOS ztTrgTable = null;
                        // A target table exists only when the pair's parent is a z/OS table pair.
                        // Otherwise nothing is appended.
                        if (iPairNode.Parent != null && iPairNode.Parent is DBModel.CNS2PairTable_ZOS)
                        {
                            ztTrgTable = (CNS2Table_ZOS)iPairNode.Parent.GetTarget(direction);
                        }
                        if (ztSrcTable != null && ztTrgTable != null)
                        {
                            // Copies the source tablespace and its database onto the target model
                            // node. This changes the target node, and CheckData then names those
                            // objects.
                            ztTrgTable.Tablespace = ztSrcTable.Tablespace;
                            ztTrgTable.TablespaceDB = ztSrcTable.TablespaceDB;
                            String sStatementDelim = this.PLSettings.GetOption(ScripterOptionInd.StatementDelimiter).ToString();
                            // Both names must be present, since CHECK DATA needs the tablespace
                            // and its database.
                            if (!string.IsNullOrEmpty(ztTrgTable.TablespaceDB) && !string.IsNullOrEmpty(ztTrgTable.Tablespace))
                            {
                                retScript += "COMMIT" +
                                                sStatementDelim + "\r\n\r\n" +
                                                DBModel.Base.ToadDB2UtilityWrapper.CheckData(iPairNode.Parent, direction, DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd.Standard);
                            }

                        }
                    }

                }
                return retScript;
            }

            /// <summary>
            /// Runs the full script machine over the loaded model, not just one pair. Every
            /// checkable pair is marked Checked first so nothing is left out.
            /// </summary>
            private string RunScriptMachine(Boolean bDirection)
            {
                // Marks the status on the pairs themselves, so it stays set after this call.
                foreach (ICNSPair curPair in m_db2Scripter.IterateThroughCheckableObjects())
                {
                    curPair.CheckStatus = CheckStatus.Checked;
                };
                try
                {
                    // The two options are set for this run only. The finally block sets them back
                    // to true and false, which match the values Init sets, rather than to what
                    // they were before the call.
                    this.ModelPLSettings.SetOption(PlOptionIdx.KeepObjStatusBetwAlterOnTwoServers, false);
                    this.ModelPLSettings.SetOption(PlOptionIdx.IsForScripter, true);
                    DBModel.CNS2ScriptMachine theScriptMachine = new DBModel.CNS2ScriptMachine(m_db2Scripter);
                    CNSScript mScriptMach = theScriptMachine.Generate(bDirection, m_plProgress);

                    StringBuilder retValue = new StringBuilder(mScriptMach.Text);


                    // Empty output skips post-processing, so no SET statements are appended to an
                    // empty script.
                    if (retValue.Length > 0)
                        this.ScriptRegistersSettings(retValue);

                    return retValue.ToString();
                }
                finally
                {
                    this.ModelPLSettings.SetOption(PlOptionIdx.KeepObjStatusBetwAlterOnTwoServers, true);
                    this.ModelPLSettings.SetOption(PlOptionIdx.IsForScripter, false);
                }
            }

            /// <summary>
            /// Returns script for specified pair node (for alter).
            /// </summary>
            /// <param name="oPairNode"></param>
            /// <returns></returns>
            private string ScriptAlterPair(ICNSPair oPairNode)
            {
                // Because && binds tighter than ||, the first test is (parent exists and is a
                // Schema). Pairs under a schema, plus tablespaces, columns, checks, identities,
                // details and partitions, are scripted by the whole-model script machine instead
                // of as a single pair.
                if (oPairNode.Parent != null && oPairNode.Parent.ItemType == SQLObject.Schema || 
                    oPairNode.ItemType == SQLObject.Tablespace || 
                    oPairNode.ItemType == SQLObject.Column || 
                    oPairNode.ItemType == SQLObject.Check ||
                    oPairNode.ItemType == SQLObject.Identity ||
                    oPairNode.ItemType == SQLObject.Detail ||
                    oPairNode.ItemType == SQLObject.Partition)
                {
                    return RunScriptMachine(true);
                }
                try
                {
                    // IsForScripter is set for this pair only, and the finally block turns it off
                    // on every path.
                    this.ModelPLSettings.SetOption(PlOptionIdx.IsForScripter, true);

                    StringBuilder retValue = new StringBuilder();
                    IScriptBuilder oSB = new ScriptBuilder(true);
                    // Only Constraint and ForeignKey pairs get the IsForAlter modifier. Primary
                    // and unique keys are scripted without it.
                    if (oPairNode.ItemType == SQLObject.Constraint || oPairNode.ItemType == SQLObject.ForeignKey)
                    {
                        oSB.SetModifier(ScriptModifier.IsForAlter);
                    }
                    retValue.Append(oPairNode.Script(oSB));
                    // Both inserts go to index 0, so the messages go in first and the header then
                    // lands before them. The final order is header, builder messages, script.
                    if (retValue.Length > 0)
                    {
                        retValue.Insert(0, oSB.Messages);
                        retValue.Insert(0, CNSScriptMachine.PrintHeader(oPairNode, m_db2Scripter));
                        ScriptRegistersSettings(retValue);
                    }

                    // In scripter mode against z/OS, constraint pairs also get the utility steps.
                    // The second node, when it is a CNS2Constraint, is the node passed in, and the
                    // direction is true.
                    if (oPairNode.RootManager?.ManageMode == ManageModeInd.Scripter &&
                        oPairNode.RootManager.DBType == DBInd.Z_OS)
                    {                        
                        if (oPairNode.ItemType == SQLObject.PrimaryKey
                            || oPairNode.ItemType == SQLObject.Constraint
                            || oPairNode.ItemType == SQLObject.ForeignKey
                            || oPairNode.ItemType == SQLObject.UniqueConstraint
                           )
                        {
                            // If the second node is not a CNS2Constraint, the script is returned
                            // without utility steps.
                            DBModel.CNS2Constraint iSrcCon = oPairNode.NodeSecond as DBModel.CNS2Constraint;
                            if (iSrcCon != null)
                                return ScriptUtilitiesZOS(oPairNode, iSrcCon, true, retValue.ToString());
                        }
                    }

                    return retValue.ToString();
                }
                finally
                {
                    this.ModelPLSettings.SetOption(PlOptionIdx.IsForScripter, false);
                }
            }

            
            /// <summary>
            /// Post-processes generated text in place. It collapses doubled COMMITs, then appends
            /// SET SCHEMA, CURRENT PATH or CURRENT SQLID at the end when the script changes them
            /// and does not already finish with them.
            /// </summary>
            private void ScriptRegistersSettings(StringBuilder sb)
            {
                String sStatementDelim = this.PLSettings.GetOption(ScripterOptionInd.StatementDelimiter).ToString();
                string sScript = sb.ToString();
                // The statement delimiter is inserted into the pattern. With ";",
                // "COMMIT;\r\nCOMMIT;\r\n" becomes a single "COMMIT;" followed by a blank line.
                // Each match consumes two COMMITs, so three in a row leave one pair collapsed and
                // the third standing.
                if (sScript.IndexOf("COMMIT") >= 0)
                {
                    sScript = Regex.Replace(sScript, 
                                            String.Format(@"(COMMIT{0})[\s]*(COMMIT{0})[\s]*",
                                                          sStatementDelim),
                                            String.Format("COMMIT{0}\r\n\r\n", sStatementDelim), 
                                            RegexOptions.IgnoreCase);
                    // The builder is refilled only when a COMMIT was present. Otherwise sb still
                    // matches sScript without a rewrite.
                    sb.Remove(0, sb.Length);
                    sb.Append(sScript);
                }
                // Detection is a case-sensitive substring search on the text after the COMMIT
                // collapse, which is also the text the regex below examines.
                bool bIsScriptSchemaNeeded = sScript.IndexOf("SET SCHEMA") >= 0;
                bool bIsScriptSqaidNeeded = sScript.IndexOf("SET CURRENT SQLID") >= 0;
                if (bIsScriptSchemaNeeded || bIsScriptSqaidNeeded)
                {
                    //in this case we must place SET SCHEMA and NAME clause in the end of script,
                    // because some changes in script lead to implicit change of schema and sqlid
                    if (m_regexFinalSETs == null)
                        m_regexFinalSETs = new Regex(
                            @"(^((SET ((?<sch>SCHEMA)|(?<path>CURRENT PATH)|(?<sqlid>CURRENT SQLID))) = [^\n]*?)|(\s*\n))+\z",
                            RegexOptions.ExplicitCapture | RegexOptions.Multiline | RegexOptions.RightToLeft |
                            RegexOptions.Singleline);
                    // With no match, for example when the script ends without a newline, nothing
                    // is appended.
                    Match oEndSQLSetMatch = m_regexFinalSETs.Match(sScript);
                    if (oEndSQLSetMatch.Success)
                    {
                        object o;
                        String sParam;
                        o = PLSettings.GetOption(ScripterOptionInd.ScriptSchema);
                        sParam = (String)o;
                        // SET SCHEMA is appended only when the ScriptSchema option is non-empty,
                        // the script sets the schema somewhere, and the trailing run lacks one.
                        // With option APP and ";", the text added is "SET SCHEMA = APP;" plus a
                        // blank line.
                        if (!String.IsNullOrEmpty(sParam) && bIsScriptSchemaNeeded && 
                            !oEndSQLSetMatch.Groups["sch"].Success)
                            sb.AppendFormat("SET SCHEMA = {0}{1}\r\n\r\n", sParam, PLSettings.GetOption(ScripterOptionInd.StatementDelimiter));
                        
                        o = PLSettings.GetOption(ScripterOptionInd.ScriptCurrentPath);
                        sParam = (String)o;
                        // CURRENT PATH uses its own substring test, since neither flag computed
                        // above covers it.
                        if (!String.IsNullOrEmpty(sParam) && sScript.IndexOf("SET CURRENT PATH") >= 0 && 
                            !oEndSQLSetMatch.Groups["path"].Success)
                            sb.AppendFormat("SET CURRENT PATH = {0}{1}\r\n\r\n", sParam, PLSettings.GetOption(ScripterOptionInd.StatementDelimiter));
                        
                        o = PLSettings.GetOption(ScripterOptionInd.ScriptCurrentSQLID);
                        sParam = (String)o;
                        // SQLID is appended only on z/OS, and the value is wrapped in single
                        // quotes by QuoteSingle.
                        if (m_indDB == DBInd.Z_OS && !String.IsNullOrEmpty(sParam) && bIsScriptSqaidNeeded && 
                            !oEndSQLSetMatch.Groups["sqlid"].Success)
                            sb.AppendFormat("SET CURRENT SQLID = {0}{1}\r\n\r\n", CNSTextHelper.QuoteSingle(sParam), PLSettings.GetOption(ScripterOptionInd.StatementDelimiter));
                    }
                }
            }

            /// <summary>
            /// Verifies all object properties are defined and meets filter. If not throws exception.
            /// </summary>
            /// <param name="oNode"></param>
            private static void CheckObjectProperties(DBModel.CNS2Node oNode)
            {
                // CheckProperties fills the list with one description per problem. An empty list
                // returns silently. Otherwise the descriptions are joined one per line into the
                // exception message.
                List<string> lProperties = new List<string>();
                oNode.CheckProperties(lProperties);
                if (lProperties.Count > 0)
                {
                    StringBuilder sbProperties = new StringBuilder();
                    foreach (string sProperty in lProperties)
                    {
                        sbProperties.AppendLine(sProperty);
                    }
                    throw new ApplicationException(string.Format(Properties.Resources.Exc_IncorrectObjProperties, sbProperties));
                }
            }

            /// <summary>
            /// Only z/OS tables are touched. The method normalises the TablespaceImplicit flag on
            /// both nodes in place, and the casts throw if either node is not a CNS2Table_ZOS.
            /// </summary>
            public void ScriptCheckPropertiesAlter(NodeId idb2Obj, ICNSNode icnsNodeSource, ICNSNode icnsNodeTarget)
            {
                SQLObject sqlObjectType = idb2Obj.Type;
                // The object type comes from idb2Obj, but the DB kind comes from the source node.
                if (sqlObjectType == SQLObject.Table && icnsNodeSource.DBType == DBInd.Z_OS)
                {
                    CNS2Table_ZOS src = (CNS2Table_ZOS)icnsNodeSource;
                    CNS2Table_ZOS trg = (CNS2Table_ZOS)icnsNodeTarget;

                    // If the source is implicit and both nodes name the same tablespace database
                    // and tablespace, the target is marked implicit as well.
                    if (src.TablespaceImplicit && src.TablespaceDB == trg.TablespaceDB && src.Tablespace == trg.Tablespace)
                    {
                        if (!trg.TablespaceImplicit)
                        {
                            trg.TablespaceImplicit = true;
                        }
                    }
                    else
                    {
                        // Otherwise each flag is recomputed. It is true exactly when the
                        // tablespace name is empty but its database is set. For example,
                        // Tablespace "" with TablespaceDB "DB1" gives true, and Tablespace "TS1"
                        // gives false.
                        if (String.IsNullOrEmpty(src.Tablespace) && !String.IsNullOrEmpty(src.TablespaceDB))
                            src.TablespaceImplicit = true;
                        else
                            src.TablespaceImplicit = false;

                        if (String.IsNullOrEmpty(trg.Tablespace) && !String.IsNullOrEmpty(trg.TablespaceDB))
                        {
                            trg.TablespaceImplicit = true;
                        }
                        else
                            trg.TablespaceImplicit = false;
                    }
                }
            }

            /// <summary>
            /// Generates alter script for given source and target nodes.
            /// </summary>
            /// <param name="icnsNodeSource"></param>
            /// <param name="icnsNodeTarget"></param>
            /// <param name="bWithRefdObjects"></param>
            /// <returns></returns>
            public string ScriptAlter(ICNSNode icnsNodeSource, ICNSNode icnsNodeTarget, bool bWithRefdObjects = true)
            {
                // Produces the script that turns the target into the source. It validates the
                // inputs, loads both nodes into the model, sets the options, and picks recreate or
                // alter. The finally block clears ServerFirst content on every exit.
                m_db2Scripter.PLLogger.LogTrace("ScriptAlter({0}, {1}, {2})", icnsNodeSource, icnsNodeTarget, bWithRefdObjects);

                if (icnsNodeSource == null)
                    throw new ArgumentNullException("icnsNodeSource");
                if (icnsNodeTarget == null)
                    throw new ArgumentNullException("icnsNodeTarget");
                // Source and target must be the same kind of object.
                if (icnsNodeSource.ItemType != icnsNodeTarget.ItemType)
                    throw new ArgumentException(Properties.Resources.Exc_SrcAndTrgTypesDifferent);
                // Only an empty name is rejected here. A null name passes this check.
                if (icnsNodeSource.Name == string.Empty)
                    throw new ArgumentNullException("icnsNodeSource", "Source node name is empty.");

                try
                {
                    // The sync list holds the source's RealFullID, while the forced-recreate list
                    // below uses FullID.
                    m_db2Scripter.SyncIdList = new List<NodeId>() { icnsNodeSource.RealFullID };
                    // These model options stay set after the call returns and affect later
                    // scripting on this Factory.
                    m_db2Scripter.PLSettings.SetOption(PlOptionIdx.PreScriptIfChangeTypeIsAlter, true);
                    m_db2Scripter.PLSettings.SetOption(PlOptionIdx.AlterDependentObjects, false);
                    m_db2Scripter.PLSettings.SetOption(PlOptionIdx.ForceRecreateDependents, false);
                    // The target is passed before the source, which is the order LoadModelForAlter
                    // takes them in.
                    m_db2Scripter.LoadModelForAlter(icnsNodeTarget, icnsNodeSource, bWithRefdObjects);
                    // Allows recreation of this source object when the generator judges it
                    // mandatory.
                    m_iPlSettings.SetOption(ScripterOptionInd.ForceScriptRecreateIfMandatory, new List<NodeId>() { icnsNodeSource.FullID });
                    m_iPlSettings.SetOption(ScripterOptionInd.ScriptGenerationType, ScriptState.StatePreScript);

                    // Scripting Recreate:

                    if (icnsNodeSource.NeedRecreateTo(icnsNodeTarget))
                    {
                        // When FaillScriptIfRecreate is set and true, no script is generated. The
                        // method returns whatever text RecreateScriptIfAlterImpossible holds,
                        // without the sync point rewrite. A null option counts as false.
                        if (m_iPlSettings.GetOption(ScripterOptionInd.FaillScriptIfRecreate) != null && (Boolean)m_iPlSettings.GetOption(ScripterOptionInd.FaillScriptIfRecreate) == true)
                        {
                            m_iPlSettings.SetOption(ScripterOptionInd.ScriptGenerationType, ScriptState.StateFullDropAndCreate);
                            return (string)m_iPlSettings.GetOption(ScripterOptionInd.RecreateScriptIfAlterImpossible);
                        }
                        else
                        {
                            // A recreate with referenced objects and a real connection generates
                            // in the false direction. Otherwise control falls through to the
                            // normal generation below with only the generation type changed.
                            m_iPlSettings.SetOption(ScripterOptionInd.ScriptGenerationType, ScriptState.StateRecreate);
                            if (bWithRefdObjects && !m_db2Scripter.ServerFirst.Connection.Parameters.NotExists)
                            {
                                return ReformatToSYNCifNeeded(m_db2Scripter.ScriptGenerate2(false).Text);
                            }
                        }
                    }
                    // The alter path and the fallback recreate path both generate with true and
                    // pass through the sync point rewrite.
                    return ReformatToSYNCifNeeded(m_db2Scripter.ScriptGenerate2(true).Text);
                }
                finally
                {
                    ((CNS2Database)m_db2Scripter.ServerFirst).ClearContent();
                }
            }

            /// <summary>
            /// Closes only the first server's underlying connection. It also drops the cached
            /// reference graph, which is rebuilt on next use. The second server's connection is not
            /// touched.
            /// </summary>
            public void CloseConnection()
            {
                if (m_db2Scripter != null && m_db2Scripter.ServerFirst != null && m_db2Scripter.ServerFirst.Connection != null && m_db2Scripter.ServerFirst.Connection.Connection != null)
                {
                    m_db2Scripter.ServerFirst.Connection.Connection.Close();
                    ReferencesGraph = null;
                }
            }

            /// <summary>
            /// Takes every connection detail from the host plugin's current connection.
            /// idbConnection only decides the early return, and forFirst picks which side is
            /// rebuilt.
            /// </summary>
            [DoNotUse("Alex Turner: " +
"This method should not be used since it is not using the IDbConnection passed as parameter, but is using Plugin.Current connection, " +
"by default, scripter does not need this method to be called externally at all")]
            public void SetConnection(IDbConnection idbConnection, bool forFirst = false)
            {
                // The side to rebuild is the one checked for an existing connection.
                ICNSNode domForProp = forFirst ? m_db2Scripter.ServerFirst : m_db2Scripter.ServerSecond;
                if (domForProp != null && domForProp.Connection != null)
                {
                    // Returns without change when null is passed and the side already has a
                    // connection, or when the same connection object is passed again.
                    if (idbConnection == null || (idbConnection != null && idbConnection.Equals(domForProp.Connection.Connection)))
                    {
                        return;
                    }
                }
                // Connection details are changing, so the cached graph is discarded before
                // reconnecting.
                ReferencesGraph = null;

                ConnectionOptions connOptions = new ConnectionOptions();
                try
                {
                    var connection = Quest.Toad.Plugin.Plugin.CurrentConnection.ConnectOptions;
                    connOptions.CurrentDB = connection.Database;
                    // The stored password is decrypted before it is placed in the options.
                    connOptions.Password = Quest.Toad.Plugin.Plugin.Decrypt(connection.Password);
                    connOptions.Login = connection.UserName;
                    if (connection.ExtraParameters.ContainsKey("DefaultSchema"))
                        connOptions.DefaultSchemaAuth = connection.ExtraParameters["DefaultSchema"];
                    if (connection.ExtraParameters.ContainsKey("IsDataServerDriverInterface"))
                    {
                        string strIsDataServerDriverInterface = string.Empty;
                        connection.ExtraParameters.TryGetValue("IsDataServerDriverInterface", out strIsDataServerDriverInterface);
                        // Only the exact value "Yes" switches to the data server driver interface,
                        // using the database as alias and the host name as data source.
                        if (strIsDataServerDriverInterface == "Yes")
                        {
                            connOptions.DBAlias = connection.Database;
                            connOptions.DataSource = connection.HostName;
                            connOptions.ConnectionType = ConnectionTypeInd.DataServerDriverInterfaces;
                        }
                    }
                    // A custom connection string takes precedence, and DataSource is cleared so
                    // only the string is used.
                    if (connection.ExtraParameters.ContainsKey("CustomConnectionString"))
                    {
                        connOptions.UseCustomConnString = true;
                        connOptions.CustomConnectionString = connection.ExtraParameters["CustomConnectionString"];
                        connOptions.DataSource = String.Empty;
                    }
                }
                catch (NullReferenceException ex)
                {
                    // A missing piece of the current connection is only logged. SetDBs below still
                    // runs with whatever options were filled in.
                    Logger.LoggerInstance.Write(ex.Message, LogInfoLevel.InfoAdvanced, "DB2Scripter");
                }

                // The current connection's version becomes the conversion version, so both servers
                // get it as CompatibleVersion.
                this.SetDBs(connOptions, Quest.Toad.Plugin.Plugin.CurrentConnection.Version.Version, forFirst);
            }

            /// <summary>
            /// Doesn't support TNS and port
            /// </summary>
            public void SetConnection(ConnectionOptions connectionOptions, bool forFirst = false)
            {
                // Always discards the graph and reconnects. Unlike the IConnectionOptions
                // overload, it does not first compare with the existing parameters.
                ReferencesGraph = null;

                this.SetDBs(connectionOptions, connectionOptions.Version, forFirst: forFirst);
            }

            /// <summary>
            /// Doesn't support TNS and port
            /// </summary>
            public void SetConnection(IConnectionOptions idb2ConnOptions, bool forFirst = false)
            {
                // Converts to plain options, then requires an alias when connecting by alias or a
                // database name otherwise.
                ConnectionOptions connOpts = DorleRia.Schema.Common.Pl.DB2ConnectionOptions.ConvertConnectionOptions(idb2ConnOptions);
                if ((connOpts.ConnectByDBAlias && connOpts.DBAlias == null) ||
                    (!connOpts.ConnectByDBAlias && connOpts.CurrentDB == null))
                    throw new ApplicationException(DBModel.PLHelper.GetResString("Exc_RootMngrSourceCurrentDBIsNull"));
                // If the chosen side already has identical parameters, the method returns and
                // keeps both the live connection and the cached graph.
                ICNSNode dstConn = forFirst ? m_db2Scripter.ServerFirst : m_db2Scripter.ServerSecond;
                if (dstConn != null)
                {
                    var cnsConnParams = dstConn.Connection.Parameters;
                    if (connOpts.ConnectByDBAlias)
                    {
                        // Alias connections compare alias, login and password. The branch below
                        // compares data source, database, port, login and password.
                        if (cnsConnParams.DBAlias == connOpts.DBAlias &&
                            cnsConnParams.Login == connOpts.Login &&
                            cnsConnParams.Password == connOpts.Password)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (cnsConnParams.DataSource == connOpts.DataSource &&
                            cnsConnParams.CurrentDB == connOpts.CurrentDB &&
                            cnsConnParams.Port == connOpts.Port &&
                            cnsConnParams.Login == connOpts.Login &&
                            cnsConnParams.Password == connOpts.Password)
                        {
                            return;
                        }
                    }
                }
                // Reached only when parameters differ or the side was empty.
                ReferencesGraph = null;


                // Expands to full options and connects the chosen side without a conversion
                // version.
                ConnectionOptions connOpt = DBModel.CNS2Connection.ConvertToFullConnection(connOpts);
                this.SetDBs(connOpt, forFirst: forFirst);
            }

            /// <summary>
            /// Gets or sets a callback
            /// </summary>
            public ICommandProgress ProgressCallback
            {
                // Reads and writes through the progress adapter, so a callback set here receives
                // reports from the loader and the script machine.
                get
                {
                    return m_plProgress.Progress;
                }
                set
                {
                    m_plProgress.Progress = value;
                }
            }

            
            /// <summary>
            /// Rebuilds both servers from one set of options and connects only the chosen side. The
            /// other side copies that side's detected DB type and server version. Note that coFull
            /// itself is changed: its ConnectionType is set to Standard.
            /// </summary>
            protected void SetDBs(ConnectionOptions coFull, string conversionVersion = null, Boolean forFirst = true)
            {
                if (forFirst)
                {
                    // The chosen side is cloned before ConnectionType is forced to Standard, so it
                    // keeps the original type and only the other side is Standard.
                    this.m_db2Scripter.SetServerFirst((ConnectionOptions)coFull.Clone());
                    coFull.ConnectionType = ConnectionTypeInd.Standard;
                    this.m_db2Scripter.SetServerSecond((ConnectionOptions)coFull.Clone());
                }
                else
                {
                    this.m_db2Scripter.SetServerSecond((ConnectionOptions)coFull.Clone());
                    coFull.ConnectionType = ConnectionTypeInd.Standard;
                    this.m_db2Scripter.SetServerFirst((ConnectionOptions)coFull.Clone());
                }
                
                // A conversion version applies to both sides as CompatibleVersion.
                if (!String.IsNullOrEmpty(conversionVersion))
                {
                    CNSVersion theVerTo = new CNSVersion(conversionVersion);
                    m_db2Scripter.ServerFirst.Connection.CompatibleVersion = theVerTo;
                    m_db2Scripter.ServerSecond.Connection.CompatibleVersion = theVerTo;
                }

                // Old pairs refer to the replaced servers, so the root pair is cleared before use.
                m_db2Scripter.ClearRootPair();
                CNS2Connection iOwnConn = (CNS2Connection)(forFirst ? m_db2Scripter.ServerFirst.Connection : m_db2Scripter.ServerSecond.Connection);
                CNS2Connection iOtherConn = (CNS2Connection)(forFirst ? m_db2Scripter.ServerSecond.Connection : m_db2Scripter.ServerFirst.Connection);

                // Only the chosen side connects. Its detected type and version are then copied to
                // the other side and to m_indDB.
                iOwnConn.Connect();
                // This is where m_indDB is set for real connections, which the GetNode methods
                // need.
                m_indDB = iOtherConn.DB2ServerType = iOwnConn.DB2ServerType;
                iOtherConn.ServerVersion = iOwnConn.ServerVersion;

                // Clears the mapper so no entries remain from the previous servers.
                m_db2Scripter.Mapper.Clear();
            }

            /// <summary>
            /// Builds a 60-wide banner block comment. For "Tables", the padding is (60 - 6) / 2 =
            /// 27 spaces, and the text sits between two lines of 59 asterisks that open with "/"
            /// and close with "/". Text longer than 60 is not padded.
            /// </summary>
            protected static string PrintRegionHeader(string sString)
            {
                string sEscaped = sString.Replace(@"*/", @"* /");
                const int iDefaultSize = 60;
                return "\r\n/" +
                       new string('*', iDefaultSize - 1) + "\r\n" +
                       string.Format("{0}\r\n",
                                     sEscaped.Length > iDefaultSize
                                         ? sEscaped
                                         : new string(' ', ((iDefaultSize - sEscaped.Length) / 2)) + sEscaped) +
                       new string('*', iDefaultSize - 1) + "/\r\n";
            }

            /// <summary>
            /// Ensures a schema pair exists in the root pair for each id's schema. It returns,
            /// without duplicates, only the schema names taken from Schema or Undefined ids.
            /// </summary>
            protected IList<string> AppendSchemas(ICollection<NodeId> arDB2Objs)
            {
                List<NodeId> oSchemas = new List<NodeId>();
                foreach (NodeId sId in arDB2Objs)
                {
                    NodeId sSchemaId;
                    switch (sId.Type)
                    {
                        // Tablespaces, user mappings and packages get a schema pair only on LUW
                        // and only when they have an owner. On other DB kinds they are skipped.
                        case SQLObject.Tablespace:
                        case SQLObject.UserMapping:
                        case SQLObject.Package:
                            if (m_indDB != DBInd.NTLUW)
                                continue;
                            if (sId.Owner == null)
                                continue;
                            sSchemaId = sId.GetParent(SQLObject.Schema);
                            break;
                        // Schema and Undefined ids are the only ones that add to the returned name
                        // list.
                        case SQLObject.Undefined:
                        case SQLObject.Schema:
                            sSchemaId = sId.GetParent(SQLObject.Schema);
                            if (sSchemaId != null && !oSchemas.Contains(sSchemaId))
                                oSchemas.Add(sSchemaId);
                            break;
                        // Any other type without an owner is skipped, because it has no schema to
                        // pair.
                        default:
                            if (sId.Owner == null)
                                continue;
                            sSchemaId = sId.GetParent(SQLObject.Schema);
                            break;
                    }
                    // A pair is created only when the schema is not yet in the root pair.
                    // CreatePairSchema repeats that check itself.
                    if (!this.RootPairDBs.Schemas.ContainsKey(sSchemaId))
                    {
                        CNS2PairSchema cnsPairSchema = (CNS2PairSchema)this.RootPairDBs.Schemas[sSchemaId];
                        if (cnsPairSchema == null)
                            CreatePairSchema(RootPairDBs, sSchemaId);
                    }
                }
                return oSchemas.Select(sID => sID.Name).ToList();
            }

            /// <summary>
            /// Returns the existing pair when the schema is already known. Otherwise it creates the
            /// schema on both sides, links a new pair under the root and registers it.
            /// </summary>
            protected static CNS2PairSchema CreatePairSchema(CNS2PairDatabase db2RootPair, NodeId sSchema)
            {
                if (db2RootPair == null)
                    throw new ArgumentNullException("db2RootPair");
                if (sSchema == null)
                    throw new ArgumentNullException("sSchema");

                // Lookups by schema id prevent duplicate pairs for the same schema.
                if (db2RootPair.Schemas.ContainsKey(sSchema))
                    return (CNS2PairSchema)db2RootPair.Schemas[sSchema];

                var cnsDBFirst = db2RootPair.NodeFirst;
                // Creating each schema also sets it as the current schema on that side's
                // connection, which changes the connection's state.
                CNS2Schema cnsFirstSchema = cnsDBFirst.CreateSchema(sSchema.Name);

                ((CNSConnection)cnsDBFirst.Connection).SetCurrentSchema(sSchema.Name);

                var cnsDBSecond = (db2RootPair).NodeSecond;
                CNS2Schema cnsSecondSchema = cnsDBSecond.CreateSchema(sSchema.Name);
                ((CNSConnection)cnsDBSecond.Connection).SetCurrentSchema(sSchema.Name);

                // The pair is built through the root pair's factory method, then given its parent
                // and added to the root's schema collection.
                CNS2PairSchema cnsPairSchema = (CNS2PairSchema)(db2RootPair as CNSPair).NewPairNode(typeof (CNS2PairSchema),
                                                                                                    cnsFirstSchema,
                                                                                                    cnsSecondSchema);
                cnsPairSchema.Parent = db2RootPair;
                db2RootPair.Schemas.Add(cnsPairSchema);
                return cnsPairSchema;
            }


            /// <summary>
            /// Scripts create/drop script for specified collection of CNS2 object ids.
            /// </summary>
            /// <exception cref="UnableToFindSqlObjectException">Thrown
            /// when script cannot find object with requested name.</exception>
            // ReSharper disable once FunctionComplexityOverflow
            protected string Script(ICollection<NodeId> arDB2Objs, bool bCreate, ScriptModeInd indScriptMode, bool bIncludeReferenced, bool bIncludeDependencies)
            {
                // Null or empty input returns an empty string before any model work is done.
                if (arDB2Objs == null || arDB2Objs.Count == 0)
                {
                    return string.Empty;
                }
                m_db2Scripter.PLLogger.LogTrace("Script(<collection, count={0}>, {1}, {2})", arDB2Objs.Count, bCreate, indScriptMode, bIncludeReferenced);
                
                // On z/OS this becomes a list, empty for creates. On other DB kinds it stays null.
                // ScriptDbCollection applies its database filter only when the list is non-null.
                ICollection<NodeId> icollTablespacesToDrop = null;

                if (m_indDB == DBInd.Z_OS)
                {
                    icollTablespacesToDrop = new List<NodeId>();
                    // Tablespaces are gathered only for drops in Objects or ObjectsUsingReferences
                    // mode (values 0 and 1).
                    if (!bCreate && indScriptMode <= ScriptModeInd.ObjectsUsingReferences)
                    {
                        foreach (NodeId idObj in arDB2Objs)
                        {
                            if (idObj.Type == SQLObject.Tablespace)
                            {
                                icollTablespacesToDrop.Add(idObj);
                            }
                        }
                    }
                }
                // Set only for a single distinct type with referenced objects requested. It is
                // then passed to FillModel.
                bool IsDTypeScrTableNeeded = false;
                if (arDB2Objs.Count == 1)
                {
                    var enumerator = arDB2Objs.GetEnumerator();
                    enumerator.MoveNext();
                    var idObj = enumerator.Current;
                    m_db2Scripter.PLLogger.LogTrace("Scripting single node: {0}", idObj);
                    SQLObject sqlType = idObj.Type;
                    if (sqlType == SQLObject.DistinctType)
                        IsDTypeScrTableNeeded = bIncludeReferenced;
                }

                // Empties the schema pairs so this run starts with no pairs left from a previous
                // call.
                Clear(RootPairDBs);

                StringBuilder sbScript = new StringBuilder();

                // this fix is needed, because otherwise there is second "BEGIN", when called second time
                if (!m_db2Scripter.ServerFirst.Connection.Parameters.NotExists && m_db2Scripter.ServerFirst.Connection.Connection.State != ConnectionState.Open)
                    m_db2Scripter.ServerFirst.Connection.Connect();

                // The list is widened to linked objects, including the input ids, when references
                // or dependents are requested or when ContainsDropDependent reports a
                // drop-dependent object.
                if (bIncludeReferenced || bIncludeDependencies || arDB2Objs.ContainsDropDependent(Db2Scripter))
                {
                    arDB2Objs = GetLinkedObjectList(arDB2Objs, bIncludeDependencies, bIncludeReferenced, true);
                }

                IList<string> alSchemasParent;
                // Loads the model for the final list. alSchemasParent starts empty and is added to
                // only in DB mode below.
                FillModel(arDB2Objs, out alSchemasParent, IsDTypeScrTableNeeded);

                // A database id switches on ForcedGrantsForPacL. The option is not reset
                // afterwards.
                foreach (NodeId nodeObj in arDB2Objs)
                {
                    if (nodeObj.Type == SQLObject.Database)
                    {
                        PLSettings.SetOption(ScripterOptionInd.ForcedGrantsForPacL, true);
                        break;
                    }
                }


                // Copies graph information into the first model when a graph is cached. Any
                // failure there is ignored and scripting continues.
                if (ReferencesGraph != null)
                    try
                    {
                        ReferencesGraph.ExtractToModel(RootPairDBs.NodeFirst, arDB2Objs);
                    }
                    catch (Exception)
                    {
                    }

                // In DB mode, every named schema on the first side gets a pair, and its name is
                // added so ScriptDbCollection will script it.
                if (indScriptMode == ScriptModeInd.DB)
                {
                    foreach (CNS2Schema cnsSchemaIt in RootPairDBs.NodeFirst.Schemas)
                        if (cnsSchemaIt.Name != string.Empty)
                        {
                            NodeId sCNSId = cnsSchemaIt.RealFullID;
                            CreatePairSchema(RootPairDBs, sCNSId);
                            alSchemasParent.Add(cnsSchemaIt.Name);
                        }
                }

                // preface
                if (indScriptMode != ScriptModeInd.Schema)
                {
                    // Drop mode sets Direction to true, create mode to false.
                    IScriptBuilder iSB = new ScriptBuilder();
                    iSB.Direction = !bCreate;
                    iSB.GenerationMode = ScriptGenerationMode.Standard;
                    foreach (SQLObject collType in s_arCollectionTypesBeforeSchemas)
                    {
                        this.ScriptDbCollection(collType, iSB, sbScript, alSchemasParent, bCreate, indScriptMode, icollTablespacesToDrop);
                    }
                }
                // Add tables with their (dependent) objects
                String sSetCommand = String.Empty;
                ((CNS2Database)this.m_db2Scripter.ServerFirst).ReferenceGraph = ReferencesGraph;
                // The generator works from the sync list, so it scripts exactly the loaded ids.
                this.m_db2Scripter.SyncIdList = arDB2Objs;
                String sTableScript = this.m_db2Scripter.ScriptGenerate2(bCreate).Text;
                if (!String.IsNullOrEmpty(sTableScript))
                {
                    // Creates are appended after the preface. Drops are inserted at the front so
                    // they come before it. sSetCommand is empty, so it adds nothing.
                    if (bCreate)
                    {
                        sbScript.Append(sSetCommand);
                        sbScript.Append(sTableScript);
                    }
                    else
                    {
                        sbScript.Insert(0, sSetCommand);
                        sbScript.Insert(0, sTableScript);
                    }
                }


                // postface
                if (indScriptMode != ScriptModeInd.Schema)
                {
                    // In drop mode ScriptPair inserts at the front, so postface drops end up
                    // before the main script.
                    IScriptBuilder iSB = new ScriptBuilder();
                    iSB.Direction = !bCreate;
                    iSB.GenerationMode = ScriptGenerationMode.Standard;
                    foreach (SQLObject collType in s_arCollectionTypesAfterSchemas)
                    {
                        this.ScriptDbCollection(collType, iSB, sbScript, alSchemasParent, bCreate, indScriptMode, icollTablespacesToDrop);
                    }
                }

                ((CNS2Database)this.m_db2Scripter.ServerFirst).ClearContent();

                // Clears the pairs again so the next call starts fresh. ClearContent just before
                // this emptied the first model.
                Clear(RootPairDBs);
                m_db2Scripter.PLLogger.LogTrace("Scripting complete.");
                // The final text goes through the optional sync point rewrite, which returns the
                // text unchanged on failure.
                return ReformatToSYNCifNeeded(sbScript.ToString());
            }

            /// <summary>
            /// Iterate all collections in one db with given sql type and scripts pairs.
            /// </summary>
            /// <param name="indType"></param>
            /// <param name="iSb"></param>
            /// <param name="sbScript"></param>
            /// <param name="ilistSchemasParent"></param>
            /// <param name="bCreate"></param>
            /// <param name="icollDB2TablespacesToDrop"></param>
            /// <param name="indSMode"></param>
            // ReSharper disable once FunctionComplexityOverflow
            private void ScriptDbCollection(SQLObject indType, 
                                            IScriptBuilder iSb, 
                                            StringBuilder sbScript, 
                                            ICollection<string> ilistSchemasParent, 
                                            Boolean bCreate, 
                                            ScriptModeInd indSMode, 
                                            ICollection<NodeId> icollDB2TablespacesToDrop)
            {
                // Scripts every pair of the given type from the root pair's collection pack,
                // either appending or prepending through ScriptPair.
                var cnsCollection = this.RootPairDBs.CollectionPack[indType];
                foreach (var cnsPair in cnsCollection)
                {
                    // The filter applies only to z/OS database pairs during drops, when Script
                    // supplied a tablespace list.
                    if (icollDB2TablespacesToDrop != null && !bCreate 
                        && cnsPair.ItemType == SQLObject.Database_zOS)
                    {
                        NodeId sTabspaceId = NodeId.Create(string.Empty, SQLObject.Tablespace, null);
                        NodeId sPairId = NodeId.Create(string.Empty, SQLObject.Database_zOS, null)
                            + sTabspaceId;
                        bool bIsTSDrop = icollDB2TablespacesToDrop.Contains(sPairId);
                        // Schema mode skips every such pair. DB mode scripts them all. The object
                        // modes keep a pair only when the list holds the tablespace id built here
                        // from empty names, the database's own id, or the id made from its parent
                        // and that tablespace id.
                        switch (indSMode)
                        {
                            case ScriptModeInd.Objects:
                            case ScriptModeInd.ObjectsUsingReferences:
                                if (!bIsTSDrop)
                                {
                                    NodeId sObjId = cnsPair.NodeFirst.FullID;
                                    if (!icollDB2TablespacesToDrop.Contains(sObjId) &&
                                        !icollDB2TablespacesToDrop.Contains(NodeId.Create(sObjId.Parent, sTabspaceId)))
                                        continue;
                                }
                                break;
                            case ScriptModeInd.Schema: continue;
                            default:
                                break;
                        }
                    }

                    // Schema pairs are scripted only when their friendly name is in the requested
                    // list. Pairs of other types always go through.
                    if (cnsPair.ItemType != SQLObject.Schema || ilistSchemasParent.Contains(cnsPair.GetFriendlyName()))
                    {// case when database object is out of filter and schema is not requested
                        ScriptPair(cnsPair, iSb, sbScript, bCreate);
                    }
                }
            }

            /// <summary>
            /// Scripts one pair in either direction. Null or empty output adds nothing.
            /// </summary>
            private void ScriptPair(ICNSPair iPairNode, IScriptBuilder iSb, StringBuilder sbScript, Boolean bCreate)
            {
                String sCreateContent = bCreate ? iPairNode.ScriptCreate(iSb) : iPairNode.ScriptDrop(iSb);

                // Both null and empty content are skipped, so no header is written for a pair with
                // nothing to script.
                if (sCreateContent != null && sCreateContent != String.Empty)
                {
                    // Creates are appended as header then content. Drops insert content then
                    // header at index 0, so the header still comes first and each later pair ends
                    // up above the earlier ones.
                    if (bCreate)
                    {
                        sbScript.Append(CNSScriptMachine.PrintHeader(iPairNode, m_db2Scripter));
                        sbScript.Append(sCreateContent);
                    }
                    else
                    {
                        sbScript.Insert(0, sCreateContent);
                        sbScript.Insert(0, CNSScriptMachine.PrintHeader(iPairNode, m_db2Scripter));
                    }
                }
            }

            #region Protected methods


            /// <summary>
            /// Scripts create/drop script for specified collection of CNS2 object ids.
            /// </summary>
            /// <exception cref="UnableToFindSqlObjectException">Thrown
            /// when script cannot find object with requested name.</exception>
            protected string ScriptConstraint(ICollection<NodeId> arDB2Objs, bool bCreate)
            {
                // Scripts exactly one constraint. An empty or null list returns an empty string,
                // and more than one id throws.
                if (arDB2Objs == null || arDB2Objs.Count == 0)
                {
                    return string.Empty;
                }
                // Only one id is accepted, since the lookups below read a single table pair.
                if (arDB2Objs.Count > 1)
                    throw new ApplicationException("Scrippting more then one constraint is not supported now.");

                var enumerator = arDB2Objs.GetEnumerator();
                enumerator.MoveNext();
                var idObj = enumerator.Current;

                // Accepts only the four constraint kinds.
                if (idObj.Type != SQLObject.Constraint && idObj.Type != SQLObject.ForeignKey && idObj.Type != SQLObject.PrimaryKey && idObj.Type != SQLObject.UniqueConstraint)
                    throw new ArgumentException("Not constraint in collection!");


                if (RootPairDBs == null)
                    throw new ApplicationException("Wrong logic - Root pair is not database or is null.");
                // Empties schema pairs before loading, as Script does.
                Clear(RootPairDBs);

                // this fix is needed, because otherwise there is second "BEGIN", when called second time
                if (RootPairDBs.NodeFirst.Connection.Connection.State != ConnectionState.Open)
                    RootPairDBs.NodeFirst.Connection.Connect();


                // Loads the constraint, creates its schema pair and assembles it. The table pair
                // is then found by the constraint's parent id, and the constraint by its own id.
                IList<NodeId> @as = new List<NodeId>();
                @as.Add(idObj);
                FillModel(@as);
                // CreatePairSchema returns the existing pair if loading already created it.
                CNS2PairSchema schemaPair = CreatePairSchema(this.RootPairDBs, idObj.GetParent((SQLObject.Schema)));
                DBModel.CNS2Loader.AssemblePairSchema(schemaPair, m_plProgress);
                // A missing table or constraint is logged, and an empty string is returned.
                CNS2PairTable tablePair = schemaPair.Tables[idObj.Parent] as CNS2PairTable;
                if (tablePair == null)
                {
                    m_db2Scripter.PLLogger.LogError(Properties.Resources.LogExc_CannotFindConstrTab, idObj.Name);
                    return string.Empty;
                }
                CNS2PairConstraint cnsPairConstraint = tablePair.Constraints[idObj] as CNS2PairConstraint;
                if (cnsPairConstraint == null)
                {
                    m_db2Scripter.PLLogger.LogErrorRes(Properties.Resources.LogExc_CannotFindConstraint, idObj.Name);
                    return string.Empty;
                }

                IScriptBuilder iSB = new ScriptBuilder();
                iSB.Direction = !bCreate;
                iSB.GenerationMode = ScriptGenerationMode.Standard;

                string scriptTo =  bCreate ?
                    cnsPairConstraint.ScriptCreate(iSB) :
                    cnsPairConstraint.ScriptDrop(iSB);

                // Header and builder messages are placed before a non-empty script.
                if (scriptTo != string.Empty)
                {
                    scriptTo =
                        CNSScriptMachine.PrintHeader(cnsPairConstraint, m_db2Scripter) +
                        iSB.Messages +
                        scriptTo;
                }
                Clear(RootPairDBs);
                return scriptTo;
            }

            /// <summary>
            /// Convenience overload that discards the schema list and passes false for container
            /// content.
            /// </summary>
            protected void FillModel(ICollection<NodeId> arDB2Objs)
            {
                IList<string> alSchemasParent;
                FillModel(arDB2Objs, out alSchemasParent, false);
            }

            /// <summary>
            /// alSchemasParent always comes back as a new empty list. The method resets progress,
            /// sets the sync list, turns on PreScriptIfChangeTypeIsAlter (which stays on) and loads
            /// the model.
            /// </summary>
            protected void FillModel(ICollection<NodeId> arDB2Objs, out IList<string> alSchemasParent, Boolean bIncludeContainersContent)
            {
                alSchemasParent = new List<string>();
                m_plProgress.Reset();
                m_db2Scripter.SyncIdList = arDB2Objs;
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.PreScriptIfChangeTypeIsAlter, true);
                // The model is loaded for the ids now in SyncIdList.
                m_db2Scripter.LoadModel(null, false);
            }
            
            /// <summary>
            /// Returns script that creates or drops schema with specified schema name.
            /// </summary>
            /// <param name="sSchemaName"></param>
            /// <param name="bCreate"></param>
            /// <returns>script</returns>
            protected string ScriptSchema(String sSchemaName, Boolean bCreate)
            {
                // CheckForSchema is turned off while the schema is scripted and restored to its
                // earlier value in finally, even when scripting throws.
                String sRetVal;
                Boolean bLastSchemasState = m_db2Scripter.PLSettings.GetBoolean(PlOptionIdx.CheckForSchema);
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.CheckForSchema, false);
            try
            {
                // Trailing blanks are removed, so "APP     " becomes the schema id APP.
                sSchemaName = sSchemaName.TrimEnd();
                NodeId sIdent = NodeId.Create(sSchemaName, (SQLObject.Schema));
                List<NodeId> lSchemasList = new List<NodeId>();
                lSchemasList.Add(sIdent);

                sRetVal = ReformatToSYNCifNeeded(Script(lSchemasList, bCreate, ScriptModeInd.Schema, false, false));
            }
            finally
            {
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.CheckForSchema, bLastSchemasState);
            }
                return sRetVal;
            }

            /// <summary>
            /// Scripts the whole database in DB mode from a single Database id with an empty name.
            /// CheckForSchema is saved and restored in the same way as in ScriptSchema.
            /// </summary>
            protected string ScriptDatabase(Boolean bCreate)
            {
                string sRetVal;
                Boolean bLastSchemasState = m_db2Scripter.PLSettings.GetBoolean(PlOptionIdx.CheckForSchema);
                m_db2Scripter.PLSettings.SetOption(PlOptionIdx.CheckForSchema, false);
                try
                {
                    // The empty name is enough here: Script only needs the Database type to
                    // trigger its database handling.
                    NodeId sIdent = NodeId.Create(String.Empty, SQLObject.Database);
                    List<NodeId> lSchemasList = new List<NodeId>();
                    lSchemasList.Add(sIdent);
                    sRetVal = ReformatToSYNCifNeeded(Script(lSchemasList, bCreate, ScriptModeInd.DB, false, false));
                }
                finally
                {
                    m_db2Scripter.PLSettings.SetOption(PlOptionIdx.CheckForSchema, bLastSchemasState);
                }
                return sRetVal;
            }
            #endregion

            #region Public methods

            public string ScriptCreate(NodeId idb2Obj)
            {
                return ScriptCreate(idb2Obj, false, false);
            }

            public string ScriptCreate(NodeId idb2Obj, bool bIncludeReferenced, bool bIncludeDependencies)
            {
                // With referenced objects requested, Database and Schema ids go to whole-database
                // or whole-schema scripting, which ignores bIncludeDependencies.
                if (bIncludeReferenced)
                {
                    switch (idb2Obj.Type)
                    {
                        case SQLObject.Database:
                            return ScriptDatabase(true);
                        case SQLObject.Schema:
                            return ScriptSchema(idb2Obj.Name, true);
                    }
                }

                // All other ids are scripted as a one-element list in Objects mode.
                return ScriptCreate(new[] { idb2Obj }, bIncludeReferenced, bIncludeDependencies);
            }

            public string ScriptCreate(ICollection<NodeId> arDB2Objs)
            {
                return ScriptCreate(arDB2Objs, false, false);
            }

            /// <summary>
            /// Create direction in Objects mode. The flags pass straight through to Script.
            /// </summary>
            public string ScriptCreate(ICollection<NodeId> arDB2Objs, bool bIncludeReferenced, bool bIncludeDependencies)
            {
                return Script(arDB2Objs, true, ScriptModeInd.Objects, bIncludeReferenced, bIncludeDependencies);
            }

            public string ScriptDrop(NodeId idb2Obj)
            {
                return ScriptDrop(idb2Obj, false);
            }

            public string ScriptDrop(NodeId idb2Obj, bool bIncludeDependent)
            {
                // With dependents requested, Database and Schema ids are dropped as a whole
                // database or schema. Other types drop the id alone, without expanding dependents.
                if (bIncludeDependent)
                    switch (idb2Obj.Type)
                    {
                        case SQLObject.Database:
                            return ScriptDatabase(false);
                        case SQLObject.Schema:
                            return ScriptSchema(idb2Obj.Name, false);
                    }

                // This path drops only the single id, with no linked objects.
                return ScriptDrop(new[] { idb2Obj });
            }

            public string ScriptDrop(ICollection<NodeId> arDB2Objs)
            {
                return Script(arDB2Objs, false, ScriptModeInd.Objects, false, false);
            }

            /// <summary>
            /// Parameters are passed in Script's order, referenced before dependent, which is the
            /// reverse of this method's signature.
            /// </summary>
            public string ScriptDrop(ICollection<NodeId> arDB2Objs, bool bIncludeDependent, bool bIncludeReferenced)
            {
                return Script(arDB2Objs, false, ScriptModeInd.Objects, bIncludeReferenced, bIncludeDependent);
            }

            /// <summary>
            /// Always adds to ServerFirst. GetNode relies on this for users, groups and indexes it
            /// cannot find.
            /// </summary>
            public ICNSNode CreateAddNode(NodeId nodeId)
            {
                CNS2Database cnsDb = (CNS2Database)m_db2Scripter.ServerFirst;
                return cnsDb.CreateAddNode(nodeId);
            }

            /// <summary>
            /// create CNS2 create script for a object (Alter(false))
            /// </summary>
            /// <param name="iNode"></param>
            /// <returns></returns>
            public string ScriptCreate(ICNSNode iNode)
            {
                // Loads the node for creation, generates its script and adds a header. On z/OS in
                // scripter mode it also appends utility steps. The finally block empties
                // ServerFirst and drops the root pair.
                try
                {
                    NodeId idAssociatedObject = iNode.RealFullID;
                    m_db2Scripter.SyncIdList = new List<NodeId>() { idAssociatedObject };
                    m_db2Scripter.LoadModelForCreate(iNode);
                    string retString = m_db2Scripter.ScriptGenerate2(true).Text;
                    // The pair is found by FullID. It is only used when the script is non-empty.
                    ICNSPair pair = RootPairDBs.FindPair(iNode.FullID);
                    if (!String.IsNullOrEmpty(retString))
                    {
                        ScriptBuilder scriptBuilder = new ScriptBuilder();
                        // A fresh builder supplies the messages and the direction used for the
                        // utility steps.
                        retString = CNSScriptMachine.PrintHeader(pair, m_db2Scripter)
                                    + scriptBuilder.Messages + retString;
                        // Utility steps are added only when the pair's manager is in scripter mode
                        // and targets z/OS.
                        if (pair.RootManager != null && pair.RootManager.ManageMode == ManageModeInd.Scripter &&
                            pair.RootManager.DBType == DBInd.Z_OS)
                        {
                            retString = ScriptUtilitiesZOS(pair, iNode, scriptBuilder.Direction, retString);
                        }
                    }
                    retString = ReformatToSYNCifNeeded(retString);
                    return retString;
                }
                finally
                {
                    ((CNS2Database) m_db2Scripter.ServerFirst).ClearContent();
                    // Clear(null) drops the whole root pair rather than just its schemas.
                    Clear(null);
                }
            }

            /// <summary>
            /// Gets all type of objects that depend on the given objecttype
            /// </summary>
            /// <param name="indType"></param>
            /// <param name="indDB"></param>
            /// <returns></returns>
            public static IList<SQLObject> GetDependentObjectTypes(SQLObject indType, DBInd indDB)
            {
                // Static lookup of the object types that can depend on a given type, per DB kind.
                // Unknown types give an empty array, and DB kinds other than LUW and z/OS throw.
                // The arrays are fixed-size, so callers cannot add to the returned list.
                switch (indDB)
                {
                    case DBInd.NTLUW:
                        switch (indType)
                        {
                            case SQLObject.Alias:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Function,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View
                                       };
                            // On LUW, for example, a buffer pool reports only tablespaces as
                            // dependents, while on z/OS it reports databases, indexes and
                            // tablespaces.
                            case SQLObject.BufferPool:
                                return new[] { SQLObject.Tablespace, };
                            case SQLObject.PartitionGroup:
                                return new[] { SQLObject.BufferPool, SQLObject.Tablespace, };
                            case SQLObject.Sequence:
                                return new[] { SQLObject.Table, SQLObject.Function, };
                            case SQLObject.UserDefinedType:
                                return new[]
                                       {
                                           SQLObject.UserDefinedType,
                                           SQLObject.Table,
                                           SQLObject.View,
                                       };
                            case SQLObject.Function:
                                return new[]
                                       {
                                           SQLObject.Function,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View,
                                       };
                            case SQLObject.Index:
                                return new[] { SQLObject.Package, SQLObject.Procedure, };
                            case SQLObject.Nickname:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Function,
                                           SQLObject.Index,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View,
                                       };
                            case SQLObject.Package:
                                return new[] { SQLObject.Procedure, };
                            case SQLObject.Procedure:
                                return new[] { SQLObject.Procedure, SQLObject.Package, };
                            case SQLObject.Schema:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Sequence,
                                           SQLObject.UserDefinedType,
                                           SQLObject.Function,
                                           SQLObject.Index,
                                           SQLObject.Nickname,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View,
                                       };
                            case SQLObject.Server:
                                return new[]
                                       {
                                           SQLObject.Nickname,
                                           SQLObject.Function,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.UserMapping,
                                       };
                            case SQLObject.Variable:
                                return new[]
                                       {
                                           SQLObject.Function,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                       };
                            case SQLObject.Table:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Function,
                                           SQLObject.Index,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View,
                                       };
                            // LUW tablespaces list only tables, whereas z/OS tablespaces also list
                            // packages, plans, procedures and triggers.
                            case SQLObject.Tablespace:
                                return new[] { SQLObject.Table, };
                            case SQLObject.StoGroup:
                                return new[] { SQLObject.Tablespace, };
                            case SQLObject.Trigger:
                                return new[] { SQLObject.Package, };
                            // Users, groups and user mappings report no dependents on LUW.
                            case SQLObject.Userid:
                            case SQLObject.Group:
                            case SQLObject.UserMapping:
                                return new SQLObject[] { };
                            case SQLObject.View:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Function,
                                           SQLObject.Package,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View,
                                       };
                            case SQLObject.Wrapper:
                                return new[] { SQLObject.Server, };
                            // Any LUW type not listed returns an empty array rather than throwing.
                            default:
                                return new SQLObject[] { };
                        }
                    // The z/OS table adds plans, synonyms and database-level types that LUW does
                    // not have.
                    case DBInd.Z_OS:
                        switch (indType)
                        {
                            case SQLObject.Alias:
                                return new[]
                                       {
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Trigger
                                       };
                            case SQLObject.BufferPool:
                                return new[] { SQLObject.Database_zOS, SQLObject.Index, SQLObject.Tablespace };
                            case SQLObject.DistinctType:
                                return new[] { SQLObject.Function, SQLObject.Package, SQLObject.Procedure };
                            case SQLObject.Database_zOS:
                                return new[]
                                       {
                                           SQLObject.Index,
                                           SQLObject.Table,
                                           SQLObject.Tablespace,
                                           SQLObject.View
                                       };
                            case SQLObject.Sequence:
                                return new[] { SQLObject.Function, SQLObject.Procedure, SQLObject.Table };
                            case SQLObject.Function:
                                return new[]
                                       {
                                           SQLObject.Function,
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View
                                       };
                            case SQLObject.Index:
                                return new[]
                                       {
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger
                                       };
                            case SQLObject.Package:
                                return new[] { SQLObject.Plan, SQLObject.Procedure, SQLObject.Trigger };
                            case SQLObject.Plan:
                                return new SQLObject[] { };
                            case SQLObject.Procedure:
                                return new[] { SQLObject.Package, SQLObject.Plan, SQLObject.Trigger };
                            case SQLObject.Schema:
                                return new[]
                                       {
                                           SQLObject.Sequence,
                                           SQLObject.Function,
                                           SQLObject.Procedure,
                                           SQLObject.Trigger
                                       };
                            case SQLObject.Variable:
                                return new[] { SQLObject.Function, SQLObject.Procedure };
                            case SQLObject.StoGroup:
                                return new[] { SQLObject.Database_zOS, SQLObject.Index, SQLObject.Tablespace };
                            case SQLObject.Synonym:
                                return new[]
                                       {
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Trigger
                                       };
                            case SQLObject.Table:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Index,
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Synonym,
                                           SQLObject.Table,
                                           SQLObject.Trigger,
                                           SQLObject.View
                                       };
                            // For example, a z/OS tablespace returns five types: Package, Plan,
                            // Procedure, Table and Trigger.
                            case SQLObject.Tablespace:
                                return new[]
                                       {
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Table,
                                           SQLObject.Trigger
                                       };
                            case SQLObject.Trigger:
                                return new SQLObject[] { };
                            case SQLObject.View:
                                return new[]
                                       {
                                           SQLObject.Alias,
                                           SQLObject.Package,
                                           SQLObject.Plan,
                                           SQLObject.Procedure,
                                           SQLObject.Synonym,
                                           SQLObject.Trigger,
                                           SQLObject.View
                                       };
                            default:
                                {
                                    return new SQLObject[] { };
                                }
                        }
                    // Only NTLUW and Z_OS are supported. Any other DB kind throws
                    // ArgumentException.
                    default:
                        {
                            throw new ArgumentException();
                        }
                }
            }

            /// <summary>
            /// Null or empty text is returned as is. Any exception from the rewrite is caught, and
            /// the original text is returned.
            /// </summary>
            public string ReformatToSYNCifNeeded(string script)
            {
                if (string.IsNullOrEmpty(script))
                    return script;
                try
                {
                    return GenerateSyncPoints(script);
                }
                catch
                {
                    // If the rewrite throws, the text stays as generated, without sync points.
                    return script;
                }
            }

            /// <summary>
            /// Rewrites only when ScriptSyncPoints is true. A null option value makes the bool cast
            /// throw, which the caller turns into returning the original text.
            /// </summary>
            private string GenerateSyncPoints(string script)
            {
                string rewrittenScript = script;
                // NTLUW selects the UDB language. Any other value of m_indDB, including Undefined,
                // selects z/OS. The statement delimiter is passed through.
                if (PLSettings != null && (bool)PLSettings.GetOption(ScripterOptionInd.ScriptSyncPoints) && !string.IsNullOrEmpty(script))
                {
                    return Quest.Toad.DB2Utility.SyncpointGenerator.RewriteScript(rewrittenScript,
                        m_indDB == DBInd.NTLUW ? QP5.Language.UDBDB2 : QP5.Language.ZOSDB2,
                        PLSettings.GetOption(ScripterOptionInd.StatementDelimiter).ToString());
                }
                return rewrittenScript;
            }

            /// <summary>
            /// Returns collection of creation scripts for specified list of objects.
            /// </summary>
            /// <param name="cnsIds">List of ids of target CNS objects (associted with database)</param>
            /// <returns>Dictionary with pairs of CNS identifiers and their creation scripts.</returns>
            public IDictionary<NodeId, string> GetCreationScripts(IList<NodeId> cnsIds)
            {
                // Loads the model once for all ids, then generates each script with a sync list
                // holding only that id. Afterwards SyncIdList is left holding the last id, and a
                // duplicate id makes ToDictionary throw.
                m_db2Scripter.SyncIdList = cnsIds;
                m_db2Scripter.LoadModel(null);
                return cnsIds.ToDictionary(p => p, p =>
                {
                    // Narrowing the sync list limits each generation to a single object of the
                    // already loaded model.
                    m_db2Scripter.SyncIdList = new List<NodeId>() { p };
                    return m_db2Scripter.ScriptGenerate2(true).Text;
                });
            }

            /// <summary>
            /// Returns list of dependent objects (objects that depend on given one).
            /// </summary>
            /// <param name="iObj"></param>
            /// <returns></returns>
            public IList<NodeId> GetDependentObjectList(NodeId iObj)
            {
                // Dependents only, without the input object.
                return GetLinkedObjectList(new[] { iObj }, true, false, false);
            }
            /// <summary>
            /// Returns list of objects referenced by given one (refered to or uses).
            /// </summary>
            /// <param name="iObj"></param>
            /// <returns></returns>
            public IList<NodeId> GetReferencedObjectList(NodeId iObj)
            {
                // Referenced objects only, without the input object.
                return GetLinkedObjectList(new[] { iObj }, false, true, false);
            }

            /// <summary>
            /// Returns list of dependent and/or referenced objects.
            /// </summary>
            /// <param name="icollObjs"></param>
            /// <param name="bDependent"></param>
            /// <param name="bReferenced"></param>
            /// <param name="bIncludeInputCollection"></param>
            /// <returns></returns>
            public IList<NodeId> GetLinkedObjectList(ICollection<NodeId> icollObjs, Boolean bDependent, Boolean bReferenced, Boolean bIncludeInputCollection)
            {
                // Throws before any connection exists. With a placeholder connection it does no
                // graph work and returns a copy of the input or an empty list.
                if (m_db2Scripter.ServerFirst == null)
                    throw new ApplicationException(Properties.Resources.Exc_ConnectionHasNotBeenSet);
                // A placeholder has no catalog to read, so no linked objects can be found.
                if (m_db2Scripter.ServerFirst.Connection.Parameters.NotExists)
                {
                    if (bIncludeInputCollection)
                        return new List<NodeId>(icollObjs);
                    return new List<NodeId>();
                }

                // Schema names are quoted, and embedded quotes are doubled. For example, A and
                // O'NEIL become 'A', 'O''NEIL'.
                var schemas = string.Join(", ", icollObjs.Where(o => o.Type == SQLObject.Schema).Select(o => "'" + o.Name.Replace("'", "''") + "'").ToArray());
                IEnumerable<NodeId> schemaFilteredObjs = Enumerable.Empty<NodeId>();
                if (!string.IsNullOrEmpty(schemas))
                {
                    // Objects inside the requested schemas are fetched through the scripter's
                    // filter component. A component that was not there before the call is removed
                    // again afterwards.
                    var oldFilterComp = m_db2Scripter.HasFilterComponent;
                    var fc = (DBModel.CNS2FilterComponent)m_db2Scripter.FilterComponent;
                    fc.FilterString = $"[SchemaName] In ({schemas})";
                    fc.SelectedItems = icollObjs.ToList();
                    schemaFilteredObjs = fc.GetObjectsFromSchemas(null);
                    if (!oldFilterComp)
                        m_db2Scripter.FilterComponent = null;
                }
                // Joins input and schema contents, dropping duplicates and keeping first
                // occurrences in order.
                IList<NodeId> allObjs = icollObjs.ToList().Concat(schemaFilteredObjs).Distinct().ToList();

                // Replaces the cached graph with one built for these objects, which later calls to
                // Script will also use.
                RefreshReferencesGraph(allObjs, bDependent, bReferenced, false);
                // Note: impact analysis uses filter. Instead of passing it here, each object will be validated when CNS creation process will be called
                allObjs = ReferencesGraph.GetLinkedObjectList(allObjs, bDependent, bReferenced, bIncludeInputCollection);
                List<NodeId> retListItems = new List<NodeId>(allObjs.Count);
                foreach (NodeId nodeObj in allObjs)
                {
                    try
                    {
                        retListItems.Add(nodeObj);
                    }
                    catch (Exception)
                    {
                    }
                }

                return retListItems;
            }

            /// <summary>
            /// Returs detailed list of objects includes referenced and/or dependent. 
            /// Filter is not applied
            /// </summary>
            /// <param name="icollObjs"></param>
            /// <param name="indReferencesKind"></param>
            /// <param name="bIncludeInputCollection"></param>
            /// <param name="bGetExtendedUsesObjects"></param>
            /// <param name="bGetExtendedUsesDBLevelObjects"></param>
            /// <param name="bGetFullReferenceGraph"></param>
            /// <param name="bFirstDependencyLevel"></param>
            /// <param name="pIsForDrop"></param>
            /// <returns></returns>
            public IList<CNS2Loader.ActionItem> GetDetailedLinkedObjectList(List<NodeId> icollObjs, bool bGetFullReferenceGraph, bool bFirstDependencyLevel, bool pIsForDrop = false)
            {
                // Asks for both dependents and referenced objects, includes the input, and leaves
                // the extended-uses options off.
                return GetDetailedLinkedObjectList(icollObjs, ReferencesKindInd.BothDependandReferenced, true, false, false, bGetFullReferenceGraph, bFirstDependencyLevel, pIsForDrop);
            }

            public IList<CNS2Loader.ActionItem> GetDetailedLinkedObjectList(List<NodeId> icollObjs, ReferencesKindInd indReferencesKind, Boolean bIncludeInputCollection, Boolean bGetExtendedUsesObjects, Boolean bGetExtendedUsesDBLevelObjects, bool bGetFullReferenceGraph, bool bFirstDependencyLevel, bool pIsForDrop = false)
            {
                // Like GetLinkedObjectList, it throws without a connection. A placeholder returns
                // an empty list.
                if (m_db2Scripter.ServerFirst == null)
                    throw new ApplicationException(Properties.Resources.Exc_ConnectionHasNotBeenSet);
                if (m_db2Scripter.ServerFirst.Connection.Parameters.NotExists)
                {
                    return new List<CNS2Loader.ActionItem>();
                }

                var allObjs = icollObjs;
                // Either rebuilds the whole graph or one limited to these objects. The flags are
                // taken from the bits of indReferencesKind.
                if (bGetFullReferenceGraph)
                {
                    RefreshReferencesGraph();
                }
                else
                {
                    // Each kind is tested by its bit, so BothDependandReferenced sets both flags.
                    RefreshReferencesGraph(allObjs, (indReferencesKind & ReferencesKindInd.Dependand) > 0, (indReferencesKind & ReferencesKindInd.Referenced) > 0, bFirstDependencyLevel, pIsForDrop);
                }
                // Note: impact analysis uses filter. Instead of passing it here, each object will be validated when CNS creation process will be called

                IList<FilterNodeInfo> allChildNodes = ReferencesGraph.GetDetailedLinkedObjectList(allObjs, indReferencesKind, bIncludeInputCollection, true, false, DBType).Select(p=>p.Value).Cast<FilterNodeInfo>().ToList();
                // Each linked entry becomes a pair with ProcDependent impact on both sides, ready
                // for impact processing.
                var input = allChildNodes.Select(fni => (IDB2SqlObjPair)
                    new ScripterClasses.DB2SqlObjPair(fni.KeyObject, fni.RefObject, fni.DependencyKind,
                        ActionImpactInd.ProcDependent, null,
                        ActionImpactInd.ProcDependent, null)).ToList();

                IList<NodeId> idsToExtract;
                Dictionary<NodeId, ICNSNode> extractedNodes = null;
                do
                {
                    // Repeats until ProcessImpactInfo asks for no more ids. Each round loads the
                    // requested nodes from ServerFirst and passes them back keyed by RealFullID,
                    // replacing the previous dictionary rather than merging into it.
                    idsToExtract = CNS2Loader.ActionImpact.ProcessImpactInfo(input, ActionInd.AlterAction,
                        m_db2Scripter.ServerFirst.DBType, extractedNodes);
                    // In a do-while, continue jumps to the condition, which is false here, so the
                    // loop ends.
                    if (idsToExtract.Count <= 0) continue;
                    var nodesFilled = GetNode(idsToExtract);
                    extractedNodes = nodesFilled.ToDictionary(node => node.RealFullID);
                } while (idsToExtract.Count > 0);
                
                // The items are built from input, not from the extracted nodes.
                var retListItemsDic = input;
                var createSyncRelationNeeded = new List<CNS2Loader.ActionItem>(retListItemsDic.Count);
                // With no linked items, an empty list is returned.
                if (retListItemsDic.Count == 0)
                    return createSyncRelationNeeded;
                // The first item and every later item are built the same way and all get the
                // Schema subtype.
                CNS2Loader.ActionItem idList = new CNS2Loader.ActionItem(retListItemsDic[0]);

                idList.SubType = ActionObjectType.Schema;
                createSyncRelationNeeded.Add(idList);

                for (int i = 1; i < retListItemsDic.Count; i++)
                {
                    CNS2Loader.ActionItem ai = new CNS2Loader.ActionItem(retListItemsDic[i]);
                    ai.SubType = ActionObjectType.Schema;
                    createSyncRelationNeeded.Add(ai);
                }

                // For functions and procedures, the catalog is queried by specific name to fill
                // SubName with the routine's name.
                foreach (var action in createSyncRelationNeeded)
                {
                    string sqlSrc = string.Empty;
                    if (action.KeyObject.Type == SQLObject.Function)
                    {
                        sqlSrc = @"SELECT F.FUNCNAME
                                  FROM SYSCAT.FUNCTIONS F 
                                 WHERE SPECIFICNAME = ?";
                    }
                    else if (action.KeyObject.Type == SQLObject.Procedure)
                    {
                        sqlSrc = @"SELECT P.PROCNAME
                                  FROM SYSCAT.PROCEDURES P 
                                 WHERE SPECIFICNAME = ?";
                    }

                    if (sqlSrc != string.Empty)
                    {
                        SortedList data = new SortedList();
                        data.Add("NAME", action.Name);

                        DataTable dtResult = m_db2Scripter.ServerFirst.Connection.ExecuteQuery(ref sqlSrc, data);
                        // With no matching row, SubName keeps its existing value.
                        if (dtResult.Rows.Count != 0)
                        {
                            action.SubName = dtResult.Rows[0][0].ToString();
                        }
                    }
                }
                return createSyncRelationNeeded;
            }

            /// <summary>
            /// Lists the index ids on a table or nickname by reading the catalog for the current
            /// DBType, which throws without a connection. Quotes in names are doubled.
            /// </summary>
            public ICollection<NodeId> GetTablesIndexes(NodeId iTable)
            {
                if (iTable == null) throw new ArgumentNullException("iTable");
                if (iTable.Type != SQLObject.Table && iTable.Type != SQLObject.Nickname)
                    throw new ArgumentException("Wrong sql object type. Can be only table or nickname.");

                string sql;
                // LUW reads syscat.indexes and z/OS reads sysibm.sysindexes. Both return a blank
                // index schema when it equals the table schema.
                switch (DBType)
                {
                    case DBInd.NTLUW:
                        sql = String.Format(@"
SELECT
  CASE WHEN i.indschema = i.tabschema THEN '' ELSE i.indschema END AS indschema,
  i.indname
FROM syscat.indexes i
WHERE i.tabschema = '{0}' AND i.tabname = '{1}'
FOR READ ONLY WITH UR
",
                            iTable.Owner.Replace("'", "''"), iTable.Name.Replace("'", "''"));
                        break;
                    case DBInd.Z_OS:
                        sql = String.Format(@"
SELECT
  CASE WHEN i.creator = i.tbcreator THEN '' ELSE i.creator END AS indschema,
  i.name AS indname
FROM sysibm.sysindexes i
WHERE i.tbcreator = '{0}' AND i.tbname = '{1}'
FOR READ ONLY WITH UR
",
                            iTable.Owner.Replace("'", "''"), iTable.Name.Replace("'", "''"));
                        break;
                    default:
                        throw new ApplicationException("Wrong db type: " + DBType);
                }

                List<NodeId> results = new List<NodeId>();
                IDataReader reader = null;
                try
                {
                    reader = m_db2Scripter.ServerFirst.Connection.ExecuteReader(ref sql);
                    while (reader.Read())
                    {
                        try
                        {
                            // A blank schema is replaced by the table owner with trailing spaces
                            // trimmed. For example, "APP     " becomes APP.
                            NodeId iXref = NodeId.Create(
                                string.IsNullOrWhiteSpace(reader.GetString(0)) ? iTable.Owner.TrimEnd() : reader.GetString(0),
                                SQLObject.Schema, reader.GetString(1),
                                SQLObject.Index);

                            results.Add(iXref);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The reader is closed, then a ROLLBACK ends the read. Failures at either step
                    // are ignored, as are failures of the query and of single rows, so the result
                    // may be empty or partial.
                    if (reader != null)
                        reader.Close();
                    try
                    {
                        // Runs even when the query failed. Its own errors are swallowed as well.
                        sql = "ROLLBACK";
                        m_db2Scripter.ServerFirst.Connection.ExecuteNonQuery(ref sql);
                    }
                    catch (Exception)
                    {
                    }
                }
                return results;
            }

            /// <summary>
            /// Cached graph shared by the scripting and linked-object methods. Connection changes
            /// and CloseConnection set it to null. GetReferencesGraph and the
            /// RefreshReferencesGraph methods rebuild it.
            /// </summary>
            public CNS2Loader.ReferenceGraph ReferencesGraph { [DebuggerStepThrough] get; set; }

            /// <summary>
            /// Builds the full graph on first use and returns the cached one on later calls.
            /// </summary>
            public IReferenceGraph GetReferencesGraph()
            {
                if (ReferencesGraph == null)
                {
                    RefreshReferencesGraph();
                }
                return ReferencesGraph;
            }

            /// <summary>
            /// Builds the graph for the whole first server's connection, replacing any cached one.
            /// </summary>
            public void RefreshReferencesGraph()
            {
                ReferencesGraph = CNS2Loader.CreateGraph(m_db2Scripter.ServerFirst.Connection);
            }

            /// <summary>
            /// Builds a graph limited to these objects and the chosen link kinds, optionally to the
            /// first level only or for a drop.
            /// </summary>
            public void RefreshReferencesGraph(ICollection<NodeId> icollObjs, Boolean bDependent, Boolean bReferenced, Boolean bFirstLevelOnly, bool pIsForDrop = false)
            {
                ReferencesGraph = CNS2Loader.CreateGraph(m_db2Scripter.ServerFirst.Connection, icollObjs, bDependent, bReferenced, bFirstLevelOnly, m_db2Scripter, null, pIsForDrop);
            }

            /// <summary>
            /// Does nothing when the first server is missing or is not a CNS2Database.
            /// </summary>
            public void ClearServerFirstContent()
            {
                var cnsDb = m_db2Scripter.ServerFirst as CNS2Database;
                if (cnsDb != null)
                {
                    cnsDb.ClearContent();
                }
            }

            #endregion

            #endregion
        }
    }
}
