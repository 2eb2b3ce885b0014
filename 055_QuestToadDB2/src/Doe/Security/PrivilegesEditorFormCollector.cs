/*
 * Loads, edits and displays the grants on one kind of database object in a DevExpress grid, and
 * for tables, materialized query tables, created global temporary tables and views also shows a
 * lower grid of per-column update and reference permissions. The constructor reads the object kind
 * from the grants trl, and Init builds the main grid, then either condenses duplicate LUW grants
 * or, when a context trl is set, copies its rows in as pending edits, and then configures the grid
 * columns. Grant values change in three ways: the bulk SetPrivilegeToTable call, the column-header
 * popup menu through ColumnItemClick, and in-cell combo editors, which block changes to
 * SYS-prefixed role rows. Moving the focused row loads the matching column permissions through
 * GetColumnPermissions, which fills a template read from the system catalog and caches it per
 * schema, name and, on z/OS, grantor. BeginUpdate and EndUpdate bracket bulk reloads so that the
 * column grid is rebuilt once, at the end.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using Quest.FastData;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using Quest.Toad.Grid;
using Quest.Toad.DB2.Trl.Security.Auth;
using Quest.Toad.Processing;
using NJFLib.Controls;

namespace Quest.Toad.DB2.Doe.Security
{
    /// <summary>
    /// Grant editor collector for one object kind; grid, trl and cache members it uses but does not
    /// declare here come from BaseCollector.
    /// </summary>
    internal sealed class PrivilegesEditorFormCollector : BaseCollector
    {
        /// <summary>
        /// Set once Init has built the grid, so that later Init calls only reapply the not-null
        /// indicator setting.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// True when the object kind is ROLE; then rows whose first column starts with "SYS" are
        /// shielded from every grant and revoke path.
        /// </summary>
        private readonly bool m_isRole;
        /// <summary>
        /// Object kind taken from the first Extra value of the grants trl, trimmed; it picks combo
        /// editors, menu choices, the column-auth trl and the catalog query.
        /// </summary>
        private readonly string m_object;

        /// <summary>
        /// Lower grid for per-column permissions, created lazily on the first focused row that
        /// needs it and then reused.
        /// </summary>
        BaseGridViewControl _columnsGridViewControl;
        /// <summary>
        /// Splitter that shows or hides the lower column grid; created together with it and
        /// attached to the same parent.
        /// </summary>
        CollapsibleSplitter _collapsibleSplitter;
        /// <summary>
        /// Raw column-auth rows for the object kind; null means not fetched yet, while an empty
        /// table means the cache was seeded from it and later lookups must build from the template
        /// alone.
        /// </summary>
        FastTable m_columnPermissionsTable = null;
        /// <summary>
        /// Optional trl whose rows are copied into the grid as pending grants instead of showing
        /// the object's current grants.
        /// </summary>
        BaseSqlTrl m_collectorContextTrl;
        /// <summary>
        /// Connection used for catalog queries; its Type string ("DB2" for LUW, "DB2ZOS" for z/OS)
        /// selects every dialect-specific branch in this class.
        /// </summary>
        readonly IConnection _connection;

        /// <summary>
        /// Field names of the grant columns the user may change, shared with the editor form;
        /// CondenseLUWGrants, InitContext, the column configuration and the column grid all rely on
        /// this one list.
        /// </summary>
        protected override IList<string> EditableColumns => PrivilegesEditorForm.editableColumns;

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.GetSelCount</procedure>
        //
        //********************************************************************
        public int GetSelCount()
        {
            // Counts selected rows in the main view, giving 0 when the view is not a DevExpress
            // GridView or nothing is selected.
            int responseCount = 0;
            if (_permissionsGridViewControl.Grid.GridView is GridView)
            {
                GridView gv = (GridView)_permissionsGridViewControl.Grid.GridView;
                int[] selected = gv.GetSelectedRows();
                if (selected != null)
                {
                    responseCount = selected.Length;
                }
            }
            return responseCount;
        }

        /// <summary>
        /// Writes one grant value into every editable column of every selected row, skipping
        /// SYS-prefixed rows of a role and downgrading grantable to plain yes for CONTROLAUTH and
        /// PASSTHRU, which offer only yes or no.
        /// </summary>
        public void SetPrivilegeToTable(string privilege)
        {
            // Closing the active in-place editor first commits any pending cell edit, so the bulk
            // value is not overwritten by it afterwards.
            _permissionsGridViewControl.Grid.CurrentView.CloseEditor();
            FastTable table = TrlData;
            if (table == null)
            {
                return;
            }

            // Scroll position, selection and focus are captured before the edit so that they can
            // be put back after RefreshData.
            GridView gridView = (GridView)_permissionsGridViewControl.Grid.GridView;
            int topRowHandle = gridView.TopRowIndex;
            int[] selected = gridView.GetSelectedRows();
            int focusedDataRow = gridView.FocusedRowHandle;
            if (selected != null)
            {
                // For each table column that matches an editable field name, the value goes into
                // all selected rows; with two editable columns and three selected rows this gives
                // six writes, minus any SYS rows of a role.
                foreach (FastColumn column in table.Columns)
                {
                    for (int i = 0; i < EditableColumns.Count; i++)
                    {
                        if (column.ColumnName == EditableColumns[i])
                        {
                            foreach (int row in selected)
                            {
                                FastRow fastRow = ToadGridControl.GetFastRow(gridView, row);
                                // Column 0 of the row is taken as the grantee name; for roles,
                                // names such as SYSTEM-prefixed ones stay unchanged.
                                if (!m_isRole || !fastRow[0].ToString().StartsWith("SYS"))
                                {
                                    // Example: privilege GrantYesGrantable sets CONTROLAUTH to
                                    // GrantYes but sets any other editable column to
                                    // GrantYesGrantable.
                                    fastRow[column] = (column.ColumnName == "CONTROLAUTH" || column.ColumnName == "PASSTHRU") && privilege == DbConstant.GrantYesGrantable ? DbConstant.GrantYes : privilege;
                                }
                            }
                        }
                    }
                }

                // Refreshes the view so the grid shows the values written straight into the
                // FastRows.
                gridView.RefreshData();

                // When any grouped column is editable, the new values can move rows between groups
                // and the saved handles would point elsewhere, so selection and scroll position
                // are only restored when every grouped column is read-only.
                bool scroll = true;
                foreach (GridColumn column in gridView.GroupedColumns)
                {
                    if (!column.OptionsColumn.ReadOnly)
                    {
                        scroll = false;
                        break;
                    }
                }

                if (scroll)
                {
                    foreach (int row in selected)
                    {
                        gridView.SelectRow(row);
                    }

                    gridView.TopRowIndex = topRowHandle;
                    gridView.FocusedRowHandle = focusedDataRow;
                }
            }
        }

        /// <summary>
        /// Builds the permissions grid on the first call and marks it initialized only when a
        /// grants trl exists; later calls just hide the not-null indicator again on both grids.
        /// </summary>
        public void Init()
        {
            if (_initialized == true)
            {
                // called again when reinitializing DOE open - hide dirty cell indicator each time does not seem to work
                if (_permissionsGridViewControl != null) _permissionsGridViewControl.Grid.ShowNotNullIndicator = false;
                if (_columnsGridViewControl != null) _columnsGridViewControl.Grid.ShowNotNullIndicator = false;
                return; // no need to reinitialized
            }

            // Needs either an existing grid or a parent control to build one in, plus a grants
            // trl; otherwise Init leaves the collector uninitialized and a later call tries again.
            if (_permissionsGridViewControl != null || _parentControl != null)
            {
                if (_grantsTrl != null)
                {
                    // The base class builds the grid and binds the grants table; this must come
                    // before InitContext or condensing, since both read the grid's data source.
                    GetPermissionsGridViewControl(); // generate and save permissions data table (_permissionsTable)
                    {
                        // With a context trl, InitContext replaces the grid data with the context
                        // rows as pending changes; without one, the current grants become the
                        // unchanged baseline.
                        if (m_collectorContextTrl != null)
                            InitContext();
                        else
                        {
                            FastTable table = _permissionsGridViewControl.Grid.DataSource as FastTable;
                            if (table != null)
                            {
                                // On LUW, duplicate grant rows for the same object are merged into
                                // one before the baseline is accepted, so merging does not itself
                                // show as an edit.
                                if (_connection.Type == "DB2") CondenseLUWGrants(table);
                                table.AcceptChanges();
                            }
                        }
                    }
                    // InitGridColumns runs last because it sets editors on the columns created by
                    // the data binding above.
                    _initialized = true; // the grid has been initialized
                    InitGridColumns();
                }
            }
        } // end of Init()

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.InitGridColumns()</procedure>
        //
        //********************************************************************
        public void InitGridColumns()
        {
            // The GRANTOR column is hidden on LUW only when the bound table actually has that
            // column, since the column collection is indexed by field name.
            FastTable table = _permissionsGridViewControl.Grid.DataSource as FastTable;
            GridColumnCollection columns = _permissionsGridViewControl.Grid.GridView.Columns;
            // Hide grantor column on DB2LUW as it is redundant.
            if (_connection.Type == "DB2" && table != null && table.Columns.Contains("GRANTOR"))
            {
                // Hidden rather than removed, so the value stays in the data and is still read by
                // the focused-row handler.
                columns["GRANTOR"].Visible = false;
            }

            // Editing is enabled grid-wide but limited to existing rows; adding and deleting rows
            // are switched off, and per-column read-only flags below decide which cells accept
            // input.
            _permissionsGridViewControl.Grid.GridView.OptionsBehavior.Editable = true;
            _permissionsGridViewControl.Grid.Editable = true;
            _permissionsGridViewControl.Grid.AllowInsertRow = false;
            _permissionsGridViewControl.Grid.AllowDeleteRow = false;

            // Each column is editable only when its field name is in EditableColumns; all other
            // columns are set read-only and non-editable.
            foreach (GridColumn column in columns)
            {
                bool editable = false;
                if (EditableColumns.Contains(column.FieldName))
                {
                    editable = true;
                }

                if (editable)
                {
                    column.OptionsColumn.ReadOnly = false;
                    column.OptionsColumn.AllowEdit = true;

                    // ---------------------------------------------------------
                    // wherever 'Inherit' is needed, use repositoryItemComboBox
                    if (column.FieldName == "ACCESSTYPE")
                    {
                        // ACCESSTYPE takes its values from the security label combo rather than
                        // the grant combos.
                        column.ColumnEdit = securityLabelRepositoryItemComboBox;
                    }
                    else if (column.FieldName == "CONTROL" || column.FieldName == "PASSTHRU")
                    {
                        // CONTROL and PASSTHRU, and USAGEAUTH for WORKLOAD and SESSIONUSER
                        // objects, use the yes/no-only combo; the header popup menu drops the
                        // grant-with-grant-option item for the same columns by caption.
                        column.ColumnEdit = repositoryControlComboBox;
                    }
                    else if (m_object == "WORKLOAD" && column.FieldName == "USAGEAUTH") // workload object - overwrite for usage pane
                    {
                        column.ColumnEdit = repositoryControlComboBox;
                    }
                    else if (m_object == "SESSIONUSER" && column.FieldName == "USAGEAUTH") // sessionuser object - overwrite for usage pane
                    {
                        column.ColumnEdit = repositoryControlComboBox;
                    }
                    else // other field names where 'Inherit' is needed, use repositoryItemComboBox
                    {
                        // All other editable columns use the full grant combo, whose
                        // EditValueChanging hook blocks edits on SYS-prefixed role rows.
                        column.ColumnEdit = repositoryItemComboBox;
                    }
                }
                else
                {
                    // Non-grant columns such as schema and name stay fixed so that rows keep
                    // identifying the object being granted on.
                    column.OptionsColumn.ReadOnly = true;
                    column.OptionsColumn.AllowEdit = false;
                }
            }

            // Both grant combos are registered with the grid so that it owns and manages the
            // repository items assigned above.
            _permissionsGridViewControl.Grid.RegisterRepository(repositoryItemComboBox);
            _permissionsGridViewControl.Grid.RegisterRepository(repositoryControlComboBox);
            ((GridView)_permissionsGridViewControl.Grid.GridView).BestFitColumns();
        }

        /// <summary>
        /// Loads the context trl's rows into the grid so that their grant values appear as edits
        /// against a baseline of No, and seeds the column-permission cache; the focused-row handler
        /// is held off during the reload.
        /// </summary>
        private void InitContext()
        {
            // Detaches the focused-row handler and suspends view painting; EndUpdate at the end
            // reattaches it and fires it once.
            BeginUpdate();
            // The context trl is assumed to be a CachedTrl; its data is used only when it is a
            // FastTable with at least one row.
            FastTable fastTable = ((CachedTrl)m_collectorContextTrl).Data as FastTable;
            if (fastTable != null)
            {
                if (fastTable.Rows.Count > 0)
                {
                    // Editable column names are turned into positions in the context table, and
                    // names the table lacks are skipped.
                    List<int> editableColumnNumbers = new List<int>();
                    int columnNumber;
                    string grantor = string.Empty;
                    int grantorColumn;
                    foreach (string columnName in EditableColumns)
                    {
                        columnNumber = fastTable.Columns.IndexOf(columnName);
                        if (columnNumber >= 0) editableColumnNumbers.Add(columnNumber);
                    }

                    // When the context table has a GRANTOR column, every copied row gets the
                    // logged-on user, unquoted and trailing-trimmed, as grantor.
                    grantorColumn = fastTable.Columns.IndexOf("GRANTOR");
                    if (grantorColumn >= 0)
                    {
                        grantor = _connection.Scheme.Unquote(_connection, _connection.ConnectOptions.UserName.TrimEnd(null), true);
                    }


                    // LUW duplicates are merged in the source itself before copying, so the copy
                    // and the source keep the same row order for the index walk below.
                    if (_connection.Type == "DB2")
                    {
                        CondenseLUWGrants(fastTable);
                        fastTable.AcceptChanges();
                    }

                    // The grid is bound to a copy so that the source table keeps its real grant
                    // values for restoring below.
                    FastTable table = fastTable.Copy();
                    // For roles, SYS-prefixed rows are removed from the copy only; index advances
                    // only when no row is removed, because RemoveAt shifts the next row into the
                    // current index.
                    if (m_isRole)
                    {
                        // Remove SYS% privileges
                        int index = 0;
                        while (index < table.Rows.Count)
                        {
                            if (table.Rows[index][0].ToString().StartsWith("SYS"))
                            {
                                table.Rows.RemoveAt(index);
                            }
                            else
                            {
                                index++;
                            }
                        }
                    }

                    // Change all editable fields to No
                    foreach (FastRow row in table.Rows)
                    {
                        // Every editable cell in the copy is set to GrantNo and then accepted, so
                        // No becomes each row's original value.
                        foreach (int editableColumn in editableColumnNumbers)
                        {
                            row[editableColumn] = DbConstant.GrantNo;
                        }

                        // The grantor is written before AcceptChanges, so it counts as original
                        // data and not as an edit.
                        if (grantorColumn >= 0) row[grantorColumn] = grantor; // populate GRANTOR with logged on user id
                    }
                    // After this AcceptChanges the rows count as unchanged with No in every grant
                    // column.
                    table.AcceptChanges();
                    
                    // The copy is bound before the real values are written back, so the grid
                    // tracks those writes as changes.
                    _permissionsGridViewControl.Grid.DataSource = table;

                    // sourceRowNumber walks the source in step with the copy; example: source rows
                    // A, SYSX, B with a role give copy rows A, B, where copy row 1 takes its
                    // values from source row 2.
                    int sourceRowNumber = 0;
                    for (int rowNumber = 0; rowNumber < table.Rows.Count; rowNumber++)
                    {
                        // Source rows removed from the copy are skipped so both indices refer to the same row.
                        while (m_isRole && fastTable.Rows[sourceRowNumber][0].ToString().StartsWith("SYS")) sourceRowNumber++;
                        foreach (int editableColumn in editableColumnNumbers)
                        {
                            // Only editable columns are restored, so each differing grant becomes
                            // a pending change from No; a source value of GrantNo leaves that cell
                            // unchanged.
                            table.Rows[rowNumber][editableColumn] = fastTable.Rows[sourceRowNumber][editableColumn];
                        }
                        sourceRowNumber++;
                    }
                }
            }

            // Column permissions apply only to the four table-like kinds; the auth trl is named
            // after the context trl plus "/COLUMNPERMISSIONS".
            if (_showColumnPermissions)
            {
                // Each object kind has its own column-auth trl class; any other kind leaves trl
                // null and reuses whatever table was fetched before.
                BaseSqlTrl trl = null;
                if (m_object == "TABLE")
                {
                    trl = new UserTableColumnAuthTrl(m_collectorContextTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                }
                else if (m_object == "MQTABLE")
                {
                    trl = new UserMQTableColumnAuthTrl(m_collectorContextTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                }
                else if (m_object == "CGTTABLE")
                {
                    trl = new UserCGTTableColumnAuthTrl(m_collectorContextTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                }
                else if (m_object == "VIEW")
                {
                    trl = new UserViewColumnAuthTrl(m_collectorContextTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                }

                if (trl != null)
                {
                    // Invalidating the cache before reading FastTable makes the trl fetch current
                    // column grants; a copy is kept so that clearing it later leaves the trl's
                    // data untouched.
                    trl.InvalidateCache();
                    m_columnPermissionsTable = trl.FastTable.Copy();
                }

                // Initialize cache
                foreach (FastRow row in m_columnPermissionsTable.Rows)
                {
                    // z/OS rows identify the table by CREATOR and LUW rows by TABSCHEMA; with z/OS
                    // the cache key also includes the grantor.
                    string schema = _connection.Type == "DB2ZOS" ? row["CREATOR"].ToString().TrimEnd(null) : row["TABSCHEMA"].ToString().TrimEnd(null);
                    string name = row["TABNAME"].ToString().TrimEnd(null);
                    string grantor = row["GRANTOR"].ToString().TrimEnd(null);
                    // Called only for its side effect of building and caching the per-table column
                    // grid with existingOnly false; tables already cached are skipped inside.
                    GetColumnPermissions(schema, name, grantor, _connection.Type == "DB2ZOS", false);
                }
            }

            // Emptying the raw rows after seeding means later GetColumnPermissions calls for
            // tables not yet cached build all-No templates, and the focused-row handler will not
            // fetch again because the table is non-null.
            if (m_columnPermissionsTable != null) m_columnPermissionsTable.Clear(); // remove all rows from trl data

            // Resumes painting, refreshes, reattaches the focused-row handler and shows the column
            // grid for the current row.
            EndUpdate();
        }

        /// <summary>
        /// Each call must be matched by one EndUpdate; an extra EndUpdate would subscribe the
        /// focused-row handler a second time.
        /// </summary>
        public void BeginUpdate()
        {
            // The handler is detached so that focus changes during a bulk reload do not rebuild
            // the column grid for each row.
            if (_showColumnPermissions)
                _permissionsGridViewControl.Grid.GridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(permissionsGridView_FocusedRowChanged);
            _permissionsGridViewControl.Grid.GridView.BeginUpdate();
        }

        /// <summary>
        /// EndUpdate on the view comes before RefreshData so that the refresh sees the finished
        /// data.
        /// </summary>
        public void EndUpdate()
        {
            _permissionsGridViewControl.Grid.GridView.EndUpdate();
            _permissionsGridViewControl.Grid.GridView.RefreshData();
            if (_showColumnPermissions)
            {
                _permissionsGridViewControl.Grid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(permissionsGridView_FocusedRowChanged);
                // Null arguments are enough because the handler reads the focused row from the
                // grid itself.
                permissionsGridView_FocusedRowChanged(null, null);
            }
        }

        // ***********************************************************************
        #region Initializations of Collector
        // ***********************************************************************

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.PrivilegesEditorFormCollector</procedure>
        //
        //********************************************************************
        private PrivilegesEditorFormCollector()
        {
            // Both constructors pass through here, so the SYS-role guard on the full grant combo
            // is always in place before the grid uses it.
            repositoryItemComboBox.EditValueChanging += new ChangingEventHandler(GrantEditValueChanging);
        }

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.PrivilegesEditorFormCollector</procedure>
        //
        //********************************************************************
        public PrivilegesEditorFormCollector(Control viewParent, ITrlShowCopy trl, BaseSqlTrl contextTrl, IConnection conn)
            : this()
        {
            // The grants trl and the optional context trl are stored for Init, which does the
            // actual loading.
            _grantsTrl = trl;
            m_collectorContextTrl = contextTrl;
            // The trl text is parsed so that its first Extra value names the object kind; example:
            // an Extra of "TABLE " gives m_object "TABLE" and turns on column permissions.
            TrlParser parser = new TrlParser(trl.ToString());
            m_object = parser.Extra[0].TrimEnd(null);
            m_isRole = m_object == "ROLE";
            // Column permissions are offered for exactly the four kinds that have a column-auth
            // trl class.
            _showColumnPermissions = m_object == "TABLE" || m_object == "MQTABLE" || m_object == "CGTTABLE" || m_object == "VIEW";
            _parentControl = viewParent;
            _connection = conn;
        }
        #endregion Initialize Constructors
        // ***********************************************************************


        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.TrlData</procedure>
        //
        //********************************************************************
        public FastTable TrlData
        {
            // Returns the grid's bound table, or null when the grid, its inner grid control or its
            // data source is missing or the source is not a FastTable.
            get
            {
                if (_permissionsGridViewControl == null || _permissionsGridViewControl.Grid == null || _permissionsGridViewControl.Grid.DataSource == null)
                {
                    return null;
                }

                return _permissionsGridViewControl.Grid.DataSource as FastTable;
            }
        }

        public BaseGridViewControl GridView => _permissionsGridViewControl;
        public BaseGridViewControl ColumnsGridView => _columnsGridViewControl;

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.Trl</procedure>
        //
        //********************************************************************
        public ITrlShowCopy Trl => _grantsTrl;

        /// <summary>
        /// Context trl that InitContext copies from; setting it after Init has run changes nothing
        /// in the grid.
        /// </summary>
        public BaseSqlTrl ContextTrl
        {
            get
            {
                return m_collectorContextTrl;
            }
            set
            {
                m_collectorContextTrl = value;
            }
        }

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.ObjectType</procedure>
        //
        //********************************************************************
        public string ObjectType
        {
            get
            {
                // Returns the untrimmed first Extra value, unlike m_object, or an empty string
                // when the trl is not an ITrl or has no Extra values.
                ITrl defaultTrl = _grantsTrl as ITrl;
                if (defaultTrl == null || defaultTrl.Parser.Extra == null || defaultTrl.Parser.Extra.Length == 0)
                {
                    return string.Empty;
                }

                return defaultTrl.Parser.Extra[0];
            }
        }

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.ObjectColumnPermissions</procedure>
        //
        //********************************************************************
        public Dictionary<string, FastTable> ObjectColumnPermissions
        {
            // Cache of column-permission tables keyed "SCHEMA=s, NAME=n" with ", GRANTOR=g"
            // appended for z/OS; while it is null GetColumnPermissions returns null.
            get
            {
                return _columnPermissions;
            }
            set
            {
                _columnPermissions = value;
            }
        }


        /// <summary>
        /// Merges runs of adjacent rows that share schema, name, parameters and subject type,
        /// keeping for each editable column the highest grant in the run.
        /// </summary>
        private void CondenseLUWGrants(FastTable table)
        {
            // Condense DB2LUW grants remove duplicate grants. Keep higher grant if multiple.
            if (table.Rows.Count > 1)
            {
                // Key columns the table lacks get index -1 and are not compared; with none of them
                // present, every following row counts as a duplicate of the first.
                int schemaColumn = table.Columns.IndexOf("SCHEMA");
                int nameColumn = table.Columns.IndexOf("NAME");
                int paramsColumn = table.Columns.IndexOf("PARAMS");
                int subjectTypeSchemaColumn = table.Columns.IndexOf("SUBJECT_TYPESCHEMA");
                int subjectTypeNameColumn = table.Columns.IndexOf("SUBJECT_TYPENAME");

                string schema = string.Empty;
                string name = string.Empty;
                string parameters = string.Empty;
                string subjectTypeSchema = string.Empty;
                string subjectTypeName = string.Empty;

                // Editable columns missing from the table keep -1 and are skipped in the merge.
                int[] editableColumns = new int[EditableColumns.Count];
                for (int column = 0; column < EditableColumns.Count; column++)
                {
                    editableColumns[column] = table.Columns.IndexOf(EditableColumns[column]);
                }

                // Only consecutive rows are compared, so duplicates are merged only when the table
                // is ordered by the key columns.
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    FastRow firstRow = table.Rows[row];

                    if (schemaColumn >= 0) schema = firstRow[schemaColumn].ToString().TrimEnd(null);
                    if (nameColumn >= 0) name = firstRow[nameColumn].ToString().TrimEnd(null);
                    if (paramsColumn >= 0) parameters = firstRow[paramsColumn].ToString().TrimEnd(null);
                    if (subjectTypeSchemaColumn >= 0) subjectTypeSchema = firstRow[subjectTypeSchemaColumn].ToString().TrimEnd(null);
                    if (subjectTypeNameColumn >= 0) subjectTypeName = firstRow[subjectTypeNameColumn].ToString().TrimEnd(null);

                    // This loop has no increment: RemoveAt at its end slides the next row into
                    // compareRow, and the loop stops at the first row with a different key or at
                    // the table's end.
                    for (int compareRow = row + 1; compareRow < table.Rows.Count &&
                        (schemaColumn < 0 || schema == table.Rows[compareRow][schemaColumn].ToString().TrimEnd(null)) &&
                        (nameColumn < 0 || name == table.Rows[compareRow][nameColumn].ToString().TrimEnd(null)) &&
                        (paramsColumn < 0 || parameters == table.Rows[compareRow][paramsColumn].ToString().TrimEnd(null)) &&
                        (subjectTypeSchemaColumn < 0 || subjectTypeSchema == table.Rows[compareRow][subjectTypeSchemaColumn].ToString().TrimEnd(null)) &&
                        (subjectTypeNameColumn < 0 || subjectTypeName == table.Rows[compareRow][subjectTypeNameColumn].ToString().TrimEnd(null)); ) // No for
                    {
                        FastRow duplicateRow = table.Rows[compareRow];

                        foreach (int column in editableColumns)
                        {
                            // A grantable first-row value is never lowered; otherwise a grantable
                            // duplicate wins and a plain yes replaces No; example: first No and
                            // duplicate Yes give Yes, first Yes and duplicate Grantable give
                            // Grantable.
                            if (column >= 0 && firstRow[column].ToString().TrimEnd(null) != DbConstant.GrantYesGrantable)
                            {
                                if (duplicateRow[column].ToString().TrimEnd(null) == DbConstant.GrantYesGrantable)
                                {
                                    firstRow[column] = DbConstant.GrantYesGrantable;
                                }
                                else if (duplicateRow[column].ToString().TrimEnd(null) == DbConstant.GrantYes)
                                {
                                    firstRow[column] = DbConstant.GrantYes;
                                }
                            }
                        }

                        // The duplicate is removed after its grants are folded into the first row.
                        table.Rows.RemoveAt(compareRow);
                    }
                }
            }
        }


        /// <summary>
        /// Adds grant, grant-with-grant-option and revoke items to the column header menu of an
        /// editable column when at least one row is selected; both the main and the column grids
        /// route here.
        /// </summary>
        protected override void Collector_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView != null)
            {
                // Only the header menu of an editable column gets the items, and only with a
                // selection, since the items act on selected rows.
                if (e.MenuType == GridMenuType.Column)
                {
                    GridColumn gridColumn = e.HitInfo.Column;
                    if (gridColumn != null)
                    {
                        if (!gridColumn.OptionsColumn.ReadOnly)
                        {
                            if (gridView.GetSelectedRows().Length > 0)
                            {
                                // Detection here goes by caption prefix, unlike InitGridColumns,
                                // which goes by field name, and it marks the same yes/no-only
                                // columns so that the grant-with-grant-option item is left out.
                                bool binaryChoices = gridColumn.Caption.StartsWith(DB2Captions.Control) || gridColumn.Caption.StartsWith(DB2Captions.Passthru) || (m_object == "WORKLOAD" && gridColumn.Caption.StartsWith(DB2Captions.Usage)) || (m_object == "SESSIONUSER" && gridColumn.Caption.StartsWith(DB2Captions.Usage));

                                // Each item's Tag carries the view, the column handle and the
                                // value to write, which ColumnItemClick unpacks in that order.
                                int columnHandle = e.HitInfo.Column.ColumnHandle;
                                DXMenuItemCollection items = ((DXSubMenuItem)e.Menu).Items;
                                items.BeginUpdate();

                                // this one holds the value we want to set to the field
                                DXMenuItem item = new DXMenuItem(BaseCollector.GrantSelected, new EventHandler(this.ColumnItemClick), Global.ImageList.Images[384]);
                                item.Tag = new object[] { sender, columnHandle, DbConstant.GrantYes };
                                items.Insert(0, item);

                                // Items are inserted at the top of the menu; index ends one past
                                // the last added item, 3 normally and 2 for binary columns.
                                int index = 1;
                                if (!binaryChoices)
                                {
                                    item = new DXMenuItem(BaseCollector.GrantWgSelected, new EventHandler(this.ColumnItemClick), Global.ImageList.Images[364]);
                                    item.Tag = new object[] { sender, columnHandle, DbConstant.GrantYesGrantable };
                                    items.Insert(index++, item);
                                }

                                item = new DXMenuItem(BaseCollector.RevokeSelected, ColumnItemClick, Global.ImageList.Images[385]);
                                item.Tag = new object[] { sender, columnHandle, DbConstant.GrantNo };
                                items.Insert(index++, item);
                                // The first built-in item after the added ones starts a new group,
                                // separating the two sets; this is skipped when there are no
                                // built-in items.
                                if (items.Count > index)
                                {
                                    items[index].BeginGroup = true;
                                }
                                items.EndUpdate();
                            }
                        }
                    }
                }
            }
        }


        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.GrantEditValueChanging</procedure>
        //
        //********************************************************************
        private void GrantEditValueChanging(object sender, ChangingEventArgs e)
        {
            // Cancels a combo change on a SYS-prefixed role row; a negative focused handle means
            // no data row, and the change is allowed.
            int focusedRowHandle = -1;
            if ((focusedRowHandle = _permissionsGridViewControl.Grid.GridView.FocusedRowHandle) >= 0) // single cell value change
            {
                FastRow focusedRow = (FastRow)_permissionsGridViewControl.Grid.GridView.GetRow(focusedRowHandle);
                // Column 0 holds the grantee, as in the other role checks.
                if (m_isRole && focusedRow[0].ToString().StartsWith("SYS")) // cannot revoke or grantwg on system roles
                {
                    e.Cancel = true;
                }
            }
        }

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.GrantEditValueChanged</procedure>
        //
        //********************************************************************
        protected override void GrantEditValueChanged(object sender, EventArgs e)
        {
            // Finds the edited view through the in-place combo's parent grid control and does
            // nothing when the sender is not such an editor.
            GridView treeView = null;
            ImageComboBoxEdit comboBox = sender as ImageComboBoxEdit;
            if (comboBox != null)
            {
                // An in-place editor is hosted by the GridControl, so its Parent leads to the main
                // view.
                GridControl gc = comboBox.Parent as GridControl;
                if (gc != null)
                {
                    treeView = gc.MainView as GridView;
                }
            }

            if (treeView != null)
            {
                int topRowHandle = treeView.TopRowIndex;
                int[] selectedDataRow = treeView.GetSelectedRows();
                int focusedDataRow = treeView.FocusedRowHandle;
                // Uses the first selected cell unless one lies in the focused column, matched
                // case-insensitively; this assumes at least one selected cell.
                GridCell[] selectedCells = treeView.GetSelectedCells();
                GridCell focusedCell = (GridCell)selectedCells[0];

                // The first selected cell in the focused column becomes the target; later cells
                // are not examined.
                foreach (GridCell gridCell in selectedCells)
                {
                    if (gridCell.Column.FieldName.ToUpper() == treeView.FocusedColumn.FieldName.ToUpper())
                    {
                        focusedCell = gridCell;
                        break;
                    }
                }
                FastRow row = ToadGridControl.GetFastRow(treeView, focusedCell.RowHandle);
                row.BeginEdit();

                // Values are written only to columns whose captions are not schema, name,
                // tablespace or parameters, which identify the object rather than hold a grant.
                if (!focusedCell.Column.Caption.StartsWith(DB2Captions.Schema) &&
                    !focusedCell.Column.Caption.StartsWith(DB2Captions.Name) &&
                    !focusedCell.Column.Caption.StartsWith(DB2Captions.Tablespace) &&
                    !focusedCell.Column.Caption.StartsWith(DB2Captions.Parameters)) // only schema.name row can be changed OTHER values cannot.
                {
                    row[focusedCell.Column.FieldName] = ((ImageComboBoxEdit)sender).EditValue;
                }

                row.EndEdit();
                treeView.RefreshData();

                // Selection and scroll are restored only when the edited column is not grouped,
                // since a grouped edit can move the row.
                bool scroll = true;
                foreach (GridColumn column in treeView.GroupedColumns)
                {
                    if (column == focusedCell.Column)
                    {
                        scroll = false;
                        break;
                    }
                }

                // The focused cell is reselected and the saved top row and focused handle are
                // applied again.
                if (scroll)
                {
                    foreach (int row1 in selectedDataRow)
                    {
                        treeView.SelectCell(focusedCell);
                    }

                    treeView.TopRowIndex = topRowHandle;
                    treeView.FocusedRowHandle = focusedDataRow;
                }
            }
        }

        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.ColumnItemClick</procedure>
        //
        //********************************************************************
        private void ColumnItemClick(object sender, EventArgs e)
        {
            // Unpacks the Tag set in Collector_PopupMenuShowing and returns quietly when the
            // sender, Tag, view or bound table is missing or of another type.
            DXMenuItem menuItem = sender as DXMenuItem;
            object[] tagArray;
            if (menuItem == null || (tagArray = menuItem.Tag as object[]) == null) return;
            GridView gridView = tagArray[0] as GridView;
            if (gridView == null) return;
            FastTable table = gridView.DataSource as FastTable;
            if (table == null) return;

            // The grid column handle is used directly as the FastRow column index, so this relies
            // on the view's columns following the table's column order.
            int columnHandle = (int)tagArray[1];
            string value = (string)tagArray[2];
            int topRowHandle = gridView.TopRowIndex;
            int[] selectedDataRow = gridView.GetSelectedRows();
            int focusedDataRow = gridView.FocusedRowHandle;

            // Writes the chosen value to every selected row, skipping SYS-prefixed rows of a role.
            foreach (int row in selectedDataRow)
            {
                FastRow fastRow = (FastRow)gridView.GetRow(row);
                if (!m_isRole || !fastRow[0].ToString().StartsWith("SYS"))
                {
                    fastRow[columnHandle] = value;
                }
            }

            // Refreshes the view so it shows values written straight into the FastRows.
            gridView.RefreshData();

            // When the changed column is grouped, rows may regroup, so saved selection and scroll
            // are only restored when it is not.
            bool scroll = true;
            foreach (GridColumn columnGroup in gridView.GroupedColumns)
            {
                if (columnGroup.ColumnHandle == columnHandle)
                {
                    scroll = false;
                    break;
                }
            }

            if (scroll)
            {
                foreach (int row in selectedDataRow)
                {
                    gridView.SelectRow(row);
                }
                gridView.TopRowIndex = topRowHandle;
                gridView.FocusedRowHandle = focusedDataRow;
            }
        }


        //********************************************************************
        //
        // <procedure>PrivilegesEditorFormCollector.permissionsGridView_FocusedRowChanged</procedure>
        //
        //********************************************************************
        protected override void permissionsGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Shows or hides the column-permission grid for the focused row; its arguments are
            // never read, which lets EndUpdate call it with nulls.
            int focusedRowHandle;
            bool columnPermissions = _showColumnPermissions;
            FastRow focusedRow = null;
            if ((focusedRowHandle = _permissionsGridViewControl.Grid.GridView.FocusedRowHandle) < 0) // focused cell value change
            {
                return;
            }
            focusedRow = (FastRow)_permissionsGridViewControl.Grid.GridView.GetRow(focusedRowHandle);
            // On z/OS, table rows whose TYPE starts with "Aux" or "Global" get no column grid, and
            // the splitter is collapsed instead.
            if (_connection.Type == "DB2ZOS" && m_object == "TABLE")
            {
                string type = focusedRow["TYPE"].ToString().TrimEnd(null);
                if (type.StartsWith("Aux") || type.StartsWith("Global"))
                {
                    columnPermissions = false;
                }
            }
            if (columnPermissions)
            {
                // Schema comes from CREATOR on z/OS and from SCHEMA elsewhere, matching the key
                // used when the cache was seeded.
                string schema = _connection.Type == "DB2ZOS" ? focusedRow["CREATOR"].ToString().TrimEnd(null) : focusedRow["SCHEMA"].ToString().TrimEnd(null);
                string name = focusedRow["NAME"].ToString().TrimEnd(null);
                string grantor = focusedRow["GRANTOR"].ToString().TrimEnd(null);

                // Raw column-auth rows are fetched on first need, named after the grants trl;
                // InitContext leaves the table empty but non-null, so no fetch happens after it.
                if (m_columnPermissionsTable == null)
                {
                    // The fetch runs inside a Busy scope that ends when the using block exits.
                    using (new Busy())
                    {
                        BaseSqlTrl trl = null;
                        if (m_object == "TABLE")
                        {
                            trl = new UserTableColumnAuthTrl(_grantsTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                        }
                        else if (m_object == "MQTABLE")
                        {
                            trl = new UserMQTableColumnAuthTrl(_grantsTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                        }
                        else if (m_object == "CGTTABLE")
                        {
                            trl = new UserCGTTableColumnAuthTrl(_grantsTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                        }
                        else if (m_object == "VIEW")
                        {
                            trl = new UserViewColumnAuthTrl(_grantsTrl?.ToString() + "/COLUMNPERMISSIONS", _connection);
                        }

                        if (trl != null)
                        {
                            trl.InvalidateCache();
                            m_columnPermissionsTable = trl.FastTable.Copy();
                        }
                    }
                }

                // The splitter is created once, docked to the bottom of the parent and hooked to
                // its Resize event.
                if (m_columnPermissionsTable != null && _collapsibleSplitter == null)
                {
                    _collapsibleSplitter = new CollapsibleSplitter();
                    _collapsibleSplitter.Parent = _parentControl;
                    _collapsibleSplitter.Dock = DockStyle.Bottom;
                    _collapsibleSplitter.Location = new Point(0, _parentControl.Size.Height / 2);
                    // Keeps the column grid at half the parent's height when the parent is
                    // resized.
                    _parentControl.Resize += new EventHandler(collapsibleSplitter_ParentResized);
                }

                // The column grid is created once with insert and delete off, grouping and sorting
                // on, auto column width off and horizontal scrolling, and it shares the custom
                // draw and header menu handlers.
                if (m_columnPermissionsTable != null && _columnsGridViewControl == null)
                {
                    _columnsGridViewControl = new BaseGridViewControl();
                    _columnsGridViewControl.Parent = _parentControl;
                    _columnsGridViewControl.Visible = true;
                    _columnsGridViewControl.Dock = DockStyle.Bottom;
                    _columnsGridViewControl.Location = new Point(0, _parentControl.Size.Height / 2);
                    _columnsGridViewControl.Size = new Size(_parentControl.Size.Width, _parentControl.Size.Height / 2);

                    _columnsGridViewControl.Grid.Editable = true;
                    _columnsGridViewControl.Grid.AllowInsertRow = false;
                    _columnsGridViewControl.Grid.AllowDeleteRow = false;
                    _columnsGridViewControl.Grid.ShowNavigatorPanel = SettingOverride.On;
                    _columnsGridViewControl.Grid.AllowOpenInReportDesigner = false;
                    _columnsGridViewControl.Grid.AllowOpenInTableBrowser = false;
                    _columnsGridViewControl.Grid.AllowCardView = false;
                    _columnsGridViewControl.Grid.AllowGroup = SettingOverride.On;
                    _columnsGridViewControl.Grid.AllowSort = SettingOverride.On;
                    _columnsGridViewControl.Grid.ShowNotNullIndicator = false;
                    _columnsGridViewControl.Grid.GridView.OptionsBehavior.Editable = true;
                    ((GridView)(object)_columnsGridViewControl.Grid.GridView).OptionsView.ColumnAutoWidth = false;
                    ((GridView)(object)_columnsGridViewControl.Grid.GridView).HorzScrollVisibility = ScrollVisibility.Auto;
                    ((GridView)(object)_columnsGridViewControl.Grid.GridView).CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
                    ((GridView)(object)_columnsGridViewControl.Grid.GridView).PopupMenuShowing += new PopupMenuShowingEventHandler(Collector_PopupMenuShowing);

                    // The splitter's ControlToHide is set only once the column grid exists, so
                    // collapsing hides that grid.
                    _columnsGridViewControl.Grid.RegisterRepository(repositoryColumnsComboBox);
                    _collapsibleSplitter.ControlToHide = _columnsGridViewControl;
                }
                // Binds the cached or newly built column table; with z/OS the lookup is per
                // grantor, on LUW per table only.
                _columnsGridViewControl.Grid.DataSource = GetColumnPermissions(schema, name, grantor, _connection.Type == "DB2ZOS", false);
                GridColumnCollection columns = _columnsGridViewControl.Grid.GridView.Columns;
                // Columns of the column grid are editable only when their field name is in
                // EditableColumns, and those cells use the column combo.
                foreach (GridColumn column in columns)
                {
                    bool editable = false;
                    foreach (String editableColumn in EditableColumns)
                    {
                        if (column.FieldName == editableColumn)
                        {
                            editable = true;
                            break;
                        }
                    }

                    if (editable)
                    {
                        column.OptionsColumn.ReadOnly = false;
                        column.OptionsColumn.AllowEdit = true;
                        column.ColumnEdit = repositoryColumnsComboBox;

                    }
                    else
                    {
                        column.OptionsColumn.ReadOnly = true;
                        column.OptionsColumn.AllowEdit = false;
                    }
                }
                // Shows and expands the splitter again in case an earlier row without column
                // permissions collapsed it.
                _collapsibleSplitter.Show();
                _collapsibleSplitter.Expand();
                ((GridView)_columnsGridViewControl.Grid.GridView).BestFitColumns();
            }
            else
            {
                // For rows without column permissions the lower grid is collapsed and hidden, if
                // it was ever created.
                if (_collapsibleSplitter != null)
                {
                    _collapsibleSplitter.Collapse();
                    _collapsibleSplitter.Hide();
                }
            }
        } // end of permissionsGridView_FocusedRowChanged(object, FocusedRowChangedEventArgs)

        /// <summary>
        /// Keeps the column grid at full parent width and half its height after each resize.
        /// </summary>
        private void collapsibleSplitter_ParentResized(object sender, EventArgs e)
        {
            if (_columnsGridViewControl != null) _columnsGridViewControl.Size = new Size(_parentControl.Size.Width, _parentControl.Size.Height / 2);
        }

        /// <summary>
        /// Builds one row per column of the given table from the system catalog, each starting with
        /// No grants, and returns a map from trimmed column name to row index.
        /// </summary>
        private FastTable GetColumnPermissionsTemplate(string schema, string name, out Dictionary<string, int> columnNumbers)
        {
            FastTable table = new FastTable();
            columnNumbers = new Dictionary<string, int>();
            object[] parameters = new object[] { schema, name };
            // A separate connection is taken and rolled back before use, and the finally block
            // releases it even when the query or fill throws.
            IDbConnection connection = _connection.DbWithoutTransaction();
            _connection.RollbackConnection(connection);
            try
            {
                string commandText;
                // LUW reads SYSCAT.COLUMNS and z/OS reads SYSIBM.SYSCOLUMNS; the view queries
                // leave out the Reference column, since only update applies to view columns here.
                if (_connection.Type == "DB2")
                {
                    if (m_object == "VIEW")
                    {
                        // The CASE builds a readable type; example: DECIMAL with Length 10 and
                        // Scale 2 gives "DECIMAL(10, 2)", with Scale 0 it gives "DECIMAL(10)", and
                        // DECFLOAT with Length 8 or less gives "DECFLOAT(16)".
                        commandText = "Select ColName as Name, Case when TypeSchema <> 'SYSIBM' then '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"'" + // DISTINCT TYPE, BUILTIN, OR REF TYPE
                            " when TypeName = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')'" + // DECIMAL WITHSCALE
                            " when TypeName = 'DECIMAL' or TypeName like 'CHAR%' or TypeName like 'VAR%' or TypeName like '%LOB' or TypeName = 'GRAPHIC' then SYSIBM.RTRIM(TypeName) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // DECIMAL OR STRING TYPES
                            " when TypeName = 'DECFLOAT' and Length <= 8 then 'DECFLOAT(16)'" + // DECFLOAT
                            " when TypeName = 'DECFLOAT' then'DECFLOAT(34)'" +
                            " when TypeName = 'TIMESTAMP' and Scale > 0 then 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(Scale)) || ')'" + // TIMESTAMP WITHSCALE
                            " when TypeName like 'REF%' then SySIBM.RTRIM(TypeName) || '(\"' || SYSIBM.RTRIM(Target_TypeSchema) || '\".\"' || SYSIBM.RTRIM(Target_TypeName) || '\")'" + // REF TYPE
                            " else SYSIBM.RTRIM(TypeName) end as DATATYPE," +
                            " Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, 'No' as Update" +
                            " From Syscat.Columns Where TabSchema = ? and TabName = ? ORDER BY Colno FOR FETCH ONLY with UR";
                    }
                    else
                    {
                        commandText = "Select ColName as Name, Case when TypeSchema <> 'SYSIBM' then '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"'" + // DISTINCT TYPE, BUILTIN, OR REF TYPE
                        " when TypeName = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')'" + // DECIMAL WITHSCALE
                        " when TypeName = 'DECIMAL' or TypeName like 'CHAR%' or TypeName like 'VAR%' or TypeName like '%LOB' or TypeName = 'GRAPHIC' then SYSIBM.RTRIM(TypeName) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // DECIMAL OR STRING TYPES
                        " when TypeName = 'DECFLOAT' and Length <= 8 then 'DECFLOAT(16)'" + // DECFLOAT
                        " when TypeName = 'DECFLOAT' then'DECFLOAT(34)'" +
                        " when TypeName = 'TIMESTAMP' and Scale > 0 then 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(Scale)) || ')'" + // TIMESTAMP WITHSCALE
                        " when TypeName like 'REF%' then SySIBM.RTRIM(TypeName) || '(\"' || SYSIBM.RTRIM(Target_TypeSchema) || '\".\"' || SYSIBM.RTRIM(Target_TypeName) || '\")'" + // REF TYPE
                        " else SYSIBM.RTRIM(TypeName) end as DATATYPE," +
                        " Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, 'No' as Update, 'No' as Reference" +
                        " From Syscat.Columns Where TabSchema = ? and TabName = ? ORDER BY Colno FOR FETCH ONLY with UR";
                    }
                }
                else
                {
                    // z/OS column types come from ColType; for example, FLOAT with Length 4
                    // becomes REAL and with Length 8 DOUBLE, and LOB sizes come from Length2.
                    if (m_object == "VIEW")
                    {
                        // select to get the column list
                        commandText = "Select Name, Case " +
                            " when ColType = 'DISTINCT' then  '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"'" + // DISTINCT TYPE
                            " when ColType = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')'" + // DECIMAL WITHSCALE
                            " when ColType = 'DECIMAL'  or ColType like 'CHAR%' or ColType = 'GRAPHIC' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // DECIMAL, STRING, GRAPHIC, BINARY
                            " when ColType = 'VARG'  then  'VARGRAPHIC(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // VARGRAPHIC
                            " when ColType = 'VARBIN' then 'VARBINARY(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" +  // VARBINARY
                            " when ColType like 'VAR%'  then  SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // VARSTRING
                            " when ColType = 'LONGVAR' then 'LONG VARCHAR'" +
                            " when ColType = 'LONGVARG' then 'LONG VARGRAPHIC'" +
                            " when ColType = 'TIMESTMP' then 'TIMESTAMP'" +
                            " when ColType like '%LOB' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length2)) || ')'" + 
                            " when ColType = 'FLOAT' and Length = 4 then 'REAL'" +
                            " when ColType = 'FLOAT' and Length = 8 then 'DOUBLE'" +
                            " when ColType = 'DECFLOAT' and Length = 8 then 'DECFLOAT(16)'" +
                            " when ColType = 'DECFLOAT' and Length = 16 then 'DECFLOAT(34)' else ColType end as DataType," +
                            " Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, 'No' as Update" +
                            " From Sysibm.SysColumns Where TBCreator = ? and TBName = ? ORDER BY Colno FOR FETCH ONLY with UR";
                    }
                    else
                    {
                        // select to get the column list
                        commandText = "Select Name, Case " +
                            " when ColType = 'DISTINCT' then  '\"' || SYSIBM.RTRIM(TypeSchema) || '\".\"' || SYSIBM.RTRIM(TypeName) || '\"'" + // DISTINCT TYPE
                            " when ColType = 'DECIMAL' and Scale > 0 then 'DECIMAL(' || SYSIBM.RTRIM(CHAR(Length)) || ', ' || SYSIBM.RTRIM(CHAR(Scale)) || ')'" + // DECIMAL WITHSCALE
                            " when ColType like 'CHAR%' or ColType = 'DECIMAL' or ColType ='GRAPHIC' or ColType = 'BINARY' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // DECIMAL, STRING, GRAPHIC, BINARY
                            " when ColType = 'VARG'  then  'VARGRAPHIC(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // VARGRAPHIC
                            " when ColType = 'VARBIN' then 'VARBINARY(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" +  // VARBINARY
                            " when ColType like 'VAR%'  then  SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length)) || ')'" + // VARSTRING
                            " when ColType = 'LONGVAR' then 'LONG VARCHAR'" +
                            " when ColType = 'LONGVARG' then 'LONG VARGRAPHIC'" +
                            " when ColType = 'TIMESTMP' then 'TIMESTAMP'" +
                            " when ColType like '%LOB' then SYSIBM.RTRIM(ColType) || '(' || SYSIBM.RTRIM(CHAR(Length2)) || ')'" +
                            " when ColType = 'FLOAT' and Length = 4 then 'REAL'" +
                            " when ColType = 'FLOAT' and Length = 8 then 'DOUBLE'" +
                            " when ColType = 'DECFLOAT' and Length = 8 then 'DECFLOAT(16)'" +
                            " when ColType = 'DECFLOAT' and Length = 16 then 'DECFLOAT(34)' else ColType end as DataType," +
                            " Case Nulls when 'N' then 'NOT NULL' else '' end as NULLS, 'No' as Update, 'No' as Reference" +
                            " From Sysibm.SysColumns Where TBCreator = ? and TBName = ? ORDER BY Colno FOR FETCH ONLY with UR";
                    }

                }
                // Schema and name are bound to the two parameter markers in that order, and rows
                // come back in column-number order.
                IFastDataAdapter adapter = _connection.Adapter(connection, commandText, parameters);
                adapter.Fill(table);
                
                // Captions are swapped for display text while field names stay, so later lookups
                // by "NAME", "UPDATE" and "REFERENCE" still work.
                FastUtil.RenameCaption(table, "NAME", DB2Captions.ColumnName);
                FastUtil.RenameCaption(table, "DATATYPE", DB2Captions.DataType);
                FastUtil.RenameCaption(table, "NULLS", DB2Captions.Nulls);
                if (m_object != "VIEW")
                {
                    FastUtil.RenameCaption(table, "REFERENCE", DB2Captions.Reference);
                }
                FastUtil.RenameCaption(table, "UPDATE", DB2Captions.Update);
                // Dictionary.Add throws if two rows share the same trimmed name; otherwise each
                // name maps to its row, for example the third column to index 2.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    columnNumbers.Add(table.Rows[i]["NAME"].ToString().TrimEnd(null), i);
                }
            }
            finally
            {
                // Released whether or not the fill succeeded.
                _connection.Release(connection);
            }
            return table;
        }

        /// <summary>
        /// Returns the column-permission table for one object, from the cache or newly built and
        /// cached; it returns null when the cache or raw rows are missing, or when existingOnly is
        /// set and nothing is cached.
        /// </summary>
        public FastTable GetColumnPermissions(string schema, string name, string grantor, bool byGrantor, bool existingOnly)
        {
            FastTable table = null;


            // Needs both the cache dictionary and the raw column-auth table; either being null
            // yields null.
            if (_columnPermissions != null && m_columnPermissionsTable != null)
            {
                // Example key: schema "S" and name "T" give "SCHEMA=S, NAME=T", and with byGrantor
                // and grantor "G" give "SCHEMA=S, NAME=T, GRANTOR=G".
                string key = "SCHEMA=" + schema + ", NAME=" + name;
                if (byGrantor) key += ", GRANTOR=" + grantor;
                if (_columnPermissions.ContainsKey(key))
                {
                    table = _columnPermissions[key];
                }
                else if (!existingOnly)
                {
                    // A template of all-No rows is built first, and the raw rows then raise its
                    // grants.
                    Dictionary<string, int> columnNumbers;
                    table = GetColumnPermissionsTemplate(schema, name, out columnNumbers);
                    table.BeginLoadData();

                    int columnNumber;
                    // Raw rows identify the table by CREATOR on z/OS and by TABSCHEMA elsewhere.
                    int nameColumn = m_columnPermissionsTable.Columns.IndexOf("NAME");
                    int schemaColumn = _connection.Type == "DB2ZOS" ? m_columnPermissionsTable.Columns.IndexOf("CREATOR") : m_columnPermissionsTable.Columns.IndexOf("TABSCHEMA");
                    int tableColumn = m_columnPermissionsTable.Columns.IndexOf("TABNAME");
                    int grantorColumn = m_columnPermissionsTable.Columns.IndexOf("GRANTOR");
                    int referenceColumn = m_columnPermissionsTable.Columns.IndexOf("REFAUTH");
                    int updateColumn = m_columnPermissionsTable.Columns.IndexOf("UPDATEAUTH");

                    int referenceColumnTemplate = table.Columns.IndexOf("REFERENCE");
                    int updateColumnTemplate = table.Columns.IndexOf("UPDATE");
                    // All four identifying columns must exist in the raw rows for any grant to be
                    // merged in.
                    if (nameColumn >= 0 && schemaColumn >= 0 && tableColumn >= 0 && grantorColumn >= 0)
                    {
                        foreach (FastRow row in m_columnPermissionsTable)
                        {
                            // Only raw rows for this schema and table, and for this grantor when
                            // byGrantor, are applied.
                            if (row[schemaColumn].ToString().TrimEnd(null) == schema &&
                                row[tableColumn].ToString().TrimEnd(null) == name)
                            {
                                if (!byGrantor || row[grantorColumn].ToString().TrimEnd() == grantor)
                                {
                                    // Raw rows naming a column the template lacks are skipped.
                                    if (columnNumbers.ContainsKey(row[nameColumn].ToString().TrimEnd(null)))
                                    {
                                        columnNumber = columnNumbers[row[nameColumn].ToString().TrimEnd(null)];
                                        FastRow templateRow = table.Rows[columnNumber];

                                        if (referenceColumn >= 0 && referenceColumnTemplate >= 0)
                                        {
                                            // Grantable always wins and plain yes only upgrades
                                            // No; example: raw rows Yes then Grantable give
                                            // Grantable, while Grantable then Yes keeps Grantable.
                                            if (row[referenceColumn].ToString() == DbConstant.GrantYesGrantable)
                                            {
                                                templateRow[referenceColumnTemplate] = DbConstant.GrantYesGrantable;
                                            }
                                            else if (row[referenceColumn].ToString() == DbConstant.GrantYes && templateRow[referenceColumnTemplate].ToString() == DbConstant.GrantNo)
                                            {
                                                templateRow[referenceColumnTemplate] = DbConstant.GrantYes;
                                            }
                                        }

                                        if (updateColumn >= 0 && updateColumnTemplate >= 0)
                                        {
                                            // The update grant merges the same way as the
                                            // reference grant above.
                                            if (row[updateColumn].ToString() == DbConstant.GrantYesGrantable)
                                            {
                                                templateRow[updateColumnTemplate] = DbConstant.GrantYesGrantable;
                                            }
                                            else if (row[updateColumn].ToString() == DbConstant.GrantYes && templateRow[updateColumnTemplate].ToString() == DbConstant.GrantNo)
                                            {
                                                templateRow[updateColumnTemplate] = DbConstant.GrantYes;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        table.EndLoadData();
                        // Without a context trl the merged grants become the baseline; with one,
                        // they stay pending changes against the template's No values.
                        if (m_collectorContextTrl == null) table.AcceptChanges();
                    }
                    // The table is cached even when no raw rows matched, so later calls reuse it
                    // instead of querying the catalog again.
                    _columnPermissions.Add(key, table);
                }
            }

            // May be null, cached, or newly built; callers bind it as a grid data source.
            return table;
        }
    }
}
