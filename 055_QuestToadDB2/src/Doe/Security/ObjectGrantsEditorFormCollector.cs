/*
 * Drives an editable DB2 grid of object privilege grants and a lower grid of per-column grants for
 * the focused grantee. Init runs once after the main grid has data: it merges duplicate grantee
 * rows, hides some columns, and leaves only the editable privilege columns writable. Privileges
 * change through SetPrivilegeToTable, the column-header menu items handled by ColumnItemClick, or
 * the in-cell combo editors, whose changing and changed handlers cancel or write values. Each path
 * applies DB2 rules to the value it writes, such as no grant option on CONTROL on z/OS and no
 * DBADM for PUBLIC in a group. On the first focus of a grantee row, the catalog column list and
 * all column grants are loaded, and per-grantee tables built from them are cached.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NJFLib.Controls;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.Security.ObjectPrivileges;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.Security
{
    /// <summary>
    /// Works on the permissions grid control, parent control, grants TRL and repository combo
    /// boxes, which this class uses without declaring them, together with the column-permission
    /// state kept in the fields below.
    /// </summary>
    internal class ObjectGrantsEditorFormCollector : BaseCollector
    {
        #region Fields

        /// <summary>
        /// Set once Init has found a grants TRL, even if the grid had no table, so later Init calls
        /// return at once without running a second time.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// True when the grants TRL is an LUWDatabaseGrantsTrl. It selects the LUW rules instead of
        /// the z/OS ones: no with-grant menu item, SECADM handling, and the PUBLIC restrictions in
        /// groups.
        /// </summary>
        private readonly bool _isLuw;
        /// <summary>
        /// True for a "DB2" connection at version V97 or later. Only together with _isLuw does it
        /// enable the DBADM cascade in GrantEditValueChanged.
        /// </summary>
        private readonly bool _isLuw97;

        /// <summary>
        /// The lower grid of column grants. It is created on the first focus of a grantee row and
        /// then kept and rebound.
        /// </summary>
        private BaseGridViewControl _columnsGridViewControl;
        /// <summary>
        /// Splits the parent between the two grids. It is created once, then shown or collapsed as
        /// focus moves between data rows and other rows.
        /// </summary>
        private CollapsibleSplitter _collapsibleSplitter;
        /// <summary>
        /// Maps each trimmed catalog column name to its row index in _columnPermissionsTemplate, so
        /// that GetColumnPermissions can place a grant on the matching row of a template copy.
        /// </summary>
        private Dictionary<string, int> _columnNumbers;
        /// <summary>
        /// Column grants for every grantee of the object, loaded once on the first focus of a
        /// grantee row and filtered per grantee by GetColumnPermissions.
        /// </summary>
        private FastTable _columnPermissionsTable;
        /// <summary>
        /// One row per column of the object, in catalog column order, with placeholder Update and,
        /// except for views, Reference values. Every per-grantee table starts as a copy of it.
        /// </summary>
        private FastTable _columnPermissionsTemplate;

        /// <summary>
        /// The object whose grants are edited. Its parser supplies the schema, the object name and
        /// the type, such as "VIEW" or "WORKLOAD", which decide queries and editors.
        /// </summary>
        private readonly ObjectTrl _objectTrl;
        private readonly IConnection _connection;

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Counts the selected rows of the permissions view. It returns 0 when that view is not a
        /// GridView or when no selection array comes back.
        /// </summary>
        public int GetSelCount()
        {
            if (_permissionsGridViewControl.Grid.GridView is GridView)
            {
                GridView view = (GridView)_permissionsGridViewControl.Grid.GridView;
                int[] selRows = view.GetSelectedRows();
                if (selRows != null)
                {
                    return selRows.Length;
                }
                else
                {
                    return 0;    
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes one privilege into every editable column of every selected row, adjusting the
        /// value per cell for DB2 rules. It then refreshes the view and restores the scroll
        /// position, selection and focus when that is possible. It returns early when the grid has
        /// no FastTable.
        /// </summary>
        public void SetPrivilegeToTable(string privilege)
        {
            // Closes any open cell editor first, so a half-finished edit is ended before the rows
            // it belongs to are overwritten in bulk.
            _permissionsGridViewControl.Grid.CurrentView.CloseEditor();

            FastTable table = TrlData;
            if (table == null)
            {
                return;
            }

            // Scroll position, selected handles and focused handle are captured before the writes
            // because RefreshData can reorder or regroup the rows.
            GridView view = (GridView)_permissionsGridViewControl.Grid.GridView;
            int topRow = view.TopRowIndex;
            int[] selRows = view.GetSelectedRows();
            int focusedRow = view.FocusedRowHandle;
            if (selRows != null)
            {
                
                // Columns form the outer loop and selected rows the inner one. Only columns listed
                // in EditableColumns are touched, so grantee and other read-only fields keep their
                // values.
                foreach (FastColumn column in table.Columns)
                {
                    if (EditableColumns.Contains(column.ColumnName))
                    {
                        foreach (int i in selRows)
                        {
                            FastRow row = (FastRow)(view.GetRow(i));
                            
                            string newPrivilege = privilege;
                            // Adjustments apply only to "DB2" connections; any other connection
                            // type stores the requested privilege unchanged.
                            if (_connection.Type == "DB2")
                            {
                                // Not LUW (z/OS): CONTROL and PASSTHRU never take the grant-option
                                // value. On LUW, the else-if chain first keeps SECADM at its
                                // current value unless the parent control's name contains "User".
                                // Only if that case does not match, a group parent editing the
                                // PUBLIC row turns grants of DBADM, DATAACCESS or ACCESSCTRL into
                                // GrantNo.
                                if (!_isLuw)
                                {
                                    //DB2 z prohibits the granting of CONTROL and WITH GRANT both in the same privilege set. 
                                    //IBM likes it this way. 
                                    if ((column.ColumnName == "CONTROL" || column.ColumnName == "PASSTHRU") &&
                                   privilege == DbConstant.GrantYesGrantable)
                                    {
                                        // Example: on z/OS, choosing GrantYesGrantable for all
                                        // selected rows stores GrantYesGrantable in SELECT but
                                        // only GrantYes in CONTROL.
                                        newPrivilege = DbConstant.GrantYes;
                                    }
                                }
                                else if (!_parentControl.Name.Contains("User") && column.ColumnName == "SECADM")
                                {
                                    //Security administrator privilege can only be granted by a site level attribute.
                                    newPrivilege = row[column].ToString();
                                }
                                else if (_parentControl.Name.Contains("Group") && row["GRANTEE"].ToString().TrimEnd() == "PUBLIC")
                                {
                                    //DBADM authority, ACCESSCTRL authority and DATAACCESS authority cannot be granted to PUBLIC

                                    if (privilege == DbConstant.GrantYes || privilege == DbConstant.GrantYesGrantable)
                                        if (column.ColumnName == "DBADM"
                                        || column.ColumnName == "DATAACCESS"
                                        || column.ColumnName == "ACCESSCTRL")
                                        {
                                            // Only GrantYes and GrantYesGrantable are rewritten
                                            // here; a GrantNo request already has the allowed
                                            // value and passes through.
                                            newPrivilege = DbConstant.GrantNo;
                                        }
                                }
                            }
                            // Every editable cell of the selected rows is assigned, including
                            // cells whose adjusted value equals what they already held.
                            row[column] = newPrivilege;
                        }
                    }
                }

                // Refreshing re-evaluates grouping and sorting on the new values, which can move
                // rows and clear the selection.
                view.RefreshData();

                //If there are no grouping columns that editing could impact, then a refresh will leave 
                //the selection intact. Otherwise we will have to restore the original selection. Note
                //that column view grouping is different from GridControl grouping. Some columns could
                //be visible, appearing to columns are grouped, but if they're read-only then they have
                //no effect on refreshing the grid after changing a grant privilege. 

                bool isRefreshClean = true;
                // If any grouped column is editable, the new values may have moved rows between
                // groups, so the saved row handles may no longer point at the same rows. In that
                // case the saved selection is not reapplied.
                foreach (GridColumn column in view.GroupedColumns)
                {
                    if (!column.OptionsColumn.ReadOnly)
                    {
                        isRefreshClean = false;
                        break;
                    }
                }
                
                if (isRefreshClean)
                {
                    // Reselects by the handles captured before the writes, then restores the top
                    // row and the focused row.
                    foreach (int row in selRows)
                    {
                        view.SelectRow(row);
                    }
                    view.TopRowIndex = topRow;
                    view.FocusedRowHandle = focusedRow;
                }
            }
        }
        
        #endregion

        #region Protected

        /// <summary>
        /// Configures the permissions grid once. It acts only when a grants TRL exists and either
        /// the grid control or the parent control is set. It must run after the grid has a data
        /// source, because it condenses that table and configures the generated columns.
        /// </summary>
        public void Init()
        {
            if (_initialized)
            {
                return;
            }

            if (_permissionsGridViewControl != null || _parentControl != null)
            {
                if (_grantsTrl != null)
                {
                    // Called before the DataSource is read, since the data source is read from the
                    // grid control this call gets.
                    GetPermissionsGridViewControl();
                    FastTable table = (FastTable)_permissionsGridViewControl.Grid.DataSource;
                    if (table != null)
                    {
                        // Condensing runs only for "DB2" connections, while AcceptChanges runs for
                        // every connection type once a table is present.
                        if (_connection.Type == "DB2")
                            CondenseLUWGrants(table);
                        table.AcceptChanges();
                    }
                    _initialized = true;

                    GridColumnCollection cols = _permissionsGridViewControl.Grid.GridView.Columns;
                    // GRANTOR is hidden for DB2 when the table has it, because condensing merges
                    // rows across grantors.
                    if (_connection.Type == "DB2" && table != null && table.Columns.Contains("GRANTOR"))
                        cols["GRANTOR"].Visible = false;

                    // From V11 these authority columns are hidden. Names absent from the grid are
                    // skipped by the null check, so older catalog layouts do not fail.
                    if (_connection.Type == "DB2" && _connection.Version >= Constants.Versions.V11)
                    {
                        string[] deprecated =
                        {
                            "SELECTINAUTH",
                            "INSERTINAUTH",
                            "UPDATEINAUTH",
                            "DELETEINAUTH",
                            "EXECUTEINAUTH",
                            "SCHEMAADMAUTH",
                            "ACCESSCTRLAUTH",
                            "DATAACCESSAUTH",
                            "LOADAUTH"
                        };

                        foreach (string column in deprecated)
                        {
                            if (cols[column] != null)
                                cols[column].Visible = false;
                        }
                    }

                    // Cells become editable while rows cannot be added or deleted, so the set of
                    // grantees stays as loaded.
                    _permissionsGridViewControl.Grid.GridView.OptionsBehavior.Editable = true;
                    _permissionsGridViewControl.Grid.Editable = true;
                    _permissionsGridViewControl.Grid.AllowInsertRow = false;
                    _permissionsGridViewControl.Grid.AllowDeleteRow = false;

                    // A column is editable only if it is in EditableColumns; SECADM is further
                    // limited to parents whose name contains "User", which matches the rule in
                    // SetPrivilegeToTable. ACCESSTYPE gets the security-label combo. CONTROL,
                    // PASSTHRU and USAGE on a WORKLOAD get the control combo, and every other
                    // editable column gets the general combo. All other columns are locked
                    // read-only.
                    foreach (GridColumn col in cols)
                    {
                        bool editable = false;
                        if (EditableColumns.Contains(col.FieldName))
                        {
                            editable = true;
                        }
                        if (col.FieldName == "SECADM" && !_parentControl.Name.Contains("User"))
                        {
                            editable = false;
                        }
                        if (editable)
                        {
                            col.OptionsColumn.ReadOnly = false;
                            col.OptionsColumn.AllowEdit = true;
                            if (col.FieldName == "ACCESSTYPE")
                            {
                                col.ColumnEdit = securityLabelRepositoryItemComboBox;
                            }
                            else if (col.FieldName == "CONTROL" || col.FieldName == "PASSTHRU")
                            {
                                col.ColumnEdit = repositoryControlComboBox;
                            }
                            else if (_objectTrl.Parser.Type == "WORKLOAD" && col.FieldName == "USAGE")
                            {
                                col.ColumnEdit = repositoryControlComboBox;
                            }
                            else
                            {
                                col.ColumnEdit = repositoryItemComboBox;
                            }
                        }
                        else
                        {
                            col.OptionsColumn.ReadOnly = true;
                            col.OptionsColumn.AllowEdit = false;
                        }
                    }

                    // Had to add these repositories  - bc previous changes in the repositories where not being saved in the TRL cache.
                    _permissionsGridViewControl.Grid.RegisterRepository(repositoryItemComboBox);
                    _permissionsGridViewControl.Grid.RegisterRepository(repositoryControlComboBox);
                    _permissionsGridViewControl.Grid.RegisterRepository(securityLabelRepositoryItemComboBox);

                    ((GridView)_permissionsGridViewControl.Grid.GridView).BestFitColumns();
                }
            }
        }

        #endregion

        #endregion

        #region ctors

        /// <summary>
        /// The private constructor wires the change guard on the CONTROL and general editors; the public
        /// constructor chains to it so the handler is always attached.
        /// </summary>
        private ObjectGrantsEditorFormCollector()
        {
            repositoryControlComboBox.EditValueChanging += GrantEditValueChanging;
            repositoryItemComboBox.EditValueChanging += GrantEditValueChanging;
        }

        /// <summary>
        /// Runs the private constructor first so that both combo editors have the change guard
        /// attached before any grid exists.
        /// </summary>
        public ObjectGrantsEditorFormCollector(Control viewParent, ObjectTrl objectTrl, ITrlShowCopy trl, IConnection conn)
            : this()
        {
            _objectTrl = objectTrl;
            _grantsTrl = trl;
            // LUW mode is decided by the grants TRL type, while the version check below uses the
            // connection.
            _isLuw = _grantsTrl is LUWDatabaseGrantsTrl;
            _connection = conn;
            _isLuw97 = _connection.Type == "DB2" && _connection.Version >= Constants.Versions.V97;
            _parentControl = viewParent;
            // Column-level permissions are turned on for base tables whose type is "Table", for MQ
            // tables, and for views.
            if ((_objectTrl is TableTrl && ((TableTrl)_objectTrl).Type == "Table") ||
                _objectTrl is MQTableTrl ||
                (_objectTrl is ViewTrl && ((ViewTrl)_objectTrl).Type == GlobalString.View))
            {
                _showColumnPermissions = true;
            }
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// The same shared list decides cell editability, the targets of bulk writes, the columns
        /// merged by condensing, and the editable columns of the column-permissions grid.
        /// </summary>
        protected override IList<String> EditableColumns => ObjectGrantsEditorForm.EditableColumns;

        /// <summary>
        /// Returns null when the control, its grid or its data source is missing, and also when the
        /// data source is not a FastTable, because of the as-cast.
        /// </summary>
        public FastTable TrlData
        {
            get
            {
                if (_permissionsGridViewControl == null
                    || _permissionsGridViewControl.Grid == null
                    || _permissionsGridViewControl.Grid.DataSource == null)
                {
                    return null;
                }

                return _permissionsGridViewControl.Grid.DataSource as FastTable;
            }
        }

        public BaseGridViewControl GridViewControl
        {
            get { return _permissionsGridViewControl;}
        }

        /// <summary>
        /// Casts directly, so it throws InvalidCastException when the main view is not a GridView.
        /// </summary>
        public GridView GridView
        {
            get { return (GridView)_permissionsGridViewControl.Grid.GridView; }
        }

        #endregion

        /// <summary>
        /// Merges each run of adjacent rows with the same trimmed GRANTEE into the run's first row,
        /// keeping the strongest value per editable column. GrantYesGrantable beats GrantYes, which
        /// beats anything else. Only adjacent rows merge, and if the table has no GRANTEE column
        /// every row merges into the first.
        /// </summary>
        private void CondenseLUWGrants(FastTable table)
        {
            if (table.Rows.Count > 1)
            {
                FastRow row1;
                FastRow row2;
                int granteeColNum = table.Columns.IndexOf("GRANTEE");
                string grantee = String.Empty;
                // Maps each editable column name to its table index. Names missing from the table
                // give -1 and are skipped in the merge.
                int[] editableCols = new int[EditableColumns.Count];
                for (int i = 0; i < EditableColumns.Count; i++)
                {
                    editableCols[i] = table.Columns.IndexOf(EditableColumns[i]);
                }

                // Example: row 0 for grantee A holds GrantYes and GrantNo, and row 1 for A holds
                // GrantNo and GrantYesGrantable. Row 0 ends with GrantYes and GrantYesGrantable,
                // and row 1 is removed.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    row1 = table.Rows[i];

                    if (granteeColNum >= 0)
                    {
                        grantee = row1[granteeColNum].ToString().TrimEnd();
                    }

                    // j never increases. Removing row j moves the next row into index j, and the
                    // condition checks the grantee of that new row.
                    for (int j = i + 1; j < table.Rows.Count && (granteeColNum < 0 || grantee == table.Rows[j][granteeColNum].ToString().TrimEnd());)
                    {
                        row2 = table.Rows[j];

                        foreach (int colNum in editableCols)
                        {
                            // A value that is already GrantYesGrantable cannot rise any further,
                            // so it is left as it is.
                            if (colNum >= 0 && row1[colNum].ToString().TrimEnd() != DbConstant.GrantYesGrantable)
                            {
                                if (row2[colNum].ToString().TrimEnd() == DbConstant.GrantYesGrantable)
                                {
                                    row1[colNum] = DbConstant.GrantYesGrantable;
                                }
                                else if (row2[colNum].ToString().TrimEnd() == DbConstant.GrantYes)
                                {
                                    row1[colNum] = DbConstant.GrantYes;
                                }
                            }
                        }

                        // The absorbed row is deleted after its values are merged, which shortens
                        // the table while the outer loop continues.
                        table.Rows.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// For a right-click on the header of an editable column with rows selected, puts Grant,
        /// optional Grant With Grant Option, and Revoke at the top of the menu. Each item's Tag
        /// carries the view, the column handle and the privilege for ColumnItemClick. The lower
        /// column grid uses the same handler.
        /// </summary>
        protected override void Collector_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (sender is GridView view 
                && e.MenuType == GridMenuType.Column)
            {
                GridColumn column = e.HitInfo.Column;
                if (column != null && !column.OptionsColumn.ReadOnly)
                {
                    if (view.GetSelectedRows().Length > 0)
                    {
                        // Columns are recognised by caption prefix. CONTROL, PASSTHRU and a
                        // WORKLOAD's USAGE are the columns that get no with-grant item.
                        bool isWithGrantColumn = column.Caption.StartsWith(DB2Captions.Control)
                                                || column.Caption.StartsWith(DB2Captions.Passthru)
                                                || _objectTrl.Parser.Type == "WORKLOAD" && column.Caption.StartsWith(DB2Captions.Usage);

                        int colHandle = e.HitInfo.Column.ColumnHandle;

                        DXMenuItemCollection menus = e.Menu.Items;
                        menus.BeginUpdate();

                        DXMenuItem item = new DXMenuItem(GrantSelected, ColumnItemClick, Global.ImageList.Images[(int)ToadImages.Grant_16]);
                        item.Tag = new object[] { sender, colHandle, DbConstant.GrantYes };
                        menus.Insert(0, item);

                        int pos = 1;

                        // The grant-option item appears only outside LUW mode and only for other
                        // columns, so pos ends at 2 or 3 depending on whether it was added.
                        if (!_isLuw && !isWithGrantColumn)
                        {
                            item = new DXMenuItem(GrantWgSelected, ColumnItemClick, Global.ImageList.Images[(int)ToadImages.GrantWg_16]);
                            item.Tag = new object[] { sender, colHandle, DbConstant.GrantYesGrantable };
                            menus.Insert(pos++, item);
                        }

                        item = new DXMenuItem(RevokeSelected, ColumnItemClick, Global.ImageList.Images[(int)ToadImages.Revoke_16]);
                        item.Tag = new object[] { sender, colHandle, DbConstant.GrantNo };
                        menus.Insert(pos++, item);

                        // Places a separator above the first menu item that was already there, if
                        // there is one.
                        if (menus.Count > pos)
                        {
                            menus[pos].BeginGroup = true;
                        }

                        menus.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Cancels a combo edit when the edited column's caption starts with the Grantee or Grantor
        /// caption. It also cancels when, in an LUW group, the PUBLIC row's DBADM, ACCESSCTRL or
        /// DATAACCESS would change. The view is found through the editor's parent GridControl, and
        /// nothing is checked when that parent is something else.
        /// </summary>
        private void GrantEditValueChanging(object sender, ChangingEventArgs e)
        {
            GridView view = null;

            if (sender is ImageComboBoxEdit comboBox)
            {
                if (comboBox.Parent is GridControl)
                {
                    view = ((GridControl)comboBox.Parent).MainView as GridView;
                }
            }

            if (view != null)
            {
                // The first selected cell is taken as the cell being edited.
                GridCell cell = view.GetSelectedCells()[0];
                FastRow row = ToadGridControl.GetFastRow(view, cell.RowHandle);

                string fieldName = cell.Column.FieldName;
                // False only when all of these hold: LUW, a parent whose name contains "Group",
                // and one of the three authority columns.
                bool editableSecLabel = !_isLuw || !_parentControl.Name.Contains("Group")
                    || (fieldName != "DBADM"
                    && fieldName != "ACCESSCTRL"
                    && fieldName != "DATAACCESS");

                if (cell.Column.Caption.StartsWith(DB2Captions.Grantee)
                    || cell.Column.Caption.StartsWith(DB2Captions.Grantor)
                    || (!editableSecLabel && row["GRANTEE"].ToString().TrimEnd() == "PUBLIC"))
                {
                    ((CancelEventArgs)e).Cancel = true;
                }
            }
        }

        /// <summary>
        /// Commits a combo editor's new value to one row. The target cell is the selected cell in
        /// the focused column, or the first selected cell when none matches. On LUW 9.7 or later it
        /// also cascades DBADM, and it restores the position when the edited column is not grouped.
        /// </summary>
        protected override void GrantEditValueChanged(object sender, EventArgs e)
        {
            GridView view = null;

            if (sender is ImageComboBoxEdit comboBox)
            {
                if (comboBox.Parent is GridControl)
                {
                    view = ((GridControl)comboBox.Parent).MainView as GridView;
                }
            }

            if (view != null)
            {
                int topRow = view.TopRowIndex;
                int focusedRow = view.FocusedRowHandle;

                GridCell[] cells = view.GetSelectedCells();
                FastTable table = TrlData;

                // Compares field names case-insensitively. The first selected cell stays the
                // default when no selected cell is in the focused column.
                GridCell focusedCell = cells[0];
                foreach (GridCell cell in cells)
                {
                    if (cell.Column.FieldName.ToUpper() == view.FocusedColumn.FieldName.ToUpper())
                    {
                        focusedCell = cell;
                        break;
                    }
                }

                FastRow row = ToadGridControl.GetFastRow(view, focusedCell.RowHandle);
                string fieldName = focusedCell.Column.FieldName;
                // The value is read from the editor itself, so the row receives the value just
                // chosen in the combo.
                string fieldValue = ((ImageComboBoxEdit)sender).EditValue.ToString();

                // BeginEdit and EndEdit surround the main write and any cascaded writes, which
                // makes them a single row edit.
                row.BeginEdit();

                row[fieldName] = fieldValue;

                // Only GrantYes triggers the cascade. Setting DBADM to any other value leaves
                // DATAACCESS and ACCESSCTRL as they were.
                if (_isLuw && _isLuw97 && fieldName == "DBADM" && fieldValue == DbConstant.GrantYes)
                {
                    // In DB2 for LUW 97 +, As a convenience option, setting DBADM to GranYes also sets DataAccess and AccessCtrl to GrantYes. 
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        if (!table.Columns[i].Caption.StartsWith(DB2Captions.Grantee)
                            && !table.Columns[i].Caption.StartsWith(DB2Captions.Grantor))
                        {
                            if (table.Columns[i].ColumnName == "DATAACCESS"
                                || table.Columns[i].ColumnName == "ACCESSCTRL")
                                row[i] = fieldValue;
                        }
                    }
                }

                row.EndEdit();

                //See also ColumnItemClick below
                //If there are no grouping columns then a refresh will leave the selection intact.
                //Otherwise we will have to restore the original selection. Note that column view grouping
                //is different from GridControl grouping. Some columns could be visible, appearing to columns
                //are grouped, but if they're read-only then they have no effect on refreshing the grid 
                //after changing a grant privilege. 

                bool isRefreshClean = true;
                // Only the edited column matters here: if it is grouped, the changed value can
                // move the row, so the saved position is not restored.
                foreach (GridColumn column in view.GroupedColumns)
                {
                    if (column == focusedCell.Column)
                    {
                        isRefreshClean = false;
                        break;
                    }
                }

                if (isRefreshClean)
                {
                    // Reselects only the edited cell, not the whole earlier selection, then
                    // restores scroll and focus.
                    view.SelectCell(focusedCell);
                    view.TopRowIndex = topRow;
                    view.FocusedRowHandle = focusedRow;
                }
            }
        }

        /// <summary>
        /// Applies the privilege from a clicked header menu item to one column of every selected
        /// row. It returns quietly when the Tag is malformed, the view is missing, or the view's
        /// data source is not a FastTable.
        /// </summary>
        private void ColumnItemClick(object sender, EventArgs e)
        {
            if (sender is DXMenuItem item
                && item.Tag is object[] tag
                && tag.Length >= 3)
            {
                if (!(tag[0] is GridView view))
                {
                    return;
                }

                if (!(view.DataSource is FastTable table))
                {
                    return;
                }

                // The grid column handle is also used as the table's column index, both to read
                // the field name and to write the cell. The grid's columns must therefore keep the
                // table's column order.
                int colHandle = (int)tag[1];
                string grant = (string)tag[2];

                int topRow = view.TopRowIndex;
                int[] selRows = view.GetSelectedRows();
                int focusedRow = view.FocusedRowHandle;

                //See also GrantEditValueChanged above
                //If there are no grouping columns then a refresh will leave the selection intact.
                //Otherwise we will have to restore the original selection. Note that column view grouping
                //is different from GridControl grouping. Some columns could be visible, appearing to columns
                //are grouped, but if they're read-only then they have no effect on refreshing the grid 
                //after changing a grant privilege. 
                
                bool isRefreshClean = true;
                // Same rule as in GrantEditValueChanged: the saved selection is restored only when
                // the changed column is not grouped.
                foreach (GridColumn column in view.GroupedColumns)
                {
                    if (column.ColumnHandle == colHandle)
                    {
                        isRefreshClean = false;
                        break;
                    }
                }

                string fieldName = table.Columns[colHandle].ColumnName;
                // True in an LUW group for DBADM, ACCESSCTRL or DATAACCESS; it stops those
                // authorities from being set on the PUBLIC row.
                bool selGroup = _isLuw && _parentControl.Name.Contains("Group")
                                && (fieldName == "DBADM"
                                ||fieldName == "ACCESSCTRL"
                                || fieldName == "DATAACCESS") ;
                

                foreach (int sr in selRows)
                {
                    FastRow row = (FastRow)view.GetRow(sr);

                    // The PUBLIC row is skipped for every privilege in this case, revoke included,
                    // so its value stays unchanged.
                    if (selGroup && row["GRANTEE"].ToString().TrimEnd() == "PUBLIC")
                        continue;

                    row[colHandle] = grant;
                }

                // Refreshes once after all rows are written, so the view re-evaluates grouping a
                // single time.
                view.RefreshData();

                if (isRefreshClean)
                {
                    foreach (int sr in selRows)
                    {
                        view.SelectRow(sr);
                    }
                    view.TopRowIndex = topRow;
                    view.FocusedRowHandle = focusedRow;
                }
            }
        }

        /// <summary>
        /// When focus lands on a data row (handle 0 or higher), shows that grantee's column grants
        /// in a lower grid. The first time, it loads the catalog template and all column grants and
        /// builds the splitter and grid. Every time, it rebinds to the cached table for that
        /// grantee. A negative handle collapses and hides the splitter and keeps the grid for
        /// later.
        /// </summary>
        protected override void permissionsGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int focusedRow = _permissionsGridViewControl.Grid.GridView.FocusedRowHandle;
            if (focusedRow >= 0)
            {
                FastRow row = (FastRow)_permissionsGridViewControl.Grid.GridView.GetRow(focusedRow);
                string grantee = row["GRANTEE"].ToString().TrimEnd();
                string grantor = row["GRANTOR"].ToString().TrimEnd();

                if (_columnPermissionsTable == null)
                {
                    // The busy indicator covers the catalog query and the column-grants load,
                    // which run once per collector.
                    using (new Busy())
                    {
                        GetColumnPermissionsTemplate();

                        // The TRL path is the grants TRL's string form with "/COLUMNPERMISSIONS"
                        // appended. The cache is invalidated before reading, and a copy of the
                        // table is kept.
                        ColumnGrantsTrl _columnGrantsTrl =
                            new ColumnGrantsTrl(_grantsTrl + "/COLUMNPERMISSIONS", _connection);

                        _columnGrantsTrl.InvalidateCache();

                        _columnPermissionsTable = _columnGrantsTrl.FastTable.Copy();
                    }
                }

                // Creates the splitter once. Subscribing to the parent's Resize keeps the lower
                // grid at half the parent's height.
                if (_columnPermissionsTable != null && _collapsibleSplitter == null)
                {
                    _collapsibleSplitter = new CollapsibleSplitter();                    
                    _collapsibleSplitter.Parent = _parentControl;
                    _collapsibleSplitter.Dock = DockStyle.Bottom;
                    _collapsibleSplitter.Location = new Point(0, _parentControl.Size.Height / 2);
                    _parentControl.Resize += collapsibleSplitter_ParentResized;
                }

                // Builds the lower grid once, docked at the bottom with insert, delete, grouping
                // and sorting disabled. Its rows therefore stay in template order, one per column
                // of the object.
                if (_columnPermissionsTable != null && _columnsGridViewControl == null)
                {
                    _columnsGridViewControl = new BaseGridViewControl();
                    _columnsGridViewControl.Parent = _parentControl;
                    _columnsGridViewControl.Visible = true;
                    _columnsGridViewControl.Dock = DockStyle.Bottom;
                    _columnsGridViewControl.Location = new System.Drawing.Point(0, _parentControl.Size.Height/2);
                    _columnsGridViewControl.Size = new Size(_parentControl.Size.Width, _parentControl.Size.Height / 2);

                    _columnsGridViewControl.Grid.Editable = true;
                    _columnsGridViewControl.Grid.AllowInsertRow = false;
                    _columnsGridViewControl.Grid.AllowDeleteRow = false;
                    _columnsGridViewControl.Grid.ShowNavigatorPanel = SettingOverride.No;
                    _columnsGridViewControl.Grid.AllowOpenInReportDesigner = false;
                    _columnsGridViewControl.Grid.AllowOpenInTableBrowser = false;
                    _columnsGridViewControl.Grid.AllowCardView = false;
                    _columnsGridViewControl.Grid.AllowGroup = SettingOverride.No;
                    _columnsGridViewControl.Grid.AllowSort = SettingOverride.No;
                    _columnsGridViewControl.Grid.ShowNotNullIndicator = false;

                    _columnsGridViewControl.Grid.GridView.OptionsBehavior.Editable = true;
                    ((GridView)_columnsGridViewControl.Grid.GridView).OptionsView.ColumnAutoWidth = false;
                    ((GridView)_columnsGridViewControl.Grid.GridView).HorzScrollVisibility = ScrollVisibility.Auto;
                    ((GridView)_columnsGridViewControl.Grid.GridView).CustomDrawCell += GridView_CustomDrawCell;
                    ((GridView)_columnsGridViewControl.Grid.GridView).PopupMenuShowing += Collector_PopupMenuShowing;
                    
                    _columnsGridViewControl.Grid.RegisterRepository(repositoryColumnsComboBox);

                    _collapsibleSplitter.ControlToHide = _columnsGridViewControl;
                }

                // Rebinds on every focus change. On z/OS connections the key also includes the
                // grantor; otherwise grants from all grantors of the grantee are combined.
                _columnsGridViewControl.Grid.DataSource = GetColumnPermissions(
                    grantee, grantor, _connection.Type == "DB2ZOS", false);
                // Editability is applied again after each rebinding, with the column-grants combo
                // as the editor for the editable columns.
                GridColumnCollection cols = _columnsGridViewControl.Grid.GridView.Columns;
                foreach (GridColumn col in cols)
                {
                    if (EditableColumns.Contains(col.FieldName))
                    {
                        col.OptionsColumn.ReadOnly = false;
                        col.OptionsColumn.AllowEdit = true;
                        col.ColumnEdit = repositoryColumnsComboBox;
                    }
                    else
                    {
                        col.OptionsColumn.ReadOnly = true;
                        col.OptionsColumn.AllowEdit = false;
                    }
                }
                
                _collapsibleSplitter.Show();
                _collapsibleSplitter.Expand();
                
                ((GridView)_columnsGridViewControl.Grid.GridView).BestFitColumns();
            }
            else
            {
                if (_collapsibleSplitter != null)
                {
                    _collapsibleSplitter.Collapse();
                    _collapsibleSplitter.Hide();
                }
            }
        }

        /// <summary>
        /// Keeps the lower grid as wide as the parent and half as tall. For example, a parent of
        /// 800 by 600 gives a grid of 800 by 300.
        /// </summary>
        private void collapsibleSplitter_ParentResized(object sender, EventArgs e)
        {
            if (_columnsGridViewControl != null)
            {
                _columnsGridViewControl.Size = new Size(_parentControl.Size.Width, _parentControl.Size.Height / 2);
            }
        }

        /// <summary>
        /// Loads the object's columns from the catalog into _columnPermissionsTemplate, ordered by
        /// column number, with Update (and Reference for non-views) preset, and indexes them in
        /// _columnNumbers. A new template and map replace the old ones on each call.
        /// </summary>
        private void GetColumnPermissionsTemplate()
        {
            _columnPermissionsTemplate = new FastTable();
            _columnNumbers = new Dictionary<string, int>();
            object[] parms = new object[] { _objectTrl.Parser.Schema, _objectTrl.Parser.DatabaseObject };
            // Uses a connection without a transaction, rolls it back before the query, and
            // releases it in the finally block even when the query or fill throws.
            IDbConnection conn = _connection.DbWithoutTransaction();
            _connection.RollbackConnection(conn);
            try
            {
                // For "DB2" connections other than views, reads Syscat.Columns, FOR FETCH ONLY
                // with UR, and builds a display type. For example, DECIMAL with Length 10 and
                // Scale 2 becomes 'DECIMAL(10, 2)', CHAR with Length 8 becomes 'CHAR(8)', and a
                // non-SYSIBM type becomes its quoted schema and name.
                const string db2Query =
                    "Select ColName as Name, " +
                    "Case when TypeSchema <> 'SYSIBM' then '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                    "when TypeName = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                    "when TypeName = 'DECIMAL' or TypeName like 'CHAR%' or TypeName like 'VAR%' or TypeName like '%LOB' or TypeName = 'GRAPHIC' " +
                    "then SYSIBM.RTRIM(TypeName) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                    "when TypeName = 'DECFLOAT' and Length <= 8 then 'DECFLOAT(16)' " +
                    "when TypeName = 'DECFLOAT' then'DECFLOAT(34)' " +
                    "when TypeName = 'TIMESTAMP' and Scale > 0 then 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                    "when TypeName like 'REF%' then SySIBM.RTRIM(TypeName) || '(\"' || SYSIBM.RTRIM(Target_TypeSchema) || '\".\"' || SYSIBM.RTRIM(Target_TypeName) || '\")' " +
                    "else SYSIBM.RTRIM(TypeName) end as DATATYPE, " +
                    "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, " +
                    "'No' as Update, 'No' as Reference From Syscat.Columns Where TabSchema = ? and TabName = ? ORDER BY Colno FOR FETCH ONLY with UR";
                
                // Same as db2Query but without the Reference column, so view templates carry only
                // Update.
                const string view2Query = 
                    "Select ColName as Name, " +
                    "Case when TypeSchema <> 'SYSIBM' then '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                    "when TypeName = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                    "when TypeName = 'DECIMAL' or TypeName like 'CHAR%' or TypeName like 'VAR%' or TypeName like '%LOB' or TypeName = 'GRAPHIC' " +
                    "then SYSIBM.RTRIM(TypeName) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " +
                    "when TypeName = 'DECFLOAT' and Length <= 8 then 'DECFLOAT(16)' " +
                    "when TypeName = 'DECFLOAT' then'DECFLOAT(34)' " +
                    "when TypeName = 'TIMESTAMP' and Scale > 0 then 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " +
                    "when TypeName like 'REF%' then SySIBM.RTRIM(TypeName) || '(\"' || SYSIBM.RTRIM(Target_TypeSchema) || '\".\"' || SYSIBM.RTRIM(Target_TypeName) || '\")' " +
                    "else SYSIBM.RTRIM(TypeName) end as DATATYPE, " +
                    "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, " +
                    "'No' as Update From Syscat.Columns Where TabSchema = ? and TabName = ? ORDER BY Colno FOR FETCH ONLY with UR";

                // For non-"DB2" connections on views, reads Sysibm.SysColumns by TBCreator and
                // TBName. Short ColType codes are expanded: 'VARG' becomes VARGRAPHIC(n),
                // 'TIMESTMP' becomes TIMESTAMP, FLOAT of Length 4 becomes REAL, and LOB sizes come
                // from Length2.
                const string lwuQuery =
                    "Select Name, " +
                    "Case " +
                    " when ColType = 'DISTINCT' then " + //Distinct
                    " '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                    "when ColType = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " + //Decimal with scale
                    "when ColType = 'DECIMAL'  or ColType like 'CHAR%' or ColType = 'GRAPHIC' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //Decimal, Char, Graphic
                    "when ColType = 'VARG'  then  'VARGRAPHIC(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //VarGraphic
                    "when ColType = 'VARBIN' then 'VARBINARY(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //VarBinary
                    "when ColType like 'VAR%'  then  SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //VarChar
                    "when ColType = 'LONGVAR' then 'LONG VARCHAR' " + //Long VarChar
                    "when ColType = 'LONGVARG' then 'LONG VARGRAPHIC' " + //Long VarGraphic
                    "when ColType = 'TIMESTMP' then 'TIMESTAMP' " + //Timestamp
                    "when ColType like '%LOB' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length2)) || ')' " + //Blob, CLOB, DBCLOB
                    "when ColType = 'FLOAT' and Length = 4 then 'REAL' " + //Real 
                    "when ColType = 'FLOAT' and Length = 8 then 'DOUBLE' " + //Double
                    "when ColType = 'DECFLOAT' and Length = 8 then 'DECFLOAT(16)' " + //Decimal Float (16)
                    "when ColType = 'DECFLOAT' and Length = 16 then 'DECFLOAT(34)' " + //Decimal Float (34)
                    "else ColType " +
                    "end as DataType, " +
                    "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, " +
                    "'No' as Update From Sysibm.SysColumns Where TBCreator = ? and TBName = ? ORDER BY Colno FOR FETCH ONLY with UR";

                // Like lwuQuery but for non-view objects. It also gives BINARY a length and adds
                // the Reference column.
                const string mqwQuery =
                    "Select Name, " +
                    "Case " +
                    " when ColType = 'DISTINCT' then " + //Distinct
                    " '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"' " +
                    "when ColType = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')' " + //Decimal with scale
                    "when ColType like 'CHAR%' or ColType = 'DECIMAL' or ColType ='GRAPHIC' or ColType = 'BINARY' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //Decimal, Char, Graphic, Binary
                    "when ColType = 'VARG'  then  'VARGRAPHIC(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //VarGraphic
                    "when ColType = 'VARBIN' then 'VARBINARY(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //VarBinary
                    "when ColType like 'VAR%'  then  SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')' " + //VarChar
                    "when ColType = 'LONGVAR' then 'LONG VARCHAR' " + //Long VarChar
                    "when ColType = 'LONGVARG' then 'LONG VARGRAPHIC' " + //Long VarGraphic
                    "when ColType = 'TIMESTMP' then 'TIMESTAMP' " + //Timestamp
                    "when ColType like '%LOB' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length2)) || ')' " + //Blob, CLOB, DBCLOB
                    "when ColType = 'FLOAT' and Length = 4 then 'REAL' " + //Real 
                    "when ColType = 'FLOAT' and Length = 8 then 'DOUBLE' " + //Double
                    "when ColType = 'DECFLOAT' and Length = 8 then 'DECFLOAT(16)' " + //Decimal Float (16)
                    "when ColType = 'DECFLOAT' and Length = 16 then 'DECFLOAT(34)' " + //Decimal Float (34)
                    "else ColType " +
                    "end as DataType, " +
                    "Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, " +
                    "'No' as Update, 'No' as Reference From Sysibm.SysColumns Where TBCreator = ? and TBName = ? ORDER BY Colno FOR FETCH ONLY with UR";

                string query;
                // The connection type picks the catalog (Syscat for "DB2", Sysibm otherwise), and
                // the object type picks whether Reference is included.
                if (_connection.Type == "DB2")
                {
                    if (_objectTrl.Parser.Type == "VIEW")
                    {
                        query = view2Query;
                    }
                    else
                    {
                        query = db2Query;
                    }
                }
                else
                {
                    if (_objectTrl.Parser.Type == "VIEW")
                    {
                        query = lwuQuery;
                    }
                    else
                    {
                        query = mqwQuery;
                    }
                }
                IFastDataAdapter adapter = _connection.Adapter(conn, query, parms);

                adapter.Fill(_columnPermissionsTemplate);
                // Captions are renamed for display while the column names stay the same. REFERENCE
                // is renamed only when it exists, that is, for non-views.
                FastUtil.RenameCaption(_columnPermissionsTemplate, "NAME", DB2Captions.ColumnName);
                FastUtil.RenameCaption(_columnPermissionsTemplate, "DATATYPE", DB2Captions.DataType);
                FastUtil.RenameCaption(_columnPermissionsTemplate, "NULLS", DB2Captions.Nulls);
                if (_objectTrl.Parser.Type != "VIEW")
                {
                    FastUtil.RenameCaption(_columnPermissionsTemplate, "REFERENCE", DB2Captions.Reference);
                }
                FastUtil.RenameCaption(_columnPermissionsTemplate, "UPDATE", DB2Captions.Update);

                // Dictionary.Add throws on a repeated name, so each trimmed column name must be
                // unique within the template.
                for (int i = 0; i < _columnPermissionsTemplate.Rows.Count; i++)
                {
                    _columnNumbers.Add(_columnPermissionsTemplate.Rows[i]["NAME"].ToString().TrimEnd(), i);
                }
            }
            finally
            {
                _connection.Release(conn);
            }
        }

        /// <summary>
        /// Returns the column-grants table for a grantee, and also for a grantor when byGrantor is
        /// set, reusing a cached table when one exists. It returns null until the template and the
        /// all-grantee table are loaded, and when the key is new and existingOnly is true.
        /// Otherwise it builds a template copy and caches it under the key.
        /// </summary>
        public FastTable GetColumnPermissions(string grantee, string grantor, bool byGrantor, bool existingOnly)
        {
            FastTable ftOut = null;
            if (_columnPermissions != null && _columnPermissionsTemplate != null && _columnPermissionsTable != null)
            {
                // The key is "GRANTEE=A", or "GRANTEE=A, GRANTOR=B" when byGrantor is set, so the
                // two modes never share a cache entry.
                string key = "GRANTEE=" + grantee;
                if (byGrantor)
                {
                    key = key + ", GRANTOR=" + grantor;
                }
                if (_columnPermissions.ContainsKey(key))
                {
                    ftOut = _columnPermissions[key];
                }
                else if (!existingOnly)
                {
                    ftOut = (FastTable)_columnPermissionsTemplate.Copy();
                    int rowNum;
                    int colName = _columnPermissionsTable.Columns.IndexOf("NAME");
                    int colGrantee = _columnPermissionsTable.Columns.IndexOf("GRANTEE");
                    int colGrantor = _columnPermissionsTable.Columns.IndexOf("GRANTOR");
                    int colREF = _columnPermissionsTable.Columns.IndexOf("REFERENCE");
                    int colUPD = _columnPermissionsTable.Columns.IndexOf("UPDATE");
                    int colOutREF = ftOut.Columns.IndexOf("REFERENCE");
                    int colOutUPD = ftOut.Columns.IndexOf("UPDATE");
                    // Without NAME, GRANTEE and GRANTOR columns, no grants are merged, and the
                    // plain template copy is still cached and returned.
                    if (colName >= 0 & colGrantee >= 0 && colGrantor >= 0)
                    {
                        foreach (FastRow inRow in _columnPermissionsTable)
                        {
                            if (inRow[colGrantee].ToString().TrimEnd() == grantee)
                            {
                                if (!byGrantor || inRow[colGrantor].ToString().TrimEnd() == grantor)
                                {
                                    // Grant rows for columns not in the template are ignored.
                                    if (_columnNumbers.ContainsKey(inRow[colName].ToString().TrimEnd()))
                                    {
                                        rowNum = _columnNumbers[inRow[colName].ToString().TrimEnd()];
                                        FastRow outRow = ftOut.Rows[rowNum];
                                        // GrantYesGrantable always wins, and GrantYes replaces
                                        // only GrantNo. If two grantors give one column GrantYes
                                        // and GrantYesGrantable for UPDATE, the result is
                                        // GrantYesGrantable in either row order.
                                        if (colREF >= 0 && colOutREF >= 0)
                                        {
                                            if (inRow[colREF].ToString() == DbConstant.GrantYesGrantable)
                                            {
                                                outRow[colOutREF] = DbConstant.GrantYesGrantable;
                                            }
                                            else if (inRow[colREF].ToString() == DbConstant.GrantYes && outRow[colOutREF].ToString() == DbConstant.GrantNo)
                                            {
                                                outRow[colOutREF] = DbConstant.GrantYes;
                                            }
                                        }
                                        if (colUPD >=0 && colOutUPD >= 0)
                                        {
                                            if (inRow[colUPD].ToString() == DbConstant.GrantYesGrantable)
                                            {
                                                outRow[colOutUPD] = DbConstant.GrantYesGrantable;
                                            }
                                            else if (inRow[colUPD].ToString() == DbConstant.GrantYes && outRow[colOutUPD].ToString() == DbConstant.GrantNo)
                                            {
                                                outRow[colOutUPD] = DbConstant.GrantYes;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Runs only after a merge pass, so the merged grants become the table's
                        // starting values.
                        ftOut.AcceptChanges();
                    }
                    // The cached instance is returned on later calls, so edits made in the lower
                    // grid for a grantee are still there when that grantee is focused again.
                    _columnPermissions.Add(key, ftOut);
                }
            }
            return ftOut;
        }
    }
}
