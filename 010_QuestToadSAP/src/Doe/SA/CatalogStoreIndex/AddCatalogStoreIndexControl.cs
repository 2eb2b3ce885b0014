/*
 * Collects the inputs for creating an index on a catalog-store table or materialized view across
 * three tabs: index name and target table, unique/clustered options with a storage dbspace, and
 * the indexed columns. The static constructor builds the table query and both grid layouts once
 * for all instances. At runtime a non-null Trl must be assigned before either grid can fetch rows.
 * IsCreateLike must be set before that assignment, because the Trl setter reads it to decide
 * whether to prefill the fields. Switching tabs lazily loads the selected table's columns or
 * checks whether that table already has a clustered index.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Util;
using iAnywhere.Data.SQLAnywhere;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.ToadCommunication;

namespace Quest.Toad.SAP.Doe.SA.CatalogStoreIndex
{
    public partial class AddCatalogStoreIndexControl : BaseUserControl
    {
        #region Sqls And ColumnInfoes

        /// <summary>
        /// The statement text is attached in the static constructor. Its result columns table_name,
        /// user_name and type are the field names the grid layout and the selection properties
        /// read.
        /// </summary>
        private static readonly Sql SqlTables = new Sql(
            typeof(AddCatalogStoreIndexControl), "SqlTables",
            "List tables that will be added indexes to"
            );

        private static readonly GDColumnInfoCollection ColumnInfoesTables = new GDColumnInfoCollection();

        private static readonly GDColumnInfoCollection ColumnInfoesDBSpace = new GDColumnInfoCollection();

        private static readonly GDColumnInfoCollection ColumnInfoesTableColumn = new GDColumnInfoCollection();

        #region Static Methods

        static AddCatalogStoreIndexControl()
        {
            StringBuilder sb = new StringBuilder();
            // Lists user tables of type 1 or 3 whose join_id is null or zero, leaving out the
            // owners SYS, dbo and rs_systabgroup. The WHERE filter on F.store_type = 1 also drops
            // any table for which the dbspace outer join found no row. The UNION ALL then appends
            // every materialized view from sa_materialized_view_info() with no owner filter. Each
            // row carries a 'Table' or 'Materialized View' label in the type column.
            sb.AppendLine(@"SELECT  
                      /*T.table_id, T.creator, T.object_id, */T.table_name, U.user_name,   
                      /*T.table_type, F.dbspace_id, F.dbspace_name, T.commit_action, T.share_type,  
                      P.existing_obj, P.srvid, P.remote_location, S.srvclass, T.""replicate"",  
                      T.""encrypted"", T.pct_free, T.count, R.remarks, IT.join_id, OB.creation_time,  
                      IT.update_time, PK.column_id ,*/'Table' as type 
                      FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator   
                      LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id   
                      LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid   
                      LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id    AND T.table_type in (1,3) AND P.existing_obj IS NULL  
                      LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id  
                      LEFT OUTER JOIN SYS.SYSIQTAB IT ON IT.table_id = T.table_id   
                      LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id   
                      LEFT OUTER JOIN SYS.SYSPARTITIONKEY PK ON PK.partitioned_object_id = T.object_id  
                      WHERE T.table_type IN ( 1, 3 )  AND (IT.join_id IS NULL OR IT.join_id = 0)    
                      and ""user_name"" not in('SYS','dbo','rs_systabgroup')  
                      and F.store_type = 1
                      union all
                      select ViewName as table_name, OwnerName as ""user_name"", 'Materialized View' as type from sa_materialized_view_info()
                      ORDER BY table_name, user_name");
            SqlTables.Add(sb.ToString(), "IQ", "15.0.0");
            // Each FieldName must equal a column alias in the query, or that grid column stays
            // empty.
            GDColumnInfo table_name = new GDColumnInfo();
            table_name.Caption = "Name";
            table_name.FieldName = "table_name";
            table_name.Name = "name";
            table_name.Visible = true;
            table_name.VisibleIndex = 1;
            GDColumnInfo user_name = new GDColumnInfo();
            user_name.Caption = "Owner";
            user_name.FieldName = "user_name";
            user_name.Name = "owner";
            user_name.Visible = true;
            user_name.VisibleIndex = 2;
            GDColumnInfo type = new GDColumnInfo();
            type.Caption = "Type";
            type.FieldName = "type";
            type.Name = "type";
            type.Visible = true;
            type.VisibleIndex = 3;
            ColumnInfoesTables.AddRange(new[] { table_name, user_name, type });

            // The dbspace layout expects dbspace_name and file_name columns from
            // GlobalSql.SqlCatalogStoreDBSpaces, which is assigned in the Trl setter.
            GDColumnInfo dbspace_name = new GDColumnInfo();
            dbspace_name.Caption = "Name";
            dbspace_name.FieldName = "dbspace_name";
            dbspace_name.Name = "name";
            dbspace_name.Visible = true;
            dbspace_name.VisibleIndex = 1;
            GDColumnInfo file_name = new GDColumnInfo();
            file_name.Caption = "File";
            file_name.FieldName = "file_name";
            file_name.Name = "file";
            file_name.VisibleIndex = 2;
            file_name.Visible = true;
            ColumnInfoesDBSpace.AddRange(new[] { dbspace_name, file_name });
        }

        #endregion

        #endregion


        /// <summary>
        /// Set only through the Trl setter, which ignores null values and assignments made in
        /// design mode.
        /// </summary>
        private ITrl trl;
        /// <summary>
        /// Index Name
        /// </summary>
        public string IndexName
        {
            get { return textEdit_indexName.Text; }
        }
        /// <summary>
        /// Index on Table Name
        /// </summary>
        public string IndexTableName
        {
            get
            {
                // Only the first selected row's value is used. When no row is selected the
                // property returns string.Empty rather than null.
                string value = sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name").Length != 0 ? sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty;
                return value;
            }
        }
        /// <summary>
        /// Index on Table OwnerName
        /// </summary>
        public string IndexTableOwner
        {
            get
            {
                string value = sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name").Length != 0 ? sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty;
                return value;
            }
        }
        /// <summary>
        /// Index DBSpace Name
        /// </summary>
        public string IndexDBSpaceName
        {
            get
            {
                string value = sqlFetchGridControl_dbSpace.GetSelectedColumnsValue("dbspace_name").Length != 0 ? sqlFetchGridControl_dbSpace.GetSelectedColumnsValue("dbspace_name")[0].ToString() : string.Empty;
                return value ;
            }
        }
        /// <summary>
        /// Columns selected for indexing
        /// </summary>
        public string[] IndexColumnNames
        {
            get
            {
                // Passed straight through from the picker, which is filled on the Columns tab once
                // a table is chosen.
                string[] value = tableColumnTreeListPickerControl.SelectedColumnNames;
                return value;
            }
        }
        /// <summary>
        /// Does this index is unique?
        /// </summary>
        public bool Unique
        {
            get { return checkEdit_ifUnique.Checked; }
        }

        /// <summary>
        /// Does this index is Clustered?
        /// </summary>
        public bool Clustered
        {
            get { return checkEdit_ifClustered.Checked; }
        }

        public ITrl Trl
        {
            get { return trl; }
            set
            {
                if (Global.InDesignMode)
                {
                    return;
                }

                // A null value leaves the previous trl and grid wiring in place.
                if (value == null)
                {
                    return;
                }
                trl = value;

                // Each grid gets the Trl, then the column layout, then the Sql. All three must be
                // set before the grid can fetch rows.
                if (sqlFetchGridControl_tables != null)
                {
                    sqlFetchGridControl_tables.Trl = this.Trl;
                    sqlFetchGridControl_tables.ColumnInfoes = ColumnInfoesTables;
                    sqlFetchGridControl_tables.Sql = SqlTables;
                }

                if (sqlFetchGridControl_dbSpace != null)
                {
                    sqlFetchGridControl_dbSpace.Trl = this.Trl;
                    sqlFetchGridControl_dbSpace.ColumnInfoes = ColumnInfoesDBSpace;
                    sqlFetchGridControl_dbSpace.Sql = GlobalSql.SqlCatalogStoreDBSpaces;
                }
                // In create-like mode the Trl must be a CatalogStoreIndexTrl, or this cast throws.
                // The name, table and dbspace are copied from the existing index. Rows are matched
                // by name only, so a table with the same name under another owner may be selected.
                // Indexed columns are not prefilled here.
                if (IsCreateLike)
                {
                    CatalogStoreIndexTrl createLikeIndexTrl = (CatalogStoreIndexTrl)this.Trl;

                    textEdit_indexName.Text = createLikeIndexTrl.Name;

                    sqlFetchGridControl_tables.SetSelectedRows("table_name", createLikeIndexTrl.IndexData.TableName);

                    sqlFetchGridControl_dbSpace.SetSelectedRows("dbspace_name", createLikeIndexTrl.IndexData.DBSpaceName);
                }
            }
        }

        private bool isCreateLike = false;

        public bool IsCreateLike
        {
            get { return isCreateLike; }
            set { isCreateLike = value; }
        }
        public AddCatalogStoreIndexControl()
        {
            InitializeComponent();

            // The designer enables multi-select, so these lines switch both grids to single-row
            // selection. That way the selection properties describe exactly one table and one
            // dbspace. The picker's catalog-store mode likewise overrides the designer's false.
            sqlFetchGridControl_tables.GridView.OptionsSelection.MultiSelect = false;
            sqlFetchGridControl_dbSpace.GridView.OptionsSelection.MultiSelect = false;
            tableColumnTreeListPickerControl.SpecialForCatalogStoreTable = true;
        }

        /// <summary>
        /// Tabs are recognised by their caption text, so renaming "Columns" or "DBSpace" in the
        /// designer silently disables this logic.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            string tabPageText = xtraTabControl.SelectedTabPage.Text;
            if ("Columns".Equals(tabPageText) && this.tableColumnTreeListPickerControl != null)
            {
                string selectedTableName = sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name").Length != 0 ? sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty;
                string tableName = tableColumnTreeListPickerControl.TableName;
                // A new TableTrl is built only when a table is selected and its name differs from
                // the one already loaded. Returning to the Columns tab for the same table
                // therefore keeps the picker's current state.
                if (!string.Empty.Equals(selectedTableName) && !selectedTableName.Equals(tableName))
                {
                    string ownerName = sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name").Length != 0 ? sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty;
                    // The owner is needed alongside the name to resolve the table through the
                    // shared schema and connection.
                    TableTrl tableTrl = new TableTrl(this.Trl.Parser.Schema, selectedTableName, ownerName, null, this.Trl.Connection);
                    this.tableColumnTreeListPickerControl.TableTrl = tableTrl;
                }
            }
            else if ("DBSpace".Equals(tabPageText))
            {
                // This runs on every visit to the DBSpace tab, so the check follows later changes
                // of table. With no table selected the query runs with an empty name, returns no
                // row, and the checkbox is enabled.
                string selectedTableName = sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name").Length != 0 ? sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty;
                // isnull turns a missing clustered_index_id into 0. The parameter binds the table
                // name only, not its owner.
                string ifClusteredSql = "select isnull(clustered_index_id,0) from SYSTAB where table_name = ?";
                IConnection Connection = this.Trl.Connection;
                using (SACommand cmd = new SACommand(ifClusteredSql))
                {
                    cmd.Parameters.AddWithValue("table_name", selectedTableName);
                    cmd.Connection = (SAConnection)Connection.Db();
                    // The command joins the connection's existing transaction, if there is one, on
                    // the same underlying connection.
                    cmd.Transaction = ((Quest.Toad.Db.Connection)Connection).GetExistingTransaction(cmd.Connection) as SATransaction;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        int clusteredIndexId = 0;
                        if (reader.Read())
                        {
                            clusteredIndexId = reader.GetInt32(0);
                        }
                        reader.Close();

                        // The clustered option is offered only when the table has none. For
                        // example, a clustered_index_id of 3 disables the checkbox, while 0
                        // enables it.
                        checkEdit_ifClustered.Enabled = clusteredIndexId == 0;
                    }
                }
            }
        }

        private void radioGroup_indexType_SelectedIndexChanged(object sender, EventArgs e)
        {
      
        }
    }
}
