/*
 * Edits a table's constraints in two panes: a read-only grid listing each constraint's name,
 * source and destination, and a property grid for the focused constraint. The constraints live in
 * constraintList, which is also the grid's data source. Adding, removing and editing change that
 * list, refresh the grid and raise ConstraintChanged with Added, Removed or Modified. When IsAlter
 * is already true and Trl is then assigned, existing foreign key, check, unique and primary key
 * constraints are read into the list as read-only entries, and clones are kept in
 * OriginalConstraints. IsAlter must therefore be set before Trl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using NJFLib.Controls;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Table;
using Quest.Toad.Controls;
using Quest.Toad.Util;

using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.Tabs;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    /// <summary>
    /// Represents a user interface for editing table constraints.
    /// </summary>
    public sealed class TableConstraintsControl : BaseUserControl
    {
        /// <summary>
        /// Context handed to every new ConstraintProperties; it may still be null when
        /// AddConstraint runs.
        /// </summary>
        private ITrl trl;
        /// <summary>
        /// One column list shared by reference with every constraint; the Columns setter pushes a
        /// new list to all existing entries.
        /// </summary>
        private List<ColumnProperties> columns;
        /// <summary>
        /// The single list instance bound to the grid; it is readonly so the grid always holds the
        /// same reference, and only its contents change.
        /// </summary>
        private readonly List<ConstraintProperties> constraintList;

        /// <summary>
        /// Hidden view that is never displayed; it only holds the three column definitions that
        /// SynchronizeData copies onto gridView.
        /// </summary>
        private readonly GridView baseView;
        /// <summary>
        /// The grid control's main view, captured once in the constructor so the focus and
        /// relation-count handlers can be attached to it.
        /// </summary>
        private readonly GridView gridView;

        /// <summary>
        /// The three columns bind by FieldName to the ConstraintName, Source and Destination
        /// properties of ConstraintProperties.
        /// </summary>
        private readonly GridColumn gridColumnConstraintName;
        private readonly GridColumn gridColumnConstraintSource;
        private readonly GridColumn gridColumnConstraintDestination;

        /// <summary>
        /// Deep copies taken right after loading, so later edits in the property grid do not reach
        /// them.
        /// </summary>
        private readonly List<ConstraintProperties> _originalConstraintList = new List<ConstraintProperties>();

        private bool _isAlter;

        private System.ComponentModel.IContainer components;
        private Panel panelConstraints;
        private Panel panelProperties;
        private CollapsibleSplitter collapsibleSplitter;
        private LivePropertyGrid livePropertyGridConstraints;
        private Panel panelConstraintButtons;
        private SimpleButton buttonAddConstraint;
        private SimpleButton buttonRemoveConstraint;
        private ToadGridControl toadGridControlConstraints;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TableConstraintsControl()
        {
            // Must run first, because it creates toadGridControlConstraints, which the rest of the
            // constructor reads.
            InitializeComponent();

            // The designer code never creates components, but a container is needed so that
            // baseView is disposed together with the control in Dispose.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            
            gridView = (GridView)toadGridControlConstraints.GridControl.MainView;

            baseView = new GridView();
            components.Add(baseView);
            // Three empty columns are added up front and then configured by index 0, 1 and 2.
            baseView.Columns.AddRange(new GridColumn[] { new GridColumn(), new GridColumn(), new GridColumn() });

            gridColumnConstraintName = baseView.Columns[0];
            gridColumnConstraintName.FieldName = "ConstraintName";
            gridColumnConstraintName.Caption = Global.GetString("Name");
            SetColumnOptions(gridColumnConstraintName);
            // The VisibleIndex values 0, 1 and 2 fix the display order as Name, Source,
            // Destination.
            gridColumnConstraintName.VisibleIndex = 0;

            gridColumnConstraintSource = baseView.Columns[1];
            gridColumnConstraintSource.FieldName = "Source";
            gridColumnConstraintSource.Caption = Global.GetString("Source");
            SetColumnOptions(gridColumnConstraintSource);
            gridColumnConstraintSource.VisibleIndex = 1;

            gridColumnConstraintDestination = baseView.Columns[2];
            gridColumnConstraintDestination.FieldName = "Destination";
            gridColumnConstraintDestination.Caption = Global.GetString("Destination");
            SetColumnOptions(gridColumnConstraintDestination);
            gridColumnConstraintDestination.VisibleIndex = 2;

            constraintList = new List<ConstraintProperties>();
            // The list is bound while still empty; RefreshGrid rebinds it once it holds exactly
            // one item.
            toadGridControlConstraints.DataSource = constraintList;
            InitGridView(toadGridControlConstraints);
            // Copies baseView's column setup onto the visible view, so the grid shows the three
            // configured columns.
            gridView.SynchronizeData(baseView);
            gridView.FocusedRowChanged += gridView_FocusedRowChanged;
            gridView.MasterRowGetRelationCount += gridView_MasterRowGetRelationCount;
        }
        
        #region Public Properties

        /// <summary>
        /// Trl is used to load existing constraints when altering a table.
        /// </summary>
        public ITrl Trl
        {
            get
            {
                return this.trl;
            }

            set
            {
                // Acts only when the value differs, so assigning the same trl again does not load
                // the existing constraints a second time. Assigning null clears nothing.
                if (this.trl != value)
                {
                    this.trl = value;

                    if (trl != null)
                    {
                        // IsAlter is read here, at assignment time; setting IsAlter to true after
                        // Trl loads nothing.
                        if (IsAlter == true)
                        {
                            // Loaded constraints are appended to whatever the list already holds;
                            // the list is not cleared first.
                            this.AddExistingConstraints();

                            // The snapshot is rebuilt from scratch from the list as it stands
                            // after loading, and each entry is cloned so it stays independent of
                            // the live entries.
                            this._originalConstraintList.Clear();
                            foreach (ConstraintProperties cp in this.constraintList)
                            {
                                this._originalConstraintList.Add((ConstraintProperties)cp.Clone());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the editor is editing existing constraints.
        /// </summary>
        public bool IsAlter
        {
            get { return _isAlter; }
            // A plain flag with no side effects; it only matters to the Trl setter.
            set { _isAlter = value; }
        }

        /// <summary>
        /// Gets the list of constraints.
        /// </summary>
        public List<ConstraintProperties> Constraints
        {
            get
            {
                // Returns the live bound list, not a copy; callers that change it must call
                // RefreshGrid for the grid to show the change.
                return constraintList;
            }
        }

        /// <summary>
        /// Gets the list of constraints already in place.
        /// </summary>
        public List<ConstraintProperties> OriginalConstraints
        {
            get
            {
                return this._originalConstraintList;
            }
        }

        /// <summary>
        /// Gets or sets the list of columns which will be used to create constraints.
        /// </summary>
        public List<ColumnProperties> Columns
        {
            get
            {
                return columns;
            }
            set
            {
                // After the field is replaced, every existing constraint is pointed at the new
                // list as well, so old and new entries share one column list.
                columns = value;
                foreach (ConstraintProperties cp in constraintList)
                {
                    cp.Columns = columns;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The ConstraintChanged event occurs when a constraint is modified in the list.
        /// </summary>
        public event EventHandler<ConstraintChangedEventArgs> ConstraintChanged
        {
            // Handlers are kept in the component's EventHandlerList under constraintChangedEvent
            // instead of in a delegate field.
            add { Events.AddHandler(constraintChangedEvent, value); }
            remove { Events.RemoveHandler(constraintChangedEvent, value); }
        }
        private void DoConstraintChanged(ConstraintProperties constraintProperties, ColumnChangeEnum columnChangeEnum)
        {
            // Looks up the combined handler by key; when there is no subscriber, the call does
            // nothing.
            EventHandler<ConstraintChangedEventArgs> handler =
                (EventHandler<ConstraintChangedEventArgs>)Events[constraintChangedEvent];
            if (handler != null)
            {
                handler(this, new ConstraintChangedEventArgs(constraintProperties, columnChangeEnum));
            }
        }

        /// <summary>
        /// Only the identity of this object matters; it is the lookup key in Events.
        /// </summary>
        private static readonly object constraintChangedEvent = new object();

        #endregion

        #region Misc Methods

        private void AddConstraint()
        {
            // A user-added constraint receives the current trl and columns. ReadOnly is left as
            // ConstraintProperties sets it.
            ConstraintProperties cp = new ConstraintProperties(trl);
            cp.Columns = columns;
            this.constraintList.Add(cp);
            livePropertyGridConstraints.SelectedObject = cp;
            livePropertyGridConstraints.ToolbarVisible = false;

            // The grid is refreshed first so that the new row exists before it is focused. For
            // example, with three constraints the new one is at index 2, which is Count - 1.
            this.RefreshGrid();

            this.CurrentGridView.FocusedRowHandle = constraintList.Count - 1;


            this.DoConstraintChanged(cp, ColumnChangeEnum.Added);
        }

        private void AddExistingConstraints()
        {
            // Only a TableTrl supplies the connection, parser and column lookup used below; any
            // other trl returns at once, with no refresh and no event.
            TableTrl tableTrl = this.Trl as TableTrl;

            if (tableTrl == null)
            {
                return;
            }

            // Records the first entry loaded, in the order foreign keys, checks, unique, primary
            // keys. That entry is selected and reported once at the end.
            ConstraintProperties firstCp = null;

            // Each tab's CreateTrl yields a result whose FastTable rows are read by column name. A
            // null result skips that kind of constraint.
            SybaseShowTrl foreignKeyShowTrl = (SybaseShowTrl)ForeignKeysTab.CreateTrl(tableTrl, tableTrl.Connection);
            if (foreignKeyShowTrl != null)
            {
                foreach (FastData.FastRow row in foreignKeyShowTrl.FastTable.Rows)
                {
                    ConstraintProperties cp = new ConstraintProperties(tableTrl);
                    // Loaded constraints are marked ReadOnly; ShowCurrentRow disables the property
                    // grid for them.
                    cp.ReadOnly = true;
                    cp.Columns = columns;
                    cp.ConstraintName = row["role"].ToString();
                    cp.ConstraintType = ConstraintTypeEnum.FOREIGNKEY;
                    cp.ReferenceSchema = new DatabaseTrl(tableTrl.Connection, tableTrl.Parser.Schema, null, null);
                    
                    // Get referenced table...
                    String primary_tname = row["primary_tname"].ToString();
                    String primary_creator = row["primary_creator"].ToString();
                    TableTrl referenceTableTrl = null;
                    // The reference table is created only when primary_tname is non-empty;
                    // otherwise ReferenceTable stays unset.
                    if (false == String.IsNullOrEmpty(primary_tname))
                    {
                        referenceTableTrl = new TableTrl(tableTrl.Parser.Schema, primary_tname, primary_creator, null, tableTrl.Connection);
                        cp.ReferenceTable = referenceTableTrl;
                    }


                    // Build up ForeignKeyColumns and ReferenceColumns
                    String columnsString = row["columns"].ToString();
                    if (!String.IsNullOrEmpty(columnsString))
                    {
                        if (cp.ForeignKeyColumns == null)
                        {
                            cp.ForeignKeyColumns = new TrlCollection();
                        }
                        if (cp.ReferenceColumns == null)
                        {
                            cp.ReferenceColumns = new TrlCollection();
                        }

                        // The columns field holds comma-separated "column IS column" pairs. For
                        // example, "a IS x,b IS y" gives ForeignKeyColumns [a, b] and
                        // ReferenceColumns [x, y], so positions in the two collections line up.
                        String[] columnList = columnsString.Split(',');
                        foreach (String sColumn in columnList)
                        {
                            if (!String.IsNullOrEmpty(sColumn))
                            {
                                if (sColumn.Contains(" IS "))
                                {
                                    String[] pair = sColumn.Split(
                                        new String[] { " IS " },
                                        StringSplitOptions.RemoveEmptyEntries);
                                    // An entry is used only if it splits into exactly two parts;
                                    // any other entry is skipped.
                                    if (pair.Length == 2)
                                    {
                                        ColumnTrl column1 = tableTrl.GetColumnByName(pair[0]);
                                        cp.ForeignKeyColumns.Add(column1);
                                        ColumnTrl column2 = referenceTableTrl.GetColumnByName(pair[1]);
                                        cp.ReferenceColumns.Add(column2);
                                    }
                                }
                            }
                        }
                    }

                    constraintList.Add(cp);
                    if (firstCp == null)
                    {
                        firstCp = cp;
                    }
                }
            }

            // Check constraints arrive one row per constraint, carrying the name and the
            // check_defn text.
            SybaseShowTrl checkShowTrl = (SybaseShowTrl)CheckConstraintsTab.CreateTrl(tableTrl, tableTrl.Connection);
            if (checkShowTrl != null)
            {
                foreach (FastData.FastRow row in checkShowTrl.FastTable.Rows)
                {
                    ConstraintProperties cp = new ConstraintProperties(tableTrl);
                    cp.ReadOnly = true;
                    cp.Columns = columns;
                    cp.ConstraintName = row["constraint_name"].ToString();
                    cp.CheckExpression = row["check_defn"].ToString();
                    cp.ConstraintType = ConstraintTypeEnum.CHECK;

                    constraintList.Add(cp);
                    if (firstCp == null)
                    {
                        firstCp = cp;
                    }
                }
            }

            // Unique constraints arrive one row per column. Rows that share a constraint_name are
            // merged, so rows (uk1, a) and (uk1, b) yield one constraint whose Unique holds [a,
            // b].
            SybaseShowTrl uniqueShowTrl = (SybaseShowTrl)UniqueConstraintsTab.CreateTrl(tableTrl, tableTrl.Connection);
            if (uniqueShowTrl != null)
            {
                foreach (FastData.FastRow row in uniqueShowTrl.FastTable.Rows)
                {
                    ColumnTrl columnTrl = tableTrl.GetColumnByName(row["column_name"].ToString());

                    // Search for the constraint -- if it exists, we add the column
                    bool found = false;
                    // The search covers the whole list, including the foreign key and check
                    // entries loaded above, so a matching name of any type receives the column.
                    foreach (ConstraintProperties cp in constraintList)
                    {
                        if (cp.ConstraintName.Equals(row["constraint_name"].ToString()))
                        {
                            found = true;
                            cp.Unique.Add(columnTrl);
                            break;
                        }
                    }

                    // If we didn't already have this constraint then we create it.
                    if (!found)
                    {
                        ConstraintProperties cp = new ConstraintProperties(tableTrl);
                        cp.ReadOnly = true;
                        cp.Columns = columns;
                        cp.ConstraintName = row["constraint_name"].ToString();
                        cp.ConstraintType = ConstraintTypeEnum.UNIQUE;
                        cp.Unique = new TrlCollection();
                        cp.Unique.Add(columnTrl);
                        constraintList.Add(cp);
                        if (firstCp == null)
                        {
                            firstCp = cp;
                        }
                    }
                }
            }

            // Primary key rows are merged by constraint_name in the same way as the unique rows,
            // with columns gathered into PrimaryKey.
            SybaseShowTrl primaryKeyShowTrl = (SybaseShowTrl)PrimaryKeysTab.CreateTrl(tableTrl, tableTrl.Connection);
            if (primaryKeyShowTrl != null)
            {
                foreach (FastData.FastRow row in primaryKeyShowTrl.FastTable.Rows)
                {
                    ColumnTrl columnTrl = tableTrl.GetColumnByName(row["column_name"].ToString());

                    // Search for the constraint -- if it exists, we add the column
                    bool found = false;
                    foreach (ConstraintProperties cp in constraintList)
                    {
                        if (cp.ConstraintName.Equals(row["constraint_name"].ToString()))
                        {
                            found = true;
                            cp.PrimaryKey.Add(columnTrl);
                            break;
                        }
                    }

                    // If we didn't already have this constraint then we create it.
                    if (!found)
                    {
                        ConstraintProperties cp = new ConstraintProperties(tableTrl);
                        cp.ReadOnly = true;
                        cp.Columns = columns;
                        cp.ConstraintName = row["constraint_name"].ToString();
                        cp.ConstraintType = ConstraintTypeEnum.PRIMARYKEY;
                        cp.PrimaryKey = new TrlCollection();
                        cp.PrimaryKey.Add(columnTrl);
                        constraintList.Add(cp);
                        if (firstCp == null)
                        {
                            firstCp = cp;
                        }
                    }
                }
            }

            // Shows the first loaded constraint; this is null when no constraints were found.
            livePropertyGridConstraints.SelectedObject = firstCp;
            livePropertyGridConstraints.ToolbarVisible = false;
            this.RefreshGrid();

            this.CurrentGridView.FocusedRowHandle = 0;
            // A single Added event covers the whole load and carries firstCp, rather than one
            // event per constraint.
            this.DoConstraintChanged(firstCp, ColumnChangeEnum.Added);
        }

        private void RemoveConstraint()
        {
            // The as-cast yields null when no row is focused, and the method then does nothing.
            ConstraintProperties cp = this.CurrentGridView.GetRow(this.CurrentGridView.FocusedRowHandle) as ConstraintProperties;
            if (cp != null)
            {
                constraintList.Remove(cp);
                // The event is raised before Dispose, so handlers still receive a live object.
                this.DoConstraintChanged(cp, ColumnChangeEnum.Removed);
                cp.Dispose();
                this.RefreshGrid();
            }
        }

        /// <summary>
        /// The values were already changed by the property grid; this method only reports Modified
        /// for the focused constraint.
        /// </summary>
        private void UpdateConstraint()
        {
            ConstraintProperties cp = this.CurrentGridView.GetRow(this.CurrentGridView.FocusedRowHandle) as ConstraintProperties;
            if (cp != null)
            {
                this.DoConstraintChanged(cp, ColumnChangeEnum.Modified);
            }
        }

        /// <summary>
        /// Takes an object and casts it. It turns off focused-cell highlighting and multi-select,
        /// so that a single whole row marks the current constraint.
        /// </summary>
        private static void InitGridView(object toadGridControl)
        {
            ToadGridControl control = (ToadGridControl)toadGridControl;
            GridView gv = (GridView)control.GridControl.MainView;

            gv.OptionsSelection.EnableAppearanceFocusedCell = false;
            gv.OptionsSelection.MultiSelect = false;
        }

        /// <summary>
        /// Refreshes the grid from the list of constraints.
        /// </summary>
        public void RefreshGrid()
        {
            // With exactly one constraint, which happens after the first add to an empty list or
            // after removing down to one, the source is cleared and rebound, and the view options
            // and baseView columns are applied again. With any other count, including zero, the
            // grid only rereads the same list.
            if (constraintList.Count == 1)
            {
                toadGridControlConstraints.DataSource = null;
                toadGridControlConstraints.DataSource = constraintList;
                InitGridView(toadGridControlConstraints);
                gridView.SynchronizeData(baseView);
            }
            else
            {
                toadGridControlConstraints.GridControl.RefreshDataSource();
            }
        }
        /// <summary>
        /// Reads MainView on every access, so it returns whichever view is current after a rebind.
        /// </summary>
        private GridView CurrentGridView
        {
            get
            {
                return (GridView)toadGridControlConstraints.GridControl.MainView;
            }
        }
        /// <summary>
        /// Every column is read-only and sortable, but cannot be grouped, merged or filtered.
        /// </summary>
        private static void SetColumnOptions(GridColumn gridColumn)
        {
            gridColumn.OptionsColumn.AllowSize = true;
            gridColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            gridColumn.OptionsColumn.ReadOnly = true;
            gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
        }
        private void ShowCurrentRow()
        {
            ConstraintProperties cp = this.CurrentGridView.GetRow(this.CurrentGridView.FocusedRowHandle) as ConstraintProperties;
            if (cp != null)
            {
                livePropertyGridConstraints.SelectedObject = cp;
                // Loaded, read-only constraints can be viewed but not edited, because the whole
                // property grid is disabled for them.
                livePropertyGridConstraints.Enabled = !cp.ReadOnly;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Keeps the property grid in step with the grid's focused row.
        /// </summary>
        void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ShowCurrentRow();
        }
        private void gridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            // Supplies -1 as the relation count for every master row.
            e.RelationCount = -1;
        }

        private void buttonAddConstraint_Click(object sender, EventArgs e)
        {
            this.AddConstraint();
        }

        private void buttonRemoveConstraint_Click(object sender, EventArgs e)
        {
            this.RemoveConstraint();
        }

        /// <summary>
        /// The focused handle is saved and restored because RefreshGrid rebinds the source when the
        /// list holds one item. The Modified event is raised before the refresh.
        /// </summary>
        private void livePropertyGridConstraints_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.UpdateConstraint();
            int currentRow = this.CurrentGridView.FocusedRowHandle;
            this.RefreshGrid();
            this.CurrentGridView.FocusedRowHandle = currentRow;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components also holds baseView, so disposing it releases the hidden view too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the add and remove button clicks and PropertyValueChanged; the
        /// grid itself is not editable, so values change only through the property grid.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.SAP.Doe.ASE.Table.TableConstraintsControl));
            this.panelConstraints = new Panel();
            this.toadGridControlConstraints = new ToadGridControl();
            this.panelConstraintButtons = new Panel();
            this.buttonAddConstraint = new SimpleButton();
            this.buttonRemoveConstraint = new SimpleButton();
            this.panelProperties = new Panel();
            this.livePropertyGridConstraints = new LivePropertyGrid();
            this.collapsibleSplitter = new CollapsibleSplitter();
            this.panelConstraints.SuspendLayout();
            this.panelConstraintButtons.SuspendLayout();
            this.panelProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelConstraints
            // 
            this.panelConstraints.Controls.Add(this.toadGridControlConstraints);
            this.panelConstraints.Controls.Add(this.panelConstraintButtons);
            resources.ApplyResources(this.panelConstraints, "panelConstraints");
            this.helpTopicProvider.SetHelpFile(this.panelConstraints, "");
            this.helpTopicProvider.SetHelpTopic(this.panelConstraints, "");
            this.panelConstraints.Name = "panelConstraints";
            this.toolTip.SetSuperTip(this.panelConstraints, null);
            // 
            // toadGridControlConstraints
            // 
            this.toadGridControlConstraints.AllowCardView = false;
            this.toadGridControlConstraints.AllowCompare = false;
            this.toadGridControlConstraints.AllowDeleteRow = true;
            this.toadGridControlConstraints.AllowFilter = SettingOverride.True;
            this.toadGridControlConstraints.AllowFooter = SettingOverride.False;
            this.toadGridControlConstraints.AllowGridView = true;
            this.toadGridControlConstraints.AllowGroup = SettingOverride.False;
            this.toadGridControlConstraints.AllowInsertRow = false;
            this.toadGridControlConstraints.AllowOpenAsChart = false;
            this.toadGridControlConstraints.AllowOpenInPivotGrid = false;
            this.toadGridControlConstraints.AllowOpenInReportDesigner = false;
            this.toadGridControlConstraints.AllowOpenInTableBrowser = false;
            this.toadGridControlConstraints.AllowPreview = false;
            this.toadGridControlConstraints.AllowSaveToXSD = true;
            this.toadGridControlConstraints.AllowSort = SettingOverride.False;
            this.toadGridControlConstraints.AutoBestFit = SettingOverride.True;
            this.toadGridControlConstraints.AutoPopulateColumns = true;
            this.toadGridControlConstraints.AutoValidate = AutoValidate.Disable;
            this.toadGridControlConstraints.ColumnAutoWidth = true;
            this.toadGridControlConstraints.ColumnHints = false;
            this.toadGridControlConstraints.CommitButtonBatchPanel = SettingOverride.False;
            this.toadGridControlConstraints.Connection = null;
            this.toadGridControlConstraints.DataSource = null;
            this.toadGridControlConstraints.DisposeOldSource = false;
            resources.ApplyResources(this.toadGridControlConstraints, "toadGridControlConstraints");
            this.toadGridControlConstraints.Editable = false;
            this.toadGridControlConstraints.ForceReadAll = false;
            this.toadGridControlConstraints.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.toadGridControlConstraints, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControlConstraints, "");
            this.toadGridControlConstraints.Name = "toadGridControlConstraints";
            this.toadGridControlConstraints.ShowBatchPanel = SettingOverride.False;
            this.toadGridControlConstraints.ShowContextMenu = false;
            this.toadGridControlConstraints.ShowLineNumbers = false;
            this.toadGridControlConstraints.ShowNavigatorPanel = SettingOverride.False;
            this.toadGridControlConstraints.ShowNavigatorPanelEditButtons = false;
            this.toadGridControlConstraints.ShowPreview = false;
            this.toadGridControlConstraints.ShowRowState = false;
            this.toolTip.SetSuperTip(this.toadGridControlConstraints, null);
            this.toadGridControlConstraints.UseEmbeddedNavigator = false;
            // 
            // panelConstraintButtons
            // 
            this.panelConstraintButtons.Controls.Add(this.buttonAddConstraint);
            this.panelConstraintButtons.Controls.Add(this.buttonRemoveConstraint);
            resources.ApplyResources(this.panelConstraintButtons, "panelConstraintButtons");
            this.helpTopicProvider.SetHelpFile(this.panelConstraintButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.panelConstraintButtons, "");
            this.panelConstraintButtons.Name = "panelConstraintButtons";
            this.toolTip.SetSuperTip(this.panelConstraintButtons, null);
            // 
            // buttonAddConstraint
            // 
            resources.ApplyResources(this.buttonAddConstraint, "buttonAddConstraint");
            this.helpTopicProvider.SetHelpFile(this.buttonAddConstraint, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddConstraint, "");
            this.buttonAddConstraint.Name = "buttonAddConstraint";
            this.buttonAddConstraint.TabStop = false;
            this.buttonAddConstraint.Click += new EventHandler(this.buttonAddConstraint_Click);
            // 
            // buttonRemoveConstraint
            // 
            resources.ApplyResources(this.buttonRemoveConstraint, "buttonRemoveConstraint");
            this.helpTopicProvider.SetHelpFile(this.buttonRemoveConstraint, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemoveConstraint, "");
            this.buttonRemoveConstraint.Name = "buttonRemoveConstraint";
            this.buttonRemoveConstraint.TabStop = false;
            this.buttonRemoveConstraint.Click += new EventHandler(this.buttonRemoveConstraint_Click);
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.livePropertyGridConstraints);
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.helpTopicProvider.SetHelpFile(this.panelProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.panelProperties, "");
            this.panelProperties.Name = "panelProperties";
            this.toolTip.SetSuperTip(this.panelProperties, null);
            // 
            // livePropertyGridConstraints
            // 
            resources.ApplyResources(this.livePropertyGridConstraints, "livePropertyGridConstraints");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGridConstraints, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGridConstraints, "");
            this.livePropertyGridConstraints.Name = "livePropertyGridConstraints";
            this.livePropertyGridConstraints.PropertySort = PropertySort.Categorized;
            this.toolTip.SetSuperTip(this.livePropertyGridConstraints, null);
            this.livePropertyGridConstraints.ToolbarVisible = false;
            this.livePropertyGridConstraints.PropertyValueChanged += new PropertyValueChangedEventHandler(this.livePropertyGridConstraints_PropertyValueChanged);
            // 
            // collapsibleSplitter
            // 
            this.collapsibleSplitter.AnimationDelay = 20;
            this.collapsibleSplitter.AnimationStep = 20;
            this.collapsibleSplitter.BorderStyle3D = Border3DStyle.Flat;
            this.collapsibleSplitter.ControlToHide = this.panelProperties;
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            this.collapsibleSplitter.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            this.collapsibleSplitter.HotColor = Color.Lavender;
            this.collapsibleSplitter.Name = "collapsibleSplitter";
            this.toolTip.SetSuperTip(this.collapsibleSplitter, null);
            this.collapsibleSplitter.TabStop = false;
            this.collapsibleSplitter.UseAnimations = false;
            this.collapsibleSplitter.VisualStyle = VisualStyles.XP;
            // 
            // TableConstraintsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelConstraints);
            this.Controls.Add(this.collapsibleSplitter);
            this.Controls.Add(this.panelProperties);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableConstraintsControl";
            this.toolTip.SetSuperTip(this, null);
            this.panelConstraints.ResumeLayout(false);
            this.panelConstraintButtons.ResumeLayout(false);
            this.panelProperties.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
