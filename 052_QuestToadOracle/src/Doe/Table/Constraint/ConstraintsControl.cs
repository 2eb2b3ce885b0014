/*
 * Edits a table's constraint list in two linked panes. A DevExpress grid shows each constraint's
 * name and type and is bound directly to the table attributes' constraint list. A side panel holds
 * one detail editor per constraint, and only the editor for the focused row is visible.
 * ActivateControl binds the grid and, for an existing table, builds the detail editors. The add
 * and drop buttons, also reachable through the Insert and Delete keys, change the list, after
 * which refreshGrid and setCurrentConstraintControl bring the grid and the visible editor back in
 * step. Editors are matched to grid rows by constraint id, and any edit made in an editor
 * refreshes the grid.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Data = System.Data;

namespace Quest.Toad.Oracle.Doe.Table.Constraint
{
    public sealed class ConstraintsControl : Quest.Toad.Controls.BaseUserControl
    {
        /// <summary>
        /// Table being edited; its constraint list is the grid's data source, and most handlers
        /// assume ActivateControl has already set this to a non-null value.
        /// </summary>
        private TableAttributes _tableAttrs;
        /// <summary>
        /// Detail editor currently shown in panel2; buttonDrop_Click sets it to null until another
        /// editor is picked for the focused row.
        /// </summary>
        private ConstraintControl _curConstraintControl = null;
        /// <summary>
        /// Raised while refreshGrid rebinds the data source, so focus changes fired by the rebind
        /// don't make setCurrentConstraintControl swap editors halfway through.
        /// </summary>
        private bool _nowIsRefreshing = false;
        /// <summary>
        /// Set when an Insert or Delete key-down is turned into a button click, so that the key-up
        /// or char message that follows is swallowed; any other message clears it.
        /// </summary>
        private bool _ignoreNextChar = false;
        /// <summary>
        /// Detached template view that carries the two column definitions; InitGrid copies its
        /// layout onto the live view each time the data source is bound.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView _baseView;
        /// <summary>
        /// Row count seen by the last refreshGrid. Going from 0 to 1 constraint triggers a full
        /// rebind, while going from 1 to 2 only refreshes the existing binding.
        /// </summary>
        private int _prevRows = 0;
        /// <summary>
        /// Type-column editor whose drop-down items are rebuilt from the table's available
        /// constraint types by RefreshConstraintsTypesRepository.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxConstraintsType;
        #region ui components

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel2;
		private Quest.Toad.Grid.ToadGridControl gridConstraints;
		private DevExpress.XtraEditors.SimpleButton buttonDrop;
        private DevExpress.XtraEditors.SimpleButton buttonAdd;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        #endregion ui
 
        public ConstraintsControl()
        {
            // The designer must create gridConstraints before CustomInit configures it and its
            // main view.
            InitializeComponent();
            CustomInit();
        }
		private void CustomInit()
		{
            repositoryComboBoxConstraintsType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositoryComboBoxConstraintsType.Name = "repositoryComboBoxConstraintsType";

            gridConstraints.AllowGroup = SettingOverride.Disable;

            // Columns are defined on the template view rather than the live one, because InitGrid
            // reapplies this layout after every rebind.
            _baseView = new DevExpress.XtraGrid.Views.Grid.GridView();
            _baseView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                new DevExpress.XtraGrid.Columns.GridColumn(),
                new DevExpress.XtraGrid.Columns.GridColumn()
            });


            DevExpress.XtraGrid.Columns.GridColumn gcol = _baseView.Columns[0];
            gcol.FieldName = "ConstraintName";
            gcol.Caption = Global.GetString("Constraint Name");
            setColumnOptions(gcol);
            gcol.VisibleIndex = 0;

            // The name cell is a free-text combo: typed input is capped at 30 characters, and its
            // drop-down is refilled with a suggested name each time the editor opens.
            gcol.OptionsColumn.AllowEdit = true;
            gcol.OptionsColumn.ReadOnly = false;
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositItem.MaxLength = 30;

            gcol.ColumnEdit = repositItem;

            gcol = _baseView.Columns[1];
            gcol.FieldName = "ConstraintTypeString";
            gcol.Caption = Global.GetString("Constraint Type");
            setColumnOptions(gcol);
            gcol.ColumnEdit = repositoryComboBoxConstraintsType;
            gcol.VisibleIndex = 1;

            // The handler is attached to the shared repository item, so it fires for a type edit
            // in any row.
            gcol.ColumnEdit.EditValueChanged += new EventHandler(ColumnEdit_EditValueChanged);


            // Focus changes swap the visible detail editor, cell changes are pushed into the
            // constraint while the value is still changing rather than on commit, and
            // ShowingEditor can veto type edits.
            gridViewConstraints.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridViewConstraints_FocusedRowChanged);
            gridViewConstraints.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewConstraints_CellValueChanging);
            gridViewConstraints.ShowingEditor += new CancelEventHandler(gridViewConstraints_ShowingEditor);
            gridViewConstraints.OptionsMenu.EnableColumnMenu = false;
            gridViewConstraints.OptionsMenu.EnableFooterMenu = false;
            gridViewConstraints.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewConstraints.OptionsView.ShowGroupPanel = false;
            gridViewConstraints.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            gridViewConstraints.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            gridViewConstraints.OptionsCustomization.AllowFilter = false;

            // Hides the focused-cell highlight and focus rectangle, so only the focused row stands
            // out.
            gridViewConstraints.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewConstraints.OptionsSelection.MultiSelect=false;
            gridViewConstraints.OptionsNavigation.AutoMoveRowFocus = true;

            gridViewConstraints.OptionsView.ShowFooter = false;

            gridViewConstraints.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;


		}
        /// <summary>
        /// Passing null disables the whole control. For an existing table, one ConstraintControl is
        /// built per listed constraint and only the first is shown; a new table gets its editors
        /// later, from Add or from setCurrentConstraintControl.
        /// </summary>
        public void ActivateControl(TableAttributes tableAttrs)
        {
            _tableAttrs = tableAttrs;
            if (_tableAttrs != null)
            {
                this.Enabled = true;
                // Clearing the data source first makes the grid rebuild its binding even when the
                // same list object is assigned again.
                gridConstraints.DataSource = null;
                gridConstraints.DataSource = _tableAttrs.TableConstraintList;
                InitGrid();
                RefreshConstraintsTypesRepository();
            }
            else
            {
                this.Enabled = false;
            }

            if (_tableAttrs != null && !_tableAttrs.NewTable)
            {
                if (null != _curConstraintControl)
                {
                    _curConstraintControl.Visible = false;
                }
                for (int i = 0; i < _tableAttrs.TableConstraintList.Count; i++)
                { 
                    AttrConstraint attrConstraint = (AttrConstraint)this._tableAttrs.TableConstraintList[i];
                    this._curConstraintControl = new ConstraintControl();
                    // Any property edit in a detail editor refreshes the grid, so a changed name
                    // or type shows up in its row.
                    this._curConstraintControl.PropertiesChanged += new AttributesChangedEventHandler(_curConstraintControl_PropertiesChanged);
                    this._curConstraintControl.ActivateControl(this._tableAttrs, attrConstraint.id);
                    // Only the first editor is made visible, matching the first grid row, which
                    // holds focus after binding.
                    if (i == 0)
                    {
                        _curConstraintControl.Visible = true;
                    }
                    else
                    {
                        _curConstraintControl.Visible = false;
                    }
                    this._curConstraintControl.Dock = DockStyle.Fill;
                    panel2.Controls.Add(_curConstraintControl);

                }
                RefreshConstraintsTypesRepository();
            }

        }
        public void RefreshData()
        {
            // The grid is refreshed first, so the focused row used to pick the visible editor
            // reflects the current list.
            refreshGrid();
            setCurrentConstraintControl();
        }
        public void SelectRow(AttrConstraint constraint)
        {
            // A row handle equals a list index here because grouping, sorting and filtering are
            // all disabled on this grid.
            this.gridViewConstraints.FocusedRowHandle = this._tableAttrs.TableConstraintList.IndexOf(constraint);
        }
        [Description("Constraints grid control")]
        public ToadGridControl ConstraintsGridControl
        {
            get
            {
                return gridConstraints;
            }
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            //Pre-Processes a keyboard message before it reaches a control for handling. 
            //Param: msg	A System.Windows.Forms.Message, passed by reference, that represents the Win32 message to process.
            //Return Value: true if the message was processed by the control; otherwise, false.

            bool isInsert = false;
            // Returning true tells WinForms the message was handled; retVal false means "consume
            // without base processing".
            bool isDrop = false;
            bool retVal = true;

            if (m.Msg == 0x100) // WM_KEYDOWN = 0x0100
            {
                int keycode = (int)m.WParam;
                // Only the Insert key code (45) starts the add action.
                if (keycode == 45) // KeyInsert = 45
                {
                    _ignoreNextChar = true;
                    isInsert = true;
                }
                else if (keycode == 46 && gridConstraints.ContainsFocus && !gridViewConstraints.IsEditing)   // KeyDel = 46
                {
                    _ignoreNextChar = true;
                    isDrop = true;
                }
            }
            else if (m.Msg == 0x101 && _ignoreNextChar) // WM_KEYUP
            {
                // The key-up after a consumed key-down is dropped once, then the flag is cleared.
                _ignoreNextChar = false;
                retVal = false; // ignore this event
            }
            else if (m.Msg == 0x102 && _ignoreNextChar) // WM_CHAR = 0x0102
            {
                _ignoreNextChar = false;
                retVal = false; // ignore this event
            }
            else
            {
                _ignoreNextChar = false;
            }

            // Outside editing, the Insert key-down is consumed; while a cell editor is open, the
            // message also goes through base processing and later key messages are no longer
            // suppressed.
            if (isInsert && gridViewConstraints.IsFocusedView)
            {
                if (gridViewConstraints.IsEditing == false)
                {
                    gridViewConstraints.CloseEditor();
                    retVal = false; // ignore this event
                }
                else
                {
                    // ready to process other events
                    _ignoreNextChar = false;
                    retVal = true;
                }
                buttonAdd.PerformClick();
            }
            if (isDrop)
            {
                // With no selected row the key is still consumed, but nothing is dropped.
                if (gridViewConstraints.SelectedRowsCount > 0)
                {
                    buttonDrop.PerformClick();
                    retVal = false; // ignore this event
                }
                else
                {
                    _ignoreNextChar = false; // ready to process other events
                    retVal = false;
                }
            }


            // A consumed message returns true without reaching the base class; any other message
            // gets the default handling.
            return retVal ? base.ProcessKeyPreview(ref m) : true;
        }

        #region properties

        public DevExpress.XtraGrid.Views.Grid.GridView gridViewConstraints
        {
            // The cast assumes the main view is a GridView; the designer turns off card view for
            // this grid.
            get { return (GridView)this.gridConstraints.GridControl.MainView; }
        }
        public ConstraintControl ConstraintControl
        {
            get { return _curConstraintControl; }
        }

        #endregion
        #region event receiver
        private void _curConstraintControl_PropertiesChanged(object source, EventArgs arg)
        {
            // Keeps the grid row's name and type text in step with edits made in the detail pane.
            refreshGrid();
        }
        /// <summary>
        /// to create a new constraint
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // A constraint can't be created before the table has a name; the user is told so and
            // nothing changes.
            if (string.IsNullOrEmpty(_tableAttrs.TableName))
            {
                ConfirmationForm.Show(Confirmations.OK,
                    ConfirmationButtons.OK,
                    Global.GetString("Information"),
                    Global.GetString("First enter the table name")
                    );
                return;
            }

            try
            {
                // The id counter is raised before use, so the new constraint takes the next id:
                // with MaxConstraintID at 3 the new one gets 4. Nothing here lowers the counter on
                // drop, so ids are not reused.
                _tableAttrs.MaxConstraintID++;
                AttrConstraint constraint = new AttrConstraint(_tableAttrs.AttributesChangedDelegate, _tableAttrs, _tableAttrs.MaxConstraintID);
                _tableAttrs.TableConstraintList.Add(constraint);

                if (null != _curConstraintControl)
                {
                    _curConstraintControl.Visible = false;
                }
                // The new constraint gets its own editor at once, hiding the previous one, rather
                // than waiting for a focus change.
                this._curConstraintControl = new ConstraintControl();
                this._curConstraintControl.PropertiesChanged += new AttributesChangedEventHandler(_curConstraintControl_PropertiesChanged);
                this._curConstraintControl.ActivateControl(this._tableAttrs, _tableAttrs.MaxConstraintID);
                this._curConstraintControl.Visible = true;
                this._curConstraintControl.Dock = DockStyle.Fill;
                panel2.Controls.Add(_curConstraintControl);

                // The list was just appended to, so the last row is the new constraint.
                if (this._tableAttrs.TableConstraintList.Count> 0)
                    this.gridViewConstraints.FocusedRowHandle = this._tableAttrs.TableConstraintList.Count - 1;

                this.RefreshConstraintsTypesRepository();

            }
            finally
            {
                // The grid is refreshed in finally, so the appended constraint appears even if
                // building its editor throws.
                refreshGrid();
            }
        }
        private void buttonDrop_Click(object sender, System.EventArgs e)
        {
            int index = -1;
            try
            {

                // The dropped constraint is the one whose detail editor is visible, found by
                // editor id rather than by the grid's focused row.
                if (null != this._curConstraintControl && this._curConstraintControl.Visible && this._curConstraintControl.id >= 0)
                {
                    int cid = this._curConstraintControl.id;
                    this._curConstraintControl.Visible = false;
                    try
                    {
                        panel2.Controls.Remove(this._curConstraintControl);
                        this._curConstraintControl = null;
                    }
                    catch { }
                    for (int i = 0; i < this._tableAttrs.TableConstraintList.Count; i++)
                    {
                        AttrConstraint constraint = this._tableAttrs.TableConstraintList[i] as AttrConstraint;
                        if (constraint != null && constraint.id == cid)
                        {
                            index = i;
                            this._tableAttrs.TableConstraintList.RemoveAt(i);
                            break;
                        }
                    }

                    // After the removal, index points at the next item. With 3 rows, dropping
                    // index 1 leaves 2 rows and selects the old third item; dropping index 2 fails
                    // the first test and falls back to index 1. An empty list gives -1, and an id
                    // not found in a non-empty list gives 0.
                    if (this._tableAttrs.TableConstraintList.Count > index && this._tableAttrs.TableConstraintList.Count > 0)
                    {
                        if (index < 0)
                        {
                            index = 0;
                        }
                    }
                    else if (this._tableAttrs.TableConstraintList.Count > 0)
                    {
                        index = this._tableAttrs.TableConstraintList.Count - 1;
                    }
                    else
                    {
                        index = -1;
                    }

                    if (index >= 0)
                    {
                        // Reuses the editor already in panel2 for the chosen neighbour; the
                        // finally block then resyncs to whatever row the grid focuses after the
                        // refresh.
                        AttrConstraint constraint = (AttrConstraint)this._tableAttrs.TableConstraintList[index];
                        for (int i = 0; i < this.panel2.Controls.Count; i++)
                        {
                            ConstraintControl rt = this.panel2.Controls[i] as ConstraintControl;
                            if (rt != null)
                            {
                                if (rt.id == constraint.id)
                                {
                                    this._curConstraintControl = rt;
                                    break;
                                }

                            }
                        }
                    }
                }
            }
            finally
            {
                // Grid refresh, editor selection and the type list all run even when nothing was
                // dropped.
                refreshGrid();
                setCurrentConstraintControl();
                this.RefreshConstraintsTypesRepository();
            }
        }
        private void gridViewConstraints_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            setCurrentConstraintControl();
        }
        private void setCurrentConstraintControl()
        {
            // Skipped during refreshGrid's rebind, so transient focus changes don't swap editors.
            if (!_nowIsRefreshing)
            {
                try
                {
                    ConstraintControl neuControl = null;
                    // currAttrConstraint is null when no data row is focused, and in that case the
                    // visible editor is left as it is.
                    if (_tableAttrs.TableConstraintList != null && _tableAttrs.TableConstraintList.Count > 0 && null != currAttrConstraint)
                    {
                        for (int i = 0; i < panel2.Controls.Count; i++)
                        {
                            ConstraintControl rt = panel2.Controls[i] as ConstraintControl;
                            if (rt != null)
                            {
                                // Editors are matched to rows by constraint id; every non-matching
                                // editor in panel2 is hidden.
                                if (rt.id == currAttrConstraint.id)
                                {
                                    neuControl = rt;
                                    if (null != _curConstraintControl)
                                    {
                                        _curConstraintControl.Visible = false;
                                    }
                                    _curConstraintControl = rt;
                                    _curConstraintControl.Visible = true;
                                    // Reloads the editor so it shows values set from grid cells,
                                    // such as a new type.
                                    _curConstraintControl.RefreshData();
                                }
                                else if (rt != null)
                                {
                                    rt.Visible = false;
                                }
                            }
                        }
                        // With no editor yet for the focused constraint (for example in a new
                        // table, where ActivateControl builds none), one is created and shown.
                        if (neuControl == null)
                        {
                            neuControl = new ConstraintControl();
                            neuControl.PropertiesChanged += new AttributesChangedEventHandler(_curConstraintControl_PropertiesChanged);
                            neuControl.ActivateControl(_tableAttrs, currAttrConstraint.id);
                            neuControl.Visible = true;
                            neuControl.Dock = DockStyle.Fill;
                            panel2.Controls.Add(neuControl);
                            _curConstraintControl = neuControl;
                        }
                    }
                    else if (_tableAttrs.TableConstraintList != null && _tableAttrs.TableConstraintList.Count == 0)
                    {
                        // With an empty list, the panel is cleared only when it holds exactly one
                        // control.
                        if (panel2.Controls.Count == 1)
                        {
                            panel2.Controls.Clear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    _ = ex;
                }
            }
        }
        private void LoadConstraintNameRepository()
        {
            // The drop-down offers a single entry, the focused constraint's SuggestName, rebuilt
            // each time the name editor opens.
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox ari = (DevExpress.XtraEditors.Repository.RepositoryItemComboBox) this.gridViewConstraints.Columns[0].ColumnEdit;
            ari.Items.Clear();
            ari.Items.Add(currAttrConstraint.SuggestName());
        }
        private void refreshGrid()
        {

                GridView gv = (GridView)this.gridConstraints.GridControl.MainView;
                // The focused row handle is saved and restored, so refreshing doesn't move the
                // user's selection.
                int r = gv.FocusedRowHandle;
                int newrows = this._tableAttrs.TableConstraintList.Count;
                if (newrows > 0)
                {
                    // A full rebind and layout reapplication happens only when the grid goes from
                    // empty to non-empty; other changes just refresh the existing binding.
                    if (this._prevRows < 1)
                    {
                        this._nowIsRefreshing = true;
                        this.gridConstraints.GridControl.DataSource = null;
                        this.gridConstraints.DataSource = _tableAttrs.TableConstraintList;
                        InitGrid();
                        this._nowIsRefreshing = false;
                    }
                    else
                    {
                        this.gridConstraints.GridControl.RefreshDataSource();
                    }
                }
                else
                {
                    this.gridConstraints.GridControl.RefreshDataSource();
                }
                this._prevRows = newrows;
                gv.FocusedRowHandle = r;
        }
        private void gridViewConstraints_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // The edited value is written straight into the focused constraint, and the detail
            // editor is reloaded; if no editor is current, one is found or created first.
            if (e.Column.FieldName == "ConstraintTypeString")
            {
                currAttrConstraint.ConstraintTypeString = (string)e.Value;
                if (null == this._curConstraintControl)
                {
                    setCurrentConstraintControl();
                }
                this._curConstraintControl.RefreshData();
            }
            else if (this.gridViewConstraints.FocusedColumn.FieldName.Equals("ConstraintName"))
            {
                currAttrConstraint.ConstraintName = (string)e.Value;
            }
        }

        private void ColumnEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Repaints the grid rows and rebuilds the type list after a type pick.
            this.gridViewConstraints.RefreshData();
            this.RefreshConstraintsTypesRepository();
        }
        private void gridViewConstraints_ShowingEditor(object sender, CancelEventArgs e)
        {
            string fieldName = this.gridViewConstraints.FocusedColumn.FieldName;
            // Opening the name editor loads a fresh suggested name.
            if (fieldName.Equals("ConstraintName"))
            {
                this.LoadConstraintNameRepository();
            }
            else if (fieldName.Equals("ConstraintTypeString"))
            {
                // Type changes are allowed only for constraints added in this session; for the
                // others the editor is cancelled before it opens.
                if (!currAttrConstraint.NewAdded)
                {
                    e.Cancel = true;
                }
                else if (currAttrConstraint.NewAdded)
                {
                    this.RefreshConstraintsTypesRepository();
                }
            }

        }

        #endregion
        private AttrConstraint currAttrConstraint
        {
            get
            {
                // Non-negative handles are data rows; the row object is the AttrConstraint from
                // the bound list.
                if (this.gridViewConstraints.FocusedRowHandle >= 0)
                {
                    return (AttrConstraint)this.gridViewConstraints.GetRow(this.gridViewConstraints.FocusedRowHandle);
                }
                else
                {
                    return null;
                }
            }
        }
        private void InitGrid()
        {
            // Copies the template view's visual layout (columns, captions, editors) onto the live
            // view.
            this.gridViewConstraints.Synchronize(this._baseView, SynchronizationMode.Visual);
        }
        private void RefreshConstraintsTypesRepository()
        {
            // The type list is rebuilt in full from the table attributes on each call, after
            // binding, add, drop and type edits.
            this.repositoryComboBoxConstraintsType.Items.Clear();
            this.repositoryComboBoxConstraintsType.Items.AddRange(_tableAttrs.AvailableConstraintsTypes);
        }

        /// <summary>
        /// to initializes the common properties of the column
        /// </summary>
        private static void setColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gc)
        {
            // Turns off per-column resize, grouping, merging, sorting and filtering; keeping sort
            // and filter off keeps row handles equal to list indices.
            gc.OptionsColumn.AllowSize = false;
            gc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsFilter.AllowAutoFilter = false;
            gc.OptionsFilter.AllowFilter = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Detail editors live in panel2's control collection, so they are disposed with the
            // control tree through base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Docking order puts panel1 (grid and buttons) and panel2 (detail editors) on either side
        /// of the splitter; sizes and positions come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConstraintsControl));
            this.buttonDrop = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.gridConstraints = new Quest.Toad.Grid.ToadGridControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonDrop
            // 
            resources.ApplyResources(this.buttonDrop, "buttonDrop");
            this.helpTopicProvider.SetHelpFile(this.buttonDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDrop, "");
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.TabStop = false;
            this.buttonDrop.Click += new System.EventHandler(this.buttonDrop_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAdd, "");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabStop = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // gridConstraints
            // 
            this.gridConstraints.AllowCardView = false;
            this.gridConstraints.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.gridConstraints.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
            this.gridConstraints.AllowGridView = true;
            this.gridConstraints.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.gridConstraints.AllowOpenAsChart = true;
            this.gridConstraints.AllowOpenInPivotGrid = true;
            this.gridConstraints.AllowOpenInReportDesigner = true;
            this.gridConstraints.AllowOpenInTableBrowser = true;
            this.gridConstraints.AllowSaveToXSD = true;
            this.gridConstraints.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
            resources.ApplyResources(this.gridConstraints, "gridConstraints");
            this.gridConstraints.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enable;
            this.gridConstraints.AutoPopulateColumns = true;
            this.gridConstraints.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridConstraints.ColumnAutoWidth = true;
            this.gridConstraints.Connection = null;
            this.gridConstraints.DataSource = null;
            this.gridConstraints.Editable = true;
            this.gridConstraints.ForceReadAll = false;
            this.gridConstraints.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridConstraints, "");
            this.helpTopicProvider.SetHelpTopic(this.gridConstraints, "");
            this.gridConstraints.Name = "gridConstraints";
            this.gridConstraints.ShowContextMenu = false;
            this.gridConstraints.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Disable;
            this.gridConstraints.ShowNavigatorPanelEditButtons = false;
            this.gridConstraints.UseEmbeddedNavigator = false;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonDrop);
            this.panel1.Controls.Add(this.gridConstraints);
            this.panel1.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // ConstraintsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ConstraintsControl";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
    #region expandable
    /// <summary>
    /// Presents a constraint's foreign-key settings as one expandable node in a property grid. Each
    /// property reads and writes straight through to the wrapped AttrConstraint, and PropertyOrder
    /// fixes the display order.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Expand to see the spelling options for the application.")]
    public sealed class ExpandableForeignKeyOption : GlobalizedObject
    {
        private AttrConstraint _attrConstr;
        private EditorDataForForeignKey _edData;
        public ExpandableForeignKeyOption(AttrConstraint constr)
        {
            _attrConstr = constr;
            // The column editor data is built once, from the constraint's destination column list
            // as it stands when this wrapper is created.
            _edData = new EditorDataForForeignKey(constr, this._attrConstr.DestinationForeignColumnsList);
        }
        [PropertyOrder(80)]
        [GlobalizedCategory("Foreign Key")]
        [GlobalizedName("Foreign Referenced Schema Name")]
        [Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
        public EditorData ForeignReferencedSchemaNameBrowsable
        {
            get { return _attrConstr.ForeignReferencedSchemaNameBrowsable; }
            set { _attrConstr.ForeignReferencedSchemaNameBrowsable = value; }
        }
        [PropertyOrder(90)]
        [GlobalizedCategory("Foreign Key")]
        [GlobalizedName("Foreign Referenced Table Name")]
        [Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
        public EditorData ForeignReferencedTableNameBrowsable
        {
            get { return _attrConstr.ForeignReferencedTableNameBrowsable; }
            set { _attrConstr.ForeignReferencedTableNameBrowsable = value; }
        }

        [PropertyOrder(110)]
        [GlobalizedCategory("Foreign Key")]
        [GlobalizedName("Destination Foreign Columns List")]
        [Editor(typeof(ColumnEnrolmentEditor), typeof(UITypeEditor))]
        public EditorData DestinationForeignColumnsListBrowsable
        {
            // Column enrolment goes through its own editor type; the chosen list is also the
            // wrapper's collapsed display text.
            get { return _attrConstr.DestinationForeignColumnsListBrowsable; }
            set { _attrConstr.DestinationForeignColumnsListBrowsable = value; }
        }
        [ReadOnly(true)]
        [PropertyOrder(120)]
        [GlobalizedCategory("Foreign Key")]
        [GlobalizedName("Foreign Referenced Columns List")]
        public string ForeignReferencedColumnsList
        {
            // Read-only in the grid; the value comes from the constraint.
            get { return _attrConstr.ForeignReferencedColumnsList; }
        }
        [PropertyOrder(130)]
        [GlobalizedCategory("Foreign Key")]
        [GlobalizedName("Foreign Referenced Columns Order")]
        public TableEnumColumnSortOrder ForeignReferencedColumnsOrder
        {
            get { return _attrConstr.ForeignReferencedColumnsOrder; }
            set { _attrConstr.ForeignReferencedColumnsOrder = value; }
        }
        [Browsable(false)]
        public Quest.Toad.Oracle.Doe.Table.Common.Editors.EditorDataForForeignKey ForeignKeyColumnsEditData
        {
            get { return _edData; }
        }
        public override string ToString()
        {
            // Shown as the collapsed summary text of the expandable node.
            return _attrConstr.DestinationForeignColumnsList;
        }
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            // Everything stays editable for constraints added in this session and for create-like
            // actions. Otherwise, only the property names in the switch below stay editable, and
            // any other property is forced read-only.
            if (this._attrConstr.NewAdded)
            {
                return false;
            }
            else if (this._attrConstr.CommonTableAttributes.CreateAction == EnumActionType.CreateLike)
            {
                return false;
            }

            // Matching is by property name string, so a renamed property would fall through to
            // read-only.
            switch (oProp.Name)
            {
                case "Validate":
                    return false;
                case "Rely":
                    return false;
                case "EnabledConstraint":
                    return false;
                case "KeepIndex":
                    return false;
                case "ConstraintName":
                    return false;
                default:
                    break;
            }

            return true;
        }
    }
    #endregion expandable
}
