/*
 * Lets a user edit a database group's permissions on tables, views, procedures and functions, and
 * dbspaces, and turns those edits into a GRANT/REVOKE script. Assigning GroupTrl stores the
 * group's saved permission tables and gives each of the four picker controls its object list. The
 * object-type combo decides which picker is shown. When the focused object in a picker changes, a
 * handler builds an editable grid for it from FindPermission. A hidden hideVal column in that grid
 * keeps the saved state. GetScript walks each picker's row-to-table dictionary and writes a
 * statement only where the edited checkboxes differ from hideVal, so GroupTrl must be set before
 * focus changes or script generation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Quest.Toad.Controls;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.FastData;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.SAP.Trl.SA.Group;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Doe.SA.Group {
	public partial class GroupEditPermissionControl : Quest.Toad.Controls.BaseUserControl  {
		/// <summary>
		/// Fills the per-object-type permission lists once per process. The static field
		/// initializers below run before this body, so the lists already exist. The list order is
		/// the row order in each permission grid and the statement order in the generated script.
		/// </summary>
		static GroupEditPermissionControl() {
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
		/// Each entry is used both as the "Permission Name" cell text and as the privilege keyword
		/// inside GRANT/REVOKE ("Reference" is written as REFERENCES). Renaming an entry changes
		/// the generated SQL and breaks matching against the stored permission columns.
		/// </summary>
		private static readonly List<string> TablePermissionNames = new List<string>();
		/// <summary>
		/// Views get only four of the six table privileges; procedures and functions get Execute
		/// and dbspaces get Create.
		/// </summary>
		private static readonly List<string> ViewPermissionNames = new List<string>();
		private static readonly List<string> ProcedureAndFunctionPermissionNames = new List<string>();
		private static readonly List<string> DbspacePermissionNames = new List<string>();

		/// <summary>
		/// Saved permission rows taken from GroupTrl, one table per object type. FindPermission
		/// searches them to seed each object's editable grid.
		/// </summary>
		private FastTable fastTableTablePermission;
		private FastTable fastTableViewPermission;
		private FastTable fastTableProcedureAndFunctionPermission;
		private FastTable fastTableDbspacePermission;

		public GroupEditPermissionControl() {
			InitializeComponent();

			// The permission grids must accept checkbox edits, because GenerateScript reads the
			// edited Grant, With Grant and Revoke cells.
			permissionPickerControl_table.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
			permissionPickerControl_view1.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
			permissionPickerControl_proNfuns1.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
			permissionPickerControl_dbspace1.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;

			// Modify the Navigator caption to user-friendly name
			permissionPickerControl_view1.SqlFetchGridControlNavigatorCaption = "Views";
			
			permissionPickerControl_proNfuns1.SqlFetchGridControlNavigatorCaption = "Procedure & Functions";
			
			permissionPickerControl_dbspace1.SqlFetchGridControlNavigatorCaption = "DBSpaces";
			
			//20130424 add permission for procedures and functions
			cmbObjectsType.Properties.Items.Clear();
			// These item texts must match the case labels in cmbObjectsType_SelectedIndexChanged
			// exactly, or choosing the item shows no picker.
			cmbObjectsType.Properties.Items.Add("Table");
			cmbObjectsType.Properties.Items.Add("View");
			cmbObjectsType.Properties.Items.Add("Procedure_Function");
			cmbObjectsType.Properties.Items.Add("DBSpace");
			// Any selection-change handler run here returns early, because GroupTrl is still null.
			// For that reason the initial visibility (table picker only) is set directly below.
			cmbObjectsType.SelectedIndex = 0;
			permissionPickerControl_table.Visible = true;
			permissionPickerControl_view1.Visible = false;
			permissionPickerControl_proNfuns1.Visible = false;
			permissionPickerControl_dbspace1.Visible = false;

		}


		/// <summary>
		/// Backed by teName, which the designer disables, so the name can be shown but not typed by
		/// the user.
		/// </summary>
		public String GroupName {
			set { teName.Text = value; }
			get { return teName.Text; }
		}

		private GroupTrl groupTrl;
		public GroupTrl GroupTrl {
			get {
				return groupTrl;
			}
			set {
				// Null and design-mode assignments are ignored, so once set the group cannot be
				// cleared through this property.
				if (Global.InDesignMode) { return; }
				if (value == null) { return; }
				groupTrl = (GroupTrl)value;

				GroupName = GroupTrl.Name;

				// groupTrl is assigned before the list helpers run, because GetSybaseShowTrl reads
				// its Location and Connection. Each saved permission table is stored before its
				// picker receives objects, so the focus handlers have something to search.
				fastTableTablePermission = GroupTrl.TablePermissions.FastTable;
				permissionPickerControl_table.SqlFetchGridControlNavigatorFastTable = TablesList();

				fastTableViewPermission = GroupTrl.ViewPermissions.FastTable;
				permissionPickerControl_view1.SqlFetchGridControlNavigatorFastTable = ViewsList();

				fastTableProcedureAndFunctionPermission = GroupTrl.ProcedureAndFunctionPermissions.FastTable;
				permissionPickerControl_proNfuns1.SqlFetchGridControlNavigatorFastTable = ProceduresAndFunctionsList();

				fastTableDbspacePermission = GroupTrl.DBSpacePermissions.FastTable;
				permissionPickerControl_dbspace1.SqlFetchGridControlNavigatorFastTable = DBSpacesList();

			}
		}

		/// <summary>
		/// Builds the table list source for the table picker. Captions are adjusted in
		/// TablesListQueryDone once the query completes. The other three list methods differ only
		/// in handler, caption, location suffix and SQL.
		/// </summary>
		private Quest.FastData.FastTable TablesList() {
			SybaseShowTrlNoCache sybaseShowTrlNoCahe;
			sybaseShowTrlNoCahe = GetSybaseShowTrl(GroupTrl, new EventHandler(TablesListQueryDone), Global.GetString("Tables"), "/USERPERMISSIONTABLES", GlobalSql.SqlListTables);
			return sybaseShowTrlNoCahe == null ? null : sybaseShowTrlNoCahe.FastTable;
		}

		private Quest.FastData.FastTable ViewsList() {
			SybaseShowTrlNoCache sybaseShowTrlNoCahe;
			sybaseShowTrlNoCahe = GetSybaseShowTrl(GroupTrl, new EventHandler(ViewsListQueryDone), Global.GetString("Views"), "/USERPERMISSIONVIEWS", GlobalSql.SqlListViews);
			return sybaseShowTrlNoCahe == null ? null : sybaseShowTrlNoCahe.FastTable;
		}

		private Quest.FastData.FastTable ProceduresAndFunctionsList() {
			SybaseShowTrlNoCache sybaseShowTrlNoCahe;
			sybaseShowTrlNoCahe = GetSybaseShowTrl(GroupTrl, new EventHandler(ProceduresAndFunctionsListQueryDone), Global.GetString("Procedures & Functions"), "/USERPERMISSIONPROCEDURESANDFUNCTIONS", GlobalSql.SqlListProceduresAndFunctions);
			return sybaseShowTrlNoCahe == null ? null : sybaseShowTrlNoCahe.FastTable;
		}

		private Quest.FastData.FastTable DBSpacesList() {
			SybaseShowTrlNoCache sybaseShowTrlNoCahe;
			sybaseShowTrlNoCahe = GetSybaseShowTrl(GroupTrl, new EventHandler(DBSpacesListQueryDone), Global.GetString("DBSpaces"), "/USERPERMISSIONDBSPACES", GlobalSql.SqlListDbspaces);
			return sybaseShowTrlNoCahe == null ? null : sybaseShowTrlNoCahe.FastTable;
		}

		/// <summary>
		/// Creates an uncached show object whose location is the group's location plus a suffix,
		/// for example "X" becomes "X/USERPERMISSIONTABLES". The handler is attached before the
		/// object is returned, so it is in place when the query reports completion.
		/// </summary>
		private SybaseShowTrlNoCache GetSybaseShowTrl(ITrl trl, EventHandler queryDoneHandler, string showTrlName, string showExtraLocation, Sql showTrlSql) {
			SybaseShowTrlNoCache sybaseShowTrlNoCahe = new SybaseShowTrlNoCache(trl.Location + showExtraLocation, trl.Connection, null);
			sybaseShowTrlNoCahe.QueryDone += queryDoneHandler;
			sybaseShowTrlNoCahe.Name = showTrlName;
			sybaseShowTrlNoCahe.Sql = showTrlSql;

			return sybaseShowTrlNoCahe;
		}

		/// <summary>
		/// The sender is cast to ShowTrl, so this handler only suits show objects of that type.
		/// Column names here are those produced by GlobalSql.SqlListTables.
		/// </summary>
		private void TablesListQueryDone(object sender, EventArgs e) {
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.HideColumn(showTrl.FastTable, "remarks");
			FastUtil.HideColumn(showTrl.FastTable, "creation_time");
			FastUtil.HideColumn(showTrl.FastTable, "update_time");
			FastUtil.HideColumn(showTrl.FastTable, "dbspace_id");
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "Table Name");
			FastUtil.RenameCaption(showTrl.FastTable, "owner", "Table Owner");
			FastUtil.RenameCaption(showTrl.FastTable, "dbspace_name", "DBspace Name");
			FastUtil.RenameCaption(showTrl.FastTable, "type", "Type");
		}

		private void ViewsListQueryDone(object sender, EventArgs e) {
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "View Name");
			FastUtil.RenameCaption(showTrl.FastTable, "owner", "View Owner");
		}

		private void ProceduresAndFunctionsListQueryDone(object sender, EventArgs e) {
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "Name");
			FastUtil.RenameCaption(showTrl.FastTable, "owner", "Owner");
		}

		private void DBSpacesListQueryDone(object sender, EventArgs e) {
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTrl.FastTable, "object_name", "DBSpace Name");
		}

		/// <summary>
		/// Looks up one privilege for one object in a saved permission table and returns a row for
		/// the editable grid. The array holds name, optional grantee, plain-grant flag, grantable
		/// flag (only when isWithGrant), revoke flag (always false) and the saved state code. The
		/// code goes into hideVal: 0 for none, 1 for granted, 2 for grantable.
		/// </summary>
		private object[] FindPermission(string[] fieldNames, string[] fieldValues, string permissionName, FastTable fastTablePermissionStorer, bool isWithGrant, bool isGrantee) {
			foreach (FastRow fastRow in fastTablePermissionStorer.Rows) {
				bool found = false;
				int findRow = 0;
				// Each field is compared with the next unmatched value in turn. With the two
				// fields object_name and owner, a row is found only when both columns equal the
				// given values.
				foreach (string fieldName in fieldNames) {
					string val = fastRow[fieldName].ToString();
					if (fieldValues[findRow].Equals(val)) {
						findRow++;
					}
					if (findRow == fieldValues.Length) {
						found = true;
						break;
					}
				}
				if (found == true) {
					int result = 0;
					bool isPermission = false;
					bool isGrant = false;
					bool isRevoke = false; //BY default..
					String grantee = String.Empty;
					// Null or DBNull leaves result at 0. A failed int.TryParse also sets it to 0,
					// so unknown letters count as no permission.
					if (fastRow[permissionName] != DBNull.Value && fastRow[permissionName] != null) {
						// Letter codes are accepted as well as numbers: "Y" maps to 1, "N" to 0
						// and "G" to 2.
						if (!int.TryParse(fastRow[permissionName].ToString(), out result)) {
							//B39730 - SAP MF: Issue in group of users permission
							String value = fastRow[permissionName].ToString();
							switch (value) {
								case "Y":
									result = 1;
									break;
								case "N":
									result = 0;
									break;
								case "G":
									result = 2;
									break;
								default:
									break;
							}
						}
					}
					//B43080 - Exception when trying to revoke permission for table in SAP
					switch (result) {
						// A matching row without this privilege does not end the search: the loop
						// moves on to later rows for the same object. Only when none grants it is
						// the default array below returned.
						case 0:
							continue;
						case 1:
							// A plain grant is still shown as grantable when the table carries an
							// is_grantable column set to "Y". For example, Select=1 with
							// is_grantable "Y" yields {"Select", grantee, false, true, false, 1}.
							if (fastRow.Table.Columns.Contains("is_grantable") && fastRow["is_grantable"].ToString().Equals("Y")) {
								isGrant = true;
							} else {
								isPermission = true;
							}
							break;
						case 2:
							isGrant = true;
							break;
					}

					// The grantee is read only when requested and present, otherwise it stays
					// empty.
					if (isGrantee && fastRow["grantee"] != DBNull.Value && fastRow["grantee"] != null) {
						grantee = fastRow["grantee"].ToString();
					}

					// Non-short-circuit & on two bools gives the same result as &&. The
					// six-element shape matches the six columns built by the table and view
					// handlers.
					if (isWithGrant & isGrantee)
						return new object[] { permissionName, grantee, isPermission, isGrant, isRevoke,  result};
					if (isWithGrant)
						return new object[] { permissionName, isPermission, isGrant, isRevoke, result };

					if (isGrantee)
						return new object[] { permissionName, grantee, isPermission, isRevoke,  result};

				}

			}
			// Defaults when no row grants the privilege: all flags are false and the state is 0,
			// so leaving such a row untouched produces no statement.
			if (isWithGrant & isGrantee)
				return new object[] { permissionName, "", false, false, false,  0 };
			if (isWithGrant)
				return new object[] { permissionName, false, false, false, 0 };
			if (isGrantee)
				return new object[] { permissionName, "", false, false, 0 };
			// Reached only when neither extra column is requested; every caller here passes
			// isGrantee true.
			return null;
		}


		/// <summary>
		/// Shows the permission grid for the table focused in the navigator. An object already in
		/// the picker's dictionary reuses its table, so earlier edits survive refocusing. Otherwise
		/// a fresh table is seeded from the saved permissions. GetScript iterates this same
		/// dictionary, so only objects whose tables are in it are scripted.
		/// </summary>
		private void userPermissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
			FastRow fastRow = permissionPickerControl_table.CurrentSqlFetchGridControlNavigatorFastRow();
			Dictionary<FastRow, FastTable> map = permissionPickerControl_table.DictionaryFastRowMapFastTable;

			String currentObjectName = fastRow["object_name"].ToString();
			String currentOwner = fastRow["owner"].ToString();
			if (!map.ContainsKey(fastRow)) {
				FastTable fastTablePermission = new FastTable();
				//B43103 Replicated permissions names across tabs
				fastTablePermission.Columns.Add("Permission Name");
				// Each FindPermission array is passed as a whole row, so its element order must
				// match this column order: name, grantee, Grant (plain), With Grant (grantable),
				// Revoke, hideVal.
				fastTablePermission.Columns.Add("Grantee");
				fastTablePermission.Columns.Add("Grant").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("With Grant").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("Revoke").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("hideVal");
				FastUtil.HideColumn(fastTablePermission, "hideVal");
				// One row per table privilege, in TablePermissionNames order.
				foreach (string permissionName in TablePermissionNames) {
					fastTablePermission.AddRowAccepted(FindPermission(new String[] { "object_name", "owner" }, new String[] { currentObjectName, currentOwner }, permissionName, this.fastTableTablePermission, true, true));
				}
				permissionPickerControl_table.SqlFetchGridControlPermission.DataSource = fastTablePermission;
			} else {
				permissionPickerControl_table.SqlFetchGridControlPermission.DataSource = map[fastRow];
			}
		}

		/// <summary>
		/// Same as the table handler but for views, seeded from the saved view permissions with the
		/// four view privileges.
		/// </summary>
		private void permissionPickerControl_view_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
			FastRow fastRow = permissionPickerControl_view1.CurrentSqlFetchGridControlNavigatorFastRow();
			Dictionary<FastRow, FastTable> map = permissionPickerControl_view1.DictionaryFastRowMapFastTable;

			String currentObjectName = fastRow["object_name"].ToString();
			String currentOwner = fastRow["owner"].ToString();
			if (!map.ContainsKey(fastRow)) {

				FastTable fastTablePermission = new FastTable();
				//B43103 Replicated permissions names across tabs
				fastTablePermission.Columns.Add("Permission Name");
				fastTablePermission.Columns.Add("Grantee");
				fastTablePermission.Columns.Add("Grant").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("With Grant").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("Revoke").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("hideVal");
				FastUtil.HideColumn(fastTablePermission, "hideVal");
				foreach (string permissionName in ViewPermissionNames) {
					fastTablePermission.AddRowAccepted(FindPermission(new String[] { "object_name", "owner" }, new String[] { currentObjectName, currentOwner }, permissionName, this.fastTableViewPermission, true, true));
				}
				permissionPickerControl_view1.SqlFetchGridControlPermission.DataSource = fastTablePermission;
			} else {
				permissionPickerControl_view1.SqlFetchGridControlPermission.DataSource = map[fastRow];
			}
		}


		//20130424 add permission for procedures and functions
		private void permissionPickerControl_proNfuns_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
			// Procedures and functions have no With Grant column, so FindPermission is called with
			// isWithGrant false to return the five-element row that fits.
			FastRow fastRow = permissionPickerControl_proNfuns1.CurrentSqlFetchGridControlNavigatorFastRow();
			Dictionary<FastRow, FastTable> map = permissionPickerControl_proNfuns1.DictionaryFastRowMapFastTable;

			String currentObjectName = fastRow["object_name"].ToString();
			String currentOwner = fastRow["owner"].ToString();
			if (!map.ContainsKey(fastRow)) {
				FastTable fastTablePermission = new FastTable();
				//B43103 Replicated permissions names across tabs
				fastTablePermission.Columns.Add("Permission Name");
				fastTablePermission.Columns.Add("Grantee");
				fastTablePermission.Columns.Add("Grant").DataType = typeof(System.Boolean);
				// Without With Grant, a saved grantable privilege (state 2) appears with Grant
				// unticked but hideVal "2".
				fastTablePermission.Columns.Add("Revoke").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("hideVal");
				FastUtil.HideColumn(fastTablePermission, "hideVal");
				foreach (string permissionName in ProcedureAndFunctionPermissionNames) {
					fastTablePermission.AddRowAccepted(FindPermission(new String[] { "object_name", "owner" }, new String[] { currentObjectName, currentOwner }, permissionName, this.fastTableProcedureAndFunctionPermission, false, true));
				}
				permissionPickerControl_proNfuns1.SqlFetchGridControlPermission.DataSource = fastTablePermission;
			} else {
				permissionPickerControl_proNfuns1.SqlFetchGridControlPermission.DataSource = map[fastRow];
			}
		}

		private void permissionPickerControl_dbspace_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
			// Dbspace variant of the same handler. Owner is still read from the navigator row,
			// although GetScript scripts dbspaces without an owner prefix.
			FastRow fastRow = permissionPickerControl_dbspace1.CurrentSqlFetchGridControlNavigatorFastRow();
			Dictionary<FastRow, FastTable> map = permissionPickerControl_dbspace1.DictionaryFastRowMapFastTable;

			String currentObjectName = fastRow["object_name"].ToString();
			String currentOwner = fastRow["owner"].ToString();
			if (!map.ContainsKey(fastRow)) {
				FastTable fastTablePermission = new FastTable();
				//B43103 Replicated permissions names across tabs
				fastTablePermission.Columns.Add("Permission Name");
				fastTablePermission.Columns.Add("Grantee");
				fastTablePermission.Columns.Add("Grant").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("Revoke").DataType = typeof(System.Boolean);
				fastTablePermission.Columns.Add("hideVal");
				FastUtil.HideColumn(fastTablePermission, "hideVal");
				foreach (string permissionName in DbspacePermissionNames) {
					fastTablePermission.AddRowAccepted(FindPermission(new String[] { "object_name", "owner" }, new String[] { currentObjectName, currentOwner }, permissionName, this.fastTableDbspacePermission, false, true));
				}
				permissionPickerControl_dbspace1.SqlFetchGridControlPermission.DataSource = fastTablePermission;
			} else {
				permissionPickerControl_dbspace1.SqlFetchGridControlPermission.DataSource = map[fastRow];
			}
		}

		/// <summary>
		/// Doubles embedded double quotes so a name can sit inside a quoted identifier, for example
		/// a"b becomes a""b. A null name stays null and is formatted as empty text.
		/// </summary>
		private static string EscapeIdentifier(string name) {
			return name == null ? null : name.Replace("\"", "\"\"");
		}

		//20130424 add permission for procedures/fuctions & view
		private StringBuilder GenerateScript(Dictionary<FastRow, FastTable> scriptDataStore, String objectFieldName, String objectFieldOwner, List<string> permissionNames, String granteeObjectName, bool hasOwnerPrefix, bool withGrantOption) {
			// For each object in the dictionary and each privilege in permissionNames, finds the
			// edited grid rows with that name and compares their checkboxes with the saved state
			// in hideVal. It appends a statement, followed by the connection's batch terminator,
			// only when they differ.
			StringBuilder scriptBuilder = new StringBuilder();
			granteeObjectName = EscapeIdentifier(granteeObjectName);
			//20130407 add permission for add procedure,function
			Dictionary<FastRow, FastTable> scriptTablePermissionDic = scriptDataStore;
			foreach (FastRow fastRow in scriptTablePermissionDic.Keys) {
				String currentObjectName = String.Empty;
				String currentOwner = String.Empty;
				if (!String.IsNullOrEmpty(objectFieldName)) {
					// Object and owner names are escaped before being placed inside the quotes of
					// the format strings below.
					currentObjectName = EscapeIdentifier(fastRow[objectFieldName].ToString());
				}
				if (!String.IsNullOrEmpty(objectFieldOwner)) {
					currentOwner = EscapeIdentifier(fastRow[objectFieldOwner].ToString());
				}
				FastTable fastTablePermission = scriptTablePermissionDic[fastRow];
				// Looping over permissionNames first means only known privileges are scripted, in
				// list order, whatever other rows a grid may hold.
				foreach (string permissionColumn in permissionNames) {
					//B40466: Script results include an error: missing close parenthesis
					foreach (FastRow fr in fastTablePermission.Rows) {
						string temp = fr["Permission Name"].ToString();
						if (permissionColumn.Equals(temp)) {
							// The stored name "Reference" is written as the plural keyword; every
							// other name is used as it is.
							string permissionName = permissionColumn.Equals("Reference") ? "References" : permissionColumn;
							bool isGrant = false;
							bool isWithGrant = false;
							bool isRevoke = false;
							// Branch order decides the statement. Grant with saved state other
							// than "1" gives GRANT. Else With Grant with saved state other than
							// "2" gives GRANT with grant option. Else Revoke, or nothing ticked,
							// with saved state other than "0" gives REVOKE. Example: saved "1"
							// with Grant still ticked writes nothing.
							string permissionNeededCancel = fr["hideVal"].ToString();
							bool.TryParse(fr["Grant"].ToString(), out isGrant);
							// Grids for procedures and dbspaces have no With Grant column, so it
							// is read only when the caller says it exists.
							if (withGrantOption) {
								bool.TryParse(fr["With Grant"].ToString(), out isWithGrant);
							}
							// Cell text that does not parse, such as an empty cell, leaves the
							// flag false.
							bool.TryParse(fr["Revoke"].ToString(), out isRevoke);

							//double check if permission needs to be included in the script
							if (isGrant && permissionNeededCancel != "1") { 
								// With an owner prefix, for example, this writes GRANT Select ON
								// "o"."t" TO "g"; followed by a new line and the terminator.
								if (hasOwnerPrefix) {
									scriptBuilder.AppendLine(String.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\";\n{4} ", permissionName, currentOwner, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								} else {
									scriptBuilder.AppendLine(String.Format("GRANT {0} ON \"{1}\" TO \"{2}\";\n{3} ",  permissionName, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								}
							} else if (isWithGrant && permissionNeededCancel != "2") { 
								// Reached when Grant is unticked, so a saved plain grant ("1")
								// upgraded to With Grant is granted again with the option.
								if (hasOwnerPrefix) {
									scriptBuilder.AppendLine(String.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\" with grant option;\n{4} ", permissionName, currentOwner, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								} else {
									scriptBuilder.AppendLine(String.Format("GRANT {0} ON \"{1}\" TO \"{2}\" with grant option;\n{3} ", permissionName, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								}
							} else if (isRevoke && permissionNeededCancel != "0") { 
								if (hasOwnerPrefix) {
									scriptBuilder.AppendLine(String.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", permissionName, currentOwner, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								} else {
									scriptBuilder.AppendLine(String.Format("REVOKE {0} ON \"{1}\" FROM \"{2}\";\n{3} ",  permissionName, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								}
							} else if (!isGrant && !isWithGrant && !isRevoke && permissionNeededCancel != "0") {
								// Clearing every box on a privilege that was saved as granted
								// (state 1 or 2) revokes it. Example: state "2" with all boxes
								// cleared writes REVOKE.
								if (hasOwnerPrefix) {
									scriptBuilder.AppendLine(String.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", permissionName, currentOwner, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								} else {
									scriptBuilder.AppendLine(String.Format("REVOKE {0} ON \"{1}\" FROM \"{2}\";\n{3} ", permissionName, currentObjectName, granteeObjectName, GroupTrl.Connection.BatchTerminator));
								}
							}
						}

					}

				}
			}
			return scriptBuilder;
		}

		/// <summary>
		/// Joins the four object-type scripts in order: tables, views, procedures and functions,
		/// then dbspaces. It reads GroupTrl.Name and Connection, so GroupTrl must have been
		/// assigned first.
		/// </summary>
		public StringBuilder GetScript() {
			//20130407 add permission for add procedure,function
			StringBuilder scriptBuilder = GenerateScript(permissionPickerControl_table.DictionaryFastRowMapFastTable, "object_name", "owner", TablePermissionNames, GroupTrl.Name, true, true);
			scriptBuilder.Append(GenerateScript(permissionPickerControl_view1.DictionaryFastRowMapFastTable, "object_name", "owner", ViewPermissionNames, GroupTrl.Name, true, true));
			// Procedures and functions keep the owner prefix but have no With Grant column, so
			// withGrantOption is false.
			scriptBuilder.Append(GenerateScript(permissionPickerControl_proNfuns1.DictionaryFastRowMapFastTable, "object_name", "owner", ProcedureAndFunctionPermissionNames, GroupTrl.Name, true, false));
			// Dbspaces are scripted without an owner prefix and without the grant option.
			scriptBuilder.Append(GenerateScript(permissionPickerControl_dbspace1.DictionaryFastRowMapFastTable, "object_name", "owner", DbspacePermissionNames, GroupTrl.Name, false, false));
			return scriptBuilder;
		}

		//20130424 add permission for procedures and functions
		private void cmbObjectsType_SelectedIndexChanged(object sender, EventArgs e) {
			// Ignored until a group is loaded, which also skips the call made by the constructor's
			// initial selection.
			if (cmbObjectsType.SelectedItem == null || GroupTrl == null) {
				return;
			}
			 
			// The four pickers on the Database Objects page share one position and size, so
			// exactly one is made visible for each known item. An unknown item leaves visibility
			// unchanged.
			switch (cmbObjectsType.SelectedItem.ToString()) {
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
				default:
					break;
				
			}
		}


	}
}
