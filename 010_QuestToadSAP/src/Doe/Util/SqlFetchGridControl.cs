/*
 * A read-only grid that loads query results when Sql is assigned. With no ColumnInfoes defined,
 * the setter runs the query through the Trl's connection adapter into a FastTable and binds the
 * resulting DataTable, so the grid takes its columns from the data. With ColumnInfoes defined (and
 * outside design mode), FillData picks a connection, runs the query, binds the reader through
 * GridBindDatatableUtil.Bind using the column definitions and keeps the bound table in dt for
 * FilterData. Assigning ColumnInfoes builds a new collection whose insert and remove events add or
 * remove matching GridColumns. The public helpers read and set the selection by column name.
 */
namespace Quest.Toad.SAP.Doe.Base.Controls
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    using Quest.FastData;
    using Quest.Toad.Db;
    using Quest.Toad.SAP.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    #endregion

    #region Class SqlFetchGridControl

    public class SqlFetchGridControl : GridControl
    {
        #region Public Properties
        public Sql Sql
        {
            get { return this.sql; }
            set
            {
                if (value == null)
                {
                    return;
                }
                this.sql = value;
                // A null or empty ColumnInfoes takes this path, which uses Trl.Connection
                // directly, so Trl must be set before Sql here; it does not fill dt, so FilterData
                // has a table only if FillData ran earlier.
                if (this.ColumnInfoes == null || this.ColumnInfoes.Count == 0)
                {
                    IFastDataAdapter adapter = null;
                    // SqlScript is appended straight after the query text with no separator, e.g.
                    // "SELECT a FROM t" plus " WHERE a > 1".
                    if (this.SqlScript != null && this.SqlScript.Length > 0)
                    {
                        adapter = this.Trl.Connection.Adapter(this.sql.Version(this.Trl.Connection, false).Sql + this.SqlScript, this.Parameters);
                    }
                    else
                    {
                        adapter = this.Trl.Connection.Adapter(this.sql.Version(this.Trl.Connection, false).Sql, this.Parameters);
                    }
                    // The adapter fills a FastTable, whose DataTable form is then bound through
                    // the overridden DataSource setter.
                    FastTable fastTable = new FastTable();
                    adapter.Fill(fastTable);
                    this.DataSource = fastTable.GetDataTable();
                    return;
                }
                // The design-mode check is reached only when column definitions exist.
                if (Global.InDesignMode)
                {
                    return;
                }

                this.FillData();
            }
        }

        /// <summary>
        /// Extra SQL text appended to the query in both loading paths; null or empty means none.
        /// </summary>
        public String SqlScript { get; set; }

        public ITrl Trl
        {
            get { return this.trl; }
            set { this.trl = value; }
        }

        public IConnection Connection
        {
            get { return this.connection; }
            set { this.connection = value; }
        }

        public object[] Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        /// <summary>
        /// Shared set of three placeholder columns col1 to col3, built once by the static
        /// constructor.
        /// </summary>
        public static readonly GDColumnInfoCollection ColumnInfoesUnknow;

        /// <summary>
        /// Null until first assigned; the Sql setter treats null and empty alike.
        /// </summary>
        public GDColumnInfoCollection ColumnInfoes
        {
            get { return this.columnInfoes; }
            set 
            {
                // Each assignment builds a fresh collection and subscribes its events before
                // copying, so every copied item raises OnInsertComplete and gets a GridColumn;
                // assigning null leaves an empty collection, not null.
                this.columnInfoes = new GDColumnInfoCollection();
                this.columnInfoes.OnInsertCompleteEvent += new GDColumnInfoCollection.CollectionEventHanderDelegate(this.OnInsertComplete);
                this.columnInfoes.OnRemoveCompleteEvent += new GDColumnInfoCollection.CollectionEventHanderDelegate(this.OnRemoveComplete);
                if (value != null)
                {
                    foreach (GDColumnInfo gci in value)
                    {
                        this.columnInfoes.Add(gci);
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the grid's main view to the designer with its content serialized.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridView GridView
        {
            get
            {
                return this.gridView;
            }
        }

        public override object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                // The focused row handle is read before rebinding and put back afterwards when it
                // was a data row (0 or more); the position is restored, not the record.
                int selected = ((GridView)this.MainView).FocusedRowHandle;
                base.DataSource = value;
                foreach (GridColumn column in this.GridView.Columns)
                {
                    // Columns whose ToString text is empty are hidden.
                    if (String.IsNullOrEmpty(column.ToString()))
                    {
                        column.Visible = false;
                    }
                }
                // Column widths are refitted to the new content after every rebind.
                this.GridView.BestFitColumns();
                if (selected >= 0)
                {
                    ((GridView)this.MainView).FocusedRowHandle = selected;
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns one value per selected row in selection order, or an empty array when nothing is
        /// selected; each row must be a DataRowView, as it is when a DataTable is bound.
        /// </summary>
        public object [] GetSelectedColumnsValue(String columnName)
        {
            int [] selectedRowHandle = this.gridView.GetSelectedRows();
            object[] columnsValue = new object[selectedRowHandle.Length];
            for (int index = 0; index < columnsValue.Length; index++)
            {
                DataRowView dataRowView = (DataRowView)this.gridView.GetRow(selectedRowHandle[index]);
                object value = dataRowView[columnName];
                columnsValue[index] = value;
            }
            return columnsValue;
        }

        /// <summary>
        /// Gives null when nothing is selected and the first value when several rows are.
        /// </summary>
        public object GetSingleSelectedColumnsValue(String columnName)
        {
            object [] columnsValue =  this.GetSelectedColumnsValue(columnName);
            if (columnsValue.Length == 0)
            {
                return null;
            }
            return columnsValue[0];
        }

        /// <summary>
        /// A null value does nothing; rows are matched with Equals, so the types must agree, e.g. a
        /// boxed int 5 does not equal a long 5.
        /// </summary>
        public void SetSelectedRows(String columnName, object value)
        {
            if (value == null)
            {
                return;
            }
            // The loop index is used as the row handle for both reading and focusing.
            for (int index = 0; index < this.gridView.RowCount; index++)
            {
                DataRowView dataRowView = (DataRowView)this.gridView.GetRow(index);
                object theValue = dataRowView[columnName];
                if (value.Equals(theValue))
                {
                    this.gridView.FocusedRowHandle = index;
                    // In single-select mode the first match wins; with multi-select the loop goes
                    // on, so the last match ends up focused.
                    if (!this.gridView.OptionsSelection.MultiSelect)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Filters the full table kept in dt; with no table nothing happens.
        /// </summary>
        public void FilterData(String filterExpression, String sort)
        {
            if (this.dt == null)
            {
                return;
            }

            // An empty filter rebinds the full table, and the sort argument is then ignored.
            if (String.IsNullOrEmpty(filterExpression))
            {
                this.DataSource = this.dt;
                return;
            }
            // Example: filter "NAME LIKE 'A%'" with sort "NAME ASC" yields the matching rows in
            // name order.
            DataRow[] dataRow = this.dt.Select(filterExpression, sort);
            // Clone copies only the schema and ImportRow copies the rows in, so dt stays whole and
            // the next filter starts again from every row.
            DataTable temp = this.dt.Clone();
            foreach (DataRow dr in dataRow)
            {
                temp.ImportRow(dr);
            }
            this.DataSource = temp;
        }
        #endregion

        #region Private Fields

        private Sql sql;
        private ITrl trl;
        private IConnection connection;
        private object[] parameters;
        /// <summary>
        /// Full, unfiltered table from the last FillData; FilterData always starts from it.
        /// </summary>
        private DataTable dt; 
        private GDColumnInfoCollection columnInfoes;

        private GridView gridView;
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// All three placeholder columns are visible and are given VisibleIndex 1.
        /// </summary>
        static SqlFetchGridControl()
        {
            ColumnInfoesUnknow = new GDColumnInfoCollection();
            GDColumnInfo col1 = new GDColumnInfo();
            col1.Caption = "Unknow Col1";
            col1.Name = "col1";
            col1.FieldName = "col1";
            col1.Visible = true;
            col1.VisibleIndex = 1;
            GDColumnInfo col2 = new GDColumnInfo();
            col2.Caption = "Unknow Col2";
            col2.Name = "col2";
            col2.FieldName = "col2";
            col2.Visible = true;
            col2.VisibleIndex = 1;
            GDColumnInfo col3 = new GDColumnInfo();
            col3.Caption = "Unknow Col3";
            col3.Name = "col3";
            col3.FieldName = "col3";
            col3.Visible = true;
            col3.VisibleIndex = 1;
            ColumnInfoesUnknow.AddRange(new GDColumnInfo[] {col1, col2, col3});
        }
        public SqlFetchGridControl()
        {
            this.InitializeComponent();
            // Columns are stretched to share the grid's width.
            this.GridView.OptionsView.ColumnAutoWidth = true;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Picks the Trl's connection when Trl is set, otherwise the global current one, and
        /// returns without loading when there is none.
        /// </summary>
        private void FillData()
        {
            IConnection con = Global.CurrentConnection;
            if (this.Trl == null)
            {
                con = Global.CurrentConnection;
            }
            else
            {
                con = this.Trl.Connection;
            }

            if (con == null)
            {
                return;
            }

            this.Connection = con;

            IDataReader reader = null;
            // Both branches differ only in whether SqlScript is appended to the query text.
            if (this.SqlScript != null && this.SqlScript.Length > 0)
            {   
                reader = this.Connection.Query(
                    this.sql.Version(this.Connection, false).Sql + SqlScript, this.Parameters);
                GridBindDatatableUtil.Bind(this, this.ColumnInfoes, reader);
                // The cast relies on Bind having left a DataTable in DataSource; it is kept as the
                // source for FilterData.
                this.dt = (DataTable)this.DataSource;
                // The reader is closed only after Bind has consumed it.
                reader.Close();
                reader.Dispose();
                return;
            }

            reader = this.Connection.Query(
                this.sql.Version(this.Connection, false).Sql, this.Parameters);
            GridBindDatatableUtil.Bind(this, this.ColumnInfoes, reader);
            this.dt = (DataTable)this.DataSource;
            reader.Close();
            reader.Dispose();
        }

        /// <summary>
        /// Builds a GridColumn from a newly inserted column definition; a null item adds nothing.
        /// </summary>
        protected void OnInsertComplete(int index, object value)
        {
            GDColumnInfo columnInfo = (GDColumnInfo)value;
            if (columnInfo == null)
            {
                return;
            }
            String strName = columnInfo.Name;
            String strCaption = columnInfo.Caption;
            String strFieldName = columnInfo.FieldName;
            Boolean bVisible = columnInfo.Visible;
            int nVisibleIndex = columnInfo.VisibleIndex;

            GridColumn column = new GridColumn();
            column.Name = strName;
            column.Caption = strCaption;
            column.FieldName = strFieldName;
            column.Visible = bVisible;
            // VisibleIndex is applied only to visible columns, so hidden ones keep no position.
            if (bVisible)
            {
                column.VisibleIndex = nVisibleIndex;
            }
            // The definition is kept in Tag so OnRemoveComplete can find this column again.
            column.Tag = columnInfo;
            this.GridView.Columns.Add(column);
        }

        /// <summary>
        /// Same as OnInsertComplete, but the column is shown with a check box editor.
        /// </summary>
        private void CheckBoxColumnOnInsertComplete(int index, object value)
        {
            GDColumnInfo columnInfo = (GDColumnInfo)value;
            if (columnInfo == null)
            {
                return;
            }
            String strName = columnInfo.Name;
            String strCaption = columnInfo.Caption;
            String strFieldName = columnInfo.FieldName;
            Boolean bVisible = columnInfo.Visible;
            int nVisibleIndex = columnInfo.VisibleIndex;

            GridColumn column = new GridColumn();
            column.Name = strName;
            column.Caption = strCaption;
            column.FieldName = strFieldName;
            column.Visible = bVisible;
            if (bVisible)
            {
                column.VisibleIndex = nVisibleIndex;
            }

            DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            checkEdit.AutoHeight = false;
            // A null cell value is shown as unchecked.
            checkEdit.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            column.ColumnEdit = checkEdit;

            column.Tag = column;
            // The editor is registered in the grid's repository as well as attached to the column.
            this.RepositoryItems.Add(checkEdit);
            this.GridView.Columns.Add(column);

        }

        /// <summary>
        /// Removes the first column whose Tag is the same definition instance as the removed item.
        /// </summary>
        protected void OnRemoveComplete(int index, object value)
        {
            if (this.ColumnInfoes == null)
            {
                return;
            }
            GDColumnInfo columnInfo = (GDColumnInfo)value;
            GridColumnCollection columns = this.GridView.Columns;
            foreach (GridColumn column in columns)
            {
                // Tags are compared by reference, so only the exact instance that was inserted
                // matches.
                GDColumnInfo columnInfoBind = (GDColumnInfo)column.Tag;
                if (columnInfoBind == columnInfo)
                {
                    columns.Remove(column);
                    // Stopping right after the removal avoids continuing to enumerate a collection
                    // that has just changed.
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets up a single GridView as the main view, with single selection, read-only cells and
        /// no group panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView
            // 
            this.gridView.GridControl = this;
            this.gridView.Name = "gridView";
            this.gridView.OptionsSelection.MultiSelect = false;
            this.gridView.OptionsBehavior.ReadOnly = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.ViewCollection.AddRange(new BaseView[] {
            this.gridView});
            this.MainView = this.gridView;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);

        }
    }
    #endregion Class SqlFetchGridControl
}
