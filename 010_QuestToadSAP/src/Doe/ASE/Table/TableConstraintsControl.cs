/*
 * Shows a table's constraints in a grid with a property grid beside it, and keeps a list of
 * ConstraintProperties that callers read through Constraints and OriginalConstraints. Constraints
 * are added from the buttons or the public add methods, and removed from the buttons or
 * DropConstraints. Every change goes through constraintList, then RefreshGrid, then a focus move,
 * which makes ShowCurrentRow load the focused constraint into the property grid. Set IsAlter
 * before Trl: only then does assigning Trl load existing Sybase constraints and take a cloned
 * snapshot for ALTER generation. Listeners learn of each add, remove and edit through
 * ConstraintChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Quest.FastData;
using Quest.Toad.Doe;
using Quest.Toad.Grid;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Controls;

using Tabs = Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    public sealed class TableConstraintsControl : BaseUserControl
    {
        /// <summary>
        /// Key under which ConstraintChanged handlers are stored in the control's Events list.
        /// </summary>
        private static readonly object constraintChangedEvent = new object();

        private ITrl trl;
        private List<ColumnProperties> columns;
        private readonly List<ConstraintProperties> constraintList;
        /// <summary>
        /// Holds the column definitions only and is never shown; its layout is copied onto gridView
        /// through SynchronizeData.
        /// </summary>
        private readonly GridView baseView;
        private readonly GridView gridView;
        /// <summary>
        /// Clones of the constraints as loaded, taken when Trl is assigned in alter mode, so later
        /// edits to constraintList leave them unchanged.
        /// </summary>
        private readonly List<ConstraintProperties> _originalConstraintList = new List<ConstraintProperties>();

        private readonly GridColumn gridColumnConstraintName;
        private readonly GridColumn gridColumnConstraintSource;
        private readonly GridColumn gridColumnConstraintDestination;

        private bool _isAlter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelConstraints;
        private System.Windows.Forms.Panel panelProperties;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridConstraints;
        private System.Windows.Forms.Panel panelConstraintButtons;
        private DevExpress.XtraEditors.SimpleButton buttonAddConstraint;
        private DevExpress.XtraEditors.SimpleButton buttonRemoveConstraint;
        private Quest.Toad.Grid.ToadGridControl toadGridControlConstraints;

        public TableConstraintsControl()
        {
            InitializeComponent();
            
            // Adding baseView below needs a container, so one is created if the designer code did
            // not create it; Dispose then disposes baseView with the control.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }

            gridView = (GridView)toadGridControlConstraints.GridControl.MainView;
            baseView = new GridView();
            components.Add(baseView);
            // The three columns bind by FieldName to the ConstraintName, Source and Destination
            // properties of each ConstraintProperties row.
            baseView.Columns.AddRange(new[] {
                new GridColumn(),
                new GridColumn(),
                new GridColumn()
            });

            gridColumnConstraintName = baseView.Columns[0];
            gridColumnConstraintName.FieldName = "ConstraintName";
            gridColumnConstraintName.Caption = Global.GetString("Name");
            SetColumnOptions(gridColumnConstraintName);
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
            // The grid is bound to the same list instance the class mutates, so changes become
            // visible after RefreshGrid.
            toadGridControlConstraints.DataSource = constraintList;
            InitGridView(toadGridControlConstraints);
            gridView.SynchronizeData(baseView);

            gridView.FocusedRowChanged += gridView_FocusedRowChanged;
            gridView.MasterRowGetRelationCount += gridView_MasterRowGetRelationCount;
        }

        /// <summary>
        /// The setter does nothing when the same instance is assigned again, so existing
        /// constraints are loaded and snapshotted at most once per distinct Trl.
        /// </summary>
        public ITrl Trl
        {
            get { return trl; }
            set
            {
                if (trl != value)
                {
                    trl = value;

                    // IsAlter is read here, so setting it after Trl skips both the load and the
                    // snapshot.
                    if (trl != null && IsAlter)
                    {
                        // Sybase: Add existing constraints to grid
                        if (trl.Connection.Provider is SybaseProvider)
                        {
                            AddExistingConstraints();
                        }

                        // Make a copy of the existing constraints so that we can generate the proper DDL for an ALTER
                        _originalConstraintList.Clear();
                        // The snapshot is taken after AddExistingConstraints, so it holds the
                        // database state before the user edits anything.
                        foreach (ConstraintProperties constraintProperties in constraintList)
                        {
                            _originalConstraintList.Add((ConstraintProperties) constraintProperties.Clone());
                        }
                    }
                }
            }
        }

        public bool IsAlter { 
            get { return _isAlter; }
            set { _isAlter = value;  }
        } 

        public List<ConstraintProperties> Constraints
        {
            get { return constraintList; }
        }

        public List<ConstraintProperties> OriginalConstraints
        {
            get { return _originalConstraintList; }
        }

        public List<ColumnProperties> Columns
        {
            get { return columns; }
            // Pushes the new column list into every constraint already present; constraints added
            // later get it in AddNewConstraint.
            set
            {
                columns = value;
                foreach (ConstraintProperties constraintProperties in constraintList)
                {
                    constraintProperties.Columns = columns;
                }
            }
        }

        /// <summary>
        /// Builds a constraint with the full column list, shows it in the property grid and focuses
        /// its row, which is the last one (with three constraints, handle 2). It then raises Added.
        /// </summary>
        public void AddNewConstraint(ConstraintTypeEnum constraintType)
        {
            ConstraintProperties constraintProperties = new ConstraintProperties(trl);
            constraintProperties.Columns = columns;
            constraintProperties.ConstraintType = constraintType;

            constraintList.Add(constraintProperties);
            livePropertyGridConstraints.SelectedObject = constraintProperties;
            livePropertyGridConstraints.ToolbarVisible = false;
            RefreshGrid();

            CurrentGridView.FocusedRowHandle = constraintList.Count - 1;
            DoConstraintChanged(constraintProperties, ColumnChangeEnum.Added);
        }

        /// <summary>
        /// Each name is removed without its own refresh or event; the grid is refreshed once after
        /// all removals.
        /// </summary>
        public void DropConstraints(ITrl[] contraintTrls)
        {
            foreach (ITrl contraintTrl in contraintTrls)
            {
                RemoveConstraint(contraintTrl.Name);
            }
            RefreshGrid();
        }

        #region events

        public event EventHandler<ConstraintChangedEventArgs> ConstraintChanged
        {
            add { Events.AddHandler(constraintChangedEvent, value); }
            remove { Events.RemoveHandler(constraintChangedEvent, value); }
        }

        /// <summary>
        /// Looks the handler up in the Events list on each call, so handlers added or removed
        /// between calls are respected.
        /// </summary>
        private void DoConstraintChanged(ConstraintProperties constraintProperties, ColumnChangeEnum columnChangeEnum)
        {
            var handler = (EventHandler<ConstraintChangedEventArgs>) Events[constraintChangedEvent];
            if (handler != null)
            {
                handler(this, new ConstraintChangedEventArgs(constraintProperties, columnChangeEnum));
            }
        }

        #endregion

        #region Add/Remove Constraint Methods

        /// <summary>
        /// Unlike AddNewConstraint, Columns gets only the matched subset from FindColumns, and
        /// ConstraintType keeps its default.
        /// </summary>
        public ConstraintProperties AddConstraint(string constraintName, List<string> columns)
        {
            ConstraintProperties constraintProperties = new ConstraintProperties(trl);
            constraintProperties.ConstraintName = constraintName;
            constraintProperties.Columns = FindColumns(columns);

            constraintList.Add(constraintProperties);
            livePropertyGridConstraints.SelectedObject = constraintProperties;
            livePropertyGridConstraints.ToolbarVisible = false;
            RefreshGrid();

            CurrentGridView.FocusedRowHandle = constraintList.Count - 1;
            DoConstraintChanged(constraintProperties, ColumnChangeEnum.Added);
            return constraintProperties;
        }

        /// <summary>
        /// Only the first constraint whose name equals constraintName is removed. constraintName
        /// must not be null. If nothing matches, nothing happens, and in either case no event is
        /// raised and no Dispose or refresh is done.
        /// </summary>
        public void RemoveConstraint(string constraintName)
        {
            ConstraintProperties constraintProperties = null;
            foreach (ConstraintProperties item in constraintList)
            {
                if (constraintName.Equals(item.ConstraintName))
                {
                    constraintProperties = item;
                    break;
                }
            }

            if (constraintProperties != null)
            {
                constraintList.Remove(constraintProperties);
            }
        }

        /// <summary>
        /// Result order follows the requested names: asking for b, a against columns a, b, c gives
        /// [b, a]. Names with no match are skipped, and a null or empty request gives an empty
        /// list. A non-empty request needs Columns to have been set.
        /// </summary>
        private List<ColumnProperties> FindColumns(List<string> columns)
        {
            List<ColumnProperties> result = new List<ColumnProperties>();

            if (columns == null || columns.Count == 0)
            {
                return result;
            }
            foreach (string columnName in columns)
            {
                foreach (ColumnProperties column in this.columns)
                {
                    // string.Equals is ordinal and case-sensitive, so names must match exactly.
                    if (column.ColumnName.Equals(columnName))
                    {
                        result.Add(column);
                    }
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// The Add button always starts a new constraint as a primary key; the user can change its
        /// type in the property grid.
        /// </summary>
        private void AddConstraint()
        {
            AddNewConstraint(ConstraintTypeEnum.PRIMARYKEY);
        }

        // Sybase only: For each existing constraint, add it to the grid.  This does not add NOT NULL constraints
        private void AddExistingConstraints()
        {
            // Only a TableTrl can be queried for its constraints; any other Trl leaves the list
            // untouched.
            TableTrl tableTrl = trl as TableTrl;
            if (tableTrl == null) return;

            // Tracks the first constraint added across all four groups so it can be selected at
            // the end.
            ConstraintProperties firstConstraint = null;

            // Foreign Keys
            SybaseShowTrl fkSybaseShowTrl = (SybaseShowTrl)Quest.Toad.SAP.Trl.ASE.Tabs.ForeignKeysTab.CreateReferenceToTrl(tableTrl, tableTrl.Connection);
            if (fkSybaseShowTrl != null)
            {
                foreach (FastRow row in fkSybaseShowTrl.FastTable.Rows)
                {
                    ConstraintProperties constraintProperties = new ConstraintProperties(tableTrl);
                    // Constraints read from the database are marked ReadOnly, and ShowCurrentRow
                    // disables the property grid for them.
                    constraintProperties.ReadOnly = true;
                    constraintProperties.Columns = columns;

                    constraintProperties.ConstraintName = row["name"].ToString();
                    constraintProperties.ConstraintType = ConstraintTypeEnum.FOREIGNKEY;

                    // foreign keys are comma-delimited, at this point these are column names
                    // of this table (and the source of the relation)
                    var foreignKeyColumns = row["referencing_columns"].ToString();

                    if (!string.IsNullOrEmpty(foreignKeyColumns))
                    {
                        if (constraintProperties.ForeignKeyColumns == null)
                        {
                            constraintProperties.ForeignKeyColumns = new TrlCollection();
                        }

                        // The referencing column names are split at single spaces, and each piece
                        // is looked up on this table.
                        var foreignKeyColumnNames = foreignKeyColumns.Split(' ');
                        foreach (string foreignKeyColumnName in foreignKeyColumnNames)
                        {
                            ColumnTrl columnTrl = tableTrl.GetColumnByName(foreignKeyColumnName);

                            ((List<ITrl>) constraintProperties.ForeignKeyColumns).Add(columnTrl);
                        }
                    }
                        
                    // Reference Schema/Database
                    var referencing_database = row["referenced_database"].ToString();
                    var referencing_owner = row["referenced_owner"].ToString();
                    // A reference schema is built only when both database and owner are present.
                    if (!string.IsNullOrEmpty(referencing_database) && !string.IsNullOrEmpty(referencing_owner))
                    {
                        var referenceSchema = new DatabaseTrl(tableTrl.Connection, referencing_database, null, referencing_owner);
                        constraintProperties.ReferenceSchema = referenceSchema;
                    }
                    

                    // Reference Table
                    var referencedTable = row["referenced_table"].ToString();
                    TableTrl referencedTableTrl = null;
                    // The referenced table also needs a table name, and referenced columns below
                    // are resolved only when this table object was built.
                    if (!string.IsNullOrEmpty(referencing_database) && !string.IsNullOrEmpty(referencing_owner) && !string.IsNullOrEmpty(referencedTable))
                    {
                        referencedTableTrl = new TableTrl(referencing_database, referencedTable, referencing_owner, null, tableTrl.Connection);
                        constraintProperties.ReferenceTable = referencedTableTrl;
                    }
                    
                    // Reference Columns
                    var referencedColumns = row["referenced_columns"].ToString();

                    if (!string.IsNullOrEmpty(referencedColumns) && referencedTableTrl != null)
                    {
                        if (constraintProperties.ReferenceColumns == null)
                        {
                            constraintProperties.ReferenceColumns = new TrlCollection();
                        }

                        var referencedColumnNames = referencedColumns.Split(' ');
                        foreach (string referencedColumnName in referencedColumnNames)
                        {
                            ColumnTrl columnTrl = referencedTableTrl.GetColumnByName(referencedColumnName);

                            ((List<ITrl>) constraintProperties.ReferenceColumns).Add(columnTrl);
                        }
                    }

                    constraintList.Add(constraintProperties);

                    // The ??= pattern keeps the first constraint seen and ignores later ones.
                    firstConstraint = firstConstraint ?? constraintProperties;
                }
            }

            // Check Constraints
            SybaseShowTrl ckSybaseShowTrl = (SybaseShowTrl)Quest.Toad.SAP.Trl.ASE.Tabs.CheckConstraintsTab.CreateCheckConstraintTrl(tableTrl, tableTrl.Connection);
            if (ckSybaseShowTrl != null)
            {
                foreach (FastRow row in ckSybaseShowTrl.FastTable.Rows)
                {               
                    ConstraintProperties constraintProperties = new ConstraintProperties(tableTrl);
                    constraintProperties.ReadOnly = true;
                    constraintProperties.Columns = columns;

                    constraintProperties.ConstraintName = row["constraint_name"].ToString();
                    // The check's text column becomes the CheckExpression as read.
                    constraintProperties.CheckExpression = row["text"].ToString();
                    constraintProperties.ConstraintType = ConstraintTypeEnum.CHECK;
                    
                    constraintList.Add(constraintProperties);

                    firstConstraint = firstConstraint ?? constraintProperties;
                }
            }

            // Unique Constraints
            SybaseShowTrl ucSybaseShowTrl = (SybaseShowTrl)Quest.Toad.SAP.Trl.ASE.Tabs.UniqueConstraintsTab.CreateUniqueConstraintTrl(tableTrl, tableTrl.Connection);
            if (ucSybaseShowTrl != null)
            {
                // Invalidating first makes FastTable read fresh rows instead of cached ones.
                ucSybaseShowTrl.InvalidateCache();

                foreach (FastRow row in ucSybaseShowTrl.FastTable.Rows)
                {
                    // Each row carries one column of a unique index, so multi-column constraints
                    // arrive as several rows with the same index_name.
                    ColumnTrl column = tableTrl.GetColumnByName(row["columns"].ToString());
                    bool found = false;

                    // Rows whose index_name matches an existing constraint add their column to it:
                    // two rows uq1/a and uq1/b give one UNIQUE constraint with columns [a, b].
                    foreach (ConstraintProperties constraintProperties in constraintList)
                    {
                        if (constraintProperties.ConstraintName.Equals(row["index_name"].ToString()))
                        {
                            found = true;
                            ((List<ITrl>) constraintProperties.Unique).Add(column);
                            break;
                        }
                    }

                    if (!found)
                    {
                        ConstraintProperties constraintProperties = new ConstraintProperties(tableTrl);
                        constraintProperties.ReadOnly = true;
                        constraintProperties.Columns = columns;

                        constraintProperties.ConstraintName = row["index_name"].ToString();
                        constraintProperties.ConstraintType = ConstraintTypeEnum.UNIQUE;
                        constraintProperties.Unique = new TrlCollection();
                        ((List<ITrl>) constraintProperties.Unique).Add(column);
                        
                        constraintList.Add(constraintProperties);

                        firstConstraint = firstConstraint ?? constraintProperties;
                    }
                }
            }

            // Primary Keys
            SybaseShowTrl pkSybaseShowTrl = (SybaseShowTrl)Quest.Toad.SAP.Trl.ASE.Tabs.PrimaryKeysTab.CreateTrl(tableTrl, tableTrl.Connection);
            if (pkSybaseShowTrl != null)
            {
                // Invalidated for the same reason as the unique constraints above.
                pkSybaseShowTrl.InvalidateCache();

                foreach (FastRow row in pkSybaseShowTrl.FastTable.Rows)
                {
                    ColumnTrl column = tableTrl.GetColumnByName(row["column_name"].ToString());
                    bool found = false;

                    // Primary key columns are merged by index_name in the same way as unique
                    // constraints.
                    foreach (ConstraintProperties constraintProperties in constraintList)
                    {
                        if (constraintProperties.ConstraintName.Equals(row["index_name"].ToString()))
                        {
                            found = true;
                            ((List<ITrl>)constraintProperties.PrimaryKey).Add(column);
                            break;
                        }
                    }

                    if (!found)
                    {
                        ConstraintProperties constraintProperties = new ConstraintProperties(tableTrl);
                        constraintProperties.ReadOnly = true;
                        constraintProperties.Columns = columns;

                        constraintProperties.ConstraintName = row["index_name"].ToString();
                        constraintProperties.ConstraintType = ConstraintTypeEnum.PRIMARYKEY;
                        constraintProperties.PrimaryKey = new TrlCollection();
                        ((List<ITrl>)constraintProperties.PrimaryKey).Add(column);
    
                        constraintList.Add(constraintProperties);

                        firstConstraint = firstConstraint ?? constraintProperties;
                    }
                }
            }
            
            // Populate the view with the constraints just found
            livePropertyGridConstraints.SelectedObject = firstConstraint;
            livePropertyGridConstraints.ToolbarVisible = false;

            RefreshGrid();
            // Focuses row 0, the first constraint loaded, and raises one Added event for it alone,
            // not one per constraint.
            CurrentGridView.FocusedRowHandle = 0;
            DoConstraintChanged(firstConstraint, ColumnChangeEnum.Added);
        }

        private void RemoveConstraint()
        {
            // Acts on the focused row; if no data row is focused, the cast yields null and nothing
            // happens.
            ConstraintProperties constraintProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ConstraintProperties;

            if (constraintProperties != null)
            {
                constraintList.Remove(constraintProperties);
                // The event fires before Dispose, so handlers still see a live object.
                DoConstraintChanged(constraintProperties, ColumnChangeEnum.Removed);
                constraintProperties.Dispose();
                RefreshGrid();
            }
        }

        private void UpdateConstraint()
        {
            // Raises Modified for whichever constraint is focused after a property edit.
            ConstraintProperties constraintProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ConstraintProperties;

            if (constraintProperties != null)
            {
                DoConstraintChanged(constraintProperties, ColumnChangeEnum.Modified);
            }
        }
        
        /// <summary>
        /// Takes object and casts, so passing anything other than a ToadGridControl throws. It
        /// turns off the focused-cell highlight and multi-select, so a whole single row is
        /// selected.
        /// </summary>
        private static void InitGridView(object toadGridControl)
        {
            ToadGridControl gridControl = (ToadGridControl) toadGridControl;
            var gridView = (GridView)gridControl.GridControl.MainView;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = false;
        }

        public void RefreshGrid()
        {
            // When the list has exactly one item, as after the first add, the binding is dropped
            // and rebuilt, and the view settings and baseView columns are applied again. For any
            // other count the existing binding only re-reads the list.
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
        /// Reads MainView on each access instead of using the gridView field.
        /// </summary>
        private GridView CurrentGridView
        {
            get { return (GridView)toadGridControlConstraints.GridControl.MainView; }
        }
        
        /// <summary>
        /// Every column is read-only and sortable but cannot be grouped, merged or filtered; values
        /// are changed through the property grid only.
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
            ConstraintProperties constraintProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ConstraintProperties;

            if (constraintProperties != null)
            {
                livePropertyGridConstraints.SelectedObject = constraintProperties;
                // Read-only constraints, the ones loaded from the database, are still shown, but
                // the property grid is disabled so they can't be edited.
                livePropertyGridConstraints.Enabled = !constraintProperties.ReadOnly;
            }
        }
        #region events

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ShowCurrentRow();
        }
        
        private void gridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            // Sets the relation count to -1 for every master row.
            e.RelationCount = -1;
        }

        private void buttonAddConstraint_Click(object sender, EventArgs e)
        {
            AddConstraint();
        }

        private void buttonRemoveConstraint_Click(object sender, EventArgs e)
        {
            RemoveConstraint();
        }

        private void livePropertyGridConstraints_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            UpdateConstraint();
            // RefreshGrid may rebind the data source, which moves focus, so the focused handle is
            // saved and then restored after the refresh.
            int focusedRowHandle = CurrentGridView.FocusedRowHandle;
            RefreshGrid();
            CurrentGridView.FocusedRowHandle = focusedRowHandle;
        }
        
        #endregion

        #region Protected Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components also holds baseView, added in the constructor, so both are disposed
                // here.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: the grid and button panel on one side, the property grid panel on the
        /// other, and a splitter that collapses the property panel. The two button Click handlers
        /// and the property grid's PropertyValueChanged handler connect the controls to the logic
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableConstraintsControl));
            this.panelConstraints = new System.Windows.Forms.Panel();
            this.toadGridControlConstraints = new Quest.Toad.Grid.ToadGridControl();
            this.panelConstraintButtons = new System.Windows.Forms.Panel();
            this.buttonAddConstraint = new DevExpress.XtraEditors.SimpleButton();
            this.buttonRemoveConstraint = new DevExpress.XtraEditors.SimpleButton();
            this.panelProperties = new System.Windows.Forms.Panel();
            this.livePropertyGridConstraints = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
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
            this.toadGridControlConstraints.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControlConstraints.AllowFooter = Quest.Toad.Grid.SettingOverride.Enable;
            this.toadGridControlConstraints.AllowGridView = true;
            this.toadGridControlConstraints.AllowGroup = Quest.Toad.Grid.SettingOverride.Enable;
            this.toadGridControlConstraints.AllowInsertRow = false;
            this.toadGridControlConstraints.AllowOpenAsChart = false;
            this.toadGridControlConstraints.AllowOpenInPivotGrid = false;
            this.toadGridControlConstraints.AllowOpenInReportDesigner = false;
            this.toadGridControlConstraints.AllowOpenInTableBrowser = false;
            this.toadGridControlConstraints.AllowPreview = false;
            this.toadGridControlConstraints.AllowSaveToXSD = true;
            this.toadGridControlConstraints.AllowSort = Quest.Toad.Grid.SettingOverride.Enable;
            this.toadGridControlConstraints.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControlConstraints.AutoPopulateColumns = true;
            this.toadGridControlConstraints.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.toadGridControlConstraints.ColumnAutoWidth = true;
            this.toadGridControlConstraints.ColumnHints = false;
            this.toadGridControlConstraints.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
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
            this.toadGridControlConstraints.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
            this.toadGridControlConstraints.ShowContextMenu = false;
            this.toadGridControlConstraints.ShowLineNumbers = false;
            this.toadGridControlConstraints.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enable;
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
            this.buttonAddConstraint.Click += new System.EventHandler(this.buttonAddConstraint_Click);
            // 
            // buttonRemoveConstraint
            // 
            resources.ApplyResources(this.buttonRemoveConstraint, "buttonRemoveConstraint");
            this.helpTopicProvider.SetHelpFile(this.buttonRemoveConstraint, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemoveConstraint, "");
            this.buttonRemoveConstraint.Name = "buttonRemoveConstraint";
            this.buttonRemoveConstraint.TabStop = false;
            this.buttonRemoveConstraint.Click += new System.EventHandler(this.buttonRemoveConstraint_Click);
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
            this.livePropertyGridConstraints.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.toolTip.SetSuperTip(this.livePropertyGridConstraints, null);
            this.livePropertyGridConstraints.ToolbarVisible = false;
            this.livePropertyGridConstraints.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.livePropertyGridConstraints_PropertyValueChanged);
            // 
            // collapsibleSplitter
            // 
            this.collapsibleSplitter.AnimationDelay = 20;
            this.collapsibleSplitter.AnimationStep = 20;
            this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter.ControlToHide = this.panelProperties;
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            this.collapsibleSplitter.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter.Name = "collapsibleSplitter";
            this.toolTip.SetSuperTip(this.collapsibleSplitter, null);
            this.collapsibleSplitter.TabStop = false;
            this.collapsibleSplitter.UseAnimations = false;
            this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // TableConstraintsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
