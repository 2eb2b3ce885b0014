/*
 * Builds reference graphs of database objects from DB2 catalog queries, and replays previously
 * extracted catalog data from a snapshot or file into a database model. The graph builders turn
 * each query row into a parent and a child node id and add an edge between them. The main builder
 * expands outward from a set of starting ids one level at a time, and can record each level's rows
 * into a snapshot or replay them from one instead of querying. A per-platform table maps query
 * kinds to loader objects, and both constructors fill it. The snapshot extraction reads a query
 * count and then a sequence of recorded result sets, hands each to the per-query extraction, and
 * then restores the table data flags and identity start values stored beside them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Zos;
using DorleRia.Schema.DB2.DBModel.Properties;
using Schema = DorleRia.Schema;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {
        #region Constants

        public static double s_nProgressReadingPath;
        public static double s_nProgressOverallPerOneDb;
        private ContainersAPIParms
            m_ContainersAPIParms;
        private bool m_bTablesTextsNeedToRead;
        private bool m_bPartitionedTablesPresent;
        private int m_nErrorsOccuredDuringExtractionCount;
        private const Int32 c_nStringBuilderStartingSize = 1000;
        private const char c_cTriggerCustomType = 'B';
        private const char c_cDatatypeCustomType = '^';
        private const char c_cDatatypeCustomArrayType = ')';
        private const char c_cRServerCustomType = '$';
        private const char c_cWrapperCustomType = '%';
        private const char c_cFnMappingCustomType = '|';
        private const char c_cSpaceCustomType = '*';
        private const char c_cDBPGCustomType = '-';
        private const char c_cSchemaCustomType = '+';
        private const char c_cTrustedContextCustomType = '@';
        private const char c_cStorageGroupCustomType = '!';
        private const char c_cDataBaseCustomType = 'D';
        private const char c_cBufferpoolCustomType = 'E';
        private const char c_cSynonymCustomType = '~';
        private const char c_cPlanCustomType = '/';
        private const char c_cCollectionCustomType = ':';
        private const char c_cWorkLoadCustomType = 'C';
        private const char c_cServiceClassCustomType = 'J';
        private const char c_cWorkActionSetCustomType = '(';

        internal static Dictionary<int, DataTypeInd> s_dictTypesUDB;

        internal static Dictionary<int, DataTypeInd> s_dictTypesZOS;

        private const int
            c_nReferencesQueriesIndex = 10000;

        #endregion Constants

        #region Properties

        private SecurityPolicyLabelsDictionary m_oSecPolDict;

        #endregion Properties

        /// <summary>
        /// XPath expression over a parsed routine body: within any trigger, function or procedure
        /// body it picks, in document order, the first statement-like child, the token just before
        /// an assignment list, or a token whose value upper-cases to SIGNAL.
        /// </summary>
        private const string Routinebody = @"//(TRIGGER_BODY,FUNCTION_BODY,PROCEDURE_BODY)/ (LABEL, BLOCK, CALL, WRAPPED, RETURN, LOOP, IF, INSERT, SELECT, MERGE, DELETE, UPDATE, ASSIGN_LIST/preceding::TOKEN[1], TOKEN[upper-case(@value) = ""SIGNAL""])[1]";

        private Dictionary<string, CNS2Routine> _dictRoutinesProcessed;

        private static readonly Regex _regexKeySeqParms;
        private static readonly char[] _arLTrimSeqDec;
        private static readonly char[] _arRTrimSeqDec;

        static QueryParms[] s_arQueriesZOS;
        static QueryParms[] s_arQueriesUDB;

        #region Partitioned Tables
        public static Regex
            s_regexV828Limiters
            , s_regexV828Part
            , s_regexV9OnlyLimiters
            , s_regexV9OnlyPart,
            s_regexV9PartLimiters,
            s_regexV9Part,
            s_regexV95OnlyLimiters,
            s_regexV95Only,
            s_regexV95PartLimiters,
            s_regexV95Part,
            s_regexV97OnlyLimiters,
            s_regexV97Only,
            s_regexV97PartLimiters,
            s_regexV97Part,
            s_regexV10PartLimiters,
            s_regexV10Part;
        #endregion

        private const string _sameSchemaIndicator = "-";

        private static readonly Dictionary<DBInd, Dictionary<Version, IList<SQLObject>>> m_PosibleTypes;

        #region Methods

        #region Public Basic Methods

        #region CreateGraph from Connection

        /// <summary>
        /// Loads every base reference the server reports, with no starting ids and no expansion;
        /// each row yields one edge from the parent id (read with false) to the child id (read with
        /// true). Queries whose text is empty are skipped rather than executed.
        /// </summary>
        public static ReferenceGraph CreateGraph(ICNSConnection connection)
        {
            // The connection must be a CNS2Connection; the cast throws InvalidCastException
            // otherwise.
            var c = (CNS2Connection) connection;
            c.Connect();
            var dbType = c.DB2ServerType;
            var parms = new QueryParams
            {
                DbVersion = new Version(c.ServerVersion.Value),
                IsLuw = (dbType == DBInd.LUW),
                LoadBaseRefs = true,
                LoadChildrenRefs = false,
                LoadNodes = false
            };
            var rg = new ReferenceGraph();
            var queries =
                QueryBuilder
                    .GetQueries(parms)
                    .Where(tq => tq.Text.Length > 0);
            foreach (var q in queries)
            {
                IDbCommand cmd;
                var query = q.Text;
                // ExecuteReader takes the query by ref and hands back the command through out, so
                // the command can be disposed together with the reader below.
                var rdr = c.ExecuteReader(ref query, null, 0, out cmd);
                using (cmd)
                using (rdr)
                    while (rdr.Read())
                    {
                        var child = GetRefNodeId(rdr, true, dbType);
                        var parent = GetRefNodeId(rdr, false, dbType);
                        rg.AddReference(parent, child);
                    }
            }
            return rg;
        }

        #endregion

        #region CreateGraph(IEnumerable<NodeId> ...)
        /// <summary>
        /// Overload with no type filter that is not for a drop; it forwards to the root-manager
        /// overload, which also stores the result.
        /// </summary>
        public static ReferenceGraph CreateGraph(ICNSConnection connection,
            IEnumerable<NodeId> ids,
            bool dependent, bool referenced, bool firstLevelOnly,
            ICNSRootManager rm,
            AbortLoad abortLoad = null,
            OverLimit overLimit = null)
        {
            return CreateGraph(connection, ids,
                dependent, referenced, firstLevelOnly, rm,
                (HashSet<SQLObject>) null,
                false,
                abortLoad,
                overLimit);
        }

        /// <summary>
        /// Takes the platform, snapshot and system-object setting from the root manager, always
        /// passes forServerFirst as true (snapshot parts under /RgFirst), and assigns the finished
        /// graph to rm.References.
        /// </summary>
        public static ReferenceGraph CreateGraph(ICNSConnection connection,
            IEnumerable<NodeId> ids,
            bool dependent, bool referenced, bool firstLevelOnly,
            ICNSRootManager rm,
            HashSet<SQLObject> types,
            bool pIsForDrop = false,
            AbortLoad abortLoad = null,
            OverLimit overLimit = null)
        {
            var rg = CreateGraph(connection, ids,
                dependent, referenced, firstLevelOnly,
                rm.DBType, types,
                rm.Snapshot,
                true, pIsForDrop,
                rm.PLSettings.GetBoolean(PlOptionIdx.IncludeSystemObjects), rm,
                abortLoad, overLimit);
            rm.References = rg;
            return rg;
        }
        #endregion

        #region CreateGraphFromDDL
        public static ReferenceGraph CreateGraphFromDDL(ICNSConnection connection)
        {
            return null;
        }
        #endregion

        #region Creation and Fill
        /// <summary>
        /// Breadth-first expansion from ids. newBase holds nodes whose dependents are fetched next
        /// and newDeps holds nodes whose references are fetched next. Each pass runs the queries
        /// for both frontiers, adds qualifying rows as edges and collects the next frontiers. For
        /// example, with dependent only and ids {A}, a row with child A and parent B adds the edge
        /// B to A and puts B in the next newBase, so level 1 asks for B's dependents.
        /// </summary>
        public static ReferenceGraph CreateGraph(
            ICNSConnection connection,
            IEnumerable<NodeId> ids,
            bool dependent, bool referenced, bool firstLevelOnly,
            DBInd dbInd, HashSet<SQLObject> types, ISnapshotPackage snapshot,
            bool forServerFirst,
            bool pIsForDrop = false,
            bool IncludeSystem = false,
            ICNSRootManager rm = null,
            AbortLoad abortLoad = null,
            OverLimit overLimit = null)
        {
            // The running total starts at the number of starting ids, grows by one for each row
            // read, and is the value overLimit receives.
            var count = ids.Count();
            var c = (CNS2Connection)connection;
            var parms = new QueryParams
            {
                DbVersion = new Version(connection.ServerVersion.Value),
                ExcludeSystem = !IncludeSystem,
                IsLuw = (dbInd == DBInd.LUW),
                LoadBaseRefs = referenced,
                LoadChildrenRefs = dependent,
                LoadNodes = false,
                PermissionsUnderUsers = false,
                Strong = true,
                TypeList = types
            };
            var rg = new ReferenceGraph();
            var collBase = new HashSet<NodeId>();
            var collDeps = new HashSet<NodeId>();
            var newBase = new HashSet<NodeId>();

            if (dependent)
            {
                newBase.UnionWith(ids);
            }

            // If ContainsDropDependent reports true, child references are loaded even when
            // dependent is false, and the ids FindDropDependent returns are added to newBase.
            parms.LoadChildrenRefs |= ids.ContainsDropDependent(rm);
            newBase.UnionWith(ids.FindDropDependent(rm));

            var newDeps = new HashSet<NodeId>();
            if (referenced)
            {
                newDeps.UnionWith(ids);
            }

            int level = 0;
            // snapPart is /RgFirst or /RgSecond depending on forServerFirst, so the two settings
            // use separate parts; level numbers the part of each pass.
            var snapPart = "/Rg" + (forServerFirst ? "First" : "Second");
            // A writable snapshot deletes its existing part of this name before any new passes are
            // written.
            if (snapshot != null && !snapshot.ForRead)
                snapshot.Delete(snapPart);

            // Row handler shared by the live and replayed paths; it disposes the reader it is
            // given and stops reading at the first row for which abortLoad returns true.
            Action<IDataReader, HashSet<NodeId>, HashSet<NodeId>, int> action = (reader, nextBase, nextDeps, level1) =>
            {
                using (reader)
                    while (reader.Read())
                    {
                        if (abortLoad != null && abortLoad()) return;
                        var child = GetRefNodeId(reader, true, dbInd);
                        var parent = GetRefNodeId(reader, false, dbInd);
                        // A row qualifies in the referenced direction when its parent is in
                        // newDeps and, with a type filter, the child's type is listed. It
                        // qualifies in the dependent direction when its child is in newBase and,
                        // with a filter, the parent's type is listed. Without a filter, only
                        // frontier membership counts.
                        var refDepsOnType = (parms.TypeList == null || referenced && parms.TypeList.Contains(child.Type)) && newDeps.Contains(parent);
                        var depDepsOnType = (parms.TypeList == null || dependent && parms.TypeList.Contains(parent.Type)) && newBase.Contains(child);
                        // A MUTUAL column equal to 1 makes the row qualify in either direction and
                        // adds the edge both ways; readers without that column count as not
                        // mutual.
                        bool mutual = reader.TryGetValue("MUTUAL", out object oMutual) && Convert.ToInt32(oMutual) == 1;
                        bool overLimitHit = overLimit != null && overLimit(count++);
                        // Once overLimit returns true, a row is kept only if both ends are already
                        // in the graph or in a current frontier, so no new nodes enter, and
                        // nothing more is queued.
                        bool inGraph = overLimitHit
                                       && (rg.Nodes.ContainsKey(child) || newDeps.Contains(child) || newBase.Contains(child))
                                       && (rg.Nodes.ContainsKey(parent) || newDeps.Contains(parent) || newBase.Contains(parent));
                        bool addRef = (!overLimitHit || inGraph)
                                      && (refDepsOnType || depDepsOnType || mutual);

                        if (addRef)
                        {
                            rg.AddReference(parent, child);

                            if (mutual)
                            {
                                rg.AddReference(child, parent);
                            }
                        }

                        // For a drop, nothing is queued, so the loop ends after the first pass.
                        if (!pIsForDrop)
                        {
                            // firstLevelOnly queues nothing for expansion, so only direct
                            // neighbours are included.
                            if (firstLevelOnly)
                                continue;
                            if (overLimitHit)
                                continue;
                            // collDeps and collBase record the nodes already seen in each
                            // direction. A node is marked even when its row did not qualify, so it
                            // is queued at most once.
                            if (dependent && !collDeps.Contains(parent))
                            {
                                if (depDepsOnType)
                                    nextBase.Add(parent);
                                collDeps.Add(parent);
                            }
                            if (referenced)
                            {
                                if (!collBase.Contains(child))
                                {
                                    if (refDepsOnType)
                                        nextDeps.Add(child);
                                    collBase.Add(child);
                                }
                                // With both directions on, a newly found dependent is also queued
                                // so that its own references are fetched.
                                if (dependent && !collBase.Contains(parent))
                                {
                                    if (depDepsOnType)
                                        nextDeps.Add(parent);
                                    collBase.Add(parent);
                                }
                            }
                        }
                    }
            };

            // Each pass turns one frontier level into the next. The loop ends when a pass queues
            // nothing, which also happens when a replayed snapshot has no part for that level.
            while (newBase.Count > 0 || newDeps.Count > 0)
            {
                var fileSnapPart = snapPart + "(" + level + ")";

                var nextBase = new HashSet<NodeId>();
                var nextDeps = new HashSet<NodeId>();

                // In replay, the level's part holds one recorded result set after another, each
                // read back by CNS2DataReader until the stream ends.
                if (snapshot != null && snapshot.ForRead)
                {
                    var stream = snapshot[fileSnapPart];
                    if (stream != null)
                    {
                        var binReader = new BinaryReader(stream, Encoding.UTF8);
                        while (binReader.BaseStream.Position < binReader.BaseStream.Length)
                        {
                            var rdr = new CNS2DataReader(binReader);
                            action(rdr, nextBase, nextDeps, level);
                        }
                    }
                }
                else
                {
                    var queries = QueryBuilder
                        .GetQueries(newDeps, newBase, parms)
                        .Where(tq => tq.Text.Length > 0);
                    // When recording, every query of this level writes through one writer into the
                    // level's part, e.g. /RgFirst(2) for the third pass.
                    BinaryWriter binWriter = null;
                    if (snapshot != null && !snapshot.ForRead)
                        binWriter = new BinaryWriter(snapshot[snapPart + "(" + level + ")"], Encoding.UTF8);
                    foreach (var q in queries)
                    {
                        // An abort stops issuing queries for this level; if abortLoad still
                        // returns true on the next pass, that pass queues nothing and the loop
                        // ends.
                        if (abortLoad != null && abortLoad()) break;
                        IDbCommand cmd;
                        var query = q.Text;
                        IDataReader rdr = c.ExecuteReader(ref query, null, 0, out cmd);
                        //write to snapshot
                        if (binWriter != null)
                        {
                            // Wrapping the reader makes the rows the handler reads go into the
                            // snapshot under the query's name.
                            rdr = new CNS2DataReader(q.Name.ToString(), rdr, binWriter);
                        }
                        using (cmd)
                        {
                            // This second check catches an abort raised while the query ran, so
                            // its rows are not handled.
                            if (abortLoad != null && abortLoad()) break;
                            action(rdr, nextBase, nextDeps, level);
                        }
                    }
                }

                newDeps = nextDeps;
                newBase = nextBase;

                level++;
            }
            return rg;
        }
        #endregion
        #endregion
        #region RegisteredLoaders
        private Dictionary<QueryInd, AbstractLoader> RegisteredLoadersLuw { get; set; }
        private Dictionary<QueryInd, AbstractLoader> RegisteredLoadersZos { get; set; }

        private readonly Dictionary<string, SortedList<int, int>> _dictTablespacesContainersDbPartNum =
            new Dictionary<string, SortedList<int, int>>();

        /// <summary>
        /// Returns null when no loader is registered for the key on that platform; any platform
        /// other than LUW or z/OS throws NotSupportedException.
        /// </summary>
        private AbstractLoader GetRegisteredLoader(DBInd dbType, QueryInd key)
        {
            Dictionary<QueryInd, AbstractLoader> registeredLoaders;
            switch (dbType)
            {
                case DBInd.LUW:
                    registeredLoaders = RegisteredLoadersLuw;
                    break;
                case DBInd.ZOS:
                    registeredLoaders = RegisteredLoadersZos;
                    break;
                default:
                    throw new NotSupportedException();
            }

            registeredLoaders.TryGetValue(key, out var result);

            return result;
        }

        /// <summary>
        /// Each loader is entered once for every key in its Keys. Dictionary.Add throws if two
        /// loaders claim the same key on one platform, so keys must be unique per platform.
        /// </summary>
        private void RegisterLoaders()
        {

            RegisteredLoadersLuw = new Dictionary<QueryInd, AbstractLoader>();
            RegisteredLoadersZos = new Dictionary<QueryInd, AbstractLoader>();

            AbstractLoaderLuw[] loadersLuw =
            {
                new IndexLoaderLuw(),
                new RoutineLoaderLuw(),
                new ModuleLoaderLuw(),
                new VariableLoaderLuw(),
                new DatatypeLoaderLuw(),
                new CursorTypeLoaderLuw(),
                new RowTypeLoaderLuw(),
                new UsageListLoaderLuw(),
                new StorageGroupLoaderLuw(),
                new SequenceLoaderLuw(),
            };

            foreach (var itemLuw in loadersLuw)
                foreach (QueryInd k in itemLuw.Keys)
                    RegisteredLoadersLuw.Add(k, itemLuw);

            AbstractLoaderZos[] loaderZoses =
            {
                new IndexLoaderZos()
            };

            foreach (var itemZoses in loaderZoses)
                foreach (QueryInd k in itemZoses.Keys)
                    RegisteredLoadersZos.Add(k, itemZoses);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Loaders are registered here, and the root-manager constructor chains to this one, so
        /// both constructors leave the loader tables filled before RootManager is set.
        /// </summary>
        public CNS2Loader() { RegisterLoaders(); }

        [DebuggerStepThrough]
        public CNS2Loader(ICNSRootManager iRootManager)
            : this()
        {
            RootManager = iRootManager;
        }
        #endregion
        #region DirectExtractFromSnap
        /// <summary>
        /// Replays extracted catalog data. With a readable snapshot it uses the part
        /// /&lt;goal&gt;&lt;CallbackFlag&gt;, and a missing part ends the method. Otherwise it
        /// opens a non-empty connection path as a file that starts with a header. With neither
        /// source, it does nothing.
        /// </summary>
        private void DirectExtractFromSnap(CNS2Database oDb, CNSPLProgress plProgress, string goal)
        {
            string filename = oDb.Connection.Parameters.Path;
            var dbFromFile = !string.IsNullOrEmpty(filename);

            BinaryReader reader;
            if (RootManager.Snapshot != null && RootManager.Snapshot.ForRead)
            {
                var part = "/" + goal + plProgress.CallbackFlag;
                var stream = RootManager.Snapshot[part];
                if (stream == null) return;
                reader = new BinaryReader(stream, Encoding.UTF8);
                // Snapshot parts carry no connection header, so the header step below is skipped
                // for them.
                dbFromFile = false;
            }
            else if (dbFromFile)
            {
                var file = File.OpenRead(filename);
                reader = new BinaryReader(file, Encoding.UTF8);
            }
            else
            {
                return;
            }

            try
            {
                plProgress.Index = 0;
                ProgressCallBackRead(QueryInd.DBParameters, plProgress);
                if (dbFromFile)
                {
                    // The file header is, in order, the saved connection options, a string that is
                    // read and discarded, the server version and the server type string.
                    Connection.SetConnectionOptions(CNSRootManager.Prj_LoadConnection(reader, CNS2ModelDeserializationBinder.Instance));
                    reader.ReadString();

                    Connection.ServerVersion.Value = reader.ReadString();
                    var serverTypestring = reader.ReadString();
                    ((CNS2Connection)oDb.Connection).DB2ServerType = CNS2Connection.SwitchServerType(serverTypestring);

                    RootManager.PLLogger.LogInfo(Schema.DB2.DBModel.Properties.Resources.Log__Server_VersionType, Connection.ServerVersion.Value, serverTypestring);
                }

                // A count of zero returns at once and skips the data flags below; the finally
                // block still closes the reader.
                var queryCount = reader.ReadInt32();
                plProgress.Init(queryCount);
                if (queryCount == 0) return;

                var i = 0;
                // The stream length drives the loop, and the count only feeds progress and
                // logging. Each record's query name is parsed into a QueryInd, which tells
                // DirectExtractQuery how to apply the rows.
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    var rdr = new CNS2DataReader(reader);

                    plProgress.Index = i++;
                    var query = rdr.Queryname.ToEnum<QueryInd>();

                    ProgressCallBackRead(query, plProgress);

                    RootManager.PLLogger.LogInfo("Part {0} of {1}...", i, queryCount);

                    DirectExtractQuery(rdr, query, oDb, plProgress);
                }
            }
            finally
            {
                // Closing the BinaryReader also closes the underlying file or snapshot stream,
                // because it was created without leaveOpen.
                reader.Close();
                reader.Dispose();
            }

            // Data flags and identity start values exist only in snapshots. When loading from a
            // file with no snapshot open for reading, the method stops here.
            if (RootManager.Snapshot == null || !RootManager.Snapshot.ForRead) return;

            // The /Data part holds a list of table ids; each id still found in the model marks its
            // table as having data, and ids not found are ignored.
            var parts = (List<NodeId>)BinaryReaderExt.Read(
                new BinaryReader(RootManager.Snapshot["/Data" + goal + plProgress.CallbackFlag], Encoding.UTF8),
                TypeCode.Object);

            foreach (var id in parts)
            {
                var table = (CNS2Table)oDb.FindNode(id);
                if (table != null) table.HasData = true;
            }

            var start = "/StartIdentity" + goal + plProgress.CallbackFlag;
            // The start identity part is optional. Each entry names a table id, a column name and
            // the start value given to that column, and tables not found are skipped.
            if (RootManager.Snapshot.Parts.Contains(start))
            {
                var startIds = (List<Tuple<NodeId, string, long>>)BinaryReaderExt.Read(
                    new BinaryReader(RootManager.Snapshot[start], Encoding.UTF8),
                    TypeCode.Object);
                foreach (var set in startIds)
                {
                    var id = set.Item1;
                    var column = set.Item2;
                    var startIdentity = set.Item3;
                    var table = (CNS2Table)oDb.FindNode(id);
                    if (table != null)
                    {
                        ((CNS2Column)table.Columns[column]).StartIdentity = startIdentity;
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}
