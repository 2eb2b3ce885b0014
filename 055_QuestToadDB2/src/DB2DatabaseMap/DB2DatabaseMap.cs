/*
 * Builds a DB2 dependency map from tree locations (trls) and shows it as a graph, on top of the
 * shared map base class. InitializeRootManager sets up RootManager from the current connection,
 * and Initialize, CheckConnectionBeforeLoad and SetConnection all call it. LoadGraphObjects turns
 * trls into node identifiers, adds objects from any selected schemas, and asks CNS2Loader for a
 * reference graph. It returns both in a two-slot array, and BuildVisualGraph turns that array into
 * vertices and edges. NodeToTrlDict links node identifiers to trls across these calls and gives
 * the locations used for edges. Background tasks then replace vertex trls for subroutines, tables,
 * packages and event monitors, and their continuations run on the captured synchronization
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Trl;
using Quest.Toad.Plugin;
using Quest.Toad.DatabaseMap;
using Quest.Toad.DatabaseMap.ExportImport;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DatabaseMap.ViewModel;
using Quest.Toad.DatabaseMap.Exceptions;
using Quest.Toad.DatabaseMap.Resources;
using Quest.Toad.Util;
using Quest.Toad.DB2.ProviderCommon;
using System.Threading.Tasks;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Events;
using Quest.Toad.Filter;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DatabaseMap.ViewModel.SearchAndFilters;

namespace Quest.Toad.DB2.DB2DatabaseMap
{
    /// <summary>
    /// DB2 version of the map: turns node identifiers into trls and back, and keeps the connection
    /// used for dependency loading in RootManager.
    /// </summary>
    public class DB2DatabaseMap : DBMap
    {
        #region Properties

        /// <summary>
        /// Null when there is no connection, when the connection attempt failed, or after
        /// CloseConnection; CanHandle and CheckConnectionBeforeLoad both test this null.
        /// </summary>
        internal ICNSRootManager RootManager { get; private set; }

        /// <summary>
        /// Set to a fresh dictionary by Initialize, Clear and replacing loads; where a node id
        /// occurs more than once, the first trl added for it is kept.
        /// </summary>
        private Dictionary<NodeId, ITrl> nodeToTrlDict;
        /// <summary>
        /// BuildVisualGraph reads Location from this map for both ends of each edge, so every node
        /// of the reference graph must have an entry before edges are added.
        /// </summary>
        public Dictionary<NodeId, ITrl> NodeToTrlDict
        {  
            get { return nodeToTrlDict; }
            private set { nodeToTrlDict = value; }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The base initialization runs first, and the root manager is built only when the plugin
        /// already has a current connection; otherwise it is built later by
        /// CheckConnectionBeforeLoad or SetConnection.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            var connection = Quest.Toad.Plugin.Plugin.CurrentConnection;
            if (connection != null)
                InitializeRootManager(connection);

            NodeToTrlDict = new Dictionary<NodeId, ITrl>();
        }

        /// <summary>
        /// Builds server options from the connection's options and connects through them. On
        /// failure RootManager is left null: errors whose inner message contains SQL30081N return
        /// quietly, and all others are rethrown. The default schema comes from the "DefaultSchema"
        /// extra parameter when present; otherwise it is the user name, so with no such key a user
        /// ADMIN gets default schema ADMIN.
        /// </summary>
        private void InitializeRootManager(IConnection conn)
        {
			// Any earlier manager is replaced, so each call starts from a new root manager.
			RootManager = new CNS2RootManager();

            // Create serverFirst with some god default options
            var srvFirstOption = new ConnectionOptions()
            {
                Login = conn.ConnectOptions.UserName,
                Password = Plugin.Plugin.Decrypt(conn.ConnectOptions.Password),
                DBAlias = conn.ConnectOptions.Database,
                CurrentDB = conn.ConnectOptions.Database,
                DisplayName = conn.ConnectOptions.Name,

                // Support V9 features:
                DefaultSchemaAuth = conn.ConnectOptions.ExtraParameters.ContainsKey("DefaultSchema") ? 
                                    conn.ConnectOptions.ExtraParameters["DefaultSchema"] : conn.ConnectOptions.UserName
            };
			
			// If it's DB2 Connect for z/OS, adjust DBAlias to corresponding LOCATION of the openConnection.
            if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DB2_11xz ||
                (conn.ConnectOptions as DB2ConnectMediator).DB2ConnectionType == DB2InstallationType.DB2_11xz)
            {
                srvFirstOption.DBAlias = conn.ConnectOptions.Database;
                // For this installation type the host name is used as data source, and the
                // connection type is set to none instead of a cataloged alias.
                srvFirstOption.DataSource = conn.ConnectOptions.HostName;
                srvFirstOption.ConnectionType = ConnectionTypeInd.ct_None;
            }

            // The custom string is always copied, but the next line turns it on only when the
            // connection method is the custom-defined string.
            srvFirstOption.CustomConnectionString = ((conn.ConnectOptions as DB2ConnectMediator).CustomConnectionString);
            
            srvFirstOption.UseCustomConnString = ((conn.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString);

            try
            {
                // SetServerFirst must come first, because Connect is called on the Connection of
                // the ServerFirst it creates.
                RootManager.SetServerFirst(srvFirstOption);
                RootManager.ServerFirst.Connection.Connect();
            }
            catch (Exception ex)
            {
                // Cleared before the error is checked, so callers that test RootManager for null
                // see the failure in both the quiet and the rethrown case.
                RootManager = null;
                if (ex.InnerException != null && ex.InnerException.Message.Contains("SQL30081N")) return;
                throw ex;
            }
        }

        /// <summary>
        /// The same placeholder text appears in the event monitor list location built in
        /// LoadEventActiveStatus.
        /// </summary>
        public override string GetTrlPlacehoder()
        {
            return "QUEST_SCHEMA_PLACE_HOLDER";
        }
        /// <summary>
        /// Subroutines with a version print as display name, a colon, then the version, so P1 with
        /// version V2 gives "P1:V2". All other trls use the base name.
        /// </summary>
        public override string GetTrlPrintName(ITrl trl)
        {
            if (trl is SubroutineTrl)
            {
                SubroutineTrl subTrl = trl as SubroutineTrl;
                if (!string.IsNullOrEmpty(subTrl.Version))
                    return subTrl.DisplayName() + ":" + subTrl.Version;
                else
                    return subTrl.DisplayName();
            }

            return base.GetTrlPrintName(trl);
        }
        /// <inheritdoc />
        public override bool IsDropableNotSupported(ITrl trl)
        {
            NodeId trlId = null;
            try
            {
                // Try to build a nodeId from trl by CNS
                trlId = CNSScripterAdapter.GetCnsIdentifier(trl);
            }
            catch (NotSupportedException)
            {
                return true;
            }

            if (trlId == null || string.IsNullOrWhiteSpace(trlId.Name))
                return true;

            return false;
        }

        /// <summary>
        /// Stops and returns false when the base refuses to close. Otherwise it disconnects and
        /// clears the root manager when there is one, and returns true even when there was none.
        /// </summary>
        public override bool CloseConnection()
        {
            if (!base.CloseConnection())
                return false;

            if (RootManager != null && RootManager.ServerFirst != null && RootManager.ServerFirst.Connection != null)
            {
                try
                {
                    RootManager.ServerFirst.Connection.Disconnect();
                    RootManager.Clear();
                    RootManager = null;
                }
                catch (NullReferenceException nullEx)
                {
                    // We close connection
                }
            }

            return true;
        }

        /// <summary>
        /// True only while no root manager exists, so a map that already holds a connection reports
        /// that it cannot take another.
        /// </summary>
        public override bool CanHandle(IConnection con)
        {
            if(RootManager == null)
                return true;

            return false;
        }

        /// <inheritdoc>
        protected override void OnRemovingVertex(VisualVertex vertexToRemove)
        {
            base.OnRemovingVertex(vertexToRemove);

            if (NodeToTrlDict.ContainsValue(vertexToRemove.Trl))
            {
                var node = NodeToTrlDict.FirstOrDefault(x => x.Value == vertexToRemove.Trl).Key;
                if (node != null)
                    NodeToTrlDict.Remove(node);
            }
        }

        /// <summary>
        /// Returns an array of two values: slot 0 holds the reference graph or stays null, and slot
        /// 1 holds the list of starting node ids. It removes trls that CNS cannot identify from the
        /// caller's collection. It checks for an abort between stages and throws
        /// LoadAbortedException when one is pending.
        /// </summary>
        protected override object[] LoadGraphObjects(TrlCollection trls, bool replace, Dispatcher dispatcher)
        {
            // https://stackoverflow.com/questions/5335035/how-to-return-multiple-values-in-c-sharp
            // https://stackoverflow.com/questions/38008161/returning-multiple-values-from-a-function-using-return-in-c-sharp/38008408#38008408
            var retValues = new object[2];

            NodeId nodeId = null;
            var nodeIdCollection = new List<NodeId>();
            TrlCollection trlsToRemove = new TrlCollection();
            foreach (var trl in trls)
            {
                // The count passed is the number of identifiers gathered so far, so the loop stops
                // as soon as the limit check trips.
                if (CheckLimits(nodeIdCollection.Count))
                    break;

                try
                {
                    // Try to build NodeId from Trl by CNS
                    nodeId = CNSScripterAdapter.GetCnsIdentifier(trl);
                }
                catch (NotSupportedException)
                {
                    nodeId = null;
                    // Trls that cannot be identified are gathered here and removed after the loop,
                    // because the collection cannot change while it is being enumerated.
                    trlsToRemove.Add(trl);
                }

                if (nodeId != null)
                {
                    nodeIdCollection.Add(nodeId);

                    // When two trls give the same node id, the first one keeps the dictionary
                    // entry, but the id is still added to the list each time.
                    if (!NodeToTrlDict.ContainsKey(nodeId))
                        NodeToTrlDict.Add(nodeId, trl);
                }
            }
            // Clean trls to avoid errors with Trl parse.
            trls.RemoveAll(i => trlsToRemove.Contains(i));

            if(IsAbortingLoad)
                throw new LoadAbortedException(Global.GetString("Aborted loading data before adding schema objects."));

            // Add Schemas by it filtered elements
            AddInSchemaObjects(ref nodeIdCollection);
            // Set even when the list is empty, so BuildVisualGraph can still read slot 1 when no
            // graph was built.
            retValues[1] = nodeIdCollection;

            if (IsAbortingLoad)
                throw new LoadAbortedException(Global.GetString("Aborted loading data before constructing graph using RootManager."));

            // If our list contains some elements then build a Graph
            if (nodeIdCollection.Count > 0)
            {
                // NOTE: ReferenceFilter isn't fulfill requirents for DB2. We have handle settings manualy because of Filtering logic in Graph creating
                // "var referenceGraph = CNS2Loader.CreateGraph" method.

                // We can't set the reference options. Instead, we always pass true for both inbound and outbound; and if the user 
                // desires, we remove nodes at a time based on the hop.
                CNS2Loader.AbortLoad abortLoadDelegate = new CNS2Loader.AbortLoad(GetAbortLoad);
                // The loader calls these two delegates back to stop early when the user aborts or
                // the object limit is reached.
                CNS2Loader.OverLimit overLimitDelegate = new CNS2Loader.OverLimit(CheckLimits);
                
                // When no object types are configured, null is passed, as it also is when the
                // enabled types are null.
                var objectTypesToLoad = DatabaseMapSettings.ObjectTypes == null ? null : ToSQLObjectHashSet(DatabaseMapSettings.GetEnabledObjectsTypes(Plugin.Plugin.CurrentConnection));
                var referenceGraph = CNS2Loader.CreateGraph(RootManager.ServerFirst.Connection, // Connection to use
                                                            nodeIdCollection,                    // List of starting schema objects
                                                            ReferenceFilter.IncludeDependent,   // Include objects that that are Referenced by the specified Nodes.
                                                            ReferenceFilter.IncludeReferenced,  // Include objects that Reference the specified Nodes
                                                            !ReferenceFilter.MultipleLevels,    // False=>All Levels, True=>Immediate
                                                            RootManager,
                                                            objectTypesToLoad,
                                                            false, // stop at depth was originally used for starting schema objects, but slowed things down.
                                                            abortLoadDelegate, overLimitDelegate);

                if (referenceGraph != null)
                {
                    if (IsAbortingLoad)
                        throw new LoadAbortedException(Global.GetString("Aborted loading data before building visual graph."));
                    // When the loader returns null, slot 0 stays null and BuildVisualGraph returns
                    // false for this data.
                    retValues[0] = referenceGraph;
                }

                // Remember what we used for reference filter so we can warn user if they changed it and needs to reload.
                referenceFilterLoaded.IncludeDependent = ReferenceFilter.IncludeDependent;
                referenceFilterLoaded.IncludeReferenced = ReferenceFilter.IncludeReferenced;
                referenceFilterLoaded.MultipleLevels = ReferenceFilter.MultipleLevels;
            }
            return retValues;
        }

        /// <summary>
        /// Turns object type settings into the CNS object kinds the loader filters on. Null input
        /// gives null. Types with no CNS equivalent are reported through the notification manager
        /// and skipped, and repeated kinds collapse into one entry in the set.
        /// </summary>
        private HashSet<SQLObject> ToSQLObjectHashSet(IEnumerable<ObjectTypeSettings> objectTypeSettings)
        {
            if (objectTypeSettings == null)
                return null;

            var sqlObjects = new HashSet<SQLObject>();
            foreach (var objType in objectTypeSettings)
            {
                try
                {
                    sqlObjects.Add(CNSScripterAdapter.SwitchToSQLObject(objType.ObjectType));
                }
                catch(NotSupportedException notSupEx)
                {
                    Notification.NotificationManager.Exception(this, notSupEx);
                }
            }

            return sqlObjects;
        }

        /// <summary>
        /// Runs only when at least one starting node is a schema. It asks a schema filter for that
        /// schema's objects of the enabled types, drops those already in the list, and appends the
        /// rest until the limit check trips. Each new id gets a trl from TrlFactory unless the
        /// dictionary already has one.
        /// </summary>
        private void AddInSchemaObjects(ref List<NodeId> nodeIdCollection)
        {
             
            var checkSchemasAtStart = nodeIdCollection.Any(n => n.Type == SQLObject.Schema);
            if (checkSchemasAtStart)
            {
                var schemaItemFilter = new CNS2FilterComponent();
                // The filter is given a separate copy, so the appends below do not change the
                // selection passed in.
                schemaItemFilter.SelectedItems = nodeIdCollection.ToList();
                schemaItemFilter.RootManager = RootManager;
                schemaItemFilter.Init();

                var objectTypesToLoad = DatabaseMapSettings.ObjectTypes == null ? null : ToSQLObjectHashSet(DatabaseMapSettings.GetEnabledObjectsTypes(Plugin.Plugin.CurrentConnection));
                var objectsFromSchemas = schemaItemFilter.GetObjectsFromSchemas(objectTypesToLoad);
                // Except removes ids already in the list and repeated ids, so each object from a
                // schema is appended at most once.
                var objectsFromSchemasExept = objectsFromSchemas.Except(nodeIdCollection);

                foreach (var item in objectsFromSchemasExept)
                {
                    if (CheckLimits(nodeIdCollection.Count))
                        break;

                    nodeIdCollection.Add(item);

                    if (!NodeToTrlDict.ContainsKey(item))
                        NodeToTrlDict.Add(item, TrlFactory.ToTrl(item, Quest.Toad.Plugin.Plugin.CurrentConnection));
                }
            }
        }

        /// <summary>
        /// Uses the array from LoadGraphObjects and returns false if slot 0 is missing or is not a
        /// reference graph. It adds vertices in three passes: the input trls up to the limit, the
        /// starting ids from slot 1, and every node of the graph. Each pass makes sure the
        /// dictionary has a trl for its node, then the edges and graph changes are applied.
        /// </summary>
        protected override bool BuildVisualGraph(TrlCollection trls, bool replace, object[] data)
        {
            // We have only dependent and referenced object and we need to got information about Schema objects by the Trls.
            // For this we need to get NodeId of this Trls and get LogicalName of them.

            if (data == null || data.Length < 1)
                return false;

            CNS2Loader.ReferenceGraph referenceGraph = data[0] as CNS2Loader.ReferenceGraph;
            if (referenceGraph == null) 
                return false;

            VisualGraphBuilder vgBuilder = new VisualGraphBuilder(this, replace);

            if (replace)
            {
                // A replacing load resets the dictionary, legend and search list together, so no
                // entry from the previous map is left.
                NodeToTrlDict = new Dictionary<NodeId, ITrl>();

                LegendItems.Clear();
                SearchViewModel.AvailableVertexes.Clear();
            }

            // Add All Vertexes:
            // We can't get location because we Trls hasn't Schema. So for this we need build schemas name by the SCN framework and find corresponding Trl.
            // List of starting schema objects (Nodes)
            int iLoops = 0;
            foreach (var trl in trls)
            {
                // The post-increment passes the number of trls added so far, starting at 0 for the
                // first trl.
                if (CheckLimits(iLoops++))
                    break;

                vgBuilder.AddVertex(trl);

                // Put it to Dictionary
                var trlNode = CNSScripterAdapter.GetCnsIdentifier(trl);
                if (!NodeToTrlDict.ContainsKey(trlNode))
                    NodeToTrlDict.Add(trlNode, trl);
            }

            // Create our Visual Vertex from Schema objects
            var nodeIdCollection = data[1] as List<NodeId>;
            if (nodeIdCollection !=null)
            {
                foreach (var nodeId in nodeIdCollection)
                {
                    if (!NodeToTrlDict.ContainsKey(nodeId))
                    {
                        // Ids from schema expansion or elsewhere that have no trl yet get one
                        // built from the current connection.
                        ITrl trl = TrlFactory.ToTrl(nodeId, Plugin.Plugin.CurrentConnection);
                        NodeToTrlDict.Add(nodeId, trl);
                    }

                    var trl2 = NodeToTrlDict[nodeId];
                    vgBuilder.AddVertex(trl2);
                }
            }

            // Create Vertexs and Edges from Graph
            foreach (var reference in referenceGraph.Nodes)
            {
                // Add all vertexes
                var node = reference.Key;
                // Graph nodes found only by dependency loading get their trl here, so the edge
                // loop below can look up every node by id.
                if (!NodeToTrlDict.ContainsKey(node))
                {
                    // If we don't have Schema - we should put it from our storage (new list)
                    var trl = TrlFactory.ToTrl(node, Plugin.Plugin.CurrentConnection);
                    NodeToTrlDict.Add(node, trl);
                }

                var trl3 = NodeToTrlDict[node];
                vgBuilder.AddVertex(trl3);
            }

            // This Select is deferred, so each helper below reads the builder's vertices again
            // whenever it enumerates them, including inside background tasks.
            var svVertexes = vgBuilder.Vertices.Select(kv => kv.Value);

            // Check special DB2 objects and update Captions
            LoadSubroutineDisplayNames(svVertexes);
            // Check Table DisplayName (by default Auxiliary types have name == ''
            LoadTableTypes(svVertexes);
            // Load package properties
            LoadPackageBitInfo(svVertexes);

            LoadEventActiveStatus(svVertexes);
            // Add References from referenceGraph to Edges
            foreach (var nodeGraph in referenceGraph.Nodes.Values)
            {
                if (nodeGraph != null)
                {
                    foreach (var @ref in nodeGraph.ReferencedBy)
                    {
                        // Each edge runs from the graph node to each node that references it,
                        // using locations from the dictionary filled above.
                        string sourceLocation = NodeToTrlDict[nodeGraph.Id].Location;
                        string targetLocation = NodeToTrlDict[@ref.Id].Location;

                        vgBuilder.AddEdge(sourceLocation, targetLocation);
                    }
                }
            }

            // Apply graph changes before RefreshView.
            vgBuilder.ApplyGraphChanges();

            return true;
        }

        /// <summary>
        /// Selects package vertices whose first extra parser field is empty and queries all of them
        /// in one background call. A continuation on the captured context then swaps in the fetched
        /// package trl whose dependency name matches; if several match, the last one wins.
        /// </summary>
        private void LoadPackageBitInfo(IEnumerable<VisualVertex> vertexes)
        {
            List<VisualVertex> pckVertexesToUpdate = new List<VisualVertex>();
            foreach (VisualVertex vt in vertexes)
            {
                if (vt.ObjectType == "PACKAGE")
                {
                    PackageTrl dt = (PackageTrl)vt.Trl;
                    if (dt != null)
                    {
                        if (dt.Parser.Extra[0].Length == 0)
                        {
                            pckVertexesToUpdate.Add(vt);
                        }
                    }
                }
            }
            
            // When no package needs details, no task or scheduler is created.
            if (pckVertexesToUpdate.Count() == 0)
                return;

            TrlCollection filteredTrls = null;

            // Captured on the calling thread so the continuation changes vertices on that same
            // context; this needs a synchronization context to be present when it runs.
            TaskScheduler OurScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            var task = Task.Factory.StartNew(() =>
            {
                VisualVertex dtVert = pckVertexesToUpdate.First();
                PackageListTrl pckTrl = new PackageListTrl(dtVert.Trl.Connection.TypeTrl.Location + "PACKAGE", dtVert.Trl.Connection);
                string namesWhereClause = "";
                string sep = "";

                foreach (VisualVertex v in pckVertexesToUpdate)
                {
                    PackageTrl d = (PackageTrl)v.Trl;
                    // Builds a list of quoted names for the IN clause. For packages A and O'B the
                    // first pass adds " 'A' " and the second adds ", 'O''B' ".
                    namesWhereClause += String.Format("{0} '{1}' ", sep, EscapeSqlLiteral(d.Name));
                    sep = ",";
                }

                string whereClauseCondition;

                // The name column is NAME on z/OS and PKGNAME on other platforms.
                if (RootManager.DBType == DBInd.ZOS)
                {
                    whereClauseCondition = String.Format(" NAME IN ({0}) ", namesWhereClause);
                }
                else
                {
                    whereClauseCondition = String.Format(" PKGNAME IN ({0}) ", namesWhereClause);
                }

                FixedFilterInfo filter = new FixedFilterInfo(whereClauseCondition);
                filteredTrls = pckTrl.GetFilteredTrls(filter);
                filteredTrls = pckTrl.GetTrls();
            });

            task.ContinueWith((task_continue) =>
            {
                    if (task.IsCompleted)
                    {
                        if (filteredTrls == null)
                            return;
                        foreach (VisualVertex d in pckVertexesToUpdate)
                        {
                            var trl = d.Trl as PackageTrl;
                            if (trl != null)
                            {
                                foreach (ITrl itrl1 in filteredTrls)
                                {
                                    PackageTrl dt = itrl1 as PackageTrl;
                                    // Matching is by dependency name, so a vertex takes a fetched
                                    // trl only when the fetched entry names the same dependency.
                                    if (dt.DependencyName == trl.DependencyName)
                                    {
                                        d.Trl = dt;
                                    }
                                }
                            }
                        }
                    }
                },
                OurScheduler
            );
        }

        /// <summary>
        /// After the base check passes, it builds the root manager only if none exists, then
        /// reports whether one is now present. Errors from InitializeRootManager other than
        /// SQL30081N propagate to the caller.
        /// </summary>
        protected override bool CheckConnectionBeforeLoad(IConnection conn)
        {
            if (!base.CheckConnectionBeforeLoad(conn))
                return false;

            if (RootManager == null && conn != null)
                InitializeRootManager(conn);

            return RootManager != null;
        }

        protected override void Clear()
        {
            base.Clear();
            // Resets the dictionary after the base clear, so old node ids do not keep trls from an
            // earlier map.
            NodeToTrlDict = new Dictionary<NodeId, ITrl>();
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Selects function and procedure vertices whose display name is still the bare name, then
        /// looks up full subroutine trls in the background. On the captured context it swaps in the
        /// trl with the same location for vertices that have a specific name, and refreshes their
        /// print name.
        /// </summary>
        protected void LoadSubroutineDisplayNames(IEnumerable<VisualVertex> vertexes)
        {
            var subroutineVertexes = vertexes.Where(v => (v.ObjectType == "FUNCTION" || v.ObjectType == "PROCEDURE") && v.Trl.DisplayName() == v.Trl.Name);

            var displayNamesDict = new Dictionary<string, ITrl>();
            TaskScheduler OurScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            var task = Task.Factory.StartNew(() => {
                var srs = SubroutineFilteredListTrl.FindSubroutines(subroutineVertexes.Select(v => v.Trl));

                var srsGroups = srs.GroupBy(r => r.Location);
                var srsGroupsF = srsGroups.Select(g => g.First());
                // Keeping only the first subroutine per location means ToDictionary cannot throw
                // on a duplicate key.
                displayNamesDict = srsGroupsF.ToDictionary(sr => sr.Location, sr2 => sr2);
            });
            task.ContinueWith((task_continue) =>
            {
                if (task.IsCompleted)
                {
                    foreach (VisualVertex srv in subroutineVertexes)
                    {
                        var srTrl = srv.Trl as SubroutineTrl;
                        if (srTrl != null && !string.IsNullOrEmpty(srTrl.SpecificName))
                        {
                            if (displayNamesDict.ContainsKey(srTrl.Location))
                            {
                                // The new trl is set before SetVertexPrintName, so the caption is
                                // built from the fetched trl, which can include a version.
                                srv.Trl = displayNamesDict[srTrl.Location];
                                SetVertexPrintName(srv.Trl, srv);
                            }
                        }
                    }
                }
            }, OurScheduler);
        }

        /// <summary>
        /// Looks up the full type of each table, auxiliary table and MQ table vertex in the
        /// background. On the captured context it replaces the trl with the entry that has the same
        /// name and schema, then recomputes the type, color and caption from it.
        /// </summary>
        protected void LoadTableTypes(IEnumerable<VisualVertex> vertexes)
        {
            var tableVertexes = vertexes.Where(v => v.ObjectType == "TABLE" || v.ObjectType == "AUXTABLE" || v.ObjectType == "MQTABLE");
            IEnumerable<ITrl> tables = null;

            TaskScheduler OurScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            var task = Task.Factory.StartNew(() => {
                tables = AllTableTypeList.FindInAllTables(tableVertexes.Select(v => v.Trl));
            });

            task.ContinueWith((task_continue) =>
            {
                if (task.IsCompleted)
                {
                    foreach (VisualVertex tv in tableVertexes)
                    {
                        ITrl vtTrl = tv.Trl;
                        if (vtTrl != null)
                        {
                            ITrl tv_typecheck = tables.FirstOrDefault(table => table.Name == vtTrl.Name && table.Parser.Schema == vtTrl.Parser.Schema);
                            if (tv_typecheck != null)
                            {
                                tv.Trl = tv_typecheck;

                                string trlType = GetTrlObjectType(tv_typecheck);

                                var colorHtml = Quest.Toad.DatabaseMap.Resources.Colors.GetColor(trlType);

                                tv.BackgroundColor = colorHtml;

                                SetVertexPrintName(tv.Trl, tv);

                                // Only one legend item is kept per object type; the first new type
                                // met creates it, and any later change to its properties reapplies
                                // the object filter.
                                var legendItem = LegendItems.FirstOrDefault(x => x.ObjectType == trlType);
                                if (legendItem == null)
                                {
                                    legendItem = new LegendItem(tv_typecheck, colorHtml);
                                    legendItem.ObjectType = trlType;

                                    legendItem.PropertyChanged += (s, e) => { ApplyObjectFilter(); };
                                    LegendItems.Add(legendItem);
                                }

                            }
                        }
                    }
                }
            }, OurScheduler);
        }

        /// <summary>
        /// Refreshes event monitor trls from a list filtered by name, built on the first vertex's
        /// connection. The continuation replaces the trl of the first vertex whose name matches
        /// each returned monitor, and does nothing if the query produced no result.
        /// </summary>
        private void LoadEventActiveStatus(IEnumerable<VisualVertex> vertexes)
        {
            var eventMonitorVertexes = vertexes.Where(v => v.ObjectType == "EVENTMONITOR");
            if (eventMonitorVertexes.Count() == 0)
                return;

            var eventMonitorTrls = eventMonitorVertexes.Select(v => v.Trl);

            IEnumerable<ITrl> updatedEventMonitorTrls = null;

            var t = Task.Factory.StartNew(() =>
            {
                var eventMonitorListTrl = new EventListTrl(eventMonitorTrls.First().Connection.TypeTrl.Location + "EVENTMONITOR/QUEST_SCHEMA_PLACE_HOLDER", eventMonitorTrls.First().Connection);

                // Names are quoted and escaped, so monitors E1 and E'2 give the clause
                // em.EVMONNAME IN ('E1','E''2').
                var filter = new FixedFilterInfo($" em.EVMONNAME IN ({string.Join(",", eventMonitorVertexes.Select(v => $"'{EscapeSqlLiteral(v.Trl.Name)}'"))}) ");
                updatedEventMonitorTrls = eventMonitorListTrl.GetFilteredTrls(filter);
            });

            t.ContinueWith((task) =>
            {
                if (updatedEventMonitorTrls == null)
                    return;

                foreach (var updatedTrl in updatedEventMonitorTrls)
                {
                    var vv = eventMonitorVertexes.FirstOrDefault(v => v.Trl.Name == updatedTrl.Name);
                    if (vv != null)
                        vv.Trl = updatedTrl;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Doubles single quotes for use inside SQL string literals, so O'B becomes O''B; a null
        /// value becomes an empty string, which gives '' in the IN list.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// For a package whose parser has more than one extra field and a non-blank first field
        /// (its section), the id is the hash of the location with the encoded section text removed.
        /// Package locations that differ only in section therefore get the same vertex id. All
        /// other trls use the base id.
        /// </summary>
        public override int GetTrlVertexId(ITrl trl)
        {
            string trlType = GetTrlObjectType(trl);

            #region PackageHelper
            // NOTE: Because of Package has sections their Locations are similar. To prevent overlaping we should generate unique
            // NodeId for this kind of objects.
            if (trlType == "PACKAGE")
            {
                string pckSection = trl.Parser.Extra != null && trl.Parser.Extra.Length > 1 ? trl.Parser.Extra[0] : "";
                if (!string.IsNullOrWhiteSpace(pckSection))
                {
                    // We don't care about Host, Database etc. We need only Link + Section.

                    // Remove TrlEncoded section
                    var trlCoreLocation = trl.Location.Replace(TrlParser.Encode(pckSection), string.Empty);
                    return trlCoreLocation.GetHashCode();
                }
            }
            #endregion

            return base.GetTrlVertexId(trl);
        }

        public override string GetTrlObjectType(ITrl trl)
        {
            string type = base.GetTrlObjectType(trl);

            if (trl != null)
            {
                #region KeysHelper
                if (type == "CONSTRAINT" && trl.Parser.Extra != null && trl.Parser.Extra.Length > 1)
                {
                    string keyType = trl.Parser.Extra[1];
                    switch (keyType)
                    {
                        case "P": return "KEYPRIMARY";
                        case "F": return "KEYFOREIGN";
                        case "U": return "KEYUNIQUE";
                        case "I": return "CHECK";
                        case "K": return "CHECK";
                    }
                }
                #endregion

                #region BufferHelper
                if (type == "BUFFER")
                    type = "BUFFERPOOL";
                #endregion
            }
            return type;
        }

        protected override void SetConnection(IConnection connection)
        {
            // Unlike CheckConnectionBeforeLoad, this always builds a new root manager for the
            // given connection, even when one already exists.
            base.SetConnection(connection);

            InitializeRootManager(connection);
        }

        protected override void WriteLogMessage(string message)
        {
            // Logging goes through the root manager's logger, so these methods expect RootManager
            // to be set when they are called.
            RootManager.PLLogger.LogError(message);
        }

        protected override void WriteLogException(string message, Exception ex)
        {
            RootManager.PLLogger.LogError(message, ex);
        }

        /// <summary>
        /// Without an exported mediator it falls back to the base. Otherwise it fills a DB2
        /// mediator with the exported name, database, user, default schema and group path, and
        /// opens a connection through the facade. UseCustomName keeps the exported name instead of
        /// a generated one.
        /// </summary>
        protected override Quest.Toad.Db.Connection GetConnectionForExportedMap(ExportedMap expMap)
        {
            if (expMap.ConnectionMediator == null)
                return base.GetConnectionForExportedMap(expMap);

            DB2ConnectMediator conMediator = (DB2ConnectMediator)GetConnectMediatorFromExportedMap(expMap);

            conMediator.UseCustomName = true;
            conMediator.Name = expMap.ConnectionMediator.Name;
            conMediator.Database = expMap.ConnectionMediator.Database;
            conMediator.UserName = expMap.ConnectionMediator.UserName;
            conMediator.DefaultSchema = expMap.ConnectionMediator.DefaultSchema;
            conMediator.GroupPath = expMap.ConnectionMediator.GroupPath;

            return ConnectionFacade.GetConnection(conMediator, true, false);
        }

        /// <summary>
        /// Writes out the same five mediator fields that the import reads back. It fixes the
        /// provider type to "DB2" and uses "DB2" as sub-provider when the connection's value is
        /// empty.
        /// </summary>
        protected override ExportedConnectionMediator ExportConnection(Quest.Toad.Db.Connection con)
        {
            DB2ConnectMediator conMediator = (DB2ConnectMediator)con.ConnectOptions;
            return new ExportedConnectionMediator()
            {
                Name = conMediator.Name,
                Database = conMediator.Database,
                UserName = conMediator.UserName,
                DefaultSchema = conMediator.DefaultSchema,
                ProviderType = "DB2",
                GroupPath = conMediator.GroupPath,
                SubProviderType = string.IsNullOrEmpty(conMediator.SubProviderType) ? "DB2" : conMediator.SubProviderType
            };
        }

        #endregion
    }
}
