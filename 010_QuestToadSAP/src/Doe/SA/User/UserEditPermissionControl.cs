/*
 * Lets the user edit one database user's permissions on tables, views, procedures and functions,
 * and dbspaces, and turns those edits into a GRANT/REVOKE script. Setting UserTrl loads the user's
 * current permission tables and starts the object-list queries for each of the four pickers. When
 * an object is focused in a picker, its handler fills a per-object grid; each row is built by
 * FindPermission from the stored permission table and keeps the original state in a hidden
 * "hideVal" column. GetScript then walks each picker's row-to-grid map through GenerateScript,
 * comparing the checked boxes with hideVal so that only changed permissions produce statements.
 * The object-type combo box decides which of the four pickers is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Quest.FastData;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.User;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.User {
	public partial class UserEditPermissionControl : BaseUserControl {
		//编辑项的名称
		private static readonly List<string> TablePermissionNames;

		/// <summary>
		/// Permission names offered for views; the same order is used for the grid rows and the
		/// script.
		/// </summary>
		private static readonly List<string> ViewPermissionNames;

		/// <summary>
		/// Holds the single procedure/function permission name, used for both the grid rows and the
		/// script.
		/// </summary>
		private static readonly List<string> ProcedureAndFunctionPermissionNames;

		/// <summary>
		/// Holds the single dbspace permission name, used for both the grid rows and the script.
		/// </summary>
		private static readonly List<string> DbspacePermissionNames;

		/// <summary>
		/// Backing field for UserTrl; it stays null until a non-null value is set outside design
		/// mode.
		/// </summary>
		private UserTrl userTrl;
		/// <summary>
		/// Current table permissions of the user, taken from userTrl; FindPermission searches it
		/// when a table is focused.
		/// </summary>
		private FastTable fastTableTablePermission;
		private FastTable fastTableViewPermission;
		private FastTable fastTableProcedureAndFunctionPermission;
		private FastTable fastTableDbspacePermission;

		/// <summary>
		/// Copy of the authority grid's data, taken at the end of InitAuthorities after the user's
		/// current authorities have been ticked.
		/// </summary>
		private DataTable tableAuthorities;


		/// <summary>
		/// Fills the four name lists once per process: 6 table, 4 view, 1 procedure/function and 1
		/// dbspace permission names.
		/// </summary>
		static UserEditPermissionControl() {
			TablePermissionNames = new List<string>();
			ViewPermissionNames = new List<string>();
			ProcedureAndFunctionPermissionNames = new List<string>();
			DbspacePermissionNames = new List<string>();

			TablePermissionNames.Add("Select");
			TablePermissionNames.Add("Delete");
			TablePermissionNames.Add("Update");
			TablePermissionNames.Add("Insert");
			TablePermissionNames.Add("Alter");
			TablePermissionNames.Add("Reference");

			ViewPermissionNames.Add("Select");
			ViewPermissionNames.Add("Delete");
			ViewPermissionNames.Add("Update");
			ViewPermissionNames.Add("Insert");

			ProcedureAndFunctionPermissionNames.Add("Execute");

			DbspacePermissionNames.Add("Create");
		}


		/// <summary>
		/// Wires up the designer controls and then makes only the table picker visible under the
		/// "Table" entry.
		/// </summary>
		public UserEditPermissionControl() {
			InitializeComponent();


			//设为可编辑状态
			permissionPickerControl_table.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
			// The permission grids are made editable so the Grant, With Grant and Revoke check
			// boxes can be toggled.
			permissionPickerControl_view1.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
			permissionPickerControl_proNfuns1.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
			permissionPickerControl_dbspace1.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;

			permissionPickerControl_view1.SqlFetchGridControlNavigatorCaption = "Views";
			permissionPickerControl_proNfuns1.SqlFetchGridControlNavigatorCaption = "Procedure & Functions";
			permissionPickerControl_dbspace1.SqlFetchGridControlNavigatorCaption = "DBSpaces";

			// These item strings must match the case labels in cobObjectType_SelectedIndexChanged,
			// or selecting them changes nothing.
			cobObjectType.Properties.Items.Clear();
			cobObjectType.Properties.Items.Add("Table");
			cobObjectType.Properties.Items.Add("View");
			cobObjectType.Properties.Items.Add("Procedure_Function");
			cobObjectType.Properties.Items.Add("DBSpace");
			// The change handler returns early while UserTrl is null, so the visibility set just
			// below is what takes effect at construction.
			cobObjectType.SelectedIndex = 0;

			permissionPickerControl_table.Visible = true;
			permissionPickerControl_view1.Visible = false;
			permissionPickerControl_proNfuns1.Visible = false;
			permissionPickerControl_dbspace1.Visible = false;
		}

		//where the UserName entered by user is displayed
		public string UserName {
			// Reads and writes the disabled text box directly, so the shown name is whatever was
			// last set.
			get {
				return textEdit_userName.Text;
			}
			set {
				textEdit_userName.Text = value;
			}
		}

		//When the Edit button is clicked , this control's UserTrl is initialized 
		public UserTrl UserTrl {
			get { return userTrl; }
			// Setting the user loads its permission tables and starts the object lists; it must
			// happen before any picker row is focused, because the focus handlers read the
			// fast-table fields set here.
			set {
				// In the designer nothing is loaded, so no connection is touched.
				if(Global.InDesignMode)
					return;

				// A null value leaves the previous user and all loaded tables in place.
				if(null == value)
					return;

				userTrl = value;
				//初始化userTrl的相关编辑属性
				UserName = userTrl.Name;

				//初始化TablePermissionSet
				fastTableTablePermission = userTrl.TablePermissions.FastTable;
				// TablesList starts a listing query; its QueryDone handler renames and hides
				// columns of the returned table.
				permissionPickerControl_table.SqlFetchGridControlNavigatorFastTable = TablesList();

				//初始化ViewPermissionSet
				fastTableViewPermission = userTrl.ViewPermissions.FastTable;
				permissionPickerControl_view1.SqlFetchGridControlNavigatorFastTable = ViewsList();

				//初始化ProcedureAndFunctionPermissionSet;
				fastTableProcedureAndFunctionPermission = userTrl.ProcedureAndFunctionPermissions.FastTable;
				permissionPickerControl_proNfuns1.SqlFetchGridControlNavigatorFastTable = ProceduresAndFunctionsList();
				//初始化DbspacePermissionSet
				fastTableDbspacePermission = userTrl.DBSpacePermissions.FastTable;
				permissionPickerControl_dbspace1.SqlFetchGridControlNavigatorFastTable = DBSpacesList();
			}
		}


		/// <summary>
		/// Builds the authority check-box grid from a fixed list of 14 authorities and ticks those
		/// the user already holds.
		/// </summary>
		private void InitAuthorities() {


			DataTable tempTalble = new DataTable();
			// Column order matters: each Rows.Add below passes Select, Authority, Description and
			// Permission in that order.
			tempTalble.Columns.Add("Select", typeof(bool));
			tempTalble.Columns.Add("Authority");
			tempTalble.Columns.Add("Description");
			tempTalble.Columns.Add("Permission");

			tempTalble.Rows.Add(false, "DBA", "(Required to fully administer the database)", "DBA");
			tempTalble.Rows.Add(false, "Perms Admin", "(Required for management of data permissions,groups,authorities and passwords)", "PERMS ADMIN");
			tempTalble.Rows.Add(false, "Space Admin", "(Required for dbspace management,manage CREATE permission on dbspace and take Read-Only Selective restore of database)", "SPACE ADMIN");
			tempTalble.Rows.Add(false, "Resource", "(Required to create database objects)", "RESOURCE");
			tempTalble.Rows.Add(false, "User Admin", "(Required for user,external login and login policy management)", "USER ADMIN");
			tempTalble.Rows.Add(false, "Multiplex Admin", "(Required for Multiplex server administration)", "MULTIPLEX ADMIN");
			tempTalble.Rows.Add(false, "Operator", "(Required for backup and checkpoint of database,System monitoring and dropping connections)", "OPERATOR");
			tempTalble.Rows.Add(false, "Remote DBA", "(Required by the SQL Remote Message Agent and the MobiLink client utility)", "REMOTE DBA");
			tempTalble.Rows.Add(false, "Backup", "(Required to perform database backups)", "BACKUP");
			tempTalble.Rows.Add(false, "Validate", "(Required to perform validations of tables,materialized views and indexes)", "VALIDATE");
			tempTalble.Rows.Add(false, "Profile", "(Required for application and procedure profiling , request log creation and analysis,and by the index Consultant)", "PROFILE");
			tempTalble.Rows.Add(false, "Read file", "(Required to execute a SELECT statement against a file using the OPENSTRING clause)", "READFILE");
			tempTalble.Rows.Add(false, "Read client file", "(Required to read from a file on the client computer,for example when loading data)", "READCLIENTFILE");
			tempTalble.Rows.Add(false, "Write client file", "(Required to write to a file on the client computer,for example when unloading data)", "WRITECLIENTFILE");


			// Binding happens before the user query, so rows ticked afterwards change the bound
			// table in place.
			gridAuthorities.DataSource = tempTalble;
			//隐藏某些列
			((GridView)gridAuthorities.MainView).Columns["Permission"].Visible = false;
			((GridView)gridAuthorities.MainView).BestFitColumns();

			//1,										先遍历用户具有的授权
			if(null != userTrl) {
				// Single quotes in the user name are doubled so it stays inside the SQL string
				// literal; a null name gives an empty literal.
				string tempSql = string.Format("select * from SYSUSERAUTHORITY where user_id=user_id('{0}')", userTrl.Name?.Replace("'", "''"));
				FastTable tempft = new FastTable();
				userTrl.Connection.Adapter(tempSql).Fill(tempft);

				// Each authority row returned for the user is matched against every grid row; for
				// example an "auth" value of "dba" ticks the "DBA" row because the comparison
				// ignores case.
				foreach(FastRow tr in tempft.Rows) {
					string tempAuthority = tr["auth"].ToString();

					//dataTable
					foreach(DataRow dr in tempTalble.Rows) {
						if(dr["Permission"].ToString().Equals(tempAuthority, StringComparison.InvariantCultureIgnoreCase)) {
							dr["Select"] = true;
						}
					}

				}



			}

			// The copy is taken after the ticks are set, so it records the user's current
			// authorities.
			tableAuthorities = tempTalble.Copy();


		}


		/// <summary>
		/// Creates the table-listing query and returns its result table, which becomes the table
		/// picker's navigator data.
		/// </summary>
		private FastTable TablesList() {
			SybaseShowTrlNoCache st = GetSybaseShowTrl(UserTrl,
				new EventHandler(TablesListQueryDone),
				Global.GetString("Tables"),
				"/USERPERMISSIONTABLES",
				GlobalSql.SqlListTables);
			// The result table is returned at once; the column captions are changed later in
			// TablesListQueryDone when the query finishes.
			return st?.FastTable;
		}

		private FastTable ViewsList() {
			SybaseShowTrlNoCache st = GetSybaseShowTrl(UserTrl,
				new EventHandler(ViewsListQueryDone),
				Global.GetString("Views"),
				"/USERPERMISSIONVIEWS",
				GlobalSql.SqlListViews);
			return st?.FastTable;
		}

		private FastTable ProceduresAndFunctionsList() {
			SybaseShowTrlNoCache st = GetSybaseShowTrl(UserTrl,
				new EventHandler(ProceduresAndFunctionsListQueryDone),
				Global.GetString("Procedures & Functions"),
				"/USERPERMISSIONPROCEDURESANDFUNCTIONS",
				GlobalSql.SqlListProceduresAndFunctions);


			return st?.FastTable;
		}

		private FastTable DBSpacesList() {
			SybaseShowTrlNoCache st = GetSybaseShowTrl(UserTrl,
				new EventHandler(DBSpacesListQueryDone),
				Global.GetString("DBSpaces"),
				"/USERPERMISSIONDBSPACES",
				GlobalSql.SqlListDbspaces);

			return st?.FastTable;
		}

		/// <summary>
		/// Builds a non-caching show object for one object list, using the user's location plus a
		/// suffix, the user's connection, a display name and the listing SQL.
		/// </summary>
		private SybaseShowTrlNoCache GetSybaseShowTrl(ITrl trl, EventHandler queryDoneHandler, string showTrlName,
			string showExtraLocation, Sql showTrlSql) {
			var st = new SybaseShowTrlNoCache(trl.Location + showExtraLocation,
				trl.Connection, null);

			// The handler is attached before the query runs so it sees the finished table.
			st.QueryDone += queryDoneHandler;
			st.Name = showTrlName;
			st.Sql = showTrlSql;

			return st;
		}

		//Tables表
		private void TablesListQueryDone(object sender, EventArgs e) {
			// Hides the time, remarks and dbspace id columns and sets readable captions for the
			// table list.
			var showTrl = (ShowTrl)sender;
			//hide
			FastUtil.HideColumn(showTrl.FastTable, "remarks");
			FastUtil.HideColumn(showTrl.FastTable, "creation_time");
			FastUtil.HideColumn(showTrl.FastTable, "update_time");
			FastUtil.HideColumn(showTrl.FastTable, "dbspace_id");
			//rename
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "Table Name");
			FastUtil.RenameCaption(showTrl.FastTable, "owner", "Table Owner");
			FastUtil.RenameCaption(showTrl.FastTable, "dbspace_name", "DBspace Name");
			FastUtil.RenameCaption(showTrl.FastTable, "type", "Type");
		}
		//Views表
		private void ViewsListQueryDone(object sender, EventArgs e) {
			// Sets readable captions for the name and owner columns of the view list.
			var showTrl = (ShowTrl)sender;

			//rename
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "View Name");
			FastUtil.RenameCaption(showTrl.FastTable, "owner", "View Owner");
		}
		//Procedures And Functions
		private void ProceduresAndFunctionsListQueryDone(object sender, EventArgs e) {
			// Sets readable captions for the name and owner columns of the procedure and function
			// list.
			var showTrl = (ShowTrl)sender;

			//rename
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "Name");
			FastUtil.RenameCaption(showTrl.FastTable, "owner", "Owner");
		}
		//DBSpaces
		private void DBSpacesListQueryDone(object sender, EventArgs e) {
			// Only the name column is renamed for dbspaces.
			var showTrl = (ShowTrl)sender;

			//rename
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "DBSpace Name");
		}



		//查找表中是否存在指定的对象和权限记录，返回权限记录
		//返回值是一个object[]数组，长度不定
		//object[0] 权限名  object[1] grantee  object[2] isgrant  object[3] isWith grant object[4] isRevoke
		private object[] FindPermission(string[] fieldNames, string[] fieldValues, string permissionName,
			FastTable fastTablePermissionStorer, bool isWithGrant, bool isGrantee) {

			// Scans the stored permissions for the row of one object and returns the values of one
			// grid row: permission name, optional grantee, Grant, optional With Grant, Revoke, and
			// the raw state code last, which lands in hideVal. With no matching row that holds the
			// permission, an all-false row with state 0 is returned; null is returned only when
			// both flags are false.
			foreach(FastRow fr in fastTablePermissionStorer.Rows) {
				//比较所有目标字段
				bool isEqual = false;
				// j counts matched key values in order; e.g. names {object_name, owner} and values
				// {T1, DBO} match a row with T1 and DBO because j reaches 2 after the owner
				// column.
				for(int i = 0, j = 0; i < fieldNames.Length; i++) {
					string tmp = fr[fieldNames[i]].ToString();
					if(fieldValues[j].Equals(tmp))
						j++;
					if(j == fieldValues.Length) {
						isEqual = true;
						break;
					}
				}

				if(isEqual) {
					int result = 0;
					//y 表示拥有该权限，不携带with grant---grant
					//g 表示拥有该权限，携带with grant---with grant
					//数字表示数据库中没有该权限    revoke
					bool isgrant = false;
					bool iswithgrant = false;
					bool isrevoke = false;
					string grantee = string.Empty;

					// The cell value "y" means granted without grant option and becomes state 1.
					if(null != fr[permissionName] && DBNull.Value != fr[permissionName] &&
						fr[permissionName].ToString().Equals("y", StringComparison.InvariantCultureIgnoreCase)) {
						result = 1;
					}
					else if(null != fr[permissionName] && DBNull.Value != fr[permissionName] &&
						fr[permissionName].ToString().Equals("g", StringComparison.InvariantCultureIgnoreCase)) {
						// The cell value "g" means granted with grant option and becomes state 2.
						result = 2;
					}
					else {
						// Any other text is read as a number; text that is not a number leaves
						// result at 0.
						int.TryParse(fr[permissionName].ToString(), out result);
					}

					//用于Grant/Revoke
					switch(result) {
						//0,处理不拥有grant和拥有revoke权限的状态
						case 0:
							// Inside the switch, continue moves to the next stored row, so a
							// matching row with state 0 is skipped and the search goes on.
							continue;
						//1,处理已拥有grant权限的状态
						case 1:
							isgrant = true;
							break;
						//2,处理已拥有with grant权限的状态
						case 2:
							iswithgrant = true;
							break;
					}


					//用于Grant to
					if(isGrantee && null != fr["grantee"] && DBNull.Value != fr["grantee"]) {
						grantee = fr["grantee"].ToString();
					}

					// The array length follows the grid's columns: six values when With Grant is
					// shown, five otherwise, with the state code always last so it fills hideVal.
					if(isWithGrant && isGrantee) {
						//index:           0        1        2           3           4          5
						return new object[] { permissionName, grantee, isgrant, iswithgrant, isrevoke, result };
					}
					else if(isWithGrant) {
						//index:           0        1           2           3          4
						return new object[] { permissionName, isgrant, iswithgrant, isrevoke, result };
					}
					else if(isGrantee) {
						//index:           0        1        2           3          4
						return new object[] { permissionName, grantee, isgrant, isrevoke, result };
					}
				}
			}


			// Reached when no row matched with a non-zero state; the zero state marks the
			// permission as not held.
			if(isWithGrant && isGrantee) {
				//index:           0        1            2      3           4        5
				return new object[] { permissionName, string.Empty, false, false, false, 0 };
			}
			else if(isWithGrant) {
				//index:           0        1       2      3        4
				return new object[] { permissionName, false, false, false, 0 };
			}
			else if(isGrantee) {
				//index:           0        1            2      3      4
				return new object[] { permissionName, string.Empty, false, false, 0 };
			}

			return null;
		}

		//改变了用户列表的选中项目
		private void userPermissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged(object sender,
			FocusedRowChangedEventArgs e) {
			// Builds or restores the permission grid for the focused table; a grid already in the
			// picker's map is reused so earlier edits are kept.
			FastRow tmpRow = permissionPickerControl_table.CurrentSqlFetchGridControlNavigatorFastRow();

			if(null == tmpRow)
				return;

			Dictionary<FastRow, FastTable> tmpMap = permissionPickerControl_table.DictionaryFastRowMapFastTable;

			string tableName = tmpRow["object_name"].ToString();
			string tableOwner = tmpRow["owner"].ToString();

			// A new grid is only built for rows not yet in the map; the map entries are what
			// GetScript later turns into statements.
			if(!tmpMap.ContainsKey(tmpRow)) {
				//add new properties
				//Permission Name Grant WithGrant Revoke   //对应权限页面，即GridControl的页面
				FastTable ft = new FastTable();
				ft.Columns.Add("Permission Name");
				ft.Columns.Add("Grantee");
				ft.Columns.Add("Grant").DataType = typeof(bool);
				ft.Columns.Add("With Grant").DataType = typeof(bool);
				ft.Columns.Add("Revoke").DataType = typeof(bool);
				// hideVal keeps the state found by FindPermission (0, 1 or 2) so GenerateScript
				// can tell a change from an unchanged box.
				ft.Columns.Add("hideVal");
				FastUtil.HideColumn(ft, "hideVal");

				foreach(string permissionName in TablePermissionNames) {
					//查找表中是否存在指定的对象和权限记录
					if(fastTableTablePermission.Columns.Contains("table_name"))//to be compatible with older version
					{
						ft.AddRowAccepted(FindPermission(new[] { "table_name", "owner" }, new[] { tableName, tableOwner }, permissionName, fastTableTablePermission, true, true));
					}
					else {
						ft.AddRowAccepted(FindPermission(new[] { "object_name", "owner" }, new[] { tableName, tableOwner }, permissionName, fastTableTablePermission, true, true));
					}
				}

				permissionPickerControl_table.SqlFetchGridControlPermission.DataSource = ft;
			}
			else {
				permissionPickerControl_table.SqlFetchGridControlPermission.DataSource = tmpMap[tmpRow];
			}
		}

		//改变了视图列表的选中项目
		private void permissionPickerControl_view_SqlFetchGridControlNavigatorFocusedChanged(object sender,
			FocusedRowChangedEventArgs e) {
			// Same flow as the table handler, with the view permission names and the view
			// permission table.
			FastRow tmpRow = permissionPickerControl_view1.CurrentSqlFetchGridControlNavigatorFastRow();

			if(null == tmpRow)
				return;

			Dictionary<FastRow, FastTable> tmpMap = permissionPickerControl_view1.DictionaryFastRowMapFastTable;

			string viewName = tmpRow["object_name"].ToString();
			string viewOwner = tmpRow["owner"].ToString();

			if(!tmpMap.ContainsKey(tmpRow)) {
				//add new properties
				FastTable ft = new FastTable();
				ft.Columns.Add("Permission Name");
				ft.Columns.Add("Grantee");
				ft.Columns.Add("Grant").DataType = typeof(bool);
				ft.Columns.Add("With Grant").DataType = typeof(bool);
				ft.Columns.Add("Revoke").DataType = typeof(bool);
				ft.Columns.Add("hideVal");
				FastUtil.HideColumn(ft, "hideVal");

				foreach(string permissionName in ViewPermissionNames) {
					//查找表中是否存在指定的对象和权限记录
					ft.AddRowAccepted(FindPermission(new[] { "object_name", "owner" }, new[] { viewName, viewOwner }, permissionName, fastTableViewPermission, true, true));
				}

				permissionPickerControl_view1.SqlFetchGridControlPermission.DataSource = ft;
			}
			else {
				permissionPickerControl_view1.SqlFetchGridControlPermission.DataSource = tmpMap[tmpRow];
			}
		}

		//改变了过程和函数列表的选中项目
		private void permissionPickerControl_proNfuns_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
			// Same flow as the table handler, but the grid has no With Grant column and
			// FindPermission is called without it, so each row has five values.
			FastRow tmpRow = permissionPickerControl_proNfuns1.CurrentSqlFetchGridControlNavigatorFastRow();

			if(null == tmpRow)
				return;

			Dictionary<FastRow, FastTable> tmpMap = permissionPickerControl_proNfuns1.DictionaryFastRowMapFastTable;

			string tableName = tmpRow["object_name"].ToString();
			string tableOwner = tmpRow["owner"].ToString();

			if(!tmpMap.ContainsKey(tmpRow)) {
				//add new properties
				FastTable ft = new FastTable();
				ft.Columns.Add("Permission Name");
				ft.Columns.Add("Grantee");
				ft.Columns.Add("Grant").DataType = typeof(bool);
				//Procedure and Functions permission has no With Grant
				ft.Columns.Add("Revoke").DataType = typeof(bool);
				ft.Columns.Add("hideVal");
				FastUtil.HideColumn(ft, "hideVal");

				foreach(string permissionName in ProcedureAndFunctionPermissionNames) {
					//查找表中是否存在指定的对象和权限记录
					ft.AddRowAccepted(FindPermission(new[] { "object_name", "owner" }, new[] { tableName, tableOwner }, permissionName, fastTableProcedureAndFunctionPermission, false, true));
				}

				permissionPickerControl_proNfuns1.SqlFetchGridControlPermission.DataSource = ft;
			}
			else {
				permissionPickerControl_proNfuns1.SqlFetchGridControlPermission.DataSource = tmpMap[tmpRow];
			}
		}

		//改变了dbspace列表的选中项目
		private void permissionPickerControl_dbspace_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
			// Same flow as the procedure handler, using the dbspace permission names and the
			// dbspace permission table.
			FastRow tmpRow = permissionPickerControl_dbspace1.CurrentSqlFetchGridControlNavigatorFastRow();

			if(null == tmpRow)
				return;

			Dictionary<FastRow, FastTable> tmpMap = permissionPickerControl_dbspace1.DictionaryFastRowMapFastTable;

			string name = tmpRow["object_name"].ToString();
			string owner = tmpRow["owner"].ToString();

			if(!tmpMap.ContainsKey(tmpRow)) {
				//add new properties
				FastTable ft = new FastTable();
				ft.Columns.Add("Permission Name");
				ft.Columns.Add("Grantee");
				ft.Columns.Add("Grant").DataType = typeof(bool);
				//Dbspace permission has no With Grant
				ft.Columns.Add("Revoke").DataType = typeof(bool);
				ft.Columns.Add("hideVal");
				FastUtil.HideColumn(ft, "hideVal");

				foreach(string permissionName in DbspacePermissionNames) {
					//查找表中是否存在指定的对象和权限记录
					ft.AddRowAccepted(FindPermission(new[] { "object_name", "owner" }, new[] { name, owner }, permissionName, fastTableDbspacePermission, false, true));
				}

				permissionPickerControl_dbspace1.SqlFetchGridControlPermission.DataSource = ft;
			}
			else {
				permissionPickerControl_dbspace1.SqlFetchGridControlPermission.DataSource = tmpMap[tmpRow];
			}
		}

		/// <summary>
		/// Emits one statement per changed permission for every object in the map; the hideVal
		/// state decides whether a checked or cleared box is a change.
		/// </summary>
		private StringBuilder GenerateScript(Dictionary<FastRow, FastTable> scriptDataStore, string objectFieldName, string objectFieldOwner,
			List<string> permissionNames, string granteeObjectName, bool hasOwnerPrefix, bool withGrantOption) {
			var sb = new StringBuilder();
			//每个FastRow都会有一个FastTable：FastRow是一个用户，FastTable是grant revoke之类的属性集
			Dictionary<FastRow, FastTable> tmpMap = scriptDataStore;
			// Double quotes in the grantee are doubled so it stays a single quoted identifier.
			granteeObjectName = granteeObjectName?.Replace("\"", "\"\"");

			//遍历一个用户选中的ft
			foreach(FastRow tmpRow in tmpMap.Keys) {
				//对象名：表名，视图名等等
				string objectName = string.Empty;
				//对象Owner
				string objectOwnerName = string.Empty;
				//授权给谁：用户名或者用户组名
				//根据objectFieldName参数是否是empty决定是否抓取数据
				if(!string.IsNullOrEmpty(objectFieldName)) {
					// The object and owner names are escaped the same way before being placed
					// inside double quotes.
					objectName = tmpRow[objectFieldName].ToString().Replace("\"", "\"\"");
				}

				//根据objectFieldOwner参数是否是empty决定是否抓取数据
				if(!string.IsNullOrEmpty(objectFieldOwner)) {
					objectOwnerName = tmpRow[objectFieldOwner].ToString().Replace("\"", "\"\"");
				}

				FastTable tmpFt = tmpMap[tmpRow];
				//遍历一个用户选中的ft,权限集：Insert,delete......
				foreach(string permissionColumn in permissionNames) {
					foreach(FastRow tmpFr in tmpFt.Rows) {
						//1,权限名称
						string permissionName2 = tmpFr["Permission Name"].ToString();
						if(permissionColumn.Equals(permissionName2)) {
							// The grid shows "Reference" but the statement uses the keyword
							// "References".
							string permissionName = permissionColumn.Equals("Reference") ? "References" : permissionColumn;
							//2,Grant
							bool row2Grant = false;
							//3,Grant option
							bool row3Grant = false;
							//4,Revoke
							bool row4Revoke = false;
							string scriptsFlag = tmpFr["hideVal"].ToString();

							bool.TryParse(tmpFr["Grant"].ToString(), out row2Grant);
							// Without a With Grant column the value is not read and stays false.
							if(withGrantOption) {
								bool.TryParse(tmpFr["With Grant"].ToString(), out row3Grant);
							}

							bool.TryParse(tmpFr["Revoke"].ToString(), out row4Revoke);

							//已grant，未with grant
							if(row2Grant && scriptsFlag != "1") {
								if(hasOwnerPrefix) {
									sb.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\";\n{4} ",
										permissionName, objectOwnerName, objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
								else {
									sb.AppendLine(string.Format("GRANT {0} ON \"{1}\" TO \"{2}\";\n{3} ", permissionName,
										objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
							}
							else if(row3Grant && scriptsFlag != "2") {
								if(hasOwnerPrefix) {
									sb.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\" with grant option;\n{4} ",
										permissionName, objectOwnerName, objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
								else {
									sb.AppendLine(string.Format("GRANT {0} ON \"{1}\" TO \"{2}\" with grant option;\n{3} ", permissionName,
										objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
							}
							//原来已经Grant或者绝对状态下，需要Revoke权限
							else if(row4Revoke && scriptsFlag != "0") {
								if(hasOwnerPrefix) {
									sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", permissionName,
										objectOwnerName, objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
								else {
									sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\" FROM \"{2}\";\n{3} ", permissionName,
										objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
							}
							//原来没有权限并且没有Revoke该权限
							else if(!row2Grant && !row3Grant && !row4Revoke && scriptsFlag != "0") {
								if(hasOwnerPrefix) {
									sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", permissionName,
										objectOwnerName, objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
								else {
									sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\" FROM \"{2}\";\n{3} ", permissionName,
										objectName, granteeObjectName, userTrl.Connection.BatchTerminator));
								}
							}
						}
					}
				}
			}

			// Each statement ends with a semicolon, a newline and the connection's batch
			// terminator.
			return sb;
		}

		//此类的主方法
		public StringBuilder GetScript() {
			// Combines the table, view, procedure/function and dbspace scripts in that order,
			// granting to the current user; UserTrl must be set, since its name is read here.
			var sb = GenerateScript(permissionPickerControl_table.DictionaryFastRowMapFastTable, "object_name", "owner", TablePermissionNames, UserTrl.Name, true, true);

			sb.Append(GenerateScript(permissionPickerControl_view1.DictionaryFastRowMapFastTable, "object_name", "owner", ViewPermissionNames, UserTrl.Name, true, true));

			//Function and Procedure Permission中没有 With Grant权限
			sb.Append(GenerateScript(permissionPickerControl_proNfuns1.DictionaryFastRowMapFastTable, "object_name", "owner", ProcedureAndFunctionPermissionNames, UserTrl.Name, true, false));

			//DBspace Permission中No Owner Name & No With Grant
			sb.Append(GenerateScript(permissionPickerControl_dbspace1.DictionaryFastRowMapFastTable, "object_name", "owner", DbspacePermissionNames, UserTrl.Name, false, false));

			return sb;
		}

		/// <summary>
		/// Shows the one picker matching the chosen object type and hides the other three.
		/// </summary>
		private void cobObjectType_SelectedIndexChanged(object sender, EventArgs e) {
			// Nothing changes before a user is loaded or when no item is selected.
			if(null == cobObjectType.SelectedItem || null == UserTrl)
				return;
			string objectType = cobObjectType.SelectedItem.ToString();

			// An item text not listed in the cases leaves the current visibility unchanged.
			switch(objectType) {
				case "Table":
					permissionPickerControl_table.Visible = true;
					permissionPickerControl_view1.Visible = false;
					permissionPickerControl_proNfuns1.Visible = false;
					permissionPickerControl_dbspace1.Visible = false;
					break;
				case "View":
					permissionPickerControl_table.Visible = false;
					permissionPickerControl_view1.Visible = true;
					permissionPickerControl_proNfuns1.Visible = false;
					permissionPickerControl_dbspace1.Visible = false;
					break;
				case "Procedure_Function":
					permissionPickerControl_table.Visible = false;
					permissionPickerControl_view1.Visible = false;
					permissionPickerControl_proNfuns1.Visible = true;
					permissionPickerControl_dbspace1.Visible = false;
					break;
				case "DBSpace":
					permissionPickerControl_table.Visible = false;
					permissionPickerControl_view1.Visible = false;
					permissionPickerControl_proNfuns1.Visible = false;
					permissionPickerControl_dbspace1.Visible = true;
					break;

			}
		}
	}
}
