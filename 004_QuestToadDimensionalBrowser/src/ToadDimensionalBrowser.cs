/*
 * Shows the columns of a DimEngine as a tree (plain columns under one root, calculated columns
 * under another) and hosts the grids and filter lists built from them. InitializeEngine is the
 * central step. It rebuilds both subtrees from the engine, adding date or time part nodes and
 * aggregate nodes. On a refresh it also remaps each grid's columns and each filter onto the new
 * nodes, matching by name key or friendly name. GetNameKey is the identity used to carry settings
 * across an engine change. Grid contents can be exported through a dialog or saved to Local
 * Storage. OnComplete counts grid refreshes so that one completion event is raised per batch.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db.CompletionProviders;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Module;
using Quest.Toad.ImportExport;
using Quest.Toad.Parsing;
using Quest.Toad.Profiling;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad.Db;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Db.Advanced;
using Quest.Toad.Db.TnsNames;
using System.Net;
using Quest.Toad.LocalStorage;
using Quest.Toad.Processing;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.DimensionalBrowser
{
    public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm
    {
        #region fields
        /// <summary>
        /// Always true here. It makes aggregates appear as child nodes, puts the aggregate into
        /// GetNameKey and stops RestorePreviousColumnSettings from copying the aggregate. It also
        /// fills the aggregate bar items in the constructor.
        /// </summary>
        private readonly bool _aggregatesAsNodes = true;

        private readonly bool _useTable;
        /// <summary>
        /// Replaced by InitializeEngine. CurrentWorkBook and EditQuery dereference it directly, so
        /// an engine must be set before they are used.
        /// </summary>
        private DimEngine _engine;
        private readonly object _lockObj = new object();
        /// <summary>
        /// On a refresh each filter here is either rebound to the matching new column or closed.
        /// </summary>
        private readonly List<DimFilterListControl> _filters = new List<DimFilterListControl>();
        /// <summary>
        /// Root nodes created once in the constructor; only their children are cleared and rebuilt
        /// by InitializeEngine.
        /// </summary>
        private readonly TreeListNode _colNode;
        private readonly TreeListNode _calcNode;
        /// <summary>
        /// Outlives engine changes, unlike the Columns subtree. InitializeEngine seeds it with the
        /// engine's Count of rows column only when it is empty.
        /// </summary>
        private MirandaList<FactColumn> _calcCols = new MirandaList<FactColumn>();
        private bool _refreshing;
        private bool _isLoadingData;
        private bool _isLoadingFile;
        /// <summary>
        /// Together with _refreshedGridCount, this tells OnComplete when the last grid of a batch
        /// has refreshed.
        /// </summary>
        private int _countOfGridsForRefresh;
        private int _refreshedGridCount;
        private bool _pressLeftMouseButton;
        private CurrentDataForLoad _currentDataForLoad;
        private string _xmlConnection;
        private string _xmlConnectionMediator;
        /// <summary>
        /// Consumed once in OnLoad, then set back to null.
        /// </summary>
        private string _fileForLoad;

        private System.ComponentModel.IContainer components;
        private Quest.Toad.TreeList.ToadTreeList toadTreeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel filterPanel;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem quickFilterButton;
        private DevExpress.XtraBars.BarButtonItem barAdvancedFilterButtonItem;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl filterSummaryControl;
        private Quest.Toad.Controls.ToadLabel filterLabel;
        private DevExpress.XtraEditors.SimpleButton summaryClose;
        private DevExpress.XtraBars.BarButtonItem displayItem;
        private DevExpress.XtraBars.BarSubItem barAggregateTypeGroupItem;
        private DevExpress.XtraBars.BarHeaderItem barHeaderItem1;
        private DevExpress.XtraBars.BarButtonItem calcFieldButton;
        private DevExpress.XtraBars.BarButtonItem editCalcButton;
        private DevExpress.XtraBars.BarButtonItem deleteCalcButton;
        private DevExpress.XtraBars.BarButtonItem rollupButton;
        private DevExpress.XtraBars.BarButtonItem editRollupButton;
        private DevExpress.XtraBars.BarButtonItem columnAliasButton;
        private DevExpress.XtraBars.BarButtonItem refreshButton;
        private DevExpress.XtraEditors.PanelControl panelControl2;

        /// <summary>
        /// Saving needs an engine with a non-empty SQL text and a connection, which is what a file
        /// must record.
        /// </summary>
        public override bool CanSaveFileAs
        {
            get { return _engine != null && !string.IsNullOrEmpty(_engine.Sql) && _engine.Connection != null; }
        }

        #endregion

        #region construction

        /// <summary>
        /// The useTable flag is only stored; no engine is set, so engine-dependent members must
        /// wait for InitializeEngine.
        /// </summary>
        public ToadDimensionalBrowser(bool useTable)
            : this()
        {
            _useTable = useTable;
        }

        /// <summary>
        /// Passes refresh as false, so there is no previous column snapshot and any grids present
        /// are removed.
        /// </summary>
        public ToadDimensionalBrowser(DimEngine engine)
            : this()
        {
            InitializeEngine(engine, false);
        }

        /// <summary>
        /// InitializeComponent must run before the following lines, which wire events on and
        /// configure the designer controls.
        /// </summary>
        public ToadDimensionalBrowser()
        {
            // The document takes its Guid from this registered action, so the lookup must return
            // an action.
            var action = ActionManager.GetActionByName("ToadDimensional.ToadDimensionalSendObject");
            Guid = action.Guid;
            InitializeComponent();
            ImageIndex = 984;
            xtraScrollableControl1.DragDrop += new DragEventHandler(toadGridControl1_DragDrop);
            xtraScrollableControl1.DragEnter += new DragEventHandler(toadGridControl1_DragEnter);
            toadTreeList1.SelectImageList = Global.ImageList;
            // Creating both roots here fixes their order: Columns first, Calculations second.
            _colNode = AppendNode(Global.GetString("Columns"), null, null, 732);
            _calcNode = AppendNode(Global.GetString("Calculations"), null, null, 275);
            IsModified = true;
            toadTreeList1.DragDrop += new DragEventHandler(toadTreeList1_DragDrop);
            navBarControl1.AllowDrop = true;
            navBarControl1.DragEnter += new DragEventHandler(toadGridControl1_DragEnter);
            // Drops onto the nav bar go to the filter panel handler, while entering and moving
            // over it reuse the grid area's DragEnter handler.
            navBarControl1.DragDrop += new DragEventHandler(filterPanel_DragDrop);
            navBarControl1.DragOver += new DragEventHandler(toadGridControl1_DragEnter);
            // Kept hidden at construction; OnLoad later calls UpdateFilterPanelVisibility(false).
            filterPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            CanRefresh = true;
            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, "1176");
            SupportsFiles = true;
            if (_aggregatesAsNodes)
            {
	            barAggregateTypeGroupItem.FillAggregateBarItems(AggregateItemClick);
            }
        }

        internal FactColumn FindCalculatedColumn(Guid guid)
        {
            // Searches only the calculated column list, not the Columns subtree.
            return _calcCols.FindGroupValueColumn(guid);
        }

        /// <summary>
        /// The column only appears under the Calculations node the next time InitializeEngine
        /// rebuilds that subtree.
        /// </summary>
        internal void AddCalculatedColumn(FactColumn groupColumn)
        {
            _calcCols.Add(groupColumn);
        }

        #endregion

        #region methods

        public Workbook CurrentWorkBook
        {
            get { return _engine.Workbook; }
        }

        public override bool CanHandle(IConnection connection)
        {
            // True only when both connections exist and their ConnectOptions compare equal; a null
            // on either side gives false.
            return Connection != null && connection != null && connection.ConnectOptions.IsEqual(Connection.ConnectOptions);
        }

        public ResizeableToadGridControl GetFocusedGrid()
        {
            // Returns the first grid whose focus chain includes the focused control, or null when
            // no grid has focus.
            return xtraScrollableControl1.Controls.OfType<ResizeableToadGridControl>().FirstOrDefault(grid => grid.ContainsFocus);
        }

        public FastTable GetFocusedTable()
        {
            var grid = GetFocusedGrid();
            if (grid == null) return null;
            // The table is built from the focused grid together with its header.
            return grid.Grid.GetFastTable(grid.Header, null);
        }

        public IList<FastTable> GetAllContainersAsTables()
        {
            // One table per grid, in the order the grids sit in the scrollable control.
            return xtraScrollableControl1.Controls.OfType<ResizeableToadGridControl>().ToList().GetFastTables();
        }

        public List<FactColumn> CurrentColumns
        {
            // Built afresh on each access, so the list reflects the tree at that moment and
            // changes to it do not affect the tree.
            get { return FillColumns(_colNode.Nodes, new List<FactColumn> { }); }
        }

        /// <summary>
        /// Depth-first, with each parent before its children, so date part and aggregate nodes
        /// follow their column. It appends to and returns the same list it is given.
        /// </summary>
        private static List<FactColumn> FillColumns(TreeListNodes nodes, List<FactColumn> cols)
        {
            foreach (TreeListNode node in nodes)
            {
                cols.Add(node.GetFactColumn());
                if (node.HasChildren)
                {
                    cols = FillColumns(node.Nodes, cols);
                }
            }
            return cols;
        }

        internal void InitializeEngine()
        {
            // Re-runs with the current engine and refresh set, so grids and filters are kept and
            // remapped rather than removed.
            InitializeEngine(_engine, true);
        }

        private void InitializeEngine(DimEngine engine, bool refresh = false, bool isNewDataset = false)
        {
            // The old engine is disposed only on a plain replacement. A refresh (often with the
            // same object) or a new dataset leaves it undisposed.
            if (_engine != null && !refresh && !isNewDataset)
                _engine.Dispose();
            _engine = engine;
            Connection = engine.Connection;
            Dictionary<string, FactColumn> previousColumns = null;
            if (refresh)
            {
                // The snapshot must be taken before the subtree is cleared below. ToDictionary
                // throws if two current columns produce the same name key.
                previousColumns = CurrentColumns.ToDictionary(GetNameKey);
            }
            _colNode.Nodes.Clear();
            foreach (FactColumn col in _engine.AvailableCols)
            {
                CreateNode(col, previousColumns, _colNode);
            }
            // For example, the first initialization adds Count of rows. Later engines reuse the
            // list as it stands, so this column is not added twice.
            if (_calcCols.Count == 0) _calcCols.Add(engine.CountOfRows);
            _calcNode.Nodes.Clear();
            foreach (FactColumn col in _calcCols)
            {
                CreateNode(col, previousColumns, _calcNode);
            }
            _colNode.Expanded = _calcNode.Expanded = true;

            // Saved expressions are reloaded from the application data directory on every
            // initialization. When the file is absent the empty document yields no expressions.
            CurrentWorkBook.SavedExpressions.Clear();
            XmlDocument xDoc = new XmlDocument();
            string savedExpPath = Path.Combine(Global.ApplicationDataDirectory, "SavedExpressions.xml");
            if (File.Exists(savedExpPath))
            {
                xDoc.Load(savedExpPath);
            }

            foreach (XmlNode savedExpNode in xDoc.SelectNodes("//Expression"))
            {
                // Each Expression element's Value attribute is HTML-decoded before being stored.
                var expression = WebUtility.HtmlDecode(savedExpNode.Attributes["Value"].Value);
                CurrentWorkBook.SavedExpressions.Add(expression);
            }
            // Without a refresh, every grid is removed from the control and disposed, so no grid
            // keeps columns of the replaced engine.
            if (!refresh)
            {
                foreach (ResizeableToadGridControl gridControl in xtraScrollableControl1.Controls.OfType<ResizeableToadGridControl>().IterIsolate())
                {
                    xtraScrollableControl1.Controls.Remove(gridControl);
                    gridControl.Dispose();
                }
            }
            else
            {
                // Maps each name key to its node across both subtrees. Union removes only repeated
                // node references, so two distinct nodes with equal keys make ToDictionary throw.
                Dictionary<string, TreeListNode> dict = GetNodesRecursive(_colNode.Nodes).Union(GetNodesRecursive(_calcNode.Nodes))
                    .ToDictionary(node => GetNameKey(node.GetFactColumn()));
                foreach (ResizeableToadGridControl gridControl in xtraScrollableControl1.Controls.OfType<ResizeableToadGridControl>().IterIsolate())
                {
                    // Rebuilds each grid's column list. Quick filter columns are kept as they are,
                    // a column with a matching node is replaced by a clone of that node's column,
                    // and any other column is dropped. VisibleIndex is renumbered from 1 in the
                    // kept order. For example, [A, gone, QF] becomes A=1, QF=2.
                    MirandaList<FactColumn> newCols = new MirandaList<FactColumn>();
                    int counter = 0;
                    foreach (FactColumn col in gridControl.DisplayColumns)
                    {
                        if (col.CalcType == CalculationTypes.QuickFilter)
                        {
                            col.VisibleIndex = (short)++counter;
                            newCols.Add(col);
                            continue;
                        }
                        TreeListNode tlNode;
                        if (dict.TryGetValue(GetNameKey(col), out tlNode))
                        {
                            // A clone is placed in the grid, so the grid column is not the object
                            // held by the tree node. The aggregate and the user-edited name are
                            // carried over explicitly; a calculated column (a quick calculation,
                            // Count of rows) is computed again over the reloaded rows.
                            var newCol = (FactColumn)tlNode.GetFactColumn().Clone();
                            newCol.Aggregate = col.Aggregate;
                            newCol.VisibleIndex = (short)++counter;
                            newCol.EditableName = col.EditableName;
                            newCol.IsCalcualtionUpdated = false;
                            newCols.Add(newCol);
                        }
                    }
                    gridControl.DisplayColumns = newCols;
                }
                // Handlers are detached while the filter's column and values are replaced. They
                // are reattached afterwards, including for a filter that was just closed.
                foreach (DimFilterListControl filter in _filters.IterIsolate())
                {
                    filter.QuickFilterChanged -= filter_QuickFilterChanged;
                    filter.TreeList.AfterCheckNode -= TreeList_AfterCheckNode;
                    var items = new MirandaList<FactColumn>();
                    items.AddRange(CurrentColumns);
                    items.AddRange(_calcCols);
                    // Filters are matched by FriendlyName over both plain and calculated columns;
                    // a filter with no match is closed.
                    if (items.All((s) => s.FriendlyName != filter.Column.FriendlyName))
                    {
                        DoFilterClose(filter, false);
                    }
                    else
                    {
                        // When several columns share the friendly name, the first in
                        // CurrentColumns order, then calculated order, wins.
                        var column = items.First(s => s.FriendlyName == filter.Column.FriendlyName);
                        filter.Column = column;
                        filter.Group.Name = filter.Group.Caption = column.Name;
                        // The filter's values are reloaded from the new engine's unique data for
                        // that column.
                        filter.ReinitializeValues(engine.GetUniqueData(filter.Column));
                    }
                    filter.QuickFilterChanged += filter_QuickFilterChanged;
                    filter.TreeList.AfterCheckNode += TreeList_AfterCheckNode;
                }
                // Runs once, after every filter has been rebound or closed.
                ApplyCurrentFilters();
                // While data is being loaded the refresh does not mark the document as modified.
                if (!_isLoadingData)
                {
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Lazy pre-order walk: a node is yielded before its descendants, and nothing is visited
        /// until enumerated.
        /// </summary>
        private static IEnumerable<TreeListNode> GetNodesRecursive(IEnumerable<TreeListNode> nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;
                if (node.HasChildren)
                {
                    foreach (TreeListNode subNoe in GetNodesRecursive(node.Nodes))
                    {
                        yield return subNoe;
                    }

                }
            }
        }

        public static void ToadDimEditQueryIdle(DevExpress.XtraBars.BarItem item)
        {
            // The alignment check makes this idempotent: caption and HTML text are set only on the
            // first call.
            if (item.Alignment != DevExpress.XtraBars.BarItemLinkAlignment.Right)
            {
                item.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
                item.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                item.Caption = "<href>Edit Query</href>";
            }
        }

        public void EditQuery()
        {
            // The dialog is seeded with the global current connection and this engine's SQL.
            // Cancelling leaves the grids untouched.
            using (var form = new FullProfileOptionForm(ProfilingOptionType.OnlyQuery))
            {
                form.Connection = Global.CurrentConnection;
                form.setQuery(_engine.Sql);
                if (form.ShowDialog(Global.MainForm) != DialogResult.OK)
                    return;
                form.DetectXquery();
                // The connection is passed with an as-cast, so a connection of another type
                // arrives as null.
                RefreshAllGridsFromEdit(form.getQuery(), form.Connection as Connection);
            }
        }

        public static void ToadDimExportToExcel(DevExpress.XtraBars.BarItem item)
        {
        }

        public void ExportToExcel()
        {
            // Every grid's table is offered to the export dialog, not only the focused one.
            using (var form = new AdvancedExportDialog(GetAllContainersAsTables()))
            {
                form.ShowDialog(Global.MainForm);
            }
        }

        public void LocalStorage()
        {
            try
            {
                using (var bg = new BackgroundProcess(new SimpleBackgroundTask("Import all containers into Local Storage")))
                {
                    // The whole import runs through Invoke on the control's thread inside a
                    // background process scope.
                    Invoke(new Action(() =>
                           {
                               var tables = GetAllContainersAsTables();

                               foreach (var fastTable in tables)
                               {
                                   // Names over 64 characters are cut to their first 64. For
                                   // example, a 70-character name loses its last 6 characters.
                                   if (fastTable.TableName.Length > 64)
                                   {
                                       fastTable.TableName = fastTable.TableName.Substring(0, 64);
                                   }
                               }

                               var tasks = Quest.Toad.LocalStorage.LocalStorage.SaveLocalStorage(tables, null, false);
                               if (tasks.Any())
                               {
                                   // Polls every 100 ms, pumping messages with DoEvents, until
                                   // every task reports completion.
                                   var synchronizer = false;
                                   while (!synchronizer)
                                   {
                                       synchronizer = tasks.All(r => r.IsCompleted);
                                       Application.DoEvents();
                                       System.Threading.Thread.Sleep(100);
                                   }

                                   // Each task is cast to LocalStorageBackgroundLoader. Success is
                                   // reported only when none of them has an exception.
                                   if (tasks.All(r => !((Quest.Toad.LocalStorage.BaseLocalStorageProvider.LocalStorageBackgroundLoader)r).HasException))
                                   {
                                       ConfirmationForm.Show(Confirmations.OK,
                      ConfirmationButtons.OK, SystemIcons.Information,
                      Global.GetString("Import into Local Storage"), Global.GetString("Data was exported successfully to Local Storage."));

                                       return;
                                   }
                                   else
                                   {
                                       // The message joins the TableName of every task with
                                       // newlines.
                                       var tableNames = tasks.Select(r => ((Quest.Toad.LocalStorage.BaseLocalStorageProvider.LocalStorageBackgroundLoader)r).TableName)
                                                             .Aggregate((c, n) => c + "\n" + n);


                                       ConfirmationForm.Show(Confirmations.OK,
                      ConfirmationButtons.OK, SystemIcons.Warning,
                      Global.GetString("Import into Local Storage"), Global.GetString("Data import was not successful for the following objects: \n{0}", tableNames));
                                   }
                               }

                               return;
                           }));
                }
            }
            catch (Exception)
            {
                // Any exception thrown inside the try block is reported as an error dialog queued
                // through Global.BeginInvoke.
                Global.BeginInvoke(new Action(() => ConfirmationForm.Show(Confirmations.OK,
                    ConfirmationButtons.OK, SystemIcons.Error,
                    Global.GetString("Import into Local Storage"), Global.GetString("Data import was failed"))));
            }

        }

        public DimEngine GetEngine()
        {
            return _engine;
        }

        /// <summary>
        /// Called by the aggregate bar items filled in the constructor. It changes the aggregate of
        /// whichever column is focused in the tree.
        /// </summary>
        private void AggregateItemClick(AggregateType aggType)
        {
            FactColumn column = GetFocusedFactColumn();
            column.Aggregate = aggType;
        }

        public string GetNameKey(FactColumn column)
        {
            // The key is Name, DataType, DateViewOption and, since aggregates are nodes,
            // Aggregate, joined by spaces. For example, "Amount", Real, None and Sum give "Amount
            // Real None Sum". This keeps a column's aggregate nodes distinct from each other.
            StringBuilder builder = new StringBuilder(column.Name.Length + 60);
            builder.Append(column.Name);
            builder.Append(" ");
            builder.Append(column.DataType);
            builder.Append(" ");
            builder.Append(column.DateViewOption);
            if (_aggregatesAsNodes)
            {
                builder.Append(" ");
                builder.Append(column.Aggregate);
            }
            return builder.ToString();
        }



        #endregion

        #region implementation

        private TreeListNode AppendNode(string caption, TreeListNode parent = null, object tag = null, int image = -1)
        {
            // Adds a one-cell node and uses the same image for the normal and selected states.
            var node = toadTreeList1.AppendNode(new object[] { caption }, parent, tag);
            node.ImageIndex = node.SelectImageIndex = image;
            return node;
        }

        private TreeListNode AppendNode(string caption, TreeListNode parent, object tag, FactColumn col, Dictionary<string, FactColumn> previousColumns, int image = -1)
        {
            // The column's settings are restored by name key, so its aggregate and DateViewOption
            // must already be final when it is passed in.
            TreeListNode node = AppendNode(caption, parent, tag, image);
            RestorePreviousColumnSettings(col, previousColumns);
            return node;
        }

        private void AddAggregateNodes(TreeListNode parent, FactColumn col, Dictionary<string, FactColumn> previousColumns)
        {
            // Columns without aggregates get no aggregate child nodes.
            if (!col.IsColumnHasAggregates())
            {
                return;
            }

            // Every aggregate of the data type except the one the column already has becomes a
            // child node, so the column's own node stands for its current aggregate.
            var aggregates = col.DataType.GetAggregates().Where(type => type != col.Aggregate);
            foreach (AggregateType aggType in aggregates)
            {
                FactColumn aggCol = (FactColumn)col.Clone();
                // AggregateType.None is shown as "Value" with the data type's icon instead of an
                // aggregate icon.
                string caption = aggType == AggregateType.None ? Global.GetString("Value") : aggType.ResolveCaption();
                var iconIndex = aggType == AggregateType.None ? col.DataType.ResolveIconIndex() : aggType.ResolveIconIndex();
                aggCol.Aggregate = aggType;
                AppendNode(caption, parent, aggCol, aggCol, previousColumns, iconIndex);
            }
        }

        private IEnumerable<SubFactColumn> GetDateOptionSubColumns(FactColumn originCol, DateOptionView[] options)
        {
            foreach (var option in options)
            {
                // Each option gets its own clone, so the date options do not share a column
                // object.
                var subCol = (FactColumn)originCol.Clone();
                subCol.DateViewOption = option;
                // For example, friendly name "Ordered" with the Day option becomes "Ordered Day";
                // the enum name is also the node caption.
                subCol.FriendlyName = subCol.FriendlyName + " " + Enum.GetName(typeof(DateOptionView), option);

                yield return new SubFactColumn(subCol, Enum.GetName(typeof(DateOptionView), option));
            }
        }

        private IEnumerable<SubFactColumn> GetDateSubColumns(FactColumn originCol)
        {
            return GetDateOptionSubColumns(originCol, AggregateTypeExtensions.DateParts);
        }

        private IEnumerable<SubFactColumn> GetTimeSubColumns(FactColumn originCol)
        {
            return GetDateOptionSubColumns(originCol, AggregateTypeExtensions.TimeParts);
        }

        private void CreateNode(FactColumn col, Dictionary<string, FactColumn> previousColumns, TreeListNode parentNode)
        {
            Func<FactColumn, IEnumerable<SubFactColumn>> createSubColumns = null;
            // Date columns get date part children and DateTime columns get time part children.
            // Other types get none.
            switch (col.DataType)
            {
                case DataType.Date:
                    // The column's own node is the whole date (the loaded column's level is the day, which
                    // its Day node below already is).
                    col.DateViewOption = DateOptionView.None;
                    createSubColumns = GetDateSubColumns;
                    break;
                case DataType.DateTime:
                    createSubColumns = GetTimeSubColumns;
                    break;
            }

            var nodeCaption = col.Name;
            var iconIndex = col.DataType.ResolveIconIndex();
            // The default aggregate is set before the node is appended, so the caption and the
            // previous-settings lookup both use it.
            col.Aggregate = GetDefaultAggregate(col);
            if (col.Aggregate != AggregateType.None)
            {
                nodeCaption += "(" + col.Aggregate.ResolveCaption() + ")";
            }

            var node = AppendNode(nodeCaption, parentNode, col, col, previousColumns, iconIndex);

            if (createSubColumns != null)
            {
                TreeListNode previousNode = null;
                foreach (var subCol in createSubColumns(col))
                {
                    // Each part node's tag is a LinkedNode holding the previous part node. The
                    // loop then sets the previous tag's NextNode, chaining the parts in both
                    // directions.
                    TreeListNode currentNode = AppendNode(subCol.NodeCaption, node, new LinkedNode(previousNode, subCol.Column), subCol.Column, previousColumns, iconIndex);
                    if (_aggregatesAsNodes)
                    {
                        // Aggregate nodes sit under each date or time part as well as under the
                        // column itself.
                        AddAggregateNodes(currentNode, subCol.Column, previousColumns);
                    }

                    if (previousNode != null)
                    {
                        LinkedNode linkNode = (LinkedNode)previousNode.Tag;
                        linkNode.NextNode = currentNode;
                    }
                    previousNode = currentNode;
                }
            }

            // The column's own aggregate nodes are appended after its part nodes, so they come
            // last among its children.
            if (_aggregatesAsNodes)
            {
                AddAggregateNodes(node, col, previousColumns);
            }
        }

        private static AggregateType GetDefaultAggregate(FactColumn col)
        {
            // A plain column named "Count of rows" defaults to Sum, ahead of the ColumnType check
            // that would otherwise give None.
            if (col.ColumnType == ColumnType.Simple && col.Name == "Count of rows")
            {
                return AggregateType.Sum;
            }
            if (col.ColumnType != ColumnType.Aggregate)
            {
                return AggregateType.None;
            }
            // Aggregate columns of Integer, Real, Currency, Roman or DateTime default to Avg;
            // every other data type gets None.
            switch (col.DataType)
            {
                case DataType.Integer:
                case DataType.Real:
                case DataType.Currency:
                case DataType.Roman:
                case DataType.DateTime:
                    return AggregateType.Avg;
            }
            return AggregateType.None;
        }

        private void RestorePreviousColumnSettings(FactColumn column, Dictionary<string, FactColumn> previousColumns)
        {
            FactColumn previousCol;
            // Without a snapshot (first load) or without a key match, the column keeps its fresh
            // settings.
            if (previousColumns != null && previousColumns.TryGetValue(GetNameKey(column), out previousCol))
            {
                // With aggregates as nodes, the aggregate is part of the key and stays as the
                // caller set it; only display properties and the edited name carry over.
                if (!_aggregatesAsNodes)
                {
                    column.Aggregate = previousCol.Aggregate;
                }
                column.DisplayProperties = previousCol.DisplayProperties;
                column.EditableName = previousCol.EditableName;
            }
        }

        private void ManualRefreshGrid(object grid)
        {
            // Refreshes the grid and then counts it toward the current batch.
            RefreshGrid(grid, EventArgs.Empty);
            OnComplete();
        }

        private void OnComplete()
        {
            // For example, with three grids in a batch, the event is raised on the third call and
            // the counter returns to 0 for the next batch.
            _refreshedGridCount++;
            if (_refreshedGridCount == _countOfGridsForRefresh)
            {
                RaiseAfterEngineCompletedEvent();
                _refreshedGridCount = 0;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The flag stays set through the base load and any pending file load, and is cleared
            // only at the end.
            _isLoadingFile = true;
            base.OnLoad(e);
            if (_fileForLoad != null)
            {
                LoadFile(_fileForLoad);
                // Cleared after loading so the file is not loaded a second time.
                _fileForLoad = null;
            }
            UpdateFilterPanelVisibility(false);
            _isLoadingFile = false;
        }

        private void RefreshGrid(object grid, EventArgs e)
        {
            // Adapts the event signature by casting the sender, which must be a
            // ResizeableToadGridControl.
            ResizeableToadGridControl gridControl = (ResizeableToadGridControl)grid;
            RefreshGrid(gridControl);
        }

        #endregion
    }
}
