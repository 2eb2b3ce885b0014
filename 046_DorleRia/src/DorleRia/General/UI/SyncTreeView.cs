/*
 * A Windows Forms tree control shows a two-sided comparison of database schemas and lets the user
 * check which differences to act on. A commander runs asynchronous commands: connection parameters
 * and the mapper are fetched first, then both servers, then the pair tree. The handlers in
 * OnCmdStart, OnCmdExecuting and OnCmdStop react to each command, track progress in m_states and
 * chain the next step. When the pair tree is ready, ReBuildTree fills the control with per-type
 * collection nodes (ListTuple) and item nodes (Tuple), expanding lazily below AssemblyLevel.
 * FilterApply then hides roots by object type and children by compare status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Controls;

namespace DorleRia.General.UI
{
    /// <summary>
    ///     The control which performes navigation purposes
    /// </summary>
    public sealed class SyncTreeView : ThreeStateTreeView, ISupportInitialize
    {
        /// <summary>
        /// Signature matching TaskAddNode and AddInvokedNode: a child node and the parent it goes
        /// under, where a null parent means the control's top level.
        /// </summary>
        public delegate void AddNodeInvoker(SyncTreeNode root, SyncTreeNode val);

        public delegate void AddRootNodeInvoker(TreeView view, SyncTreeNode val);

        /// <summary>
        /// Groups the paired items of one SQL object type, so the tree can show them as a single
        /// collection node with an aggregated status.
        /// </summary>
        public class ListTuple : List<Tuple>
        {
            public ListTuple(SQLObject itemType, IEnumerable<Tuple> list) : this(list)
            {
                ItemType = itemType;
            }

            private ListTuple(IEnumerable<Tuple> list)
                : base(list)
            {
            }

            public SQLObject ItemType { get; private set; }

            /// <summary>
            /// Folds the item statuses into one: all Equal gives Equal, all Added gives Added, all
            /// Deleted gives Deleted, and any mix or any Different gives Different. An empty list
            /// gives Equal. For example, [Added, Equal] returns Different at the second item, while
            /// [Equal, Equal] sets both flags and ends as Equal.
            /// </summary>
            public CompareStatus GetCompareStatus()
            {
                var hasAdd = false;
                var hasDelete = false;
                foreach (Tuple node in this)
                {
                    CompareStatus status = node.GetCompareStatus();
                    switch (status)
                    {
                        case CompareStatus.Different:
                            return CompareStatus.Different;
                        case CompareStatus.Equal:
                            // Equal sets both flags, so it conflicts with any earlier one-sided
                            // status (exactly one flag set). Any later Added or Deleted then also
                            // returns Different.
                            if (hasAdd ^ hasDelete)
                                return CompareStatus.Different;
                            hasAdd = hasDelete = true;
                            break;
                        case CompareStatus.Added:
                            if (hasDelete)
                                return CompareStatus.Different;
                            hasAdd = true;
                            break;
                        case CompareStatus.Deleted:
                            if (hasAdd)
                                return CompareStatus.Different;
                            hasDelete = true;
                            break;
                    }
                }
                // Both flags false (only an empty list reaches here that way) or both true (only
                // Equal items) both mean Equal.
                if (hasAdd == hasDelete)
                    return CompareStatus.Equal;
                if (hasAdd)
                    return CompareStatus.Added;
                return CompareStatus.Deleted;
            }

            /// <summary>
            /// The display text is a resource looked up by the "SQLObject_" prefix plus the type
            /// name. GetNewNode uses this as the collection node's caption.
            /// </summary>
            public override string ToString()
            {
                return DorleRia.Schema.Common.Pl.CommonPLHelper.ResHelper.GetResString("SQLObject_" + ItemType);
            }
        }

        /// <summary>
        /// Pairs a node from the first side (Item1) with its counterpart from the second side
        /// (Item2). Either one may be missing, and the compare status comes from which sides exist.
        /// </summary>
        public class Tuple
        {
            /// <summary>
            /// Filled on the first call to GetItems and returned as-is afterwards, so later changes
            /// to the underlying nodes are not picked up.
            /// </summary>
            private IDictionary<SQLObject, ListTuple> _cacheItems;

            /// <summary>
            /// Throws when both items are null, so every Tuple has at least one side. ItemType,
            /// ParentType and ToString rely on that.
            /// </summary>
            public Tuple(ICNSNode item1, ICNSNode item2)
            {
                if ((item1 ?? item2) == null)
                    throw new ArgumentException("At least one item should be not null");

                Item1 = item1;
                Item2 = item2;
            }

            public ICNSNode Item1 { get; private set; }
            public ICNSNode Item2 { get; private set; }

            public SQLObject ItemType
            {
                get { return (Item1 ?? Item2).ItemType; }
            }

            /// <summary>
            /// Takes the parent of the present side's real id. A top-level id with no parent counts
            /// as a child of the database.
            /// </summary>
            public SQLObject ParentType
            {
                get
                {
                    NodeId item = (Item1 ?? Item2).RealFullID;
                    return item.Parent == null ? SQLObject.Database : item.Parent.Type;
                }
            }

            /// <summary>
            /// Only Item1 present gives Added, only Item2 present gives Deleted. When both are
            /// present, the result is Different if Item2 needs altering to match Item1, otherwise
            /// Equal.
            /// </summary>
            public CompareStatus GetCompareStatus()
            {
                if (Item1 == null)
                    return CompareStatus.Deleted;
                if (Item2 == null)
                    return CompareStatus.Added;
                if (Item2.NeedAlterTo(Item1))
                    return CompareStatus.Different;
                return CompareStatus.Equal;
            }

            /// <summary>
            /// Builds the child collections of this pair, one ListTuple per object type, and caches
            /// them in _cacheItems.
            /// </summary>
            public IDictionary<SQLObject, ListTuple> GetItems()
            {
                // The cache makes repeated calls cheap. RestoryNotAssembledNode and
                // FillTreeNodeChildren both call this for the same node.
                if (_cacheItems != null)
                    return _cacheItems;

                IDictionary<SQLObject, ICollection<ICNSNode>> i1 =
                    Item1 == null 
                    ? (IDictionary<SQLObject, ICollection<ICNSNode>>)null 
                    : Item1.GetItems();

                IDictionary<SQLObject, ICollection<ICNSNode>> i2 = 
                    Item2 == null 
                    ? (IDictionary<SQLObject, ICollection<ICNSNode>>)null 
                    : Item2.GetItems();

                // The set of types comes from Item1's dictionary when it has one, otherwise from
                // Item2's. Each type is then looked up on both sides, and a side missing that type
                // contributes null.
                ICollection<SQLObject> keys = (i1 ?? i2).Keys;
                IEnumerable<ListTuple> tuples = keys.Select(t =>
                                                                {
                                                                    ICollection<ICNSNode> n1;
                                                                    ICollection<ICNSNode> n2;
                                                                    // A side yields null when it is absent or lacks the
                                                                    // type, so CollectPairs receives null instead of an
                                                                    // empty collection.
                                                                    n1 = i1 == null ? null : i1.ContainsKey(t) ? i1[t] : null;
                                                                    n2 = i2 == null ? null : i2.ContainsKey(t) ? i2[t] : null;

                                                                    // The children of both sides are paired by their
                                                                    // FullID, and each pair becomes a new Tuple (one of
                                                                    // the two may be null).
                                                                    return new ListTuple(t, PairCollector.CollectPairs(n1, n2,tt => tt.FullID,(left, right) => new Tuple(left, right)));
                                                                });

                // Keyed by each list's ItemType. These come from distinct dictionary keys, so
                // ToDictionary does not hit duplicates.
                _cacheItems = tuples.ToDictionary(l => l.ItemType);
                return _cacheItems;
            }

            public override string ToString()
            {
                return (Item1 ?? Item2).FullID.Current.ToString();
            }

            /// <summary>
            /// Returns the real id of one side. Passing false prefers Item2, passing true prefers
            /// Item1, and either falls back to the other side when the preferred one is null.
            /// GetSelectedItems uses this.
            /// </summary>
            public NodeId GetFullId(bool direction)
            {
                ICNSNode fullId;
                if (direction == false)
                    fullId = Item2 ?? Item1;
                else
                    fullId = Item1 ?? Item2;

                return fullId.RealFullID;
 
            }
        }

        /// <summary>
        ///     Represent additional state of the control
        /// </summary>
        [Flags]
        public enum States : uint
        {
            /// <summary>
            ///     None
            /// </summary>
            None = 0,

            /// <summary>
            ///     First database is connected
            /// </summary>
            ConnectedFirst = 0x0001,

            /// <summary>
            ///     Second database is connected
            /// </summary>
            ConnectedSecond = 0x0002,

            /// <summary>
            ///     First database is NOT connected
            /// </summary>
            NotConnectedFirst = 0x0004,

            /// <summary>
            ///     Second databse is NOT connected
            /// </summary>
            NotConnectedSecond = 0x0008,

            /// <summary>
            ///     Pair tree is being built
            /// </summary>
            PairTreeBuilding = 0x0010,

            /// <summary>
            ///     First connection parameters received
            /// </summary>
            ConnectParamsGotFirst = 0x0020,

            /// <summary>
            ///     Second connection parameters received
            /// </summary>
            ConnectParamsGotSecond = 0x0040,

            /// <summary>
            ///     First connection parameters are NOT received
            /// </summary>
            ConnectParamsNotGotFirst = 0x0080,

            /// <summary>
            ///     Second connection parameters are NOT received
            /// </summary>
            ConnectParamsNotGotSecond = 0x0100,
        }

        /// <summary>
        /// Upper end of the progress interval used while the pair tree is being built. OnCmdStart
        /// sets it on both the callback and the command progress.
        /// </summary>
        private const double c_dPairTreeBuildingQuota = 100;

        //GLOBALIZATION
        private static readonly string resGetRootInfo = Resources.Schema_UI_GettingRootInfo;
        private static readonly string resCreate = Resources.Schema_UI_CreateVisualTree;
        private static readonly string resTotal = Resources.Schema_UI_Total;
        private static readonly string resDiff = Resources.Schema_UI_Diff;
        private static readonly string resRetriving = Resources.Schema_UI_RetrievingInfo;
        private static readonly string resMainText = Resources.Schema_UI_BuildingVisualTree;
        private static readonly string retErrMain = Resources.Schema_UI_ExceptionCore_Error;
        private static readonly string resRefreshingIcons = Resources.Schema_UI_RefreshingIcons;
        private static readonly string resRegroupingTree = Resources.Schema_UI_RegroupingTree;


        /// <summary>
        /// Flag set updated by the command handlers. It records which side has reported connection
        /// parameters or a server, and whether the pair tree is building.
        /// </summary>
        private States m_states;
        private CNSInstance m_oEnvironment;
        private IProgressStatus m_callback;
        private int startedProgressPosition;
        /// <summary>
        /// Number of items under the root pair, read in ReBuildTree. SetNewStep divides the
        /// remaining progress range by it.
        /// </summary>
        private int m_nRootNodeCount;

        /// <summary>
        /// Staging parent that collects the top-level nodes while the tree is built. FillTreeView
        /// then moves them into the control, and AddToTempNode uses it when no parent is given.
        /// </summary>
        private TreeNode m_TempNode = null;

        /// <summary>
        /// Top-level nodes hidden by the type filter, keyed by their SQL object type, so a later
        /// filter change can show them again.
        /// </summary>
        private SortedList m_arrFilteredNodes = new SortedList();
        private SchemaCompareBase.FilterSchema m_Filter;

        /// <summary>
        /// Depth at which building stops and a placeholder child is added instead. Deeper levels
        /// are filled only when the node is expanded.
        /// </summary>
        private int m_AssemblyLevel = 2;
        private ConnectionOptions m_connectionoptsFirst;
        private ConnectionOptions m_connectionoptsSecond;
        private CNSCommander cnscmder;
        private ICNSMapper m_mapper;
        private IFilterComponent m_filter;
        private bool m_UseMigrationWizard = false;
        private bool m_ReallyCreateNewProject = false;

        /// <summary>
        /// Creates the embedded commander and adds it as a child control. HideSelection is turned
        /// off so the selected node stays highlighted when focus leaves.
        /// </summary>
        private void InitializeComponent()
        {
            cnscmder = new DorleRia.Schema.Common.Pl.CNSCommander();
            this.HideSelection = false;
            // 
            // cnscmder
            // 
            this.cnscmder.Location = new System.Drawing.Point(17, 17);
            this.cnscmder.Name = "cnscmder";
            this.cnscmder.TabIndex = 0;
            this.cnscmder.Text = "cnscmder";
            Controls.Add(this.cnscmder);
        }

        #region Constructors

        /// <summary>
        /// Ctor.
        /// </summary>
        public SyncTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes sure the commander has a command manager, creating and starting one if needed. It
        /// then subscribes to the command start, progress and stop events and to the tree's check
        /// and expand events. Call it once the commander is final; SetCurrentCommander calls it
        /// again.
        /// </summary>
        public void PostInitializeComponent()
        {
            ICNSCommander commander = GetCurrentCommander();
            ICNSCommandManager cmdManager = commander.GetCurrentCmdManager();
            if (cmdManager == null)
            {
                commander.CreateCmdManager(true);
                commander.Start();
            }
            commander.SetCurrentCmdManager(true);
            commander.CmdStop += OnCmdStop;
            commander.CmdStart += OnCmdStart;
            commander.CmdExecuting += OnCmdExecuting;
            AfterCheck += SyncTreeView_AfterCheck;
            AfterCheckEx += SyncTreeView_AfterCheckEx;
            BeforeExpand += SyncTreeView_BeforeExpand;
        }

        /// <summary>
        /// Unsubscribes from the commander's command events before disposing, so the commander no
        /// longer holds references to this control's handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ICNSCommander commander = GetCurrentCommander();
                if (commander != null)
                {
                    commander.CmdExecuting -= OnCmdExecuting;
                    commander.CmdStart -= OnCmdStart;
                    commander.CmdStop -= OnCmdStop;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Storage

        /// <summary>
        /// Raised from OnCmdStop when a DDL-scripts request succeeds, with the command's third
        /// parameter passed as the Tag.
        /// </summary>
        public event EventHandler ScriptsFilled;        

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the FilteredNodes property.
        /// </summary>
        public SortedList FilteredNodes
        {
            get
            {
                return m_arrFilteredNodes;
            }
            set
            {
                m_arrFilteredNodes = value;
            }
        }

        public bool UseMigrationWizard
        {
            get
            {
                return m_UseMigrationWizard;
            }

            set
            {
                m_UseMigrationWizard = value;
            }
        }

        public ICNSCommander GetCurrentCommander()
        {
            return cnscmder;
        }

        /// <summary>
        /// Replaces the embedded commander and reruns PostInitializeComponent to hook its events
        /// and ensure it has a command manager.
        /// </summary>
        public void SetCurrentCommander(CNSCommander commander)
        {
            this.cnscmder = commander;
            PostInitializeComponent();
        }


        /// <summary>
        /// Starts the pair-tree build: it pushes settings, requests both servers, clears the old
        /// root mapping and queues FillPairTree. The results arrive later in OnCmdStop.
        /// </summary>
        private void BuildPairTree()
        {
            ICNSCommander commander = GetCurrentCommander();
            commander.SetPLSettings(LinkParameters.PLSettings, LogicalCommandArgs.Empty);
            // Clears all four connection flags, so the GetServer handler can tell when both sides
            // have reported again.
            m_states = m_states & ~(States.ConnectedFirst | States.ConnectedSecond | States.NotConnectedFirst | States.NotConnectedSecond);
            commander.GetServer(true,LogicalCommandArgs.Empty);
            commander.GetServer(false, LogicalCommandArgs.Empty);

            // Each step checks for null before going deeper, so a missing root, root manager or
            // mapper just skips the clear.
            if (LinkParameters.RootNode != null
                && ((IHasRootManager)LinkParameters.RootNode).RootManager != null
                && ((IHasRootManager)LinkParameters.RootNode).RootManager.Mapper != null)
                ((IHasRootManager)LinkParameters.RootNode).RootManager.Mapper.Clear();

            commander.FillPairTree(LogicalCommandArgs.Empty);
            commander.SetCurrentCmdManager(true);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Marks processing, refreshes the UI state and asks the commander for both servers. Each
        /// reply lands in the CNSCmdGetServer branch of OnCmdStop.
        /// </summary>
        public void GetServers()
        {
            LinkParameters.State.Processing = true;
            LinkParameters.RaiseRefreshStates();
            ICNSCommander commander = GetCurrentCommander();
            commander.SetCurrentCmdManager(false);
            commander.SetPLSettings(LinkParameters.PLSettings, LogicalCommandArgs.Empty);

            // Reset first so that stale connected or not-connected flags from an earlier attempt
            // cannot satisfy the "both sides reported" check.
            m_states = m_states & ~(States.ConnectedFirst | States.ConnectedSecond | States.NotConnectedFirst | States.NotConnectedSecond);
            commander.GetServer(true, LogicalCommandArgs.Empty);
            commander.GetServer(false, LogicalCommandArgs.Empty);
        }

        /// <summary>
        /// A null parent adds the node straight to the control's top level; otherwise the node goes
        /// under the given parent.
        /// </summary>
        private void TaskAddNode(SyncTreeNode root, SyncTreeNode val)
        {
            if (root != null)
            {
                root.Nodes.Add(val);
            }
            else
            {
                Nodes.Add(val);
            }
        }

        private void AddInvokedNode(SyncTreeNode root, SyncTreeNode val)
        {
            TaskAddNode(root, val);
        }

        /// <summary>
        /// The reverse default of TaskAddNode: a null parent means the staging node m_TempNode.
        /// This is how top-level nodes built in FillTreeNodeChildren wait until FillTreeView moves
        /// them.
        /// </summary>
        private void AddToTempNode(TreeNode root, TreeNode val)
        {
            if (root == null)
            {
                m_TempNode.Nodes.Add(val);
            }
            else
            {
                root.Nodes.Add(val);
            }
        }

        /// <summary>
        /// Also empties the type-filtered roots, because they refer to nodes of the tree being
        /// discarded.
        /// </summary>
        internal void ClearNodes()
        {
            FilteredNodes.Clear();
            Nodes.Clear();
        }

        /// <summary>
        /// Shows the wait cursor while the tree is recreated. The finally block restores the
        /// previous cursor even when CreateTree throws.
        /// </summary>
        private bool PerformTree()
        {
            Cursor backup = Cursor.Current;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ClearNodes();

                return CreateTree();
            }
            finally
            {
                Cursor.Current = backup;
            }
        }

        /// <summary>
        /// Gives the build a fresh staging node and, when a callback exists, posts status text. It
        /// records the progress position reached so far so that SetNewStep can scale from there.
        /// </summary>
        private bool CreateTree()
        {
            m_TempNode = new TreeNode();

            if (m_callback != null)
                m_callback.SetMessage(resGetRootInfo);

            if (m_callback != null)
            {
                m_callback.SetMessage(resRetriving);
                m_callback.SetCaption(resMainText);
                m_callback.RepaintProgress();
                startedProgressPosition = m_callback.GetCurrentIndex();
            }

            FillTreeView(this);
            return true;
        }

        /// <summary> </summary>
        /// <param name="tvList"></param>
        private void FillTreeView(TreeView tvList)
        {
            //first, ensure we're on the safe thread for filling up the control
            if (InvokeRequired)
            {
                // Marshals the whole fill onto the UI thread and waits for it. The recursive call
                // then passes the InvokeRequired check and does the work.
                Invoke(new ThreadStart(
                           () =>
                               {
                                   FillTreeView(tvList);
                                   return;
                               }));
                return;
            }
            // Suspends repainting during the fill. EndUpdate in the finally block resumes it even
            // when the fill throws.
            BeginUpdate();
            try
            {

                tvList.Nodes.Clear();

                // The current schemas of the source and target connections are mapped onto each
                // other as a reserved entry of a fresh mapper. That mapper replaces the one
                // m_mapper held before.
                NodeId sn = NodeId.Create(LinkParameters.SourceServer.Connection.Parameters.CurrentSchema, SQLObject.Schema, null);
                NodeId tn = NodeId.Create(LinkParameters.TargetServer.Connection.Parameters.CurrentSchema, SQLObject.Schema, null);

                m_mapper = new CNS2Mapper();
                m_mapper.Add(sn, tn, null, MappingItemTypeInd.Reserved);

                //setting mapper to source server forcibly, this is important for DDL storing process
                ((ICNSContainer)LinkParameters.SourceServer).Mapper = m_mapper;
                ((ICNSContainer)LinkParameters.TargetServer).Mapper = null;

                Interval interval = null;
                if (m_callback != null)
                {
                    interval = m_callback.GetIndexInterval();
                }

                // tempDelta is the remaining progress span. For example, Current 40 and End 100
                // give 60, so progress is set to 60, then 80, then 100 over the three phases
                // below.
                int tempDelta = 0;
                if (interval != null)
                {
                    tempDelta = interval.End - interval.Current;
                }

                // Starts at the root pair, level 0. Top-level nodes are collected under
                // m_TempNode, and deeper levels stop at AssemblyLevel.
                FillTreeNodeChildren(null, 0, false);

                if (m_callback != null && interval != null)
                {
                    m_callback.SetMessage(resRegroupingTree);
                    // First third of the remaining span: the node structure is built.
                    m_callback.SetCurrentIndex(
                        interval.Current +
                        tempDelta /3);
                    m_callback.RepaintProgress();
                }

                // Moves every staged top-level node into the control.
                foreach (SyncTreeNode val in m_TempNode.Nodes)
                {
                    AddInvokedNode(null, val);
                }
                if (m_callback != null && interval != null)
                {
                    // Second third: the nodes are in place and the icons are refreshed next.
                    m_callback.SetCurrentIndex(
                        interval.Current + 
                        tempDelta * 2 / 3);
                    m_callback.SetMessage(resRefreshingIcons);
                    m_callback.RepaintProgress();
                }
                FullRefreshIcons(Nodes);

                if (interval != null)
                {
                    // This check omits m_callback, so it relies on interval being set only when
                    // m_callback exists, as the code above guarantees.
                    m_callback.SetCurrentIndex(
                        interval.Current +
                        tempDelta);
                    m_callback.RepaintProgress();
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Adds one collection node per object type under aNode, or at the top level when aNode is
        /// null, then fills each collection's items. Together with FillCollectionChildren it
        /// alternates collection and item levels. Passing force=true ignores AssemblyLevel so that
        /// an expanded node is filled.
        /// </summary>
        private void FillTreeNodeChildren(SyncTreeNode aNode, int lev, bool force)
        {
            // With no parent node, a new root pair is built from the source (true) and target
            // (false) schemas.
            Tuple node = aNode == null ?
                new Tuple(LinkParameters.GetSchema(true), LinkParameters.GetSchema(false)) :
                aNode.RefNode;
            // At the assembly depth, only a placeholder is added (when there are children) and the
            // subtree is filled later on expand.
            if (lev == AssemblyLevel && !force)
            {
                RestoryNotAssembledNode(aNode);
                return;
            }

            IDictionary<SQLObject, ListTuple> keyedCollection = node.GetItems();
            if (keyedCollection != null)
            {
                int size = keyedCollection.Count;
                int counter = 0;

                foreach (KeyValuePair<SQLObject, ListTuple> listTuple in keyedCollection)
                {
                    ListTuple icnnodecoll = listTuple.Value;
                    if (icnnodecoll == null)
                        continue;

                    // The caption starts from ListTuple.ToString, the type's resource name, and
                    // the counts are appended below.
                    SyncTreeNode childNode = GetNewNode(icnnodecoll);
                    childNode.NodeLevel = lev;

                    // Progress is only reported for top-level collections, stepping once per type
                    // through SetNewStep.
                    if (aNode == null && m_callback != null)
                    {
                        m_callback.SetMessage(resCreate + " " + childNode.Text);
                        SetNewStep(counter++, size);
                        m_callback.RepaintProgress();
                    }
                    // For example, a type with 5 pairs, 2 of them not Equal, gets " (<total>:5,
                    // <diff>:2)" appended using the localized labels.
                    childNode.Text += " (" + GetNodePostfix(icnnodecoll) + ")";
                    PreapreCollectionNode(childNode, icnnodecoll);
                    PrepareToShowCollection(aNode, childNode, icnnodecoll);
                    // Items sit one level below their collection node, and each item's own
                    // collections one level further down in FillTreeNodeChildren.
                    FillCollectionChildren(childNode, icnnodecoll, lev + 1, force);
                }
            }
        }

        /// <summary>
        /// Moves progress from the position recorded at build start toward 100 in equal steps per
        /// root item. For example, start 10 with 6 root items and pos 2 gives 10 + (90 / 6) * 3 =
        /// 55. Without a root count, or when pos is out of range, it jumps to 100.
        /// </summary>
        private void SetNewStep(int pos, int nCount)
        {
            var dPos = 100;
            if (m_nRootNodeCount > 0 && pos < nCount)
                dPos = startedProgressPosition + ((100 - startedProgressPosition) / m_nRootNodeCount) * (pos + 1);

            if (m_callback != null)
                m_callback.SetCurrentIndex(dPos);
        }

        /// <summary>
        /// Counts the pairs whose status is anything but Equal.
        /// </summary>
        private static int GetDifferentCount(IEnumerable<ICNSPair> indexedCollection)
        {
            int count = 0;
            foreach (ICNSPair pair in indexedCollection)
            {
                if (pair.GetCompareStatus() != CompareStatus.Equal)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Builds the "total, differing" suffix shown after a collection node's caption. It
        /// enumerates the collection twice, once per count.
        /// </summary>
        private static string GetNodePostfix(IEnumerable<Tuple> indexedCollection)
        {
            return
                resTotal + ":" + indexedCollection.Count().ToString() + ", " +
                resDiff + ":" + indexedCollection.Count(pair => pair.GetCompareStatus() != CompareStatus.Equal).ToString()
                    ;
        }

        /// <summary>
        /// Adds a node for each Tuple in the collection under aNode, then recurses into that item's
        /// own child collections. Both item and collection nodes are created with NodeLevel = lev.
        /// </summary>
        private void FillCollectionChildren(SyncTreeNode aNode, IEnumerable<Tuple> icnIdxColl, int lev, bool force)
        {
            if (icnIdxColl != null)
            {
                // The same lazy cutoff as in FillTreeNodeChildren, checked here before any item is
                // added.
                if (lev == AssemblyLevel && !force)
                {
                    RestoryNotAssembledNode(aNode);
                    return;
                }

                foreach (Tuple icnNode in icnIdxColl)
                {
                    SyncTreeNode treeNode = GetNewNode(icnNode);
                    treeNode.NodeLevel = lev;
                    PrepareUnknownTreeNode(treeNode, icnNode);
                    PrepareToShowTreeNode(aNode, treeNode);
                    PrepareTreeNode(treeNode, icnNode);
                    FillTreeNodeChildren(treeNode, lev + 1, force);
                }
            }
        }

        /// <summary>
        /// Only nodes above level 2 that differ (not Equal) keep their current check state and so
        /// stay checkable. Everything else shows no check box.
        /// </summary>
        private static CheckStateAdv GetBaseTreeNodeCheckState(SyncTreeNode treeNode,
                                                               Tuple icnNode)
        {
            // For example, a level-1 item whose status is Added keeps its check state, while an
            // Equal item or any node at level 2 gets NoIcon.
            if (treeNode.NodeLevel < 2 && icnNode.GetCompareStatus() != CompareStatus.Equal)
                return treeNode.CheckState;
            else
                return CheckStateAdv.NoIcon;
        }

        /// <summary>
        /// Maps the item's compare status to a status icon. Unknown and any other value share the
        /// same fallback icon.
        /// </summary>
        private static int GetBaseTreeNodeIconIndex(Tuple icnNode)
        {
            switch (icnNode.GetCompareStatus())
            {
                case CompareStatus.Added:
                    return ImageListsColl.GetSCIconIndex(SCIcons.SA);
                case CompareStatus.Equal:
                    return ImageListsColl.GetSCIconIndex(SCIcons.SI);
                case CompareStatus.Unknown:
                    return ImageListsColl.GetSCIconIndex(SCIcons.SN);
                case CompareStatus.Different:
                    return ImageListsColl.GetSCIconIndex(SCIcons.SM);
                case CompareStatus.Deleted:
                    return ImageListsColl.GetSCIconIndex(SCIcons.SD);
                default:
                    return ImageListsColl.GetSCIconIndex(SCIcons.SN);
            }
        }

        /// <summary>
        /// Applies the check state first because GetBaseTreeNodeCheckState reads the node's
        /// existing CheckState.
        /// </summary>
        private static void ShowTreeNode(SyncTreeNode treeNode,
                                         Tuple icnNode)
        {
            treeNode.CheckState = GetBaseTreeNodeCheckState(treeNode, icnNode);
            treeNode.IconIndex = GetBaseTreeNodeIconIndex(icnNode);
        }

        /// <summary>
        /// Links the node to its pair and type, then sets its check state and icon from that pair.
        /// FillCollectionChildren calls PrepareUnknownTreeNode just before this, so the link is set
        /// twice.
        /// </summary>
        private static void PrepareTreeNode(SyncTreeNode treeNode, Tuple icnNode)
        {
            PrepareUnknownTreeNode(treeNode, icnNode);

            ShowTreeNode(treeNode, icnNode);
        }

        /// <summary>
        /// Turns the node into a collection node. A null RefNode is what FillSubNodes, PrepareNode
        /// and RestoryNotAssembledNode test to tell collection nodes from item nodes.
        /// </summary>
        private static void PreapreCollectionNode(SyncTreeNode treeNode, ListTuple icnNode)
        {
            treeNode.RefNode = null;
            treeNode.CollNode = icnNode;
            treeNode.NodeType = icnNode.ItemType;
        }

        /// <summary>
        /// Non-empty collections above level 2 start unchecked and are checkable. Empty or deeper
        /// ones show no check box.
        /// </summary>
        private static CheckStateAdv GetBaseCollectionNodeCheckState(SyncTreeNode treeNode,
                                                                     ListTuple icnNode)
        {
            if (icnNode.Count > 0 && treeNode.NodeLevel < 2)
                return CheckStateAdv.Unchecked;
            else
                return CheckStateAdv.NoIcon;
        }

        /// <summary>
        /// Chooses the item rule or the collection rule depending on whether the node refers to a
        /// single pair.
        /// </summary>
        private static CheckStateAdv GetBaseCheckState(SyncTreeNode treeNode)
        {
            if (treeNode.RefNode != null)
            {
                return GetBaseTreeNodeCheckState(treeNode, treeNode.RefNode);
            }
            else
            {
                return GetBaseCollectionNodeCheckState(treeNode, treeNode.CollNode);
            }
        }

        /// <summary>
        /// Starts from the plain icon for the object type. For Added, Different and Deleted it
        /// combines that icon with a fixed overlay image, one per status, through
        /// CompositeImageManager.
        /// </summary>
        private int GetBaseCollectionNodeIconIndex(ListTuple icnNode)
        {
            int iconByType = GetEqualIconIndexByObjectType(icnNode.ItemType);
            switch (icnNode.GetCompareStatus())
            {
                case CompareStatus.Added:
                    return Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(785, iconByType);
                case CompareStatus.Different:
                    return Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(783, iconByType);
                case CompareStatus.Deleted:
                    return Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(784, iconByType);
                // Equal collections, including empty ones, use the type icon without an overlay.
                default:
                    return iconByType;
            }
        }

        private void ShowCOllectionNode(SyncTreeNode childNode,
                                        ListTuple icnNode)
        {
            childNode.CheckState = GetBaseCollectionNodeCheckState(childNode, icnNode);
            childNode.IconIndex = GetBaseCollectionNodeIconIndex(icnNode);
        }

        /// <summary>
        /// Adds the collection node under its parent (or the staging node), then sets its check
        /// state and icon.
        /// </summary>
        private void PrepareToShowCollection(TreeNode rootNode, SyncTreeNode childNode,
                                             ListTuple icnNode)
        {
            AddToTempNode(rootNode, childNode);

            ShowCOllectionNode(childNode, icnNode);
        }

        /// <summary>
        /// Reapplies the check state and icon from the node's pair or collection. It is used when a
        /// filtered node is shown again.
        /// </summary>
        private void PrepareNode(SyncTreeNode nodeex)
        {
            if (nodeex == null)
                return;

            if (nodeex.RefNode != null)
            {
                ShowTreeNode(nodeex, nodeex.RefNode);
            }
            else
            {
                ShowCOllectionNode(nodeex, nodeex.CollNode);
            }
        }

        /// <summary>
        /// Looks up the type icon through the options' switcher.
        /// </summary>
        public int GetEqualIconIndexByObjectType(SQLObject objType)
        {
            return ImageListsColl.GetIconIndex(objType,
                LinkParameters.Options.Switcher);
        }

        private void PrepareToShowTreeNode(TreeNode rootNode, TreeNode childNode)
        {
            AddToTempNode(rootNode, childNode);
        }

        /// <summary>
        /// Links an item node to its pair and records the pair's type.
        /// </summary>
        private static void PrepareUnknownTreeNode(SyncTreeNode treeNode, Tuple icnNode)
        {
            treeNode.RefNode = icnNode;
            treeNode.NodeType = icnNode.ItemType;
        }

        /// <summary>
        /// Creates a node owned by this control. The caption comes from the friendly name for
        /// ICNSPair objects, from Name for INamedObject, and otherwise from ToString (a Tuple's
        /// full id or a ListTuple's type name).
        /// </summary>
        private SyncTreeNode GetNewNode(object aNode)
        {
            var node = new SyncTreeNode();
            node.Tree = this;

            if (aNode is ICNSPair)
                node.Text = ((ICNSPair)aNode).GetFriendlyName();
            else if (aNode is INamedObject)
                node.Text = ((INamedObject)aNode).Name;
            else
                node.Text = aNode.ToString();

            return node;
        }

        /// <summary>
        /// Rebuilds the top level according to the type filter. Roots the filter rejects are moved
        /// into FilteredNodes, and the control is cleared. Roots are then re-added in the order of
        /// the types from the filter switcher, skipping any type the filter still rejects.
        /// </summary>
        void ApplyFilterFirstLevel()
        {
            SortedList arrNodesAll = new SortedList();

            foreach (SyncTreeNode node in Nodes)
            {
                // SortedList.Add throws on a duplicate key, so this relies on each root type
                // appearing once among the current roots.
                if (!IsShowedFirstLevel(node.NodeType))
                {
                    FilteredNodes.Add(node.NodeType, node);
                }
                else
                {
                    arrNodesAll.Add(node.NodeType, node);
                }
            }

            // Previously hidden roots join the candidate list, so a type that the new filter
            // allows can come back.
            foreach (SyncTreeNode node in FilteredNodes.Values)
            {
                arrNodesAll.Add(node.NodeType, node);
            }

            // Clearing and re-adding gives the visible roots the switcher's type order.
            Nodes.Clear();

            // The drop-in-script option is converted to a bool and passed to the switcher when
            // listing the filtered object types.
            foreach (DorleRia.Schema.Common.PlInterfaces.SQLObject otKey in SchemaCompareBase.CNSFilterSwitcher.GetFilteredObjects(
                LinkParameters.DBIndex, null,
                                                          Convert.ToBoolean(
                                                              LinkParameters.PLSettings.GetOption(PlSettings.
                                                                                                      idxOP_DROP_IN_SCRIPT))))
            {
                TryToShowFirstLevelEx(arrNodesAll, otKey);
            }
        }

        private bool IsShowedFirstLevel(SQLObject otKey)
        {
            return Filter.ObjFilter.GetStatus(otKey);
        }

        /// <summary>
        /// Recomputes each root's check state from its children, except roots whose base state is
        /// Unchecked (non-empty top-level collections), which keep their current state.
        /// </summary>
        private void RefreshFirstLevelCheckState()
        {
            foreach (SyncTreeNode node in Nodes)
            {
                if (GetBaseCheckState(node) != CheckStateAdv.Unchecked)
                    ChangeNodeState(node);
            }
        }


        /// <summary>
        /// Shows the root stored for otKey if the filter allows it. A root that comes back from
        /// FilteredNodes gets its icon and check state reapplied and is dropped from the hidden
        /// set.
        /// </summary>
        private void TryToShowFirstLevelEx(SortedList sl, SQLObject otKey)
        {
            if (sl.ContainsKey(otKey) && IsShowedFirstLevel(otKey))
            {
                var nodeex = (SyncTreeNode)sl[otKey];
                Nodes.Add(nodeex);
                if (FilteredNodes.ContainsKey(otKey))
                {
                    PrepareNode(nodeex);
                    FilteredNodes.Remove(otKey);
                }
            }
        }

        /// <summary>
        /// Derives a parent's check state from its children. All Checked gives Checked, all
        /// Unchecked gives Unchecked, and neither of the three gives NoIcon. Any mix, or any
        /// GreyChecked child, gives GreyChecked. For example, children Checked and NoIcon give
        /// Checked, while Checked and Unchecked give GreyChecked.
        /// </summary>
        private void ChangeNodeState(ThreeStateTreeNode node)
        {
            const bool any = true;

            if (node == null)
                return;

            bool hasChecked = false;
            bool hasUnchecked = false;
            bool hasGreyChecked = false;
            bool hasNoIcon = false;

            // Each child is read through GetChecked and classified by its check state.
            foreach (TreeNode child in node.Nodes)
            {
                switch (GetChecked((ThreeStateTreeNode)child))
                {
                    case CheckStateAdv.Checked:
                        hasChecked |= any;
                        break;
                    case CheckStateAdv.Unchecked:
                        hasUnchecked |= any;
                        break;
                    case CheckStateAdv.GreyChecked:
                        hasGreyChecked |= any;
                        break;
                    case CheckStateAdv.NoIcon:
                        hasNoIcon |= any;
                        break;
                }
            }

            if (hasChecked && !hasUnchecked && !hasGreyChecked)
                node.CheckState = CheckStateAdv.Checked;
            else if (!hasChecked && hasUnchecked && !hasGreyChecked)
                node.CheckState = CheckStateAdv.Unchecked;
            else if (!hasChecked && !hasUnchecked && !hasGreyChecked)
                node.CheckState = CheckStateAdv.NoIcon;
            else
                node.CheckState = CheckStateAdv.GreyChecked;
        }

        /// <summary>
        /// Sets the node's check state and calls DoRecheck with whether the new state is Checked.
        /// </summary>
        private void FilteredNodeRecheck(SyncTreeNode node, CheckStateAdv state)
        {
            SetChecked(node, state);
            DoRecheck(node, (state == CheckStateAdv.Checked));
        }

        /// <summary>
        /// Unchecks everything the filters have hidden: the hidden roots, the hidden children of
        /// those roots, and the hidden children and grandchildren of the visible roots.
        /// </summary>
        private void ResetFilteredNodes()
        {
            // CheckLock is raised for the whole pass and lowered in the finally block, so it is
            // restored even if a recheck throws.
            CheckLock++;

            try
            {
                foreach (SyncTreeNode node in FilteredNodes.Values)
                {
                    FilteredNodeRecheck(node, CheckStateAdv.Unchecked);
                }

                // Children of hidden roots may themselves have hidden entries from an earlier
                // ApplyFilter, so they are reset too.
                foreach (SyncTreeNode parentNode in FilteredNodes.Values)
                {
                    foreach (SyncTreeNode childNode in parentNode.Nodes)
                    {
                        ResetFromFilteredNode(childNode);
                    }
                }

                foreach (SyncTreeNode root in Nodes)
                {
                    ResetFromFilteredNode(root);

                    foreach (SyncTreeNode childNode in root.Nodes)
                    {
                        ResetFromFilteredNode(childNode);
                    }
                }
            }
            finally
            {
                CheckLock--;
            }
        }

        /// <summary>
        /// Unchecks the children this node keeps hidden in its own FilteredNodes list.
        /// </summary>
        private void ResetFromFilteredNode(SyncTreeNode node)
        {
            foreach (SyncTreeNode fltNode in node.FilteredNodes.Values)
            {
                FilteredNodeRecheck(fltNode, CheckStateAdv.Unchecked);
            }
        }

        /// <summary>
        /// Applies the status filter to the children of each visible root. All children are first
        /// moved into the root's FilteredNodes, then those whose compare status passes are moved
        /// back. The source server is given its default mapping again beforehand, and the target's
        /// mapper is cleared.
        /// </summary>
        private void ApplyFilter()
        {
            ICNSMapper mapper = ((IHasRootManager)LinkParameters.SourceServer).RootManager.GetDefaultMapping();

            ((ICNSContainer)LinkParameters.SourceServer).Mapper = mapper;
            ((ICNSContainer)LinkParameters.TargetServer).Mapper = null;

            Cursor oldCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            BeginUpdate();

            // A child whose key is already in the list is not stored there, because the exception
            // from SortedList.Add is caught. It is still removed from the view by the Clear below.
            foreach (SyncTreeNode nodeex in Nodes)
            {
                foreach (SyncTreeNode node in nodeex.Nodes)
                {
                    try
                    {
                        nodeex.FilteredNodes.Add(node.RefNode.ToString(), node);
                    }
                    catch (Exception)
                    {
                    }
                }
                nodeex.Nodes.Clear();
            }
            // Every root now starts with no visible children, so the status filter decides from
            // scratch.
            foreach (SyncTreeNode nodeex in Nodes)
            {
                for (int i = 0; i < nodeex.FilteredNodes.Count; i++)
                {
                    var node = (SyncTreeNode)nodeex.FilteredNodes.GetByIndex(i);
                    if (TryToShowByStatus(nodeex, node))
                    {
                        // Showing a child removes it from the sorted list, which shifts the next
                        // entry into index i. Stepping back re-reads that index. For example, with
                        // entries [a, b] where a is shown, b moves to index 0 and is checked next.
                        i--;
                    }
                }
            }

            EndUpdate();
            Cursor = oldCursor;
        }

        /// <summary>
        /// Shows the child again if its status passes the filter. It returns true only when the
        /// entry was removed from FilteredNodes, so the caller can adjust its index.
        /// </summary>
        private bool TryToShowByStatus(SyncTreeNode nodeParent, SyncTreeNode nodeChild)
        {
            string key = nodeChild.RefNode.ToString();
            if (IsShowedByStatus(nodeChild.RefNode.GetCompareStatus()))
            {
                var node = (SyncTreeNode)nodeParent.FilteredNodes[key];
                nodeParent.Nodes.Add(node);
                nodeParent.FilteredNodes.Remove(key);
                PrepareNode(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the filter flag that matches the status. Unknown and any other status are always
        /// shown.
        /// </summary>
        private bool IsShowedByStatus(CompareStatus csStatus)
        {
            switch (csStatus)
            {
                case CompareStatus.Different:
                    return Filter.DiffFilter.Modified;
                case CompareStatus.Equal:
                    return Filter.DiffFilter.Equal;
                case CompareStatus.Added:
                    return Filter.DiffFilter.Added;
                case CompareStatus.Deleted:
                    return Filter.DiffFilter.Deleted;
                default:
                    return true;
            }
        }

        #endregion

        #region Handle CNSCommands Results
        /// <summary>
        /// Handles the start of a pair-tree build. It resets the callback's errors and sets its
        /// range to 0..100, then hooks Abort and enables it. Showing and refreshing the progress UI
        /// are posted to the UI thread without waiting. Other command types are ignored here.
        /// </summary>
        private void OnCmdStart(Type typeCmd, CommandStartEventArgs e, params object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdFillPairTree)
                || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)))
            {
                if (Callback != null)
                {
                    Callback.ClearErrorText();
                    Callback.SetIndexInterval(new Interval(0, (int)c_dPairTreeBuildingQuota, 0));

                    ICommandProgress progress = e.Progress;
                    int currentIndex = Callback.GetCurrentIndex();
                    // The command's progress range starts at the callback's current index and ends
                    // at the quota, or at the current index itself once it has reached the quota,
                    // so the end never falls below the start. For example, index 30 gives 30 to
                    // 100.
                    progress.SetIndexInterval(
                        new Interval(currentIndex,
                                     currentIndex < (int)c_dPairTreeBuildingQuota
                                        ? (int)c_dPairTreeBuildingQuota
                                        : currentIndex,
                                     currentIndex));
                    // OnCallback_Abort only cancels while this flag is set.
                    m_states |= States.PairTreeBuilding;
                    Callback.Abort += OnCallback_Abort;
                    Callback.AbortEnable = true;
                    
                    var args = new EventArgsAdv(progress);
                    BeginInvoke(new EventHandlerAdv(CallbackShow), new object[] { this, args });
                    BeginInvoke(new EventHandlerAdv(RefreshProgress), new object[] { this, args });
                }
                return;
            }
        }

        /// <summary>
        /// Forwards build progress to the UI thread without waiting. The progress is cloned first,
        /// so the UI works on a snapshot while the command keeps updating the original.
        /// </summary>
        private void OnCmdExecuting(Type typeCmd, CommandExecutingEventArgs e, params object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdFillPairTree)
                || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)))
            {
                if (Callback != null)
                {
                    ICommandProgress prog = (ICommandProgress)((ICloneable)e.Progress).Clone();
                    CommandExecutingEventArgs.CallbackFlagInd indFlag = e.CallbackFlag;
                    BeginInvoke(new RefreshProgressEventHandler(DoRefreshProgress),
                                new object[] { Callback, prog, indFlag });
                }
                return;
            }
        }

        /// <summary>
        /// Central result handler for commands. Each branch matches one command type (or a
        /// subclass), updates state and usually returns. The pair-tree branch triggers the tree
        /// rebuild. The connect-params branch starts the pair-tree build once both sides succeed.
        /// </summary>
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdFillPairTree)
                || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)))
            {
                // The tree and the form are touched below, so the handling runs on the UI thread.
                if (InvokeRequired)
                {
                    Invoke(new ThreadStart(() => OnCmdStop(typeCmd, e, oParams)));
                    return;
                }
                if (Callback != null)
                {
                    Callback.AbortEnable = false;
                    Callback.Abort -= OnCallback_Abort;
                    m_states &= ~States.PairTreeBuilding;
                }

                m_states &= ~States.PairTreeBuilding;

                // On success the visible tree is rebuilt from the new pair tree. On failure both
                // servers are requested again.
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    try
                    {
                        if (Callback != null)
                        {
                            Callback.AbortEnable = false;
                            Callback.SetCurrentIndex(100);
                        }

                        ICNSCommander commander = GetCurrentCommander();
                        commander.SetCurrentCmdManager(false);
                        commander.ExchangeWClear();
                        // The rebuild's result is stored as whether the object tree was built.
                        LinkParameters.State.DBObjectsTreeBuilt = ReBuildTree(Callback);
                    }
                    finally
                    {
                        if (Callback != null)
                        {
                            Callback.Deinit();
                        }
                        // The finally block ends the progress display and brings the hosting form
                        // back to the front, even if the rebuild throws.
                        FindForm().Activate();
                    }

                    LinkParameters.State.ConnectedToServers = true;

                    // A project built with this flag set is marked modified and loses its file
                    // name, so the next save has to choose a new file.
                    if (ReallyCreateNewProject == true)
                    {
                        LinkParameters.IsProjectModified = true;
                        LinkParameters.ProjectFileName = String.Empty;
                    }
                }
                else
                {
                    // Flags are reset first so the GetServer replies can again be matched against
                    // both sides.
                    ICNSCommander commander = GetCurrentCommander();
                    m_states = m_states & ~(States.ConnectedFirst | States.ConnectedSecond | States.NotConnectedFirst | States.NotConnectedSecond);
                    commander.GetServer(true, LogicalCommandArgs.Empty);
                    commander.GetServer(false, LogicalCommandArgs.Empty);
                }
                // Processing ends and TreeBuild is raised after both outcomes, with the stop
                // arguments attached, so listeners can inspect the result.
                LinkParameters.State.Processing = false;
                LinkParameters.RaiseRefreshStates();
                var args = new BuildTreeEventArgs();
                args.StopArgs = e;
                RaiseTreeBuild(this, args);
                LinkParameters.RaiseRefreshStates();
                return;
            }
            if (typeCmd == typeof(CNSCmdGetServer)
                || typeCmd.IsSubclassOf(typeof(CNSCmdGetServer)))
            {
                // For the GetServer command, the first parameter selects the side (true is the
                // source) and the second is the returned server node.
                var bfirst = (bool)oParams[0];
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    var iCtl = (ICNSNode)oParams[1];
                    if (iCtl != null)
                        ((IHasRootManager)iCtl).RootManager.InitPLLogger(LinkParameters.Options.ControlLogger);

                    // The returned node becomes the source or target server depending on the side
                    // flag.
                    if (bfirst)
                        LinkParameters.SourceServer = iCtl;
                    else
                        LinkParameters.TargetServer = iCtl;

                    m_states |= bfirst ? States.ConnectedFirst : States.ConnectedSecond;
                    // States refresh once each side has reported, either connected or not
                    // connected.
                    if (((m_states & (States.ConnectedFirst | States.NotConnectedFirst)) != 0) &&
                        ((m_states & (States.ConnectedSecond | States.NotConnectedSecond)) != 0))
                    {
                        LinkParameters.RaiseRefreshStates();
                    }
                }
                else
                {
                    // A failed side is recorded as not connected, so the "both reported" check can
                    // still complete, and any error is passed on.
                    m_states |= bfirst ? States.NotConnectedFirst : States.NotConnectedSecond;
                    if (e.ErrorException != null)
                        LinkParameters.DoRaiseException(this, e.ErrorException);
                }

                return;
            }

            //Events: получения скриптов
            if (typeCmd == typeof(CNSCmdGetDDLScripts) ||
                typeCmd.IsSubclassOf(typeof(CNSCmdGetDDLScripts)))
            {
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    // The third command parameter is handed to subscribers as the Tag of the event
                    // arguments.
                    ScriptsFilled(this, new EventArgsAdv { Tag = oParams[2] });
                }
                else if (e.ErrorException != null)
                {
                    LinkParameters.DoRaiseException(this, e.ErrorException);
                }
                return;
            }

            //Events: создание коннекта
            if (typeCmd == typeof(CNSCmdGetConnectParams)
                || typeCmd.IsSubclassOf(typeof(CNSCmdGetConnectParams)))
            {
                // For the connect-params command, the first parameter is the side and the second
                // carries the ConnectionOptions on success.
                var bfirst = (bool)oParams[0];
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    m_states |= bfirst ? States.ConnectParamsGotFirst : States.ConnectParamsGotSecond;
                    if (bfirst)
                        m_connectionoptsFirst = (ConnectionOptions)oParams[1];
                    else
                        m_connectionoptsSecond = (ConnectionOptions)oParams[1];

                    // The build proceeds only after both sides have reported and both succeeded.
                    // If either side failed, nothing starts, even after the other side succeeds.
                    if (((m_states & (States.ConnectParamsGotFirst | States.ConnectParamsNotGotFirst)) != 0) &&
                        ((m_states & (States.ConnectParamsGotSecond | States.ConnectParamsNotGotSecond)) != 0) &&
                        ((m_states & (States.ConnectParamsGotFirst | States.ConnectParamsGotSecond)) ==
                         (States.ConnectParamsGotFirst | States.ConnectParamsGotSecond)))
                    {
                        ICNSCommander cmder = GetCurrentCommander();
                        cmder.CreateCmdManager(false);
                        cmder.Start();
                        // A new command manager is created and started, then both sides' options
                        // are applied before the filter and mapper.
                        cmder.SetConnectParams(m_connectionoptsFirst, true, LogicalCommandArgs.Empty);
                        cmder.SetConnectParams(m_connectionoptsSecond, false, LogicalCommandArgs.Empty);
                        // The filter list is refreshed before being handed to the commander. With
                        // no stored filter this step is skipped.
                        if (m_filter != null)
                        {
                            m_filter.RefreshList();
                            cmder.SetFilter(m_filter, LogicalCommandArgs.Empty);
                        }
                        // Passes the mapper stored from the GetMapper result, or whatever m_mapper
                        // currently holds.
                        cmder.SetMapper(m_mapper, LogicalCommandArgs.Empty);
                        BuildPairTree();
                    }
                }
                else
                {
                    // Recording a failure lets the "both reported" test see this side, while
                    // blocking the build.
                    m_states |= bfirst ? States.ConnectParamsNotGotFirst : States.ConnectParamsNotGotSecond;
                    if (e.ErrorException != null)
                        LinkParameters.DoRaiseException(this, e.ErrorException);
                }
                return;
            }

            //Events: работа с фильтрами
            if (typeCmd == typeof(CNSCmdGetFilter)
                || typeCmd.IsSubclassOf(typeof(CNSCmdGetFilter)))
            {
                // The filter and mapper results arrive as the first command parameter and are
                // stored only on success.
                var filter = (IFilterComponent)oParams[0];
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    m_filter = filter;
                }
                return;
            }
            //Events: работа с маппингом
            if (typeCmd == typeof(CNSCmdGetMapper)
                || typeCmd.IsSubclassOf(typeof(CNSCmdGetMapper)))
            {
                var mapper = (ICNSMapper)oParams[0];
                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    m_mapper = mapper;
                }
                return;
            }
        }

        private void RefreshProgress(object sender, EventArgsAdv e)
        {
        }

        /// <summary>
        /// Copies command progress into the progress display on the UI thread. Its target is
        /// decided by the callback flag: None and Both refresh both panes, Left only the source
        /// pane, and Right only the target pane.
        /// </summary>
        public void DoRefreshProgress(IProgressStatus progstatus,
                                      ICommandProgress icmdprogress,
                                      CommandExecutingEventArgs.CallbackFlagInd indFlag)
        {
            if (icmdprogress == null || progstatus == null)
                return;

            // A two-pane progress control is refreshed per pane. Any other status object is
            // treated as a single ICommandProgress.
            var xtraProgress = progstatus as ProgressWListCtrl;
            if (xtraProgress != null)
            {
                var bsource =
                    (indFlag == CommandExecutingEventArgs.CallbackFlagInd.None) ||
                    (indFlag == CommandExecutingEventArgs.CallbackFlagInd.Both) ||
                    (indFlag == CommandExecutingEventArgs.CallbackFlagInd.Left);
                var btarget =
                    (indFlag == CommandExecutingEventArgs.CallbackFlagInd.None) ||
                    (indFlag == CommandExecutingEventArgs.CallbackFlagInd.Both) ||
                    (indFlag == CommandExecutingEventArgs.CallbackFlagInd.Right);
                // Each pane's activity state follows whether it was refreshed, so an idle side is
                // shown as inactive.
                if (bsource)
                    CommandProgress.Refresh(xtraProgress.CmdProgressSource, icmdprogress);
                ((CommandProgress)xtraProgress.CmdProgressSource).SetActivityState(bsource);
                if (btarget)
                    CommandProgress.Refresh(xtraProgress.CmdProgressTarget, icmdprogress);
                ((CommandProgress)xtraProgress.CmdProgressTarget).SetActivityState(btarget);
            }
            else
            {
                CommandProgress.Refresh((ICommandProgress)progstatus, icmdprogress);
            }

            // Repaints after any of the branches has updated its values.
            progstatus.RepaintProgress();
        }
        #endregion

        #region DoRecheck
        /// <summary>
        /// Both check events are passed to DoRecheck with the node's new Checked value.
        /// </summary>
        private static void SyncTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            DoRecheck((SyncTreeNode)e.Node, e.Node.Checked);
        }

        private static void SyncTreeView_AfterCheckEx(object sender, TreeViewEventArgs e)
        {
            DoRecheck((SyncTreeNode)e.Node, e.Node.Checked);
        }

        private static void DoRecheck(SyncTreeNode node, bool lchecked)
        {
        }
        #endregion

        #region Node expansion

        /// <summary>
        /// Fills a node's children just before it opens. Nodes at level 1 and deeper are cleared
        /// and rebuilt on every expand. Top-level nodes are filled only while not yet assembled.
        /// </summary>
        private void SyncTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = (SyncTreeNode)e.Node;

            // Clearing and resetting Assembled here forces the rebuild below to rerun for these
            // nodes.
            if (node.NodeLevel >= 1)
            {
                node.Nodes.Clear();
                node.Assembled = false;
            }

            // Removes the placeholder first, then fills with force=true so AssemblyLevel does not
            // stop the fill.
            if (!node.Assembled)
            {
                try
                {
                    BeginUpdate();

                    try
                    {
                        node.Nodes.Clear();
                        FillSubNodes(node);
                    }
                    finally
                    {
                        EndUpdate();
                    }
                    node.Assembled = true;
                }
                catch
                {
                    // If filling fails, the node is collapsed and gets a placeholder back, so
                    // another expand can retry.
                    node.Collapse();
                    RestoryNotAssembledNode(node);
                }
            }
        }

        /// <summary>
        /// Collection nodes list their items, while item nodes list their per-type collections.
        /// Either way the children sit one level deeper.
        /// </summary>
        private void FillSubNodes(SyncTreeNode node)
        {
            if (node.RefNode == null)
            {
                FillCollectionChildren(node, node.CollNode, node.NodeLevel + 1, true);
            }
            else
            {
                FillTreeNodeChildren(node, node.NodeLevel + 1, true);
            }
        }

        /// <summary>
        /// Marks a node as needing assembly when it has children to show. It then adds an empty
        /// placeholder child so the tree draws an expand glyph for BeforeExpand to react to.
        /// </summary>
        private void RestoryNotAssembledNode(SyncTreeNode node)
        {
            bool needAssemble;
            // A collection needs assembly when it has items. An item needs assembly when its pair
            // has any child type collections.
            if (node.RefNode == null)
                needAssemble = node.CollNode.Count > 0;
            else
            {
                IDictionary<SQLObject, ListTuple> icnidxcoll = node.RefNode.GetItems();
                needAssemble = icnidxcoll != null && icnidxcoll.Count > 0;
            }

            // A node with nothing below is marked assembled, so expanding it never tries to fill
            // it.
            node.Assembled = !needAssemble;
            if (needAssemble)
            {
                var dummynode = new SyncTreeNode();
                dummynode.Tree = this;
                node.Nodes.Add(dummynode);
            }
        }
        #endregion

        #region Progress Control
        /// <summary>
        /// Cancels the running command only while a pair-tree build is in progress, based on the
        /// state flag.
        /// </summary>
        private void OnCallback_Abort(object sender, EventArgsAdv e)
        {
            if ((m_states & States.PairTreeBuilding) != 0)
                GetCurrentCommander().CancelCurrentCommand(false);
        }

        /// <summary>
        /// Posted from OnCmdStart to initialise the progress display on the UI thread.
        /// </summary>
        private void CallbackShow(object sender, EventArgsAdv e)
        {
            if (Callback != null)
                Callback.Init();
        }
        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
        }
        public void EndInit()
        {
        }
        #endregion

        #region Load project
        /// <summary>
        /// Loads a comparison. Passing true resets the connect-params flags and requests the mapper
        /// and both sides' connection parameters; OnCmdStop then starts the build once both arrive.
        /// Passing false reuses the current setup and builds the pair tree immediately.
        /// </summary>
        public void BuildPairTree(bool bCreateCmdManager)
        {
            LinkParameters.State.Processing = true;
            LinkParameters.RaiseRefreshStates();
            ICNSCommander commander = GetCurrentCommander();
            if (bCreateCmdManager)
            {
                m_states = m_states &
                           ~(States.ConnectParamsGotFirst | States.ConnectParamsGotSecond |
                             States.ConnectParamsNotGotFirst | States.ConnectParamsNotGotSecond);
                // The mapper request is queued before the connection-parameter requests, so its
                // result can be stored before SetMapper runs.
                commander.GetMapper(LogicalCommandArgs.Empty);
                commander.GetConnectParams(true, LogicalCommandArgs.Empty);
                commander.GetConnectParams(false, LogicalCommandArgs.Empty);
            }
            else
            {
                commander.SetCurrentCmdManager(false);
                BuildPairTree();
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Rebuilds the tree.        
        /// </summary>
        /// <param name="callback">The callback to notify.</param>
        /// <returns>True if operation complete.</returns>
        public bool ReBuildTree(IProgressStatus callback)
        {
            // The tree is cleared and filled below, so the build runs on the UI thread.
            if (InvokeRequired)
                return (bool)Invoke(new Func<bool>(() => ReBuildTree(callback)));
            // Marshals to the UI thread if needed, switches the command manager and makes the
            // given callback the one used for progress during the build.
            ICNSCommander commander = GetCurrentCommander();
            commander.SetCurrentCmdManager(true);
            m_callback = callback;

            bool result;
            try
            {
                ICNSPair rootNode = LinkParameters.RootNode;
                // The root's item count feeds SetNewStep. Without a root pair the count keeps its
                // previous value.
                if (rootNode != null)
                    m_nRootNodeCount = ((ICollection)rootNode.GetItems()).Count;
                if (callback != null)
                {
                    callback.SetMessage(resRetriving);
                    callback.SetCaption(resMainText);
                    callback.RepaintProgress();
                }
                // Any exception during the build turns into a false result with the error caption
                // set on the callback.
                result = PerformTree();
                if (callback != null)
                {
                    callback.Deinit();
                }
            }
            catch (ThreadAbortException)
            {
                if (callback != null)
                    callback.SetCaption(retErrMain);
                result = false;
            }
            catch (ThreadInterruptedException)
            {
                if (callback != null)
                    callback.SetCaption(retErrMain);
                result = false;
            }
            catch
            {
                if (callback != null)
                    callback.SetCaption(retErrMain);
                result = false;                
            }

            // A failed build leaves no partial tree in the control.
            if (!result)
            {
                Nodes.Clear();
            }

            return result;
        }

        #endregion

        #region FilterApply

        /// <summary>
        /// Stores the filter from the arguments, then hides roots by type, children by status,
        /// unchecks everything hidden and recomputes the roots' check states, all with painting
        /// suspended. It returns false if any step throws.
        /// </summary>
        public bool FilterApply(FilterEventArgs args)
        {
            m_Filter = args.Filter;
            try
            {
                BeginUpdate();

                try
                {
                    ApplyFilterFirstLevel();

                    ApplyFilter();

                    ResetFilteredNodes();

                    RefreshFirstLevelCheckState();
                }
                finally
                {
                    EndUpdate();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region PopUPMenu

        /// <summary>
        /// Asks the commander for the DDL scripts of a pair, passing a null id for a missing side.
        /// The result arrives through ScriptsFilled.
        /// </summary>
        public void RequestDDLScripts(Tuple icnspairnode, ICNSComparedDocs icnsncompareddocs)
        {
            ICNSCommander cmder = GetCurrentCommander();

            NodeId id1 = icnspairnode.Item1==null?null:icnspairnode.Item1.RealFullID;
            NodeId id2 = icnspairnode.Item2 == null ? null : icnspairnode.Item2.RealFullID;
            cmder.GetDDLScripts(id1, id2, icnsncompareddocs, LogicalCommandArgs.Empty);
        }

        /// <summary>
        /// True as soon as one top-level node is checked or grey-checked and also has child nodes.
        /// Roots without children do not count.
        /// </summary>
        public bool IsAnyChecked()
        {
            bool anyChecked = false;
            foreach (SyncTreeNode node in Nodes)
            {
                if (node.CheckState == CheckStateAdv.Checked || node.CheckState == CheckStateAdv.GreyChecked || node.Checked)
                {
                    if (node.Nodes.Count > 0)
                    {
                        anyChecked = true;
                        break;
                    }
                }
            }
            return anyChecked;
        }
        #endregion

        #region WorkingWithProject

        public bool ReallyCreateNewProject
        {
            get { return m_ReallyCreateNewProject; }
            set { m_ReallyCreateNewProject = value; }
        }

        public SchemaCompareBase.FilterSchema Filter
        {
            get { return m_Filter; }
            set
            {
                if (m_Filter != value)
                    m_Filter = value;
            }
        }

        #endregion

        #region Callback

        public int AssemblyLevel
        {
            get { return m_AssemblyLevel;  }
            set { m_AssemblyLevel = value; }
        }

        /// <summary>
        /// Progress target used by the build and the command handlers. Every use checks it for
        /// null.
        /// </summary>
        public IProgressStatus Callback
        {
            get { return m_callback;}
            set
            {
                if (m_callback == value)
                    return;
                m_callback = value;
            }
        }
        #endregion

        #region Environment
        /// <summary>
        /// Gets the environment
        /// </summary>
        public object GetInstance()
        {
            // The environment is looked up once and cached. LinkParameters reads through it on
            // every access.
            if (m_oEnvironment == null)
            {
                m_oEnvironment = CNSInstance.GetInstance(this);
            }

            return m_oEnvironment;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CNSParameters LinkParameters
        {
            get
            {
                // Returns null when no environment exists, so callers see no parameters instead of
                // an exception from here.
                var oEnviron = (CNSInstance)GetInstance();
                if (oEnviron != null)
                    return (CNSParameters)oEnviron.LinkParameters;
                return null;
            }

            set
            {
                var oEnviron = (CNSInstance)GetInstance();
                if (oEnviron != null)
                    oEnviron.LinkParameters = value;
            }
        }

        /// <summary>
        /// Returns the ids of checked nodes at the second level only (children of the roots),
        /// taking each pair's preferred side through GetFullId. The query is deferred, so it
        /// reflects the check states when it is enumerated.
        /// </summary>
        public IEnumerable<NodeId> GetSelectedItems(bool direction)
        {
            var result = from node in Nodes.OfType<SyncTreeNode>().SelectMany(node => node.Nodes.OfType<SyncTreeNode>())
                         where node.Checked
                         select node.RefNode.GetFullId(direction);

            return result;
        }

        #endregion

        #region Building Tree events
        public event BuildTreeEventHandler TreeBuild;
        /// <summary>
        /// Raises TreeBuild when anyone subscribes. OnCmdStop calls it at the end of every
        /// pair-tree build, whether or not it succeeded.
        /// </summary>
        public void RaiseTreeBuild(object sender, BuildTreeEventArgs args)
        {
            if (TreeBuild != null)
                TreeBuild(sender, args);
        }
        #endregion
    }
}
