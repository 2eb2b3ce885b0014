/*
 * Hosts a grid of fact columns inside a floating panel that the user can drag and resize. The
 * panel has a caption bar, an editable header and context menus for aggregates, percent-of-total
 * columns, rollups, aliases, display formats, filters and calculated columns. DisplayColumns is
 * the model: most menu actions edit that list and then raise RefreshCustom or Modified, and the
 * owner rebuilds the data and assigns it through DataSource. The DataSource setter keeps or
 * applies sort, grouping and footer settings, rebinds the grid, appends unbound columns for
 * calculated fact columns and ties each grid column back to its FactColumn through Tag. Unbound
 * values are computed per cell by expression evaluators; those for aggregate expressions are
 * cached in _evalmap until the next rebind. Include/exclude, add/remove filter, column clearing
 * and detail drill-down are raised as events for the owner to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Toad.Controls;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using DevExpress.XtraGrid.FilterEditor;
using DevExpress.XtraGrid.Localization;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraLayout.Custom;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Filtering;
using Quest.FastData;
using Quest.Toad.Db;
using DevExpress.Data;
using Quest.Talsaro.IMDDB.Expressions;
using System.Data.SqlClient;
using System.Data.Common;
using Quest.Analytics.Utils;
using System.Globalization;
using Quest.Toad.SupportBundle;

using Quest.Talsaro.IMDDB;



namespace Quest.Toad.DimensionalBrowser
{
    using Parser = Quest.Talsaro.IMDDB.Expressions.Parser;
    /// <summary>
    /// A user control whose own mouse handling moves and resizes it inside its parent, while the
    /// embedded grid control shows the data. It finds the dimensional browser through
    /// Parent.Parent, so it expects to sit in a container that is itself hosted by that browser.
    /// </summary>
    public class ResizeableToadGridControl : UserControl
    {

        private DevExpress.XtraBars.BarButtonItem PublishContainer;
        private BarSubItem _aggregateMenu;
        private BarButtonItem PCTOfTotal;
        private BarButtonItem PCTOfTotalGraph;
        private BarButtonItem DisplayFormat;
        private BarButtonItem ColumnAlias;
        private BarButtonItem include;
        private BarButtonItem exclude;
        private BarButtonItem createRollup;
        private BarButtonItem editRollup;
        private DXMenuItem miCreateRollup;
        private DXMenuItem miEditRollup;
        private BarButtonItem columnFilter;
        private BarButtonItem addCalcColumn;
        private BarButtonItem miShowDetail;
        /// <summary>
        /// Grid column under the mouse when a bar context menu last opened, or the column whose
        /// header menu opened. PopupMenu_BeforePopup and the header-menu handler set it, and the
        /// aggregate, percent, display-format, alias and rollup handlers read it. It is null when
        /// the menu opened away from any column.
        /// </summary>
        private GridColumn _gridBucket;
        /// <summary>
        /// Owning browser passed to the constructor. It is used only to fetch global calculated
        /// columns for the expression editor; the rollup and publish code reach the browser through
        /// Parent.Parent instead.
        /// </summary>
        private readonly ToadDimensionalBrowser _parent;
        /// <summary>
        /// Pending layout for the next rebind. When the matching _set flag is true, the DataSource
        /// setter applies the stored value instead of reading the grid's current state, then clears
        /// the flag. The summary panel and sort rules below follow the same pattern.
        /// </summary>
        private bool _groupPanel;
        private bool _setGroupPanel;
        private Dictionary<string, int> _groupPanelSettings;
        private bool _summaryPanel;
        private bool _setSummaryPanel;
        private Dictionary<string, string> _summaryPanelSettings;
        private Dictionary<string, DevExpress.Data.ColumnSortOrder> _sortRules;
        private bool _setSortRules;
        /// <summary>
        /// Hit test from the last mouse-down on the grid view. The column-header menu items
        /// (percent, remove, filter) use it because their click handlers receive no position of
        /// their own.
        /// </summary>
        private GridHitInfo _gridHitInfo;
        public Workbook Workbook;
        const int minMoveDistance = 2;
        const int borderWidth = 2;
        const int titleHeight = 24;

        const int iconHeight = 16;
        /// <summary>
        /// resizeCornerSize is the band, in pixels from each edge, in which hovering selects a
        /// corner rather than a plain edge. minWidth and minHeight clamp resizing, and minWidth
        /// also serves as the default width of calculated columns that have no stored width.
        /// </summary>
        const int resizeCornerSize = 16;
        const int minWidth = 75;
        const int minHeight = 75;
        /// <summary>
        /// Drag state. _mouseDownPoint is in screen coordinates; _dragStartPoint and _dragStartSize
        /// hold the control's location and size at mouse-down, so each move is recomputed from the
        /// start rather than by adding up small deltas. _resizeCorner is chosen while hovering and
        /// decides whether a drag moves or resizes.
        /// </summary>
        ResizeCornerEnum _resizeCorner = ResizeCornerEnum.None;
        Point _mouseDownPoint;
        Point _dragStartPoint;
        Size _dragStartSize;
        bool _dragging = false;

        private System.ComponentModel.IContainer components;
        private ModifiedToadGridControl toadGridControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.TextEdit headerEdit;
        private DevExpress.XtraEditors.PanelControl headerpnl;
        private Quest.Toad.Controls.ToadLabel headerlbl;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton calcButton;
        private DevExpress.XtraEditors.TextEdit findEdit;
        private DevExpress.XtraEditors.PanelControl panelWindowCaption;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Localized placeholder shown in the header label when no header is set. The Header getter
        /// compares against it so that it can report an empty header.
        /// </summary>
        private static string GetDefaultHeaderText()
        {
            return Global.GetString("Double click to enter header");
        }

        #region "Properties"

        /// <summary>
        /// Ordered model of the columns this grid shows. GridView_ColumnChanged keeps the list
        /// order in step with the visible order. The field is public: the owner mutates it
        /// directly, and EditRollup replaces entries in sibling grids.
        /// </summary>
        public MirandaList<FactColumn> DisplayColumns = new MirandaList<FactColumn>();
        /// <summary>
        /// Evaluators for calculated columns, keyed by fact column.
        /// GridView_CustomUnboundColumnData fills it only for expressions that contain aggregate
        /// functions. Each DataSource assignment clears it, so evaluators holding a previous table
        /// are not reused.
        /// </summary>
        private readonly Dictionary<FactColumn, ExpressionEvaluator> _evalmap = new Dictionary<FactColumn, ExpressionEvaluator>();
        /// <summary>
        /// Wiring order matters here. InitializeComponent must create the child controls before
        /// images, header and handlers are attached, and CreateMenu needs the inner grid's popup
        /// menu and bar manager to exist. Button images are set through Global.Invoke when the call
        /// comes from another thread. Setting Header to empty shows the placeholder text.
        /// </summary>
        public ResizeableToadGridControl(ToadDimensionalBrowser parent)
        {
            InitializeComponent();
            CanMove = true;
            _parent = parent;
            if (Global.InvokeRequired)
            {
                Global.Invoke(new Action(SetButtonImagesInternal));
            }
            else
            {
                SetButtonImagesInternal();
            }

            // Makes the grid read-only at run time; the designer leaves the default.
            if (!DesignMode)
            {
                toadGridControl1.Editable = false;
                
            }

            Header = string.Empty;

            toadGridControl1.MouseClick += toadGridControl1_MouseClick;
            toadGridControl1.DisableLinkedQuery();
            GridView gridView = (GridView)toadGridControl1.GridView;
            gridView.DragObjectDrop += ResizeableToadGridControl_DragObjectDrop;          
            gridView.MouseDown += ResizeableToadGridControl_MouseDown;
            gridView.PopupMenuShowing += ResizeableToadGridControl_PopupMenuShowing;
            gridView.CustomDrawCell += ResizeableToadGridControl_CustomDrawCell;
            gridView.CustomUnboundColumnData += GridView_CustomUnboundColumnData;
            toadGridControl1.PopupMenu.BeforePopup += PopupMenu_BeforePopup;
            gridView.FilterEditorCreated += GridView_FilterEditorCreated;
            CreateMenu();
            
           toadGridControl1.GridDoubleClick += toadGridControl1_GridDoubleClick;
            gridView.ColumnPositionChanged += GridView_ColumnChanged;

            // A custom tooltip controller supplies per-cell tooltips; only percent-of-total-graph
            // cells get text (see toolTip_GetActiveObjectInfo).
            ToadToolTipController tc = new ToadToolTipController();
            tc.GetActiveObjectInfo += toolTip_GetActiveObjectInfo;
            toadGridControl1.GridControl.ToolTipController = tc;
        }

        private void SetButtonImagesInternal()
        {
            simpleButton1.ImageList = Global.ImageList;
            simpleButton1.ImageIndex = 792;
            simpleButton3.ImageList = Global.ImageList;
            simpleButton3.ImageIndex = 202;
            calcButton.ImageList = Global.ImageList;
            calcButton.ImageIndex = 275;          
        }

        /// <summary>
        /// Builds the bar popup menu items once; PopupMenu_BeforePopup decides their visibility
        /// each time the menu opens. Include and Exclude share one handler and carry their mode in
        /// Tag (true means include). The DXMenuItem rollup entries are separate objects, used only
        /// by the column-header menu through SetupRollupMenuItems.
        /// </summary>
        private void CreateMenu()
        {
            CreateAggregateMenu();
            PCTOfTotal = new BarButtonItem
            {
                Caption = Global.GetString("Percent of Total")
            };
            PCTOfTotal.ItemClick += PCTOfTotal_Click;
            toadGridControl1.PopupMenu.AddItem(PCTOfTotal);

            PCTOfTotalGraph = new BarButtonItem
            {
                Caption = Global.GetString("Percent of Total Graph")
            };
            PCTOfTotalGraph.ItemClick += PCTOfTotalGraph_Click;
            toadGridControl1.PopupMenu.AddItem(PCTOfTotalGraph);

            DisplayFormat = new BarButtonItem
            {
                Caption = Global.GetString("Display Format")
            };
            DisplayFormat.ItemClick += DisplayFormat_Click;
            toadGridControl1.PopupMenu.AddItem(DisplayFormat);

            ColumnAlias = new BarButtonItem
            {
                Caption = Global.GetString("Column Alias")
            };
            ColumnAlias.ItemClick += EditColumnName_Click;
            toadGridControl1.PopupMenu.AddItem(ColumnAlias);

            include = new BarButtonItem
            {
                Caption = Global.GetString("Include"),
                Tag = true
            };
            include.ItemClick += includeExclude_ItemClick;
            // ItemLinks.Add is used here rather than AddItem because it returns the link, and the
            // link can start a new separator group before Include.
            toadGridControl1.PopupMenu.ItemLinks.Add(include).BeginGroup = true;

            exclude = new BarButtonItem
            {
                Caption = Global.GetString("Exclude"),
                Tag = false
            };
            exclude.ItemClick += includeExclude_ItemClick;
            toadGridControl1.PopupMenu.AddItem(exclude);

            createRollup = new BarButtonItem()
            {
                Caption = Global.GetString("Create Rollup"),
            };
            createRollup.ItemClick += createRollup_ItemClick;
            toadGridControl1.PopupMenu.AddItem(createRollup);

            editRollup = new BarButtonItem()
            {
                Caption = Global.GetString("Edit Rollup")
            };
            editRollup.ItemClick += editRollup_ItemClick;
            toadGridControl1.PopupMenu.AddItem(editRollup);

            // These two header-menu items are created once and added again to each header menu
            // that needs them.
            miCreateRollup = new DXMenuItem(Global.GetString("Create Rollup"), miCreateRollup_Click);
            miEditRollup = new DXMenuItem(Global.GetString("Edit Rollup"), miEditRollup_Click);

            columnFilter = new BarButtonItem()
            {
                Caption = Global.GetString("Column Filter")
            };
            columnFilter.ItemClick += columnFilter_ItemClick;
            toadGridControl1.PopupMenu.AddItem(columnFilter);

            addCalcColumn = new BarButtonItem()
            {
                Caption = Global.GetString("Add Calculated Column")
            };
            addCalcColumn.ItemClick += calcButton_Click;
            toadGridControl1.PopupMenu.AddItem(addCalcColumn);

            // Add detail view popup menu item
            miShowDetail = new BarButtonItem()
            {
                Caption = Global.GetString("Show Details")
            };
            miShowDetail.ItemClick += DetailButton_Click;
            toadGridControl1.PopupMenu.AddItem(miShowDetail);

            // Add button to publish container
            PublishContainer = new DevExpress.XtraBars.BarButtonItem { Caption = Global.GetString("Publish Container") };
            PublishContainer.ItemClick += PublishContainer_Click;
            PublishContainer.ImageIndex = 1016;
            (toadGridControl1.BarManager.Items.FindById(15) as DevExpress.XtraBars.BarSubItem).LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(PublishContainer)); ;

        }

        /// <summary>
        /// Publishes the grid's current content as one exported table, together with the engine of
        /// the enclosing browser. The engine is null when this control is not hosted two levels
        /// below a browser.
        /// </summary>
        private void PublishContainer_Click(object sender, ItemClickEventArgs e)
        {
            List<FastTable> v = new List<FastTable> { GetFastTableForExport() };
            DimEngine dimEngine = GetToadDimensionalBrowser()?.GetEngine();
            ToadExternalCalls.Publish(dimEngine, v);
        }

        /// <summary>
        /// Adds the aggregate sub-menu and fills it with one entry per aggregate type. Each entry
        /// calls AggregateItemClick with its type.
        /// </summary>
        private void CreateAggregateMenu()
        {
            _aggregateMenu = new BarSubItem
            {
                Caption = Global.GetString("Aggregate Type")
            };          
            toadGridControl1.PopupMenu.AddItem(_aggregateMenu);
            _aggregateMenu.FillAggregateBarItems(AggregateItemClick);
        }

        /// <summary>
        /// Changes the aggregate of the column under the context menu. It returns without change if
        /// the type is the same, or if another display column already has the same name, parent
        /// fact and new aggregate, so no duplicate pair appears. The display name is captured
        /// before the change so that ReplacePctOfTotalCols can find the percent expressions built
        /// from it. OnRefresh then asks the owner to rebuild.
        /// </summary>
        private void AggregateItemClick(AggregateType newType)
        {
            FactColumn fc = GetColumn(_gridBucket);
            if (fc.Aggregate == newType)
            {
                return;
            }
            // Check the new aggregate type to determine if that combination of Aggregate and columnname already exist. 
            FactColumn searchData= DisplayColumns.Find(delegate (FactColumn searhfc)
            {
                return fc.Name == searhfc.Name && searhfc.Aggregate == newType && fc.ParentFactName == searhfc.ParentFactName;
            });
            if(searchData!=null)
            {
                return;
            }
            string dn = fc.DisplayName;
            fc.Aggregate = newType;          
            ReplacePctOfTotalCols(dn, fc);
            OnRefresh();
        }

        /// <summary>
        /// Shows the details of the focused row
        /// when the user clicks on the Detail button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailButton_Click(object sender, EventArgs e)
        {
            CallShowDetail();
        }

        /// <summary>
        /// Hooks each new filter editor so that value editors get a dropdown of the column's
        /// distinct values. FilterBuilder_FormClosing unhooks both handlers, so a reopened editor
        /// does not keep the handlers of the previous one.
        /// </summary>
        private void GridView_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            e.FilterBuilder.FormClosing += FilterBuilder_FormClosing;
            e.FilterControl.BeforeShowValueEditor += FilterControl_BeforeShowValueEditor;
        }

        /// <summary>
        /// Supplies a sorted dropdown of distinct values for the operand column. The property name
        /// is mapped to the grid column caption. When the bound FastTable has a column with that
        /// caption, values come from its rows with nulls dropped. Otherwise, as for unbound
        /// calculated columns, values are read through the grid view for each data row, keeping one
        /// null and deduplicating with List.Contains.
        /// </summary>
        private void FilterControl_BeforeShowValueEditor(object sender, ShowValueEditorEventArgs e)
        {
            RepositoryItemComboBox riLkUp = new RepositoryItemComboBox();
            FastTable fastTable = (FastTable)toadGridControl1.DataSource;
            string currentRow = e.CurrentNode.FirstOperand.PropertyName;
            currentRow = toadGridControl1.GridView.Columns[currentRow].GetCaption();

            if (fastTable.Columns.Contains(currentRow))
            {
                // Distinct uses default equality of the boxed values, so equal numbers or strings
                // appear once.
                IEnumerable<object> lookups = fastTable.Cast<FastRow>().Where(v => v[currentRow] != null).Select(v => v[currentRow]).Distinct();
                riLkUp.Items.AddRange(lookups.ToArray());
                riLkUp.Sorted = true;
                e.CustomRepositoryItem = riLkUp;
            }
            else
            {
                List<object> lookups = new List<object>();
                int count = toadGridControl1.GridView.DataRowCount;
                for (int i = 0; i < count; i++)
                {
                    object o = toadGridControl1.GridView.GetRowCellValue(i, toadGridControl1.GridView.Columns[e.CurrentNode.FirstOperand.PropertyName]);
                    if (!lookups.Contains(o))
                    {
                        lookups.Add(o);
                    }
                }
                riLkUp.Items.AddRange(lookups.ToArray());
                riLkUp.Sorted = true;
                e.CustomRepositoryItem = riLkUp;
            }
        }

        /// <summary>
        ///  Remove the filter form when the filter editor is close 
        ///  to avoid the dropdown editor is not visble  in the second 
        ///  time after you close the first time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterBuilder_FormClosing(object sender, FormClosingEventArgs e)
        {
            var fltrBldr = sender as FilterBuilder;
            if (fltrBldr != null)
            {
                fltrBldr.FilterControl.BeforeShowValueEditor -= FilterControl_BeforeShowValueEditor;
                fltrBldr.FormClosing -= FilterBuilder_FormClosing;
            }
        }

        private void miEditRollup_Click(object sender, EventArgs e)
        {
            EditRollup();
        }

        private void miCreateRollup_Click(object sender, EventArgs e)
        {
            CreateRollup();
        }

        /// <summary>
        /// Builds a group (rollup) column from the column under the menu, or from the first display
        /// column when the menu opened away from any column; a null from the browser stops the
        /// method. The new column is registered with the browser and the engine reinitialized
        /// before it joins DisplayColumns. PopupMenu_BeforePopup hides the rollup entries when the
        /// list is empty.
        /// </summary>
        private void CreateRollup()
        {
            ToadDimensionalBrowser dim = GetToadDimensionalBrowser();
            if (dim == null)
            {
                return;
            }
            FactColumn column = _gridBucket == null ? DisplayColumns[0] : GetColumn(_gridBucket);
            if (column == null)
            {
                return;
            }
            FactColumn grpColumn = dim.CreateGroupItem(column);
            if (grpColumn == null)
            {
                return;
            }
            dim.AddCalculatedColumn(grpColumn);
            dim.InitializeEngine();
            DisplayColumns.Add(grpColumn);
        }

        /// <summary>
        /// Reopens the group editor for the column. Each sibling grid of this type under the same
        /// parent then gets every display column with the edited name replaced by its own clone, so
        /// grids do not share one instance. The engine is reinitialized afterwards; no refresh is
        /// raised here.
        /// </summary>
        private void EditRollup()
        {
            ToadDimensionalBrowser dim = GetToadDimensionalBrowser();
            if (dim == null)
            {
                return;
            }
            FactColumn column = _gridBucket == null ? DisplayColumns[0] : GetColumn(_gridBucket);
            FactColumn grpColumn = dim.CreateGroupItem(column);
            if (grpColumn == null)
            {
                return;
            }
            foreach (ResizeableToadGridControl c in Parent.Controls.IterIsolate().OfType<ResizeableToadGridControl>())
            {
                for (int i = 0; i < c.DisplayColumns.Count; i++)
                {
                    FactColumn fc = c.DisplayColumns[i];
                    if (fc.Name == grpColumn.Name)
                    {
                        c.DisplayColumns[i] = (FactColumn)grpColumn.Clone();
                    }
                }
            }
            dim.InitializeEngine();
        }

        private void createRollup_ItemClick(object sender, ItemClickEventArgs e)
        {
            CreateRollup();
        }

        private void editRollup_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditRollup();
        }

        /// <summary>
        /// Relies on the layout this control lives in: its parent container is hosted by the
        /// browser. Returns null when the grandparent is not a browser.
        /// </summary>
        private ToadDimensionalBrowser GetToadDimensionalBrowser()
        {
            return Parent.Parent as ToadDimensionalBrowser;
        }

        /// <summary>
        /// SelectedObject gets a per-cell key equal to column index plus row handle times the
        /// column count. For example, column 2 of row 3 in a 5-column view gives 17, so the
        /// controller treats each cell as a separate object and updates the tip when the pointer
        /// moves between cells. Only graph columns get text: the value with two decimals and a
        /// localized percent sign.
        /// </summary>
        private void toolTip_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs args)
        {
            if (args.SelectedControl == toadGridControl1.GridControl)
            {
                GridHitInfo hit = ((GridView)toadGridControl1.GridView).CalcHitInfo(args.ControlMousePosition);
                if (hit.InRowCell)
                {
                    args.SelectedObject = hit.Column.AbsoluteIndex + hit.RowHandle * toadGridControl1.GridView.Columns.Count;
                    if (hit.Column.FieldName.Contains("Percent of Total Graph"))
                    {
                        object val = toadGridControl1.GridView.GetRowCellValue(hit.RowHandle, hit.Column);
                        string txt = string.Format("{0:0.00}", val) + Global.GetString("%");
                        args.Info = new ToolTipControlInfo(args.SelectedObject, txt);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by CallShowDetail with criteria taken from the focused row, from the menu entries
        /// or a grid double-click.
        /// </summary>
        public event OnShowDetail ShowDetail;

        private void toadGridControl1_GridDoubleClick(object sender, ToadGridControl.GridDoubleClickArgs args)
        {
            CallShowDetail();
        }

        #endregion

        #region "Context Menu Events"

        /// <summary>
        /// Collects, as strings, the focused column's value in each selected row and raises
        /// IncludeExclude. The Tag of the clicked item decides include or exclude. Nothing is
        /// filtered here; the owner applies the filter.
        /// </summary>
        private void includeExclude_ItemClick(object sender, ItemClickEventArgs e)
        {
            IncludeExcludeFilterEventArgs iArgs = new IncludeExcludeFilterEventArgs
            {
                Include = (bool)e.Item.Tag
            };         
            GridColumn col = toadGridControl1.GridView.FocusedColumn;
            int[] selectedRows = toadGridControl1.GridView.GetSelectedRows();
            List<string> rowStr = (from row in selectedRows
                                   select Convert.ToString(toadGridControl1.GridView.GetRowCellValue(row, col))).ToList();
            iArgs.Values = rowStr;
            iArgs.Column = GetColumn(toadGridControl1.GridView.FocusedColumn);
            OnIncludeExclude(iArgs);
        }

        public event EventHandler<IncludeExcludeFilterEventArgs> IncludeExclude;

        protected virtual void OnIncludeExclude(IncludeExcludeFilterEventArgs e)
        {
            IncludeExclude?.Invoke(this, e);
        }

        /// <summary>
        /// Opens the grid's own filter editor on the focused column; the handlers in
        /// GridView_FilterEditorCreated supply its value lists.
        /// </summary>
        private void columnFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            toadGridControl1.GridView.ShowFilterEditor(toadGridControl1.GridView.FocusedColumn);
        }

        /// <summary>
        /// Remove existing filters 
        /// in the selected column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            IncludeExcludeFilterEventArgs iArgs = new IncludeExcludeFilterEventArgs
            {               
                Column = GetColumn(toadGridControl1.GridView.FocusedColumn)
            };
            OnRemoveFilter(iArgs);
        }

        private void filter_ItemClick(object sender, ItemClickEventArgs e)
        {           
            IncludeExcludeFilterEventArgs iArgs = new IncludeExcludeFilterEventArgs
            {                
                Column = GetColumn(toadGridControl1.GridView.FocusedColumn)
            };
            OnAddFilter(iArgs);
        }

        /// <summary>
        /// Rejects drops that would mix calculated and plain columns. With N non-calculated display
        /// columns, a calculated column must land at an index above N and a plain column at N or
        /// below. For example, with 3 plain columns, dropping a calculated column at index 2 is
        /// marked invalid. Group-panel drops and negative indexes pass unchecked.
        /// </summary>
        private void ResizeableToadGridControl_DragObjectOver(object sender, DragObjectOverEventArgs e)
        {
            ColumnPositionInfo info = e.DropInfo as ColumnPositionInfo;
            if (info == null || info.InGroupPanel || info.Index < 0)
            {
                return;
            }
            FactColumn column = GetColumn(e.DragObject as GridColumn);
            if (column == null)
            {
                return;
            }
            if ((column.CalcType == CalculationTypes.Calculated && info.Index <= DisplayColumns.FindAll(f => f.CalcType != CalculationTypes.Calculated).Count)
                || (column.CalcType != CalculationTypes.Calculated && info.Index > DisplayColumns.FindAll(f => f.CalcType != CalculationTypes.Calculated).Count))
            {
                e.DropInfo.Valid = false;
            }
        }

        /// <summary>
        /// Keeps DisplayColumns in the grid's order after the user moves a column: the fact column
        /// is moved to the list position equal to its new visible index, and its VisibleIndex is
        /// updated. Hidden columns (VisibleIndex -1) and columns without a fact column are ignored.
        /// The sender is cast as the moved GridColumn.
        /// </summary>
        private void GridView_ColumnChanged(object sender, EventArgs e)
        {
            GridColumn col = (GridColumn)sender;
            if (col.VisibleIndex < 0)
            {
                return;
            }
            FactColumn fc = GetColumn(col);
            if (fc == null)
            {
                return;
            }
            fc.VisibleIndex = Convert.ToInt16(col.VisibleIndex);
            DisplayColumns.Remove(fc);
            DisplayColumns.Insert(col.VisibleIndex, fc);
        }

        public event EventHandler<IncludeExcludeFilterEventArgs> AddFilter;

        protected virtual void OnAddFilter(IncludeExcludeFilterEventArgs e)
        {
            AddFilter?.Invoke(this, e);
        }

        public event EventHandler<IncludeExcludeFilterEventArgs> RemoveFilter;

        protected virtual void OnRemoveFilter(IncludeExcludeFilterEventArgs e)
        {
            RemoveFilter?.Invoke(this, e);
        }

        private void PCTOfTotal_Click(object sender, ItemClickEventArgs e)
        {
            CreatePercentCol(_gridBucket);
        }

        private void PctOfCol_Click(object sender, EventArgs e)
        {
            CreatePercentCol(_gridHitInfo?.Column);
        }

        /// <summary>
        /// Adds a calculated measure equal to 100*[col]/Sum([col]), built from the grid caption.
        /// For example, values 1 and 3 give 25 and 75. Percent columns themselves, shared-fact
        /// columns, and columns that already have a companion named FriendlyName + "_Percent Of
        /// Total" are skipped. The new column goes last, formatted to two decimals, and OnRefresh
        /// asks the owner to rebuild.
        /// </summary>
        private void CreatePercentCol(GridColumn gc)
        {
            if (gc == null)
            {
                return;
            }
            FactColumn fc = GetColumn(gc);
            if (fc == null)
            {
                return;
            }
            if (fc.IsPCTofTotal)
            {
                return;
            }
            FactColumn newColumn = new FactColumn { IsPCTofTotal = true };
            if (fc.ParentFactName == "Shared")
            {
                return;
            }
            FactColumn checkForPercentOfTotalFact = DisplayColumns.Find(delegate (FactColumn column)
            {
                return fc.FriendlyName + "_Percent Of Total" == column.Name;
            });
            if (checkForPercentOfTotalFact != null)
            {
                return;
            }
            newColumn.Name = newColumn.FriendlyName = fc.FriendlyName + "_Percent Of Total";
            newColumn.Properties.SourceExpression = newColumn.Expression = "100*[" + gc.GetCaption() + "]/Sum([" + gc.GetCaption() + "])";
            newColumn.IsCalcualtionUpdated = false;
            newColumn.IsCalculatedColumn = true;
            newColumn.ParentFactName = fc.ParentFactName;
            newColumn.ColumnType = Quest.Analytics.Model.Enums.ColumnType.Measure;
            newColumn.DataType = Quest.Analytics.Model.Enums.DataType.Float;
            newColumn.CalcType = CalculationTypes.Calculated;
            // The workbook catalog turns the friendly name into a valid internal name, so Workbook
            // must be set before this runs.
            newColumn.InternalName = Workbook.IMDDB.CatalogGetValidName(newColumn.FriendlyName);
            newColumn.DisplayProperties.Precision = 2;
            // Placed after all existing columns, e.g. index 4 when four columns are shown.
            newColumn.VisibleIndex = Convert.ToInt16(DisplayColumns.Count);
            if (!newColumn.DisplayProperties.ApplyFormatting)
            {
                newColumn.DisplayProperties.UseCommaSeparator = true;
            }

            newColumn.DisplayProperties.ApplyFormatting = true;
            newColumn.SampleData = "100";
            DisplayColumns.Add(newColumn);
            OnRefresh();
        }

        private void PCTOfTotalGraph_Click(object sender, ItemClickEventArgs e)
        {
            CreatePCTGraph(_gridBucket);
        }

        private void PctOfColGraph_Click(object sender, EventArgs e)
        {
            CreatePCTGraph(_gridHitInfo?.Column);
        }

        /// <summary>
        /// Works like CreatePercentCol, but the name ends in the localized "Percent of Total
        /// Graph". ResizeableToadGridControl_CustomDrawCell and the tooltip handler test FieldName
        /// for that text, draw those cells as bars and show the value as a tooltip. The enclosing
        /// condition skips shared-fact columns.
        /// </summary>
        private void CreatePCTGraph(GridColumn gc)
        {
            if (gc == null)
            {
                return;
            }
            FactColumn fc = GetColumn(gc);
            if (fc == null)
            {
                return;
            }
            if (fc.IsPCTofTotal)
            {
                return;
            }
            FactColumn newColumn = new FactColumn { IsPCTofTotal = true };
            if (fc.ParentFactName != "Shared")
            {
                FactColumn checkForPercentOfTotalGraphFact = DisplayColumns.Find(delegate (FactColumn column)
                {
                        return fc.FriendlyName
                        + "_"
                        + Global.GetString("Percent of Total Graph") == column.Name;
                });
                if (checkForPercentOfTotalGraphFact != null)
                {
                    return;
                }
                newColumn.Name = newColumn.FriendlyName = fc.FriendlyName + "_" + Global.GetString("Percent of Total Graph");
                newColumn.Properties.SourceExpression = newColumn.Expression = "100*[" + gc.GetCaption() + "]/Sum([" + gc.GetCaption() + "])";
                newColumn.IsCalcualtionUpdated = false;
                newColumn.IsCalculatedColumn = true;
                newColumn.ParentFactName = fc.ParentFactName;
                newColumn.ColumnType = Quest.Analytics.Model.Enums.ColumnType.Measure;
                newColumn.DataType = Quest.Analytics.Model.Enums.DataType.Float;
                newColumn.CalcType = CalculationTypes.Calculated;
                newColumn.InternalName = Workbook.IMDDB.CatalogGetValidName(newColumn.FriendlyName);
                newColumn.DisplayProperties.Precision = 2;
                newColumn.VisibleIndex = Convert.ToInt16(DisplayColumns.Count);
                if (!newColumn.DisplayProperties.ApplyFormatting)
                {
                    newColumn.DisplayProperties.UseCommaSeparator = true;
                }

                newColumn.DisplayProperties.ApplyFormatting = true;
                newColumn.SampleData = "100";
                DisplayColumns.Add(newColumn);
                OnRefresh();
            }
        }

        /// <summary>
        /// Opens the display-properties dialog on the fact column under the menu and raises
        /// OnRefresh after it closes, whatever its result.
        /// </summary>
        private void DisplayFormat_Click(object sender, EventArgs e)
        {
            if (_gridBucket == null)
            {
                return;
            }
            FactColumn fc = GetColumn(_gridBucket);
            using (ViewDisplayProperties vdp = new ViewDisplayProperties(fc))
            {
                vdp.ShowDialog();
            }
            OnRefresh();
        }

        /// <summary>
        /// Rewrites the expression of each percent-of-total column built from oldName so it refers
        /// to the column's current DisplayName, keeping SourceExpression and Expression equal. Only
        /// exact matches of the 100*[x]/Sum([x]) form are changed, so an edited percent expression
        /// is left alone.
        /// </summary>
        private void ReplacePctOfTotalCols(string oldName, FactColumn fc)
        {
            foreach (FactColumn column in DisplayColumns)
            {
                if (column.Expression == "100*[" +
                    oldName + "]/Sum([" + oldName + "])"
                    && column.IsPCTofTotal)
                {
                    column.Properties.SourceExpression
                      = column.Expression = "100*[" +
                      fc.DisplayName + "]/Sum([" + fc.DisplayName + "])";
                }
            }
        }

        /// <summary>
        /// Chooses which bar menu items show for the column under the mouse; detail grids get no
        /// menu at all. Include/Exclude appear only for non-aggregated columns. Aggregate, display
        /// format and percent items appear only for non-group-member columns that pass the
        /// data-type test, and percent items only for Float data. Calculated columns and "Count of
        /// rows" lose include/exclude and the aggregate menu.
        /// </summary>
        private void PopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsDetailGrid)
            {
                e.Cancel = true;
                return;
            }

            // Hit test at the current cursor position in the grid's client coordinates.
            // _gridBucket is set here so that the item handlers know which column to act on.
            GridHitInfo h = (GridHitInfo)toadGridControl1.GridView.CalcHitInfo(toadGridControl1.PointToClient(Control.MousePosition));
            _gridBucket = h.Column;
            ColumnAlias.Visibility = GetColumn(_gridBucket) != null ? BarItemVisibility.Always : BarItemVisibility.Never;

            if (_gridBucket != null)
            {
                var column = GetColumn(_gridBucket);
                if (column != null)
                {
                    RefreshRollupMenuItemsVisibility(column);

                    include.Visibility = exclude.Visibility = column.Aggregate == AggregateType.None ? BarItemVisibility.Always : BarItemVisibility.Never;
                    if (!column.IsGroupMember && (column.DataType != DataType.Date || column.DateViewOption == DateOptionView.None || column.DataType != DataType.Time || column.DateViewOption == DateOptionView.Custom))
                    {
                        _aggregateMenu.Visibility = BarItemVisibility.Always;
                        _aggregateMenu.SetAggregate(column);
                        DisplayFormat.Visibility = column.IsColumnHasDisplayFormat() ? BarItemVisibility.Always : BarItemVisibility.Never;
                        switch (column.DataType)
                        {
                            case DataType.Float:
                                PCTOfTotal.Visibility = BarItemVisibility.Always;
                                PCTOfTotalGraph.Visibility = BarItemVisibility.Always;
                                break;
                            default:
                                PCTOfTotal.Visibility = BarItemVisibility.Never;
                                PCTOfTotalGraph.Visibility = BarItemVisibility.Never;
                                break;
                        }

                        if (column.CalcType == CalculationTypes.Calculated)
                        {
                            PCTOfTotal.Visibility = BarItemVisibility.Never;
                            PCTOfTotalGraph.Visibility = BarItemVisibility.Never;
                            include.Visibility = exclude.Visibility = _aggregateMenu.Visibility = BarItemVisibility.Never;
                        }

                        if (column.FriendlyName.Equals("Count of rows"))
                        {
                            include.Visibility = exclude.Visibility = _aggregateMenu.Visibility = BarItemVisibility.Never;
                        }
                    }
                    else
                    {
                        _aggregateMenu.Visibility
                        = PCTOfTotal.Visibility
                        = PCTOfTotalGraph.Visibility
                        = DisplayFormat.Visibility = BarItemVisibility.Never;
                    }
                }
                else
                {
                    include.Visibility = exclude.Visibility = BarItemVisibility.Never;
                    _aggregateMenu.Visibility
                   = PCTOfTotal.Visibility
                   = PCTOfTotalGraph.Visibility
                   = DisplayFormat.Visibility = BarItemVisibility.Never;
                }
            }
            else
            {
                DisplayFormat.Visibility
                = include.Visibility = exclude.Visibility
                = _aggregateMenu.Visibility
                = PCTOfTotal.Visibility = PCTOfTotalGraph.Visibility = BarItemVisibility.Never;
                // With no column under the mouse, rollup entries follow the first display column;
                // with no columns they are hidden.
                if (DisplayColumns.Count == 0)
                {
                    editRollup.Visibility = createRollup.Visibility = BarItemVisibility.Never;
                }
                RefreshRollupMenuItemsVisibility(DisplayColumns.FirstOrDefault());
            }
        }

        /// <summary>
        /// Three cases. Calculated columns, and columns the browser does not find as root fact
        /// columns, get neither rollup entry. Grouped columns, or those with a calculated column
        /// registered under their GUID, get Edit. Any other column gets Create. A null column or a
        /// missing browser leaves the visibility from the previous popup unchanged.
        /// </summary>
        private void RefreshRollupMenuItemsVisibility(FactColumn fc)
        {
            if (fc == null)
            {
                return;
            }
            ToadDimensionalBrowser dim = GetToadDimensionalBrowser();
            if (dim == null)
            {
                return;
            }
            if (fc.CalcType == CalculationTypes.Calculated || !dim.FindRootFactColumn(fc))
            {
                editRollup.Visibility = BarItemVisibility.Never;
                createRollup.Visibility = BarItemVisibility.Never;
            }
            else if (fc.CalcType == CalculationTypes.Grouped || dim.FindCalculatedColumn(fc.GUID) != null)
            {
                editRollup.Visibility = BarItemVisibility.Always;
                createRollup.Visibility = BarItemVisibility.Never;
            }
            else
            {
                editRollup.Visibility = BarItemVisibility.Never;
                createRollup.Visibility = BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// Draws graph columns as a horizontal green bar instead of text. The bar starts at the
        /// cell's left edge, is two thirds of the row height thick, and spans value/100 of the cell
        /// width: in a 200-pixel cell, 40 draws 80 pixels. A negative value takes the second branch
        /// and is drawn rightwards with the same length, so -40 also draws 80 pixels. Zero draws
        /// nothing.
        /// </summary>
        private void ResizeableToadGridControl_CustomDrawCell(object sender, RowCellCustomDrawEventArgs args)
        {
            if (args.Column.FieldName.Contains("Percent of Total Graph"))
            {

                // The background is painted first because Handled below stops the default painting
                // of the cell.
                args.Appearance.DrawBackground(args.Graphics, args.Cache, args.Bounds);

                

                if (args.RowHandle >= 0 && args.Column != null)
                {

                    try
                    {
                        int boxwidth = args.Bounds.Height * 2 / 3;
                        double fillval = Convert.ToDouble(toadGridControl1.GridView.GetRowCellValue(args.RowHandle, args.Column));

                        int chartLeft = args.Bounds.Left;
                        int chartTop = args.Bounds.Height / 2 + args.Bounds.Top;
                        int chartwidth = args.Bounds.Width;

                        int chartRight = (int)(chartLeft + (chartwidth * (fillval / 100.0)));
                        if (chartRight > chartLeft)
                        {
                            args.Graphics.DrawLine(new Pen(Color.Green, boxwidth), chartLeft, chartTop, chartRight, chartTop);
                        }
                        else if (chartRight < chartLeft)
                        {
                            chartRight = (int)(chartLeft - (chartwidth * (fillval / 100.0)));
                            args.Graphics.DrawLine(new Pen(Color.Green, boxwidth), chartLeft, chartTop, chartRight, chartTop);
                        }
                    }

                    catch
                    {
                    }

                }
                args.Handled = true;
            }
        }

        /// <summary>
        /// A column dragged and released outside the grid's on-screen bounds is removed from the
        /// model through RemoveColumnFromTable, which also raises ClearCols and a refresh.
        /// </summary>
        private void ResizeableToadGridControl_DragObjectDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
        {
            GridColumn col;
            if ((col = e.DragObject as GridColumn) != null)
            {
                if (!toadGridControl1.GridControl
                    .RectangleToScreen(toadGridControl1.GridControl.Bounds).Contains(Control.MousePosition))
                {
                    RemoveColumnFromTable(GetColumn(col));
                }
            }
        }

        /// <summary>
        /// Stores the hit test so that header-menu handlers, which run later, know which column was
        /// clicked.
        /// </summary>
        private void ResizeableToadGridControl_MouseDown(object sender, MouseEventArgs e)
        {
            _gridHitInfo = ((GridView)toadGridControl1.GridView).CalcHitInfo(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Finds a built-in menu entry by comparing its caption with the active localizer's text
        /// for the id. Returns null when the item is absent or its caption differs.
        /// </summary>
        private DXMenuItem GetItemByStringId(DXPopupMenu menu, GridStringId id)
        {
            foreach (DXMenuItem rItem in menu.Items)
            {
                if (rItem.Caption == GridLocalizer.Active.GetLocalizedString(id))
                {
                    return rItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Extends the grid's own column-header menu; other menu types pass unchanged. The built-in
        /// Remove Column entry also gets a handler that removes the fact column from the model. The
        /// built-in filter-editor entry is renamed and moved to the end, and aggregate, percent,
        /// format, alias, rollup, calculated-column and detail entries are added.
        /// </summary>
        private void ResizeableToadGridControl_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (IsDetailGrid)
            {
                e.Allow = false;
                return;
            }

            // In order to rewrite the grid default popup menu's items
            // just check MenuType first, it seems to be a little simpler when we have tons of menu items
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                DevExpress.XtraGrid.Columns.GridColumn col = e.HitInfo.Column;
                _gridBucket = col;
                if (col == null)
                {
                    return;
                }
                FactColumn fc = GetColumn(col);

                // Aggregate, remove and percent entries are offered for non-date columns and for
                // date columns without a view option.
                if (fc.DataType != DataType.Date || fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None)
                {
                    if (fc.IsColumnHasAggregates())
                    {
                        DXSubMenuItem aggMenu = new DXSubMenuItem(Global.GetString("Aggregate Type"));
                        e.Menu.Items.Add(aggMenu);
                        aggMenu.FillAggregateBarItems(AggregateItemClick);
                        aggMenu.SetAggregate(fc);
                        aggMenu.BeginGroup = true;
                    }

                    DXMenuItem itemToChange = GetItemByStringId(e.Menu, GridStringId.MenuColumnRemoveColumn);

                    if (itemToChange != null)
                    {
                        // Adds this handler alongside whatever the built-in item already does on
                        // click.
                        itemToChange.Click += RemoveThisColumn_Click;
                    }

                    DXMenuItem itemPCTOfTotal = new DXMenuItem(Global.GetString("Percent of Total"))
                    {
                    };
                    itemPCTOfTotal.Click += PctOfCol_Click;
                    e.Menu.Items.Add(itemPCTOfTotal);

                    DXMenuItem itemPCTOfTotalGraph = new DXMenuItem(Global.GetString("Percent of Total Graph"))
                    {
                    };
                    itemPCTOfTotalGraph.Click += PctOfColGraph_Click;
                    e.Menu.Items.Add(itemPCTOfTotalGraph);
                }
                if (fc.IsColumnHasDisplayFormat())
                {
                    DXMenuItem itemDisplayFormat = new DXMenuItem(Global.GetString("Display Format"));
                    itemDisplayFormat.Click += DisplayFormat_Click;
                    e.Menu.Items.Add(itemDisplayFormat);
                }

                DevExpress.Utils.Menu.DXMenuCheckItem itemColumnAlias = new DXMenuCheckItem(Global.GetString("Column Alias"));

                e.Menu.Items.Add(itemColumnAlias);
                itemColumnAlias.Click += EditColumnName_Click;

                SetupRollupMenuItems(GetColumn(col), e.Menu);

                // Removing and re-adding the filter entry moves it to the end, after the alias and
                // rollup items; clearing BeginGroup keeps a separator from appearing before it.
                DXMenuItem itemFilter = GetItemByStringId(e.Menu, GridStringId.MenuColumnFilterEditor);
                if (itemFilter != null)
                {
                    // change Filter to column filter
                    itemFilter.Caption = Global.GetString("Column Filter");
                    e.Menu.Items.Remove(itemFilter);
                }
                if (itemFilter != null)
                {
                    itemFilter.BeginGroup =false;
                    e.Menu.Items.Add(itemFilter);
                }

                DXMenuItem itemAddCalcColumn = new DXMenuItem(Global.GetString("Add Calculated Column"));
                itemAddCalcColumn.Click += calcButton_Click;
                e.Menu.Items.Add(itemAddCalcColumn);

                DXMenuItem itemShowDetail = new DXMenuItem(Global.GetString("Show Details"));
                itemShowDetail.Click += DetailButton_Click;
                e.Menu.Items.Add(itemShowDetail);                   
            }
        }

        /// <summary>
        /// Applies the same three-case rule as RefreshRollupMenuItemsVisibility, but adds the
        /// shared Edit or Create item to the header menu instead of toggling bar items.
        /// </summary>
        private void SetupRollupMenuItems(FactColumn fc, GridViewMenu menu)
        {
            ToadDimensionalBrowser dim = GetToadDimensionalBrowser();
            if (dim == null)
            {
                return;
            }
            if (fc.CalcType == CalculationTypes.Calculated || !dim.FindRootFactColumn(fc))
            {
                return;
            }
            if (fc.CalcType == CalculationTypes.Grouped || dim.FindCalculatedColumn(fc.GUID) != null)
            {
                menu.Items.Add(miEditRollup);
            }
            else
            {
                menu.Items.Add(miCreateRollup);
            }
        }

        /// <summary>
        /// Raises RemoveFilter for the column under the last grid mouse-down; the owner does the
        /// removal.
        /// </summary>
        private void RemoveFilter_Click(object sender, EventArgs e)
        {
            if (_gridHitInfo == null)
            {
                return;
            }
            OnRemoveFilter(new IncludeExcludeFilterEventArgs
            {
                Column = GetColumn(_gridHitInfo.Column)
            });
        }

        /// <summary>
        /// Raises AddFilter for the column under the last grid mouse-down; the owner builds the
        /// filter.
        /// </summary>
        private void Filter_Click(object sender, EventArgs e)
        {
            if (_gridHitInfo == null)
            {
                return;
            }
            OnAddFilter(new IncludeExcludeFilterEventArgs
            {
                Column = GetColumn(_gridHitInfo.Column)
            });
        }

        /// <summary>
        /// Runs from the built-in Remove Column entry and removes the clicked column from the model
        /// as well.
        /// </summary>
        private void RemoveThisColumn_Click(object sender, EventArgs e)
        {
            if (_gridHitInfo != null)
            {
                RemoveColumnFromTable(GetColumn(_gridHitInfo.Column));
            }
        }

        /// <summary>
        /// Removal is worked out with the owner. ClearCols is raised first, and handlers may fill
        /// AdditionalObjectsToRemove. For each such FactColumn, the first display column with the
        /// same FriendlyName is removed. Then the column itself is removed if present, and
        /// OnRefresh asks for a rebuild. With a null fc, the log call fails inside the try, the
        /// event and dependent removals still run, and no refresh follows.
        /// </summary>
        private void RemoveColumnFromTable(FactColumn fc)
        {
            try
            {
                DebugLogging.Info("DimensionalViewer", "Remove Column " + fc.Name);
            }
            catch
            {
            }
            ClearColsEventArgs args = new ClearColsEventArgs
            {
                RemovedObject = fc
            };
            OnClearCols(args);

            if (args.AdditionalObjectsToRemove != null && args.AdditionalObjectsToRemove.Count > 0)
            {
                foreach (var additionalObject in args.AdditionalObjectsToRemove)
                {
                    FactColumn additionalCol = additionalObject as FactColumn;

                    FactColumn removeCol = null;

                    foreach (FactColumn col in DisplayColumns)
                    {
                        if (additionalCol?.FriendlyName == col.FriendlyName)
                        {
                            removeCol = col;
                            break;
                        }
                    }
                    if (removeCol != null)
                        DisplayColumns.Remove(removeCol);

                }
            }

            if (fc == null)
            {
                return;
            }
            if (DisplayColumns.Contains(fc))
            {
                DisplayColumns.Remove(fc);
            }
            OnRefresh();
        }

        private void toadGridControl1_MouseClick(object sender, MouseEventArgs e)
        {
            BringToFront();
        }

        /// <summary>
        /// Payload for the include/exclude and add/remove filter events; Values is filled only for
        /// include/exclude.
        /// </summary>
        public class IncludeExcludeFilterEventArgs : EventArgs
        {
            public bool Include { get; set; }
            public List<string> Values { get; set; }
            public FactColumn Column { get; set; }
        }

        /// <summary>
        /// RemovedObject is the column being removed; ClearCols handlers may set
        /// AdditionalObjectsToRemove to columns that must go with it.
        /// </summary>
        public class ClearColsEventArgs : EventArgs
        {
            public object RemovedObject { get; set; }
            public List<object> AdditionalObjectsToRemove { get; set; }
        }

        public event System.EventHandler<ClearColsEventArgs> ClearCols;

        protected virtual void OnClearCols(ClearColsEventArgs e)
        {
            ClearCols?.Invoke(this, e);
        }
        #endregion

        public ToadGridControl Grid => toadGridControl1;

        #region "Overrides and Properties"
        public FastTable GetFastTableForExport()
        {
            return toadGridControl1.GetFastTableForExport();
        }

        /// <summary>
        /// Returns Header when set; otherwise the comma-joined InternalNames of all display
        /// columns, e.g. columns A and B give "A,B".
        /// </summary>
        public string NameForExport => string.IsNullOrEmpty(Header) ? string.Join(",", AllColumns.Select(col => col.InternalName)) : Header;

        public bool VisibleCloseButton
        {
            get { return simpleButton1.Visible; }
            set
            {
                simpleButton1.Visible = value;
            }
        }

        /// <summary>
        /// When false, OnMouseMove returns at once, so there is no dragging and no resize cursor;
        /// the constructor sets it to true.
        /// </summary>
        public bool CanMove
        {
            get;
            set;
        }

        /// <summary>
        /// When true, both the bar context menu and the column-header menu are suppressed.
        /// </summary>
        public bool IsDetailGrid
        {
            get;
            set;
        }

        /// <summary>
        /// The label holds the placeholder when no header is set, so the getter maps that back to
        /// an empty string; a header whose text equals the placeholder also reads as empty. Null or
        /// whitespace-only values reset the label to the placeholder and the editor to empty.
        /// </summary>
        public string Header
        {
            get { string hl = headerlbl.Text; return hl == GetDefaultHeaderText() ? string.Empty : hl; }

            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    headerlbl.Text = GetDefaultHeaderText();
                    headerEdit.EditValue = string.Empty;
                }
                else
                {
                    headerlbl.Text = value;
                    headerEdit.EditValue = value;
                }
            }
        }

        public int Index { get; set; }

        /// <summary>
        /// Stores a group-panel state and per-column group indexes to apply on the next DataSource
        /// assignment. Without this call, the setter keeps the grid's current grouping.
        /// </summary>
        public void SetGroupPanel(bool onOrOff, Dictionary<string, int> settings)
        {
            _groupPanel = onOrOff;
            _groupPanelSettings = settings;
            _setGroupPanel = true;
        }

        /// <summary>
        /// Stores footer visibility and per-column summary names to apply on the next DataSource
        /// assignment, in the same way.
        /// </summary>
        public void SetSummaryPanel(bool onOrOff, Dictionary<string, string> settings)
        {
            _summaryPanel = onOrOff;
            _setSummaryPanel = true;
            _summaryPanelSettings = settings;
        }

        public void SetSortRules(Dictionary<string, DevExpress.Data.ColumnSortOrder> sortRules)
        {
            _sortRules = sortRules;
            _setSortRules = true;
        }

        /// <summary>
        /// Maps each grid column's FieldName to its current sort order; Dictionary.Add throws if
        /// two columns share a FieldName.
        /// </summary>
        public Dictionary<string, DevExpress.Data.ColumnSortOrder> GetSortRules()
        {
            Dictionary<string, DevExpress.Data.ColumnSortOrder> result = new Dictionary<string, DevExpress.Data.ColumnSortOrder>();
            foreach (GridColumn col in toadGridControl1.GridView.Columns)
            {
                result.Add(col.FieldName, col.SortOrder);
            }
            return result;
        }

        public bool GetGroupPanel()
        {
            return ((GridView)toadGridControl1.GridView).OptionsView.ShowGroupPanel;
        }

        /// <summary>
        /// Reads grid columns, so the call is marshalled through Global.Invoke when made from
        /// another thread.
        /// </summary>
        public Dictionary<string, int> GetGroupPanelSettings()
        {
            return Global.InvokeRequired
                ? Global.Invoke(new Func<Dictionary<string, int>>(GetGroupPanelSettingsInternal))
                : GetGroupPanelSettingsInternal();
        }

        /// <summary>
        /// Maps each FieldName to its GroupIndex, where -1 means the column is not grouped.
        /// </summary>
        private Dictionary<string, int> GetGroupPanelSettingsInternal()
        {
            Dictionary<string, int> result = ((GridView)toadGridControl1.GridView).Columns.ToDictionary(col => col.FieldName, col => col.GroupIndex);
            return result;
        }

        public bool GetSummaryPanel()
        {
            return ((GridView)toadGridControl1.GridView).OptionsView.ShowFooter;
        }

        public Dictionary<string, string> GetSummaryPanelSettings()
        {
            return Global.InvokeRequired
                ? Global.Invoke(new Func<Dictionary<string, string>>(GetSummaryPanelSettingsInternal))
                : GetSummaryPanelSettingsInternal();

        }

        /// <summary>
        /// The summary item's Tag holds the chosen summary name; an empty string stands for none.
        /// </summary>
        private Dictionary<string, string> GetSummaryPanelSettingsInternal()
        {
            Dictionary<string, string> result = ((GridView)toadGridControl1.GridView).Columns.ToDictionary(col => col.FieldName,
              col => col.SummaryItem.Tag?.ToString() ?? string.Empty);
            return result;
        }


        /// <summary>
        /// Rebinding sequence. VisibleIndex values are first renumbered in list order. Sort,
        /// grouping and footer settings are then read from the grid unless the Set methods supplied
        /// them, in which case those are used once. Columns and the evaluator cache are cleared,
        /// the table is bound, unbound calculated columns are added and columns are matched to fact
        /// columns. The saved settings are reapplied inside BeginSort/EndSort so the view sorts
        /// once.
        /// </summary>
        public FastTable DataSource
        {
            set
            {
                // Numbering starts at 1, so three columns become 1, 2 and 3.
                short index = 0;
                foreach (FactColumn fc in DisplayColumns)
                {
                    fc.VisibleIndex = ++index;
                }

                // The current state must be captured here, before Columns.Clear below discards the
                // columns that hold it.
                if (!_setSortRules)
                {
                    _sortRules = GetSortRules();
                }
                else
                {
                    _setSortRules = false;
                }

                if (!_setGroupPanel)
                {
                    _groupPanel = GetGroupPanel();
                    _groupPanelSettings = GetGroupPanelSettings();
                }
                else
                {
                    _setGroupPanel = false;
                }

                if (!_setSummaryPanel)
                {
                    _summaryPanel = GetSummaryPanel();
                    _summaryPanelSettings = GetSummaryPanelSettings();
                }
                else
                {
                    _setSummaryPanel = false;
                }

                _evalmap.Clear();

                // With no columns left, the grid builds fresh columns from the new table when
                // DataSource is assigned.
                toadGridControl1.GridView.Columns.Clear();
                toadGridControl1.DataSource = value;

                toadGridControl1.GridView.OptionsFind.AllowFindPanel = false;
                toadGridControl1.GridView.OptionsFind.ShowFindButton = true;
                toadGridControl1.GridView.OptionsFind.ClearFindOnClose = true;

                SetInteralCalcCols();
                ApplyDisplayFormatting();
                toadGridControl1.SetupGroupPanel(_groupPanel);
                toadGridControl1.SetupSummaryPanel(_summaryPanel);

                toadGridControl1.GridView.BeginSort();

                ((GridView)toadGridControl1.GridView).ClearGrouping();
                foreach (GridColumn c in toadGridControl1.GridView.Columns)
                {
                    if (_sortRules.ContainsKey(c.FieldName))
                    {
                        c.SortOrder = _sortRules[c.FieldName];
                    }
                    // A group index of 0 or more groups the column and hides it from the visible
                    // columns; -1 leaves it ungrouped.
                    if (_groupPanelSettings.ContainsKey(c.FieldName))
                    {
                        c.GroupIndex = _groupPanelSettings[c.FieldName];
                        if (c.GroupIndex > -1)
                        {
                            c.Visible = false;
                        }
                    }
                    // A stored summary name turns on a custom summary whose text is the name plus
                    // "={0}", e.g. "Total={0}"; the name is kept in Tag so GetSummaryPanelSettings
                    // can read it back.
                    if (_summaryPanelSettings.ContainsKey(c.FieldName) && !string.IsNullOrEmpty(_summaryPanelSettings[c.FieldName]))
                    {
                        c.SummaryItem.Tag = _summaryPanelSettings[c.FieldName];
                        c.SummaryItem.DisplayFormat = _summaryPanelSettings[c.FieldName] + "={0}";
                        c.SummaryItem.SummaryType = SummaryItemType.Custom;
                    }
                }

                foreach (GridColumn c in toadGridControl1.GridView.Columns)
                {
                    // Header filter dropdowns show a checked list of values for every column.
                    c.OptionsFilter.FilterPopupMode = FilterPopupMode.CheckedList;
                }

                toadGridControl1.GridView.EndSort();
            }
        }

        /// <summary>
        /// Calculated fact columns have no field in the bound table, so each becomes an unbound
        /// grid column appended after the existing ones in VisibleIndex order. FieldName is set to
        /// FriendlyName, and Tag links back to the fact column for
        /// GridView_CustomUnboundColumnData. The fact column's VisibleIndex is overwritten with its
        /// grid position in both branches. Date and Time use String unbound type because the
        /// evaluator's results are turned into formatted text.
        /// </summary>
        private void SetInteralCalcCols()
        {
            if (DisplayColumns.Count == 0)
            {
                return;
            }

            List<FactColumn> calcCols = DisplayColumns.FindAll(delegate (FactColumn fc) { return fc.CalcType == CalculationTypes.Calculated; });
            // create internal column
            foreach (FactColumn fc in calcCols.OrderBy(f => f.VisibleIndex))
            {
                GridColumn col = new GridColumn
                {
                    VisibleIndex = toadGridControl1.GridView.Columns.Count
                };
                if (fc.VisibleIndex == -1)
                {
                    col.VisibleIndex = toadGridControl1.GridView.Columns.Count;
                    fc.VisibleIndex = Convert.ToInt16(col.VisibleIndex);
                }
                else
                {
                    fc.VisibleIndex = Convert.ToInt16(col.VisibleIndex);
                }
                toadGridControl1.GridView.Columns.Add(col);
                col.Name = fc.FriendlyName;
                col.FieldName = fc.FriendlyName;
                col.Caption = !string.IsNullOrEmpty(fc.EditableName) ? fc.EditableName : col.FieldName;
                // DataType
                switch (fc.DataType)
                {
                    case DataType.Date:
                    case DataType.Time:
                        col.UnboundType = DevExpress.Data.UnboundColumnType.String;
                        break;
                    case DataType.Float:
                        col.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
                        break;
                    case DataType.Text:
                        col.UnboundType = DevExpress.Data.UnboundColumnType.String;
                        break;
                    default:
                        col.UnboundType = DevExpress.Data.UnboundColumnType.Object;
                        break;
                }

                col.Visible = true;
                col.Tag = fc;
                // A stored width of 0 falls back to minWidth (75 pixels).
                col.Width = fc.VisibleWidth == 0 ? minWidth : fc.VisibleWidth;
                col.AppearanceHeader.Options.UseBackColor = true;
                col.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
                // Calculated columns get a pale yellow cell background with black text, setting
                // them apart from bound columns.
                col.AppearanceCell.BackColor = System.Drawing.Color.LemonChiffon;
                col.AppearanceCell.ForeColor = System.Drawing.Color.Black;
            }
        }

        #endregion

        #region "Public Interface Definition"
        /// <summary>
        /// Same list instance as DisplayColumns.
        /// </summary>
        public MirandaList<FactColumn> AllColumns => DisplayColumns;

        /// <summary>
        /// Duplicate test used by AddColumn: a column counts as present when another has the same
        /// aggregate and FriendlyName.
        /// </summary>
        public bool DoesColumnExist(FactColumn col)
        {
            foreach (var fact in AllColumns)
            {
                if (fact.Aggregate == col.Aggregate && fact.FriendlyName == col.FriendlyName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Links grid columns back to fact columns. It runs only when the counts match, which holds
        /// once the unbound columns have been added. Each fact column is matched to the first grid
        /// column whose caption equals its DisplayName, or its FriendlyName for percent and
        /// calculated columns. Updates are batched between BeginUpdate and EndUpdate, and the
        /// finally block releases the batch even if a binding throws.
        /// </summary>
        public void ApplyDisplayFormatting()
        {
            var allCols = AllColumns;
            if (allCols.Count == Grid.GridView.Columns.Count)
            {
                Grid.GridView.BeginUpdate();

                try
                {
                    foreach (var col in allCols)
                    {
                        for (int j = 0; j < Grid.GridView.Columns.Count; j++)
                            if (Grid.GridView.Columns[j].GetCaption() == col.DisplayName
                            || ((col.IsPCTofTotal || col.CalcType == CalculationTypes.Calculated) && Grid.GridView.Columns[j].GetCaption() == col.FriendlyName))
                            {
                                BindDisplayPropertiesToFactColumn(Grid.GridView.Columns[j], col);
                                break;
                            }
                    }
                }
                finally
                {
                    Grid.GridView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Tag is what GetColumn reads everywhere, and the grid column takes its position from the
        /// fact column. Plain dates and custom-view times get the custom date formatter, Float and
        /// Number the custom number formatter, each built from the column's display properties.
        /// Every other type shows raw values.
        /// </summary>
        private void BindDisplayPropertiesToFactColumn(GridColumn col, FactColumn fc)
        {
            col.Tag = fc;
            col.VisibleIndex = (int)fc.VisibleIndex;

            // Date GridColumn just use our custom date formatter
            if (fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None
                || (fc.DataType == DataType.Time && fc.DateViewOption == DateOptionView.Custom)
                )
            {
                col.DisplayFormat.Format = new CustomDateFormatter(fc.DisplayProperties);

                col.DisplayFormat.FormatType = FormatType.Custom;
            }
            //  Numeric
            else if (fc.DataType == DataType.Float || fc.DataType == DataType.Number)
            {
                col.DisplayFormat.Format = new CustomNumberFormatter(fc.DisplayProperties);
                col.DisplayFormat.FormatType = FormatType.Custom;
            }
            // Text or Null Value
            else
            {
                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
                col.DisplayFormat.FormatString = string.Empty;
            }
        }

        #endregion

        #region "Mouse code for resize and drag"
        /// <summary>
        /// Starts a move or a resize. It records the screen position and the current bounds,
        /// captures the mouse so move events keep arriving once the pointer leaves the control, and
        /// brings the panel to the front. The _resizeCorner chosen while hovering decides which of
        /// the two happens.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mouseDownPoint = Control.MousePosition;
            _dragStartPoint = Location;
            _dragStartSize = Size;
            Capture = true;
            _dragging = true;
            Focus();
            BringToFront();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Outside a drag, losing focus releases capture and clears the hover corner.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            if (!_dragging)
            {
                Capture = false;
                _resizeCorner = ResizeCornerEnum.None;
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// While dragging, the offset from the mouse-down point is applied to the starting bounds.
        /// With no corner set the control moves. Bottom and right edges grow by the offset. Top and
        /// left edges shrink by it and shift Top or Left so the opposite edge stays put: with
        /// height 300 at Y 100, dragging the top up 20 gives height 320 and Top 80. Sizes clamp at
        /// 75, so a downward drag of 250 gives height 75 and Top 325.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!CanMove)
            {
                return;
            }
            Point mousePos = Control.MousePosition;
            if (_dragging)
            {
                int deltaX = (Control.MousePosition.X - _mouseDownPoint.X);
                int deltaY = (Control.MousePosition.Y - _mouseDownPoint.Y);
                if (_resizeCorner == ResizeCornerEnum.None)
                {
                    Point p = _dragStartPoint;
                    p.X = p.X + deltaX;
                    p.Y = p.Y + deltaY;
                    Location = p;
                }
                else
                {
                    if ((_resizeCorner & ResizeCornerEnum.Bottom) != 0)
                    {
                        Height
                        = MinHeight(
                            deltaY + _dragStartSize.Height);
                    }
                    else if ((_resizeCorner & ResizeCornerEnum.Top) != 0)
                    {
                        Height
                        = MinHeight(
                            _dragStartSize.Height - deltaY);
                        Top = _dragStartPoint.Y + _dragStartSize.Height - Height;
                    }

                    if ((_resizeCorner & ResizeCornerEnum.Right) != 0)
                    {
                        Width
                = MinWidth(
                  deltaX + _dragStartSize.Width);
                    }
                    else if ((_resizeCorner & ResizeCornerEnum.Left) != 0)
                    {
                        Width
                        = MinWidth(
                          _dragStartSize.Width - deltaX);
                        Left = _dragStartPoint.X + _dragStartSize.Width - Width;
                    }
                }
                // Modified is raised on every move event during a drag, not only when the drag
                // ends.
                OnModified();
                Invalidate();
            }
            else
            {
                // Hover handling: the pointer is in the border zone when it lies outside the
                // rectangle inset by 4 pixels but no more than borderWidth beyond the edges.
                // Within resizeCornerSize of a side the zone becomes a corner, with a diagonal
                // cursor. Capture is taken so the edge stays tracked; inside the inset the cursor
                // becomes a hand and capture is released.
                mousePos = PointToClient(mousePos);
                Rectangle r
                  = new Rectangle(
                    4,
                    4,
                    Width - 8,
                    Height - 8);
                if (!r.Contains(mousePos)
                    && !IsMouseOutsideBorders(mousePos, Size, borderWidth))
                {
                    Capture = true;
                    if (mousePos.X <= resizeCornerSize)
                    {
                        if (mousePos.Y <= resizeCornerSize)
                        {
                            Cursor = Cursors.SizeNWSE;
                            _resizeCorner = ResizeCornerEnum.Top | ResizeCornerEnum.Left;
                        }
                        else if (mousePos.Y >= (Height - resizeCornerSize))
                        {
                            Cursor = Cursors.SizeNESW;
                            _resizeCorner = ResizeCornerEnum.Left | ResizeCornerEnum.Bottom;
                        }
                        else
                        {
                            Cursor = Cursors.SizeWE;
                            _resizeCorner = ResizeCornerEnum.Left;
                        }
                    }
                    else if (mousePos.X >= (Width - resizeCornerSize))
                    {
                        if (mousePos.Y <= resizeCornerSize)
                        {
                            _resizeCorner = ResizeCornerEnum.Top | ResizeCornerEnum.Right;
                            Cursor = Cursors.SizeNESW;
                        }
                        else if (mousePos.Y >= (Height - resizeCornerSize))
                        {
                            _resizeCorner = ResizeCornerEnum.Right | ResizeCornerEnum.Bottom;
                            Cursor = Cursors.SizeNWSE;
                        }
                        else
                        {
                            _resizeCorner = ResizeCornerEnum.Right;
                            Cursor = Cursors.SizeWE;
                        }
                    }
                    else if (mousePos.Y <= resizeCornerSize)
                    {
                        _resizeCorner = ResizeCornerEnum.Top;
                        Cursor = Cursors.SizeNS;
                    }
                    else
                    {
                        _resizeCorner = ResizeCornerEnum.Bottom;
                        Cursor = Cursors.SizeNS;

                    }
                }
                else
                {
                    _resizeCorner = ResizeCornerEnum.None;
                    Cursor = Cursors.Hand;
                    Capture = false;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// True when the point lies more than borderWidth pixels outside the window rectangle on
        /// any side. With width 200 and borderWidth 2, X 203 is outside and X 202 is not.
        /// </summary>
        private bool IsMouseOutsideBorders(Point mousePoint, Size windowSize, int borderWidth)
        {
            if (mousePoint.X < -borderWidth)
            {
                return true;
            }
            if (mousePoint.Y < -borderWidth)
            {
                return true;
            }
            if (mousePoint.X > windowSize.Width + borderWidth)
            {
                return true;
            }
            if (mousePoint.Y > windowSize.Height + borderWidth)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clamps a requested size to at least minHeight, e.g. 50 becomes 75 and 120 stays 120.
        /// </summary>
        private int MinHeight(int size)
        {
            if (size < minHeight)
            {
                return minHeight;
            }
            return size;
        }

        private int MinWidth(int size)
        {
            if (size < minWidth)
            {
                return minWidth;
            }
            return size;
        }

        /// <summary>
        /// Bit flags that combine into corners, e.g. Top|Left is 3 and Right|Bottom is 12;
        /// OnMouseMove tests each bit with &amp;.
        /// </summary>
        [Flags()]
        private enum ResizeCornerEnum : int
        {
            None = 0,
            Top = 1,
            Left = 2,
            Right = 4,
            Bottom = 8
        }

        private void ResizeableToadGridControl_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        /// <summary>
        /// Ends any move or resize and releases the mouse.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Capture = false;
            _dragging = false;
            base.OnMouseUp(e);
        }

        #endregion
        #region "Events"
        // "Modified" = changes to the content of this dialog has occured. 
        public event System.EventHandler Modified;

        /// <summary>
        /// Raised for changes the owner may store: moves and resizes, header edits, closing,
        /// calculated columns and aliases.
        /// </summary>
        protected virtual void OnModified()
        {
            Modified?.Invoke(this, EventArgs.Empty);
        }

        public event System.EventHandler RefreshCustom;

        /// <summary>
        /// Asks the owner, through RefreshCustom, to rebuild this grid's data; nothing is
        /// recomputed here.
        /// </summary>
        protected virtual void OnRefresh()
        {
            RefreshCustom?.Invoke(this, EventArgs.Empty);

        }

        public void TriggerRefresh()
        {
            OnRefresh();
        }
        #endregion
        #region "Header and Columns"
        /// <summary>
        /// Close button. Modified is raised while the control is still in its parent. The control
        /// then detaches itself, drops the Modified and RefreshCustom subscriptions so the owner
        /// gets no more callbacks, and disposes itself.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            OnModified();
            Parent.Controls.Remove(this);
            Modified = null;
            RefreshCustom = null;
            Dispose();
        }

        /// <summary>
        /// Toggles the grid's find panel.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            if (toadGridControl1.GridView.IsFindPanelVisible)
            {
                toadGridControl1.GridView.HideFindPanel();
                return;
            }
            toadGridControl1.GridView.ShowFindPanel();
        }

        /// <summary>
        /// Swaps the label for the text box so the header can be typed; headerEdit_Leave swaps them
        /// back.
        /// </summary>
        private void headerlbl_DoubleClick(object sender, EventArgs e)
        {
            headerlbl.Visible = false;
            headerEdit.Visible = true;
            headerEdit.Focus();
        }

        private void headerEdit_Leave(object sender, EventArgs e)
        {
            headerEdit.Visible = false;
            headerlbl.Visible = true;
        }

        /// <summary>
        /// Copies each edit into the label and marks the control modified. Clearing the text leaves
        /// the label empty instead of showing the placeholder until Header is set again.
        /// </summary>
        private void headerEdit_EditValueChanged(object sender, EventArgs e)
        {
            headerlbl.Text = (string)headerEdit.EditValue;
            OnModified();
        }

        /// <summary>
        /// A left double-click opens the header editor. Any other press starts a move or resize,
        /// which is how the caption, header and layout areas act as drag handles;
        /// InitializeComponent routes their mouse events here.
        /// </summary>
        private void headerlbl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                headerlbl.Visible = false;
                headerEdit.Visible = true;
                headerEdit.Focus();
            }
            else
            {
                OnMouseDown(e);
            }
        }

        private void headerlbl_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        private void headerlbl_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void headerlbl_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            toadGridControl1.PressGroupPanel();
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            toadGridControl1.PressFooterPanel();
        }

        /// <summary>
        /// Appends the column unless one with the same aggregate and FriendlyName exists, in which
        /// case it returns false; force skips that check. VisibleIndex becomes the old count, e.g.
        /// 0 for the first column. No refresh is raised.
        /// </summary>
        public bool AddColumn(FactColumn col, bool force = false)
        {
            if (!force && DoesColumnExist(col))
            {
                return false;
            }
            col.VisibleIndex = Convert.ToInt16(DisplayColumns.Count);
            DisplayColumns.Add(col);
            return true;
        }

        public void RemoveColumn(FactColumn fc)
        {
            RemoveColumn(fc.DisplayName, null);
        }

        /// <summary>
        /// Finds the first column whose DisplayName matches. A replacement is inserted at that
        /// position before the old column is removed, so it takes its place: [A,B,C] with B
        /// replaced by X becomes [A,X,B,C] and then [A,X,C]. Returns false, with no change, when
        /// nothing matches.
        /// </summary>
        public bool RemoveColumn(string displayName, FactColumn replacement)
        {
            FactColumn fc = null;
            int index = 0;
            foreach (FactColumn column in DisplayColumns)
            {
                if (displayName == column.DisplayName)
                {
                    fc = column;
                    break;
                }
                index++;
            }

            if (fc != null)
            {
                if (replacement != null)
                {
                    DisplayColumns.Insert(index, replacement);
                }

                DisplayColumns.Remove(fc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies each non-calculated column for the expression editor and for expression
        /// substitution. FriendlyName is set to the DisplayName so expressions refer to columns by
        /// their shown names. SampleData gives the editor a value of the right shape for each data
        /// type and date view; other types keep what the copy constructor set.
        /// </summary>
        private MirandaList<FactColumn> GetFactColumnsForCalculation()
        {
            MirandaList<FactColumn> myList = new MirandaList<FactColumn>();
            foreach (FactColumn column in AllColumns)
            {
                if (column.CalcType != CalculationTypes.Calculated)
                {
                    FactColumn copy = new FactColumn(column)
                    {
                        Name = column.Name,
                        InternalName = column.InternalName,
                        FriendlyName = column.DisplayName,
                        DataType = column.DataType,
                        Aggregate = column.Aggregate,

                        Expression = column.Expression
                    };
                    switch (copy.DataType)
                    {
                        case DataType.Text:
                            copy.SampleData = "SampleData";
                            break;
                        case DataType.Float:
                            copy.SampleData = "100";
                            break;
                        case DataType.Date:
                            switch (column.DateViewOption)
                            {
                                case DateOptionView.None:
                                    copy.SampleData = "11/11/2011 12:00:00 PM";
                                    break;
                                case DateOptionView.YearMonthNumber:
                                case DateOptionView.YearMonthString:
                                    copy.SampleData = "SampleData";
                                    break;
                                default:
                                    copy.SampleData = "100";
                                    break;
                            }
                            break;
                        case DataType.Time:
                            switch (column.DateViewOption)
                            {
                                case DateOptionView.Custom:
                                    copy.SampleData = "12:00:00 PM";
                                    break;
                                default:
                                    copy.SampleData = "100";
                                    break;
                            }
                            break;
                    }
                    myList.Add(copy);
                }
            }
            return myList;
        }

        /// <summary>
        /// Opens the expression editor with copies of the plain columns, the existing calculated
        /// columns (except date or time ones with a view option) and the owner's global calculated
        /// columns. New or edited columns arrive through editor_calculation_Done while the dialog
        /// is open. On OK for a non-global edit the grid is rebound to its current data. Modified
        /// and RefreshData run however the dialog closes.
        /// </summary>
        private void calcButton_Click(object sender, EventArgs e)
        {
            List<FactColumn> unGridCols = new List<FactColumn>();
            foreach (FactColumn column in DisplayColumns)
            {
                if (column.CalcType == CalculationTypes.Calculated)
                {
                    if (!(column.DataType == DataType.Date && column.DateViewOption != DateOptionView.None) && !(column.DataType == DataType.Time && column.DateViewOption != DateOptionView.Custom))
                    {
                        unGridCols.Add(column);
                    }
                }
            }
            List<FactColumn> glblCol = _parent?.GetGlobalCalcCols() ?? new List<FactColumn>();
            MirandaList<FactColumn> myList = GetFactColumnsForCalculation();
            using (ExpressionEditor editor
                = new ExpressionEditor(myList,
                Workbook,
                unGridCols,
                glblCol,
                true))
            {
                editor.DimensionalView = this;
                // The editor gets the friendly name of the first data set in the workbook's data
                // sheet.
                editor.DatasetsInview = new List<string> { Workbook.DataSheet.DataSets.Keys.First().FriendlyName };
                editor.ExpContext = ExpressionContext.Grid;
                editor.unboundcolumns = DisplayColumns.FindAll(f => f.CalcType == CalculationTypes.Calculated);
                editor.calculation_Done += editor_calculation_Done;
                editor.EnableNameTextBox();

                DialogResult result = editor.ShowDialog(this);

                if (result == System.Windows.Forms.DialogResult.OK && editor.EditType != EditType.Global)
                {
                    toadGridControl1.GridView.Columns.Clear();
                    // Assigning the same source again after clearing the columns makes the grid
                    // regenerate its bound columns before the unbound ones are added again.
                    toadGridControl1.DataSource = toadGridControl1.DataSource;

                    toadGridControl1.GridView.OptionsFind.AllowFindPanel = false;
                    toadGridControl1.GridView.OptionsFind.ShowFindButton = true;
                    toadGridControl1.GridView.OptionsFind.ClearFindOnClose = true;


                    SetInteralCalcCols();
                    ApplyDisplayFormatting();
                }
            }

            OnModified();
            toadGridControl1.GridView.RefreshData();


        }
        /// <summary>
        /// Computes a value for an unbound calculated column, one call per cell. The bound table is
        /// converted to a DataTable, and the expression is expanded by
        /// GetNestedExpressionForGridColumn. An expression with aggregate functions gets an
        /// evaluator that holds the whole table, cached in _evalmap; a row-only expression gets a
        /// fresh evaluator on each call. Float results become doubles and Date and Time results
        /// invariant-culture strings. Any failure yields the Float null value or an empty string.
        /// </summary>
        private void GridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (!e.IsGetData)
            {
                return;
            }
            DataTable dt
              = ((FastTable)toadGridControl1.DataSource).GetDataTable(new SystemDatatypeConversion());
            FactColumn fc = GetColumn(e.Column);
            if (fc != null)
                if (toadGridControl1.DataSource != null
                  && ((FastTable)toadGridControl1.DataSource).Rows.Count > 0
                  && DisplayColumns.Count > 0)
                {
                    try
                    {
                        ExpressionEvaluator eval;
                        bool rowEval = false;
                        if (!_evalmap.ContainsKey(fc))
                        {
                            eval = new ExpressionEvaluator(ExpressionContext.Grid);
                            fc.NestedCalculationExpression = GetNestedExpressionForGridColumn(fc);
                            if (fc.NestedCalculationExpression.ContainsAggregateFunctions())
                            {
                                eval.AllData = dt;
                                eval.SetExpression(fc.NestedCalculationExpression, Workbook.IMDDB);
                                _evalmap[fc] = eval;
                            }
                            else
                            {
                                rowEval = true;
                                eval.ParseExpression(fc.NestedCalculationExpression);
                            }
                        }
                        else
                        {
                            eval = _evalmap[fc];
                        }

                        // Columns with no date view option re-parse and evaluate against a typed
                        // one-row copy. Other columns use the typed copy for row-only expressions
                        // and the raw DataView row for aggregate ones.
                        if (fc.DateViewOption == DateOptionView.None)
                        {
                            eval.ParseExpression(fc.NestedCalculationExpression); 
                            // ListSourceRowIndex indexes the source rows. The row comes from the
                            // evaluator's table when it has one, otherwise from the conversion
                            // made above.
                            e.Value = eval.EvaluateExpressionRow(fc.NestedCalculationExpression, GetTypedRowView(eval.AllData != null ? eval.AllData.Rows[e.ListSourceRowIndex] : dt.Rows[e.ListSourceRowIndex]));
                        }
                        else if (rowEval)
                        {
                            e.Value = eval.EvaluateExpressionRow(fc.NestedCalculationExpression, GetTypedRowView(eval.AllData != null ? eval.AllData.Rows[e.ListSourceRowIndex] : dt.Rows[e.ListSourceRowIndex]));
                        }
                        else 
                        {
                            e.Value = eval.EvaluateExpressionRow(fc.NestedCalculationExpression, eval.AllData != null ? eval.AllData.DefaultView[e.ListSourceRowIndex] : dt.DefaultView[e.ListSourceRowIndex]);
                        }
                        if (fc.DataType == DataType.Float && !string.IsNullOrEmpty(e.Value.ToString()))
                        {
                            e.Value = double.Parse(e.Value.ToString());
                        }

                        if (fc.DataType == DataType.Date)
                        {
                            // Date results are parsed with the invariant culture and written as
                            // yyyy-MM-dd HH:mm:ss; Time results below keep only HH:mm:ss.
                            e.Value = DateTime.Parse(e.Value.ToString(), System.Globalization.CultureInfo.InvariantCulture)
                              .ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        if (fc.DataType == DataType.Time)
                        {
                            e.Value = DateTime.Parse(e.Value.ToString(), System.Globalization.CultureInfo.InvariantCulture)
                              .ToString("HH:mm:ss");
                        }

                    }
                    catch
                    {
                        e.Value = fc.DataType == DataType.Float ? DataType.Float.NullValue() : string.Empty;
                    }
                }
        }

        /// <summary>
        /// Copies the named columns of a source row into a new one-row table whose columns carry
        /// the fact columns' types, so expressions see typed values instead of the source types.
        /// Returns the view of that single row. A new table is built on every call.
        /// </summary>
        private DataRowView GetTypedRowView(DataRow dataRow)
        {
            DataTable dataTable = GetTypedDataTable();
            var row = dataTable.NewRow();
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                row[dataColumn.ColumnName] = dataRow[dataColumn.ColumnName];
            }
            dataTable.Rows.Add(row);
            return dataTable.DefaultView[0];
        }

        /// <summary>
        /// Built from the non-calculated columns, keyed by DisplayName, with types from
        /// GettypedColumnForUnboundCols; columns for which it returns null are left out. The copy
        /// in GetTypedRowView needs a source column for each name kept here.
        /// </summary>
        private DataTable GetTypedDataTable()
        {
            DataTable dataTable = new DataTable();

            foreach (FactColumn col in AllColumns)
            {
                if (col.CalcType != CalculationTypes.Calculated)
                {
                    DataColumn colum = col.GettypedColumnForUnboundCols(col.DisplayName);
                    if (colum != null)
                    {
                        dataTable.Columns.Add(colum);
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Expands a calculated column's expression so that it refers only to source columns.
        /// Global variables are substituted first. References to other calculated columns are then
        /// replaced using a temporary fact that holds the plain-column copies and all calculated
        /// display columns.
        /// </summary>
        private string GetNestedExpressionForGridColumn(FactColumn fc)
        {
            DataSetFact calculationFact = new DataSetFact();
            MirandaList<FactColumn> tmpcols = GetFactColumnsForCalculation();
            tmpcols.AddRange(DisplayColumns.FindAll(f => f.CalcType == CalculationTypes.Calculated));
            calculationFact.FactColumnsConfigured = tmpcols;

            string nested = GlobalVariableEvaluator.SubstituteVariables(fc.Expression,Workbook.IMDDB);
            nested = Parser.SubtituteCalcualatedFields(nested,
              calculationFact, CalculationTypes.Calculated);
            return nested;
        }

        /// <summary>
        /// Called by the expression editor for each column it produces. The column is marked
        /// calculated, gets its aggregate type from Parser.SetAggType, and date columns get the
        /// plain view while time columns get the custom view. It is then added, or it replaces the
        /// column with the same FriendlyName at that position. All VisibleIndex values are
        /// renumbered from 1, and the grid is rebound so the unbound column appears.
        /// </summary>
        private void editor_calculation_Done(FactColumn calculatedColumn)
        {
            calculatedColumn.CalcType = CalculationTypes.Calculated;
            calculatedColumn.VisibleIndex = -1;

            Parser.SetAggType(calculatedColumn);
            switch (calculatedColumn.DataType)
            {
                case DataType.Date:
                    calculatedColumn.DateViewOption = DateOptionView.None;
                    break;
                case DataType.Time:
                    calculatedColumn.DateViewOption = DateOptionView.Custom;
                    break;
            }
            FactColumn existingCol = DisplayColumns.FindByFriendlyName(calculatedColumn.FriendlyName);
            if (existingCol == null)
            {
                calculatedColumn.VisibleIndex = Convert.ToInt16(DisplayColumns.Count);
                DisplayColumns.Add(calculatedColumn);
            }
            else
            {
                int oldIndex = DisplayColumns.IndexOf(existingCol);
                DisplayColumns[oldIndex] = calculatedColumn;
            }
            short index = 0;
            foreach (FactColumn fc in DisplayColumns)
            {
                fc.VisibleIndex = ++index;
            }
            toadGridControl1.GridView.Columns.Clear();
            toadGridControl1.DataSource = toadGridControl1.DataSource;

            toadGridControl1.GridView.OptionsFind.AllowFindPanel = false;
            toadGridControl1.GridView.OptionsFind.ShowFindButton = true;
            toadGridControl1.GridView.OptionsFind.ClearFindOnClose = true;

            SetInteralCalcCols();
            ApplyDisplayFormatting();
        }

        /// <summary>
        /// Applies the search box text as the grid's find filter on each change.
        /// </summary>
        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {
            toadGridControl1.GridView.ApplyFindFilter(findEdit.Text);
        }

        /// <summary>
        /// Sets the alias (EditableName) of the column under the menu. For non-date columns and
        /// plain dates it edits one caption, and an empty answer restores the FriendlyName caption.
        /// For dates with a view option the alias is shared by every visible date column with the
        /// same InternalName, and each caption shows the alias, three spaces and its view option.
        /// Modified is raised only after OK.
        /// </summary>
        private void EditColumnName_Click(object sender, EventArgs e)
        {
            GridColumn col = _gridBucket;
            FactColumn fc = col?.Tag as FactColumn;
            if (fc == null)
            {
                return;
            }

            using (SimpleInputBox ip = new SimpleInputBox())
            {
                ip.FormTital = "Column Alias";
                ip.LableText = "Value";

                if (fc.DataType != DataType.Date || fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None)
                {

                    ip.TextValue = string.IsNullOrEmpty(fc.EditableName) ? fc.DisplayName : fc.EditableName;
                }
                else
                {
                    ip.IsVisible = true;
                    ip.DateOption = fc.DateViewOption.ToString();
                    ip.MaskName = fc.InternalName;
                    if (string.IsNullOrEmpty(fc.EditableName))
                    {
                        ip.DateMask = "[" + fc.InternalName + "]" + fc.DateViewOption.ToString();
                        ip.TextValue = fc.InternalName;
                    }
                    else
                    {
                        ip.TextValue = fc.EditableName;

                    }
                }
                if (ip.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (string.IsNullOrEmpty(ip.TextValue))
                {
                    if (fc.DataType != DataType.Date || fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None)
                    {
                        col.Caption = fc.FriendlyName;
                        fc.EditableName = ip.TextValue;
                    }
                    else
                    {
                        foreach (GridColumn c in Grid.GridView.Columns.Cast<GridColumn>())
                        {
                            if (c.Visible)
                            {
                                FactColumn f = GetColumn(c);



                                if (f.DateViewOption != DateOptionView.None
                                 && f.DataType == DataType.Date
                                 && (f.InternalName == fc.InternalName))
                                {
                                    f = DisplayColumns.FindByInternalNameANDDateViewOptionANDParentFactName(f);
                                    FactColumn f1 = GetColumn(c);
                                    c.Caption = fc.FriendlyName;
                                    f.EditableName = ip.TextValue;
                                    f1.EditableName = f.EditableName;

                                }
                            }

                        }
                    }
                }
                else
                {
                    if (fc.DataType != DataType.Date || fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None)
                    {
                        col.Caption = ip.TextValue;
                        fc.EditableName = col.Caption;
                    }
                    else
                    {
                        foreach (GridColumn c in Grid.GridView.Columns)
                        {
                            if (c.Visible)
                            {
                                FactColumn f = GetColumn(c);
                                if (f.DateViewOption != DateOptionView.None
                                 && f.DataType == DataType.Date
                                 && (f.InternalName == fc.InternalName))
                                {
                                    c.Caption = ip.TextValue + "   " + f.DateViewOption.ToString();
                                    f.EditableName = ip.TextValue;

                                }
                            }
                        }
                    }
                }

                OnModified();
            }


        }

        /// <summary>
        /// Reapplies stored aliases to captions after the columns are rebuilt, using the same
        /// caption rules as EditColumnName_Click.
        /// </summary>
        internal void SetAliases()
        {
            foreach (GridColumn c in Grid.GridView.Columns)
            {
                FactColumn f = GetColumn(c);
                if (f != null
                && !string.IsNullOrEmpty(f.EditableName))
                {
                    if (f.DataType != DataType.Date || (f.DataType == DataType.Date && f.DateViewOption == DateOptionView.None))
                    {
                        c.Caption = f.EditableName;
                    }
                    else
                    {
                        c.Caption = f.EditableName + "   " + f.DateViewOption.ToString();
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Builds drill-down criteria from the focused row. Each grid column's fact column maps to
        /// a one-item list with the cell text, and empty cells are sent as the string "null". When
        /// no data row is focused (handle below 0, as on group rows), the criteria stay empty but
        /// the event still fires.
        /// </summary>
        protected virtual void CallShowDetail()
        {
            int focusedRow = toadGridControl1.GridView.FocusedRowHandle;
            Dictionary<FactColumn, List<string>> criteria = new Dictionary<FactColumn, List<string>>();
            if (focusedRow >= 0)
            {
                foreach (GridColumn c in toadGridControl1.GridView.Columns)
                {
                    string cellVal
                      = Convert.ToString(toadGridControl1.GridView.GetRowCellValue(focusedRow, c));
                    if (string.IsNullOrEmpty(cellVal))
                    {
                        cellVal = "null";
                    }
                    criteria.Add(GetColumn(c), new List<string> { cellVal });
                }
            }            
            ShowDetail?.Invoke(this, criteria);
        }

        public delegate void OnShowDetail(object sender, Dictionary<FactColumn, List<string>> dataRowView);

        /// <summary>
        /// Each grid column's Tag holds its FactColumn, set in SetInteralCalcCols and
        /// BindDisplayPropertiesToFactColumn; a null column or an empty Tag gives null.
        /// </summary>
        private static FactColumn GetColumn(GridColumn gridColumn)
        {
            return (FactColumn)gridColumn?.Tag;
        }

        /// <summary>
        /// Also clears the Modified, RefreshCustom and ClearCols subscriptions so owners are not
        /// called back after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            Modified = null;
            RefreshCustom = null;
            ClearCols = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-row table. The top row is a caption bar with group-panel,
        /// calculated-field, search and close buttons. The middle row is a header with a label and
        /// a hidden text box swapped on double-click, and the grid fills the rest. Mouse events of
        /// the caption, header and table panels go to the header handlers, so those areas drag and
        /// resize the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.toadGridControl1 = new ModifiedToadGridControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.headerEdit = new DevExpress.XtraEditors.TextEdit();
            this.headerpnl = new DevExpress.XtraEditors.PanelControl();
            this.headerlbl = new Quest.Toad.Controls.ToadLabel();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.calcButton = new DevExpress.XtraEditors.SimpleButton();
            this.findEdit = new DevExpress.XtraEditors.TextEdit();
            this.panelWindowCaption = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.headerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerpnl)).BeginInit();
            this.headerpnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.findEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelWindowCaption)).BeginInit();
            this.panelWindowCaption.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toadGridControl1
            // 
            this.toadGridControl1.AllowCardView = false;
            this.toadGridControl1.AllowDataHistogram = false;
            this.toadGridControl1.AllowDeleteRow = false;
            this.toadGridControl1.AllowFooter = Quest.Toad.Grid.SettingOverride.Default;
            this.toadGridControl1.AllowInsertRow = false;
            this.toadGridControl1.AllowPrint = false;
            this.toadGridControl1.AllowPublishing = false;
            this.toadGridControl1.AllowSendToLocalStorage = true;
            this.toadGridControl1.AllowSendToVisualization = false;
            this.toadGridControl1.AllowTransformAndCleanse = false;
            this.toadGridControl1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.toadGridControl1.CommandResult = null;
            this.toadGridControl1.ConfirmationRowDeletion = true;
            this.toadGridControl1.DisposeOldSource = true;
            this.toadGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toadGridControl1.IsProfilingMenuItemVisible = false;
            this.toadGridControl1.IsPublishingMenuItemVisible = false;
            this.toadGridControl1.IsToadDimensionalItemVisible = false;
            this.toadGridControl1.Location = new System.Drawing.Point(5, 68);
            this.toadGridControl1.Margin = new System.Windows.Forms.Padding(0);
            this.toadGridControl1.Name = "toadGridControl1";
            this.toadGridControl1.ShowNavigatorPanelEditButtons = true;
            this.toadGridControl1.Size = new System.Drawing.Size(361, 321);
            this.toadGridControl1.TabIndex = 1;
            this.toadGridControl1.UseEmbeddedNavigator = false;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.ImageOptions.Location = (DevExpress.XtraEditors.ImageLocation)2;
            this.simpleButton1.Location = new System.Drawing.Point(337, 4);
            this.simpleButton1.Margin = new System.Windows.Forms.Padding(4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(24, 22);
            this.simpleButton1.TabIndex = 2;
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // headerEdit
            // 
            this.headerEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerEdit.EditValue = "";
            this.headerEdit.EnterMoveNextControl = true;
            this.headerEdit.Location = new System.Drawing.Point(5, 4);
            this.headerEdit.Margin = new System.Windows.Forms.Padding(4);
            this.headerEdit.Name = "headerEdit";
            this.headerEdit.Properties.NullValuePrompt = "Double click to enter heading";
            this.headerEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.headerEdit.Size = new System.Drawing.Size(352, 22);
            this.headerEdit.TabIndex = 4;
            this.headerEdit.Visible = false;
            this.headerEdit.EditValueChanged += new System.EventHandler(this.headerEdit_EditValueChanged);
            this.headerEdit.Leave += new System.EventHandler(this.headerEdit_Leave);
            // 
            // headerpnl
            // 
            this.headerpnl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.headerpnl.Controls.Add(this.headerlbl);
            this.headerpnl.Controls.Add(this.headerEdit);
            this.headerpnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerpnl.Location = new System.Drawing.Point(5, 37);
            this.headerpnl.Margin = new System.Windows.Forms.Padding(0);
            this.headerpnl.Name = "headerpnl";
            this.headerpnl.Size = new System.Drawing.Size(361, 31);
            this.headerpnl.TabIndex = 5;
            this.headerpnl.DoubleClick += new System.EventHandler(this.headerlbl_DoubleClick);
            this.headerpnl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseDown);
            this.headerpnl.MouseLeave += new System.EventHandler(this.headerlbl_MouseLeave);
            this.headerpnl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseMove);
            this.headerpnl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseUp);
            // 
            // headerlbl
            // 
            this.headerlbl.AutoSize = true;
            this.headerlbl.Location = new System.Drawing.Point(5, 8);
            this.headerlbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.headerlbl.Name = "headerlbl";
            this.headerlbl.Size = new System.Drawing.Size(179, 17);
            this.headerlbl.TabIndex = 5;
            this.headerlbl.Text = "Double click to enter header";
            this.headerlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.headerlbl.DoubleClick += new System.EventHandler(this.headerlbl_DoubleClick);
            this.headerlbl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseDown);
            this.headerlbl.MouseLeave += new System.EventHandler(this.headerlbl_MouseLeave);
            this.headerlbl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseMove);
            this.headerlbl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseUp);
            // 
            // simpleButton3
            // 
            this.simpleButton3.ImageOptions.Location = (DevExpress.XtraEditors.ImageLocation)2;
            this.simpleButton3.Location = new System.Drawing.Point(0, 4);
            this.simpleButton3.Margin = new System.Windows.Forms.Padding(4);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(24, 22);
            this.simpleButton3.TabIndex = 6;
            this.simpleButton3.ToolTip = "Show Grouping Panel";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // calcButton
            // 
            this.calcButton.ImageOptions.Location = (DevExpress.XtraEditors.ImageLocation)2;
            this.calcButton.Location = new System.Drawing.Point(29, 4);
            this.calcButton.Margin = new System.Windows.Forms.Padding(4);
            this.calcButton.Name = "calcButton";
            this.calcButton.Size = new System.Drawing.Size(24, 22);
            this.calcButton.TabIndex = 8;
            this.calcButton.ToolTip = "Add Calculated Field";
            this.calcButton.Click += new System.EventHandler(this.calcButton_Click);
            // 
            // findEdit
            // 
            this.findEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.findEdit.Location = new System.Drawing.Point(58, 4);
            this.findEdit.Margin = new System.Windows.Forms.Padding(4);
            this.findEdit.Name = "findEdit";
            this.findEdit.Properties.NullValuePrompt = "Enter Text to Search...";
            this.findEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.findEdit.Size = new System.Drawing.Size(271, 22);
            this.findEdit.TabIndex = 9;
            this.findEdit.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // panelWindowCaption
            // 
            this.panelWindowCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelWindowCaption.Controls.Add(this.calcButton);
            this.panelWindowCaption.Controls.Add(this.simpleButton3);
            this.panelWindowCaption.Controls.Add(this.findEdit);
            this.panelWindowCaption.Controls.Add(this.simpleButton1);
            this.panelWindowCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWindowCaption.Location = new System.Drawing.Point(5, 5);
            this.panelWindowCaption.Margin = new System.Windows.Forms.Padding(0);
            this.panelWindowCaption.Name = "panelWindowCaption";
            this.panelWindowCaption.Size = new System.Drawing.Size(361, 32);
            this.panelWindowCaption.TabIndex = 6;
            this.panelWindowCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseDown);
            this.panelWindowCaption.MouseLeave += new System.EventHandler(this.headerlbl_MouseLeave);
            this.panelWindowCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseMove);
            this.panelWindowCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseUp);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panelWindowCaption, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.toadGridControl1, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.headerpnl, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(371, 394);
            this.tableLayoutPanel.TabIndex = 7;
            this.tableLayoutPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseDown);
            this.tableLayoutPanel.MouseLeave += new System.EventHandler(this.headerlbl_MouseLeave);
            this.tableLayoutPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseMove);
            this.tableLayoutPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.headerlbl_MouseUp);
            // 
            // ResizeableToadGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ResizeableToadGridControl";
            this.Size = new System.Drawing.Size(371, 394);
            ((System.ComponentModel.ISupportInitialize)(this.headerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerpnl)).EndInit();
            this.headerpnl.ResumeLayout(false);
            this.headerpnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.findEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelWindowCaption)).EndInit();
            this.panelWindowCaption.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
