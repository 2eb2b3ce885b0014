/*
 * Collects the inputs for creating a text index in a tabbed control: index name, table, columns,
 * text configuration object, refresh type and dbspace. The static constructor builds the catalog
 * queries and grid column layouts once for the type. Setting Trl connects the three grids to those
 * queries, chooses the dbspace query by the user's DBA authority, then runs the table-row handler
 * to apply store-type filtering. Focusing a table row filters the dbspace and configuration grids
 * and shows or hides the Refresh Type page. Opening the Columns tab loads the column picker for
 * the chosen table, and read-only properties hand every choice back to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using static Quest.Toad.Util.Global;
using DataSet = System.Data.DataSet;

namespace Quest.Toad.SAP.Doe.SA.TextIndex
{
    /// <summary>
    /// TextIndexAddControl
    /// </summary>
	public class TextIndexAddControl : BaseUserControl
    {

        #region 成员变量定义......
        /// <summary>
        /// Assigned only through the Trl property; its Connection and Parser.Schema feed the DBA
        /// check and the TableTrl built for the column picker.
        /// </summary>
        private ITrl trl;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_general;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_configurationObject;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_dbSpace;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_columns;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private SqlFetchGridControl sqlFetchGridControl_tables;
        private DevExpress.XtraEditors.TextEdit textEdit_indexName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private SqlFetchGridControl sqlFetchGridControl_dbSpace;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_refreshType;
        /// <summary>
        /// Gets a TableTrl only when the Columns tab is opened; its SelectedColumnNames become
        /// IndexColumnNames.
        /// </summary>
        private TableColumnTreeListPickerControl tableColumnTreeListPickerControl;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn_tableColumn;
        private SqlFetchGridControl sqlFetchGridControl_textConfigurationObject;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.RadioGroup radioGroup_refreshType;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_durationType;
        private DevExpress.XtraEditors.CalcEdit calcEdit_duration; 
        #endregion

        #region 静态构造函数......
        /// <summary>
        /// Runs once for the type, before first use. C# executes the static field initializers
        /// below before this body, so the collections are already created when AddRange is called
        /// on them.
        /// </summary>
        static TextIndexAddControl()
        {
            #region 定义SqlTables......
            // The query text is registered on the Sql object with the tags "IQ" and "15.0.0".
            SqlTables = new Quest.Toad.Db.Sql(typeof(TextIndexAddControl), "SqlTables", "List tables that will be added indexes to");
            StringBuilder sb_SqlTables = new StringBuilder();
            sb_SqlTables.AppendLine("SELECT ");
            sb_SqlTables.AppendLine("T.table_id, T.creator, T.object_id, T.table_name, U.user_name,  ");
            sb_SqlTables.AppendLine("T.table_type, F.dbspace_id, F.dbspace_name,F.store_type, T.commit_action,  ");
            sb_SqlTables.AppendLine("T.share_type, P.existing_obj, P.srvid, P.remote_location,  ");
            sb_SqlTables.AppendLine("S.srvclass, T.\"replicate\", T.\"encrypted\", T.pct_free, T.count,  ");
            sb_SqlTables.AppendLine("R.remarks, IT.join_id, OB.creation_time, IT.update_time, PK.column_id, ");
            // The computed type column turns store_type 2 into 'IQ Table' and every other value,
            // NULL included, into 'Catalog Table'; the grid's Type column shows this.
            sb_SqlTables.AppendLine("case F.store_type when 2 then 'IQ Table' else 'Catalog Table' end as type ");
            sb_SqlTables.AppendLine("FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id     ");
            // These conditions sit in the ON clause of a LEFT JOIN, so they remove no rows. A
            // table failing them is still listed, but with NULL dbspace columns, store_type
            // included.
            sb_SqlTables.AppendLine("AND T.table_type in (1,3) AND P.existing_obj IS NULL  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSIQTAB IT ON IT.table_id = T.table_id  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id  ");
            sb_SqlTables.AppendLine("LEFT OUTER JOIN SYS.SYSPARTITIONKEY PK ON PK.partitioned_object_id = T.object_id  ");
            // The row filtering happens here: only table_type 1 or 3, no non-zero join_id, and
            // owners other than SYS, dbo and rs_systabgroup.
            sb_SqlTables.AppendLine("WHERE T.table_type IN ( 1, 3 ) AND (IT.join_id IS NULL OR IT.join_id = 0)   ");
            sb_SqlTables.AppendLine("and user_name not in('SYS','dbo','rs_systabgroup') ");
            sb_SqlTables.AppendLine("ORDER BY T.table_name, U.user_name;");
            SqlTables.Add(sb_SqlTables.ToString(), "IQ", "15.0.0");
            #endregion
            #region 定义SqlTables列......
            // Name, Owner and Type are shown in that order. store_type stays in the layout but
            // hidden; the row handler reads store_type by field name.
            GDColumnInfo colName = new GDColumnInfo();
            colName.Caption = "Name";
            colName.FieldName = "table_name";
            colName.Name = "name";
            colName.Visible = true;
            colName.VisibleIndex = 1;
            GDColumnInfo colOwner = new GDColumnInfo();
            colOwner.Caption = "Owner";
            colOwner.FieldName = "user_name";
            colOwner.Name = "owner";
            colOwner.Visible = true;
            colOwner.VisibleIndex = 2;
            GDColumnInfo colType = new GDColumnInfo();
            colType.Caption = "Type";
            colType.FieldName = "type";
            colType.Name = "type";
            colType.Visible = true;
            colType.VisibleIndex = 3;
            GDColumnInfo colStoreType = new GDColumnInfo();
            colStoreType.Caption = "Store Type";
            colStoreType.FieldName = "store_type";
            colStoreType.Name = "store_type";
            colStoreType.Visible = false;
            ColumnInfoesTables.AddRange(new GDColumnInfo[] { colName, colOwner, colType, colStoreType });
            #endregion
            #region 定义SqlDBSpaces......
            // This file defines no dbspace query; it comes from GlobalSql in the Trl setter. That
            // query must return dbspace_name, file_name and a textual store_type, because the row
            // handler filters on 'Catalog Store' and 'IQ Store'.
            GDColumnInfo colDbSpaceName = new GDColumnInfo();
            colDbSpaceName.Caption = "Name";
            colDbSpaceName.FieldName = "dbspace_name";
            colDbSpaceName.Name = "name";
            colDbSpaceName.Visible = true;
            colDbSpaceName.VisibleIndex = 1;
            GDColumnInfo colDbSpaceFile = new GDColumnInfo();
            colDbSpaceFile.Caption = "File";
            colDbSpaceFile.FieldName = "file_name";
            colDbSpaceFile.Name = "file";
            colDbSpaceFile.VisibleIndex = 2;
            colDbSpaceFile.Visible = true;
            GDColumnInfo colDbSpaceStoreType = new GDColumnInfo();
            colDbSpaceStoreType.Caption = "Store Type";
            colDbSpaceStoreType.FieldName = "store_type";
            colDbSpaceStoreType.Name = "sotre_type";
            colDbSpaceStoreType.VisibleIndex = 3;
            colDbSpaceStoreType.Visible = true;
            ColumnInfoesDBSpace.AddRange(new GDColumnInfo[] { colDbSpaceName, colDbSpaceFile, colDbSpaceStoreType });
            #endregion
            #region 定义SqlTextConfigurationObject......
            // Lists every text configuration object with its owner and remark. Its collation
            // column is what the row handler filters on for tables whose store_type is not 1.
            SqlTextConfigurationObjects = new Quest.Toad.Db.Sql(typeof(TextIndexAddControl), "SqlTextConfigurationObjects", "List text index text configuration objects");
            StringBuilder sb_SqlTextConfigurationObjects = new StringBuilder();
            sb_SqlTextConfigurationObjects.AppendLine("SELECT ");
            sb_SqlTextConfigurationObjects.AppendLine("C.object_id, C.creator, C.text_config_name, U.user_name,  ");
            sb_SqlTextConfigurationObjects.AppendLine("C.term_breaker, C.min_term_length, C.max_term_length,  ");
            sb_SqlTextConfigurationObjects.AppendLine("C.external_term_breaker, C.prefilter, C.char_stoplist,  ");
            sb_SqlTextConfigurationObjects.AppendLine("C.nchar_stoplist, R.remarks ,C.collation ");
            sb_SqlTextConfigurationObjects.AppendLine("FROM SYS.SYSTEXTCONFIG C JOIN SYS.SYSUSER U ON U.user_id = C.creator  ");
            sb_SqlTextConfigurationObjects.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = C.object_id  ");
            sb_SqlTextConfigurationObjects.AppendLine("ORDER BY C.text_config_name, U.user_name;");
            SqlTextConfigurationObjects.Add(sb_SqlTextConfigurationObjects.ToString(), "IQ", "15.0.0");
            #endregion
            #region SqlTextConfigurationObject......
            // Collation is kept hidden; the row handler still filters on it by field name.
            GDColumnInfo colConfigName = new GDColumnInfo();
            colConfigName.Caption = "Name";
            colConfigName.FieldName = "text_config_name";
            colConfigName.Name = "text_config_name";
            colConfigName.Visible = true;
            colConfigName.VisibleIndex = 0;
            GDColumnInfo colConfigOwner = new GDColumnInfo();
            colConfigOwner.Caption = "Owner";
            colConfigOwner.FieldName = "user_name";
            colConfigOwner.Name = "user_name";
            colConfigOwner.Visible = true;
            colConfigOwner.VisibleIndex = 1;
            GDColumnInfo colConfigRemarks = new GDColumnInfo();
            colConfigRemarks.Caption = "Comment";
            colConfigRemarks.FieldName = "remarks";
            colConfigRemarks.Name = "remarks";
            colConfigRemarks.Visible = true;
            colConfigRemarks.VisibleIndex = 2;
            GDColumnInfo colConfigCollation = new GDColumnInfo();
            colConfigCollation.Caption = "Collation";
            colConfigCollation.FieldName = "collation";
            colConfigCollation.Name = "collation";
            colConfigCollation.Visible = false;
            columnInfoesTextConfiguationObject.AddRange(new GDColumnInfo[] { colConfigName, colConfigOwner, colConfigRemarks, colConfigCollation });
            #endregion
        }

        private static readonly Sql SqlTables;
        private static readonly Sql SqlTextConfigurationObjects;
        /// <summary>
        /// Filled by the static constructor. The same collection object is assigned to the matching
        /// grid of every instance.
        /// </summary>
        private static readonly GDColumnInfoCollection ColumnInfoesTables = new GDColumnInfoCollection();
        private static readonly GDColumnInfoCollection ColumnInfoesDBSpace = new GDColumnInfoCollection();
        private static readonly GDColumnInfoCollection ColumnInfoesTableColumn = new GDColumnInfoCollection();
        private static readonly GDColumnInfoCollection columnInfoesTextConfiguationObject = new GDColumnInfoCollection();
        #endregion

        #region 属性定义......
        /// <summary>
        /// Raw editor text. It is not trimmed or checked here.
        /// </summary>
        public string IndexName
        {
            get
            {
                return this.textEdit_indexName.Text;
            }
        }

        /// <summary>
        /// The constructor turns multi-select off for this grid, so the first element is the chosen
        /// row. The result is an empty string when nothing is selected.
        /// </summary>
        public string IndexTableName
        {
            get
            {
                object[] o= this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name");
                return o.Length == 0 ? string.Empty : o[0].ToString();
            }
        }

        /// <summary>
        /// Read from the same selection as IndexTableName, so the two always describe one row.
        /// </summary>
        public string IndexTableOwner
        {
            get 
            {
                object[] o = this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name");
                return o.Length == 0 ? string.Empty : o[0].ToString();
            }
        }

        /// <summary>
        /// Same pattern as the table properties: empty string with no selection, otherwise the one
        /// selected dbspace row.
        /// </summary>
        public string IndexDBSpaceName
        {
            get
            {
                object[] o = this.sqlFetchGridControl_dbSpace.GetSelectedColumnsValue("dbspace_name");
                return o.Length == 0 ? string.Empty : o[0].ToString();
            }
        }

        /// <summary>
        /// The picker is loaded only when the Columns tab is opened. These names therefore belong
        /// to the table that was selected the last time that tab was shown.
        /// </summary>
        public string[] IndexColumnNames 
        {
            get 
            {
                string[] ColNames = this.tableColumnTreeListPickerControl.SelectedColumnNames;
                return ColNames;
            }
        }

        /// <summary>
        /// The cast with as yields null when nothing is selected or the value is not a string.
        /// Unlike the other grids, this one keeps multi-select on.
        /// </summary>
        public string ConfigurationObjectName
        {
            get 
            {
                string ConfigurationObjectName = this.sqlFetchGridControl_textConfigurationObject.GetSingleSelectedColumnsValue("text_config_name") as string;
                return ConfigurationObjectName;
            }
        }

        /// <summary>
        /// The null-conditional gives null, not an empty string, when no value is returned.
        /// </summary>
        public string ConfigurationObjectOwner 
        {
            get 
            {
                string ConfigurationObjectOwner = this.sqlFetchGridControl_textConfigurationObject.GetSingleSelectedColumnsValue("user_name")?.ToString();
                return ConfigurationObjectOwner;
            }
        }

        /// <summary>
        /// This setter does the control's setup. It stores the Trl, connects each grid to its query
        /// and layout, then applies store-type filtering for whichever row is focused.
        /// </summary>
        public ITrl Trl
        {
            get
            {
                return this.trl;
            }
            set 
            {
                // Skipped in the designer, so that no database queries run there.
                if (Global.InDesignMode)
                {
                    return;
                }

                // A null value is ignored, so an earlier Trl stays in force.
                if (value == null)
                {
                    return;
                }
                this.trl = value;
                #region 为表列表控件设置默认值
                if (this.sqlFetchGridControl_tables != null)
                {
                    this.sqlFetchGridControl_tables.Trl = this.Trl;
                    // The tables grid gets the shared static query and layout. When rows are
                    // fetched depends on the grid.
                    this.sqlFetchGridControl_tables.ColumnInfoes = ColumnInfoesTables;
                    this.sqlFetchGridControl_tables.Sql = SqlTables;
                }
                #endregion
                #region 为数据库空间控件设置默认值
                if (this.sqlFetchGridControl_dbSpace != null)
                {
                    this.sqlFetchGridControl_dbSpace.Trl = this.Trl;
                    this.sqlFetchGridControl_dbSpace.ColumnInfoes = ColumnInfoesDBSpace;
                    // Runs the DBA-authority query synchronously, version-selected for this
                    // connection, with the login name as its only parameter.
                    IConnection conn = value.Connection;
                    string userName = conn.ConnectOptions.UserName;

                    //Check user dbspace authorities.
                    FastTable ft = new FastTable();
                    conn.Adapter(GlobalSql.SqlCheckUserHasDBAAuthority.Version(conn, false).Sql, new object[] { userName }).Fill(ft);

                    // A login named exactly "dba" (case-sensitive) counts as DBA. Any other login
                    // counts only if the first returned row has dbaauth equal to "y" in any case.
                    // For example, "admin" with dbaauth 'Y' is treated as DBA, and "admin" with no
                    // rows is not.
                    if ("dba".Equals(userName) || (ft.Rows.Count > 0 && ft.Rows[0]["dbaauth"].ToString().Equals("y", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        this.sqlFetchGridControl_dbSpace.Sql = GlobalSql.SqListDBAAuthorityDbspaces;
                    }
                    else
                    {
                        // The non-DBA dbspace query takes the user name twice, so Parameters is
                        // given two copies before the Sql is assigned.
                        this.sqlFetchGridControl_dbSpace.Parameters = new object[] { userName, userName };
                        this.sqlFetchGridControl_dbSpace.Sql = GlobalSql.SqListRWAndOnlineAuthorityDbspaces;
                    }
                }
                #endregion
                #region 为文本配置对象控件设置默认值
                if (this.sqlFetchGridControl_textConfigurationObject != null)
                {
                    this.sqlFetchGridControl_textConfigurationObject.Trl = this.Trl;
                    this.sqlFetchGridControl_textConfigurationObject.ColumnInfoes = columnInfoesTextConfiguationObject;
                    this.sqlFetchGridControl_textConfigurationObject.Sql = SqlTextConfigurationObjects;
                }
                #endregion
                // The handler uses neither argument, so null is passed. If no row is focused yet,
                // it returns without filtering.
                this.sqlFetchGridControl_tables_GridView_FocusedRowChanged(null, null);
            }
        }

        /// <summary>
        /// Returns the item's value, not its caption: "1" for Manual, "2" for Automatic, "3" for
        /// Immediate. The constructor selects index 0, so the default is "1".
        /// </summary>
        public string RefreshType
        {
            get
            {
                return this.radioGroup_refreshType.Properties.Items[this.radioGroup_refreshType.SelectedIndex].Value.ToString();
            }
        }

        /// <summary>
        /// decimal.ToInt32 truncates toward zero, so 2.7 becomes 2, and it throws OverflowException
        /// outside the Int32 range. The designer default is 1.
        /// </summary>
        public int RefreshInterval
        {
            get
            {
                return decimal.ToInt32(this.calcEdit_duration.Value);
            }
        }
                    
        /// <summary>
        /// Combo text, which is "HOURS" or "MINUTES" when a listed item is picked; the default is
        /// "HOURS".
        /// </summary>
        public string RefreshIntervalType
        {
            get
            {
                return this.comboBoxEdit_durationType.Text;
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TextIndexAddControl()
        {
            // Must run first, because it creates every child control used below.
            this.InitializeComponent();
            // This overrides the designer's MultiSelect = true for the tables and dbspace grids.
            // The configuration-object grid keeps it.
            this.sqlFetchGridControl_tables.GridView.OptionsSelection.MultiSelect = false;
            this.sqlFetchGridControl_dbSpace.GridView.OptionsSelection.MultiSelect = false;            
            // Index 0 (Manual) matches the designer state, in which the duration editors start
            // disabled.
            this.radioGroup_refreshType.SelectedIndex = 0;            
        }
        /// <summary>
        /// Tab page change event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Arguments</param>
        private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Pages are matched by caption text, so renaming the "Columns" page text stops this
            // handler from loading the picker.
            string selectpage = this.xtraTabControl.SelectedTabPage.Text;
            if ("Columns".Equals(selectpage))
            {
                if (this.tableColumnTreeListPickerControl != null)
                {
                    object[] o1 =  this.sqlFetchGridControl_tables.GetSelectedColumnsValue("table_name");
                    string tablename = o1.Length == 0 ? string.Empty : o1[0].ToString();
                    string displaytable = this.tableColumnTreeListPickerControl.TableName;

                    // The picker is rebuilt only when a table is selected and its name differs
                    // from the one already shown. Reopening the tab for the same table does not
                    // create a new TableTrl.
                    if (!string.Empty.Equals(tablename) && !tablename.Equals(displaytable))
                    {                       
                        object[] o2s = this.sqlFetchGridControl_tables.GetSelectedColumnsValue("user_name");                        
                        string owner = o2s.Length == 0 ? string.Empty : o2s[0].ToString();

                        // This needs Trl to be set, because it reads the parser schema and
                        // connection from it.
                        TableTrl creationTrl = new TableTrl(this.Trl.Parser.Schema, tablename, owner, null, this.Trl.Connection);
                        this.tableColumnTreeListPickerControl.TableTrl = creationTrl;
                    }
                }
            }
        }
        /// <summary>
        /// 刷新类型选择改变事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Arguments</param>
        private void radioGroup_refreshType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = this.radioGroup_refreshType.SelectedIndex;
            // Index 1 is Automatic, the only choice that uses an interval. Manual (0) and
            // Immediate (2) disable both editors.
            if (i == 1)
            {
                this.calcEdit_duration.Enabled = true;
                this.comboBoxEdit_durationType.Enabled = true;
            }
            else
            {
                this.calcEdit_duration.Enabled = false;
                this.comboBoxEdit_durationType.Enabled = false;
            }
        }
        /// <summary>
        /// Select database table
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Arguments</param>
        private void sqlFetchGridControl_tables_GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {         
            object storeTypeObj = this.sqlFetchGridControl_tables.GetSingleSelectedColumnsValue("store_type");
            
            // With no value, the Refresh Type page and both filters keep their current state. This
            // happens, for example, during the Trl setter before any row is focused.
            if (storeTypeObj == null)
            {
                return;
            }
            string store_type = this.sqlFetchGridControl_tables.GetSingleSelectedColumnsValue("store_type").ToString();
            // For store_type "1", the Refresh Type page is shown, only 'Catalog Store' dbspaces
            // are listed and all configuration objects are offered. Any other value, such as 2,
            // hides the page, lists 'IQ Store' dbspaces and keeps only configuration objects whose
            // collation is 'char_collation'.
            if ("1".Equals(store_type))  //1: row store; 2:column store
            {
                this.xtraTabPage_refreshType.PageVisible = true;
                this.sqlFetchGridControl_dbSpace.FilterData("store_type='Catalog Store'", string.Empty);
                this.sqlFetchGridControl_textConfigurationObject.FilterData(string.Empty, string.Empty);
            }
            else
            {
                this.xtraTabPage_refreshType.PageVisible = false;
                this.sqlFetchGridControl_dbSpace.FilterData("store_type ='IQ Store'", string.Empty);
                this.sqlFetchGridControl_textConfigurationObject.FilterData("collation = 'char_collation'", string.Empty);
            }
        }

        #region 实现IDisposable接口
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">是否处理</param>
        protected override void Dispose(bool disposing)
        {
            // Follows the standard dispose pattern: owned components are released only on an
            // explicit dispose, and base.Dispose handles the rest.
            if (disposing && (this.components != null)) 
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码......
        /// <summary>
        /// Creates and lays out every child control and wires three handlers: tab change, table-row
        /// focus change and refresh-type change. The Refresh Type page starts hidden and the
        /// duration editors start disabled until the handlers change them.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_general = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.sqlFetchGridControl_tables = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.textEdit_indexName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage_columns = new DevExpress.XtraTab.XtraTabPage();
            this.tableColumnTreeListPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.TableColumnTreeListPickerControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage_configurationObject = new DevExpress.XtraTab.XtraTabPage();
            this.sqlFetchGridControl_textConfigurationObject = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.label1 = new System.Windows.Forms.Label();
            this.xtraTabPage_refreshType = new DevExpress.XtraTab.XtraTabPage();
            this.comboBoxEdit_durationType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.calcEdit_duration = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.radioGroup_refreshType = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage_dbSpace = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.sqlFetchGridControl_dbSpace = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.treeListColumn_tableColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPage_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables.GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_indexName.Properties)).BeginInit();
            this.xtraTabPage_columns.SuspendLayout();
            this.xtraTabPage_configurationObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_textConfigurationObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_textConfigurationObject.GridView)).BeginInit();
            this.xtraTabPage_refreshType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_durationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcEdit_duration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_refreshType.Properties)).BeginInit();
            this.xtraTabPage_dbSpace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace.GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl, "");
            this.xtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage_general;
            this.xtraTabControl.Size = new System.Drawing.Size(507, 308);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_general,
            this.xtraTabPage_columns,
            this.xtraTabPage_configurationObject,
            this.xtraTabPage_refreshType,
            this.xtraTabPage_dbSpace});
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // xtraTabPage_general
            // 
            this.xtraTabPage_general.Controls.Add(this.labelControl2);
            this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_tables);
            this.xtraTabPage_general.Controls.Add(this.textEdit_indexName);
            this.xtraTabPage_general.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
            this.xtraTabPage_general.Name = "xtraTabPage_general";
            this.xtraTabPage_general.Size = new System.Drawing.Size(501, 280);
            this.xtraTabPage_general.Text = "General";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(3, 28);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(334, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "For which table or materialized view do you want to create the index?";
            // 
            // sqlFetchGridControl_tables
            // 
            this.sqlFetchGridControl_tables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchGridControl_tables.ColumnInfoes = null;
            this.sqlFetchGridControl_tables.Connection = null;
            this.sqlFetchGridControl_tables.GridView.GridControl = this.sqlFetchGridControl_tables;
            this.sqlFetchGridControl_tables.GridView.Name = "gridView";
            this.sqlFetchGridControl_tables.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_tables.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_tables.GridView.OptionsView.ShowGroupPanel = false;
            this.sqlFetchGridControl_tables.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.sqlFetchGridControl_tables_GridView_FocusedRowChanged);
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_tables, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_tables, "");
            this.sqlFetchGridControl_tables.Location = new System.Drawing.Point(3, 47);
            this.sqlFetchGridControl_tables.MainView = this.sqlFetchGridControl_tables.GridView;
            this.sqlFetchGridControl_tables.Name = "sqlFetchGridControl_tables";
            this.sqlFetchGridControl_tables.Parameters = null;
            this.sqlFetchGridControl_tables.Size = new System.Drawing.Size(495, 230);
            this.sqlFetchGridControl_tables.Sql = null;
            this.sqlFetchGridControl_tables.SqlScript = null;
            this.sqlFetchGridControl_tables.TabIndex = 2;
            this.sqlFetchGridControl_tables.Trl = null;
            this.sqlFetchGridControl_tables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_tables.GridView});
            // 
            // textEdit_indexName
            // 
            this.textEdit_indexName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_indexName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_indexName, "");
            this.textEdit_indexName.Location = new System.Drawing.Point(67, 5);
            this.textEdit_indexName.Name = "textEdit_indexName";
            this.textEdit_indexName.Size = new System.Drawing.Size(431, 20);
            this.textEdit_indexName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(3, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Index name:";
            // 
            // xtraTabPage_columns
            // 
            this.xtraTabPage_columns.Controls.Add(this.tableColumnTreeListPickerControl);
            this.xtraTabPage_columns.Controls.Add(this.labelControl6);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_columns, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_columns, "");
            this.xtraTabPage_columns.Name = "xtraTabPage_columns";
            this.xtraTabPage_columns.Size = new System.Drawing.Size(501, 280);
            this.xtraTabPage_columns.Text = "Columns";
            // 
            // tableColumnTreeListPickerControl
            // 
            this.tableColumnTreeListPickerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.tableColumnTreeListPickerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tableColumnTreeListPickerControl, "");
            this.tableColumnTreeListPickerControl.Location = new System.Drawing.Point(0, 13);
            this.tableColumnTreeListPickerControl.Name = "tableColumnTreeListPickerControl";
            this.tableColumnTreeListPickerControl.RightLimitNum = -1;
            this.tableColumnTreeListPickerControl.Size = new System.Drawing.Size(501, 264);
            this.tableColumnTreeListPickerControl.SpecialForCatalogStoreTable = false;
            this.tableColumnTreeListPickerControl.TabIndex = 2;
            this.tableColumnTreeListPickerControl.TableTrl = null;
            // 
            // labelControl6
            // 
            this.labelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Location = new System.Drawing.Point(0, 0);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(88, 13);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Available columns:";
            // 
            // xtraTabPage_configurationObject
            // 
            this.xtraTabPage_configurationObject.Controls.Add(this.sqlFetchGridControl_textConfigurationObject);
            this.xtraTabPage_configurationObject.Controls.Add(this.label1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_configurationObject, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_configurationObject, "");
            this.xtraTabPage_configurationObject.Name = "xtraTabPage_configurationObject";
            this.xtraTabPage_configurationObject.Size = new System.Drawing.Size(501, 280);
            this.xtraTabPage_configurationObject.Text = "Text Configuration Object";
            // 
            // sqlFetchGridControl_textConfigurationObject
            // 
            this.sqlFetchGridControl_textConfigurationObject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchGridControl_textConfigurationObject.Connection = null;
            this.sqlFetchGridControl_textConfigurationObject.GridView.GridControl = this.sqlFetchGridControl_textConfigurationObject;
            this.sqlFetchGridControl_textConfigurationObject.GridView.Name = "gridView";
            this.sqlFetchGridControl_textConfigurationObject.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_textConfigurationObject.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_textConfigurationObject.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_textConfigurationObject, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_textConfigurationObject, "");
            this.sqlFetchGridControl_textConfigurationObject.Location = new System.Drawing.Point(3, 21);
            this.sqlFetchGridControl_textConfigurationObject.MainView = this.sqlFetchGridControl_textConfigurationObject.GridView;
            this.sqlFetchGridControl_textConfigurationObject.Name = "sqlFetchGridControl_textConfigurationObject";
            this.sqlFetchGridControl_textConfigurationObject.Parameters = null;
            this.sqlFetchGridControl_textConfigurationObject.Size = new System.Drawing.Size(495, 256);
            this.sqlFetchGridControl_textConfigurationObject.Sql = null;
            this.sqlFetchGridControl_textConfigurationObject.SqlScript = null;
            this.sqlFetchGridControl_textConfigurationObject.TabIndex = 1;
            this.sqlFetchGridControl_textConfigurationObject.Trl = null;
            this.sqlFetchGridControl_textConfigurationObject.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_textConfigurationObject.GridView});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(1, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Text configuration object:";
            // 
            // xtraTabPage_refreshType
            // 
            this.xtraTabPage_refreshType.Controls.Add(this.comboBoxEdit_durationType);
            this.xtraTabPage_refreshType.Controls.Add(this.calcEdit_duration);
            this.xtraTabPage_refreshType.Controls.Add(this.labelControl4);
            this.xtraTabPage_refreshType.Controls.Add(this.radioGroup_refreshType);
            this.xtraTabPage_refreshType.Controls.Add(this.labelControl3);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_refreshType, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_refreshType, "");
            this.xtraTabPage_refreshType.Name = "xtraTabPage_refreshType";
            this.xtraTabPage_refreshType.PageVisible = false;
            this.xtraTabPage_refreshType.Size = new System.Drawing.Size(501, 280);
            this.xtraTabPage_refreshType.Text = "Refresh Type";
            // 
            // comboBoxEdit_durationType
            // 
            this.comboBoxEdit_durationType.EditValue = "HOURS";
            this.comboBoxEdit_durationType.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.comboBoxEdit_durationType, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit_durationType, "");
            this.comboBoxEdit_durationType.Location = new System.Drawing.Point(199, 45);
            this.comboBoxEdit_durationType.Name = "comboBoxEdit_durationType";
            this.comboBoxEdit_durationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_durationType.Properties.Items.AddRange(new object[] {
            "HOURS",
            "MINUTES"});
            this.comboBoxEdit_durationType.Size = new System.Drawing.Size(73, 20);
            this.comboBoxEdit_durationType.TabIndex = 4;
            // 
            // calcEdit_duration
            // 
            this.calcEdit_duration.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcEdit_duration.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.calcEdit_duration, "");
            this.helpTopicProvider.SetHelpTopic(this.calcEdit_duration, "");
            this.calcEdit_duration.Location = new System.Drawing.Point(124, 45);
            this.calcEdit_duration.Name = "calcEdit_duration";
            this.calcEdit_duration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.calcEdit_duration.Size = new System.Drawing.Size(69, 20);
            this.calcEdit_duration.TabIndex = 3;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(90, 48);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(28, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "Every";
            // 
            // radioGroup_refreshType
            // 
            this.radioGroup_refreshType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.radioGroup_refreshType, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_refreshType, "");
            this.radioGroup_refreshType.Location = new System.Drawing.Point(4, 21);
            this.radioGroup_refreshType.Name = "radioGroup_refreshType";
            this.radioGroup_refreshType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("1", "Manual"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("2", "Automatic"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("3", "Immediate")});
            this.radioGroup_refreshType.Size = new System.Drawing.Size(492, 65);
            this.radioGroup_refreshType.TabIndex = 1;
            this.radioGroup_refreshType.SelectedIndexChanged += new System.EventHandler(this.radioGroup_refreshType_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(4, 3);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(67, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Refresh type:";
            // 
            // xtraTabPage_dbSpace
            // 
            this.xtraTabPage_dbSpace.Controls.Add(this.labelControl5);
            this.xtraTabPage_dbSpace.Controls.Add(this.sqlFetchGridControl_dbSpace);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_dbSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_dbSpace, "");
            this.xtraTabPage_dbSpace.Name = "xtraTabPage_dbSpace";
            this.xtraTabPage_dbSpace.Size = new System.Drawing.Size(501, 280);
            this.xtraTabPage_dbSpace.Text = "DBSpace";
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(4, 2);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(147, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "DBSpace for storing the index:";
            // 
            // sqlFetchGridControl_dbSpace
            // 
            this.sqlFetchGridControl_dbSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchGridControl_dbSpace.ColumnInfoes = null;
            this.sqlFetchGridControl_dbSpace.Connection = null;
            this.sqlFetchGridControl_dbSpace.GridView.GridControl = this.sqlFetchGridControl_dbSpace;
            this.sqlFetchGridControl_dbSpace.GridView.Name = "gridView";
            this.sqlFetchGridControl_dbSpace.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_dbSpace.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_dbSpace.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_dbSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_dbSpace, "");
            this.sqlFetchGridControl_dbSpace.Location = new System.Drawing.Point(4, 18);
            this.sqlFetchGridControl_dbSpace.MainView = this.sqlFetchGridControl_dbSpace.GridView;
            this.sqlFetchGridControl_dbSpace.Name = "sqlFetchGridControl_dbSpace";
            this.sqlFetchGridControl_dbSpace.Parameters = null;
            this.sqlFetchGridControl_dbSpace.Size = new System.Drawing.Size(494, 259);
            this.sqlFetchGridControl_dbSpace.Sql = null;
            this.sqlFetchGridControl_dbSpace.SqlScript = null;
            this.sqlFetchGridControl_dbSpace.TabIndex = 1;
            this.sqlFetchGridControl_dbSpace.Trl = null;
            this.sqlFetchGridControl_dbSpace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_dbSpace.GridView});
            // 
            // treeListColumn_tableColumn
            // 
            this.treeListColumn_tableColumn.Caption = "Columns";
            this.treeListColumn_tableColumn.FieldName = "Columns";
            this.treeListColumn_tableColumn.MinWidth = 33;
            this.treeListColumn_tableColumn.Name = "treeListColumn_tableColumn";
            this.treeListColumn_tableColumn.Visible = true;
            this.treeListColumn_tableColumn.VisibleIndex = 0;
            this.treeListColumn_tableColumn.Width = 92;
            // 
            // TextIndexAddControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TextIndexAddControl";
            this.Size = new System.Drawing.Size(507, 308);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPage_general.ResumeLayout(false);
            this.xtraTabPage_general.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_indexName.Properties)).EndInit();
            this.xtraTabPage_columns.ResumeLayout(false);
            this.xtraTabPage_columns.PerformLayout();
            this.xtraTabPage_configurationObject.ResumeLayout(false);
            this.xtraTabPage_configurationObject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_textConfigurationObject.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_textConfigurationObject)).EndInit();
            this.xtraTabPage_refreshType.ResumeLayout(false);
            this.xtraTabPage_refreshType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_durationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcEdit_duration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_refreshType.Properties)).EndInit();
            this.xtraTabPage_dbSpace.ResumeLayout(false);
            this.xtraTabPage_dbSpace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_dbSpace)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
