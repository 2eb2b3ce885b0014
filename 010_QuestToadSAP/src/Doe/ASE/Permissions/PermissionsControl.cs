/*
 * Lets the user edit one grantee's permissions on a single database object at a time and turns
 * those edits into a grant/revoke script. SetObjectName picks a grantee. On the first visit it
 * builds a five-column table from the Trl's permission rows, chosen by parser type, and keeps a
 * copy as that grantee's baseline. Later visits bind the cached table again, so edits made earlier
 * are kept. Grid edits and the three bulk checkboxes keep the Grant, With Grant and Revoke flags
 * of each row consistent. GetScript compares every cached table against its baseline and emits
 * statements for changed rows and for grantees no longer in CurrentUsers, behind a use of the
 * schema.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Db.ASE;
using Quest.Toad.Db.ASE.Parsing;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.SAP.Doe.ASE.Permissions
{
	public class PermissionsControl : Quest.Toad.Controls.BaseUserImageListControl
	{
		#region Fields

		/// <summary>
		/// Grantee currently shown in the grid, as last passed to SetObjectName.
		/// </summary>
		private string _objectName;
		private IContainer components;
		private Panel panel2;
		private BaseGridControl pGrid;
		private Panel panel3;
		private CheckEdit checkEditCascade;
		private CheckEdit checkEditDeny;
		private LabelControl labelMultiSelect;
		private CheckEdit checkEditWithGrant;
		private CheckEdit checkEditGrant;
		private Label label1;
		/// <summary>
		/// Working permission table per grantee, keyed by the name given to SetObjectName. The same
		/// instance is bound to the grid, so cell edits land here and GetScript reads them back.
		/// </summary>
		private readonly Dictionary<string, FastTable> _permissiongrids = new Dictionary<string, FastTable>();
		/// <summary>
		/// Baseline copy of each grantee's table, taken right after it was first filled. GetScript
		/// compares against it to skip unchanged rows, and this class only adds to it.
		/// </summary>
		private Dictionary<string, FastTable> _permissionGridHis = new Dictionary<string, FastTable>();

		#endregion Fields

		#region Constructors (1)

		public PermissionsControl()
		{
			InitializeComponent();
			// The designer sets Editable to false. It is switched on here so the flag cells can be
			// toggled, while ShowingEditor keeps the first two columns read-only.
			pGrid.Editable = true;
			// ShowingEditor blocks edits that would break the row rules, and CellValueChanging
			// keeps the three flag columns consistent while a cell is edited.
			pGrid.GridView.ShowingEditor += GridView_ShowingEditor;
			pGrid.GridView.CellValueChanging += GridView_CellValueChanging;
		}

		#endregion Constructors

		#region Properties (3)

		/// <summary>
		/// Source of the object being edited. Its Parser.Type picks which permissions are loaded
		/// and how statements are phrased, so it must be set before SetObjectName or GetScript.
		/// </summary>
		public ITrl Trl { get; set; }

		/// <summary>
		/// Grantees that should keep their permissions. GetScript revokes every row of a cached
		/// grantee missing from this list, and HasEmptyPermissions drops flagged tables of such
		/// grantees.
		/// </summary>
		public List<string> CurrentUsers { get; set; }

		public string ObjectName
		{
			get { return _objectName; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// On the first visit this builds two text columns (Permission, Grantor) and three bool
		/// flags, fills them from Trl and snapshots the result. Later visits bind the cached table
		/// again without reloading, so unsaved edits survive switching between grantees.
		/// </summary>
		public void SetObjectName(string objectName, bool isRole, bool isGroup, bool isUser)
		{
			_objectName = objectName;
			SetLabel(objectName);

			if (_permissiongrids.ContainsKey(objectName))
			{
				SetupPermissionsForTrl(_permissiongrids[objectName], objectName, false, false, isRole, isGroup);
			}
			else
			{
				var ft = new FastTable();
				ft.Columns.Add("Permission");
				ft.Columns.Add("Grantor");
				FastColumn fc = ft.Columns.Add("Grant");
				fc.DataType = typeof(bool);
				fc = ft.Columns.Add("With Grant");
				fc.DataType = typeof(bool);
				fc = ft.Columns.Add("Revoke");
				fc.DataType = typeof(bool);
				_permissiongrids.Add(objectName, ft);
				SetupPermissionsForTrl(_permissiongrids[objectName], objectName, true, false, isRole, isGroup);
				// The snapshot is taken after the fill, so it holds the loaded state before any
				// edit. This branch runs only when the key is absent, so Add cannot meet a
				// duplicate.
				_permissionGridHis.Add(objectName, _permissiongrids[objectName].Copy());
			}
		}

		/// <summary>
		/// Only unbinds the grid; cached tables and snapshots stay, so a later GetScript still sees
		/// earlier edits.
		/// </summary>
		public void Clear()
		{
			pGrid.DataSource = null;
			pGrid.RefreshDataSource();
		}

		/// <summary>
		/// A table is flagged when a row with an empty grantor has Revoke set together with Grant
		/// or With Grant. The row scan stops at the first row that leaves the flag unset. Flagged
		/// grantees are joined with commas into objects, for example "u1,u2", and the return value
		/// is true if any remained.
		/// </summary>
		public bool HasEmptyPermissions(out string objects)
		{
			var affectedObjects = new List<string>();
			bool showGrid = false;
			foreach (KeyValuePair<string, FastTable> grid in new IterIsolate(_permissiongrids))
			{
				bool emptyGrid = false;
				// ItemArray positions follow the column order built in SetObjectName: 1 Grantor, 2
				// Grant, 3 With Grant, 4 Revoke. bool.Parse needs each flag to read as a boolean.
				foreach (object[] value in grid.Value.Rows.Cast<FastRow>().Select(row => (object[])row.ItemArray))
				{
					if (string.IsNullOrEmpty(value[1].ToString()))
					{
						if (bool.Parse(value[2].ToString()) || bool.Parse(value[3].ToString()))
						{
							if (string.IsNullOrEmpty(value[1].ToString()) && bool.Parse(value[4].ToString()))
							{
								emptyGrid = true;
							}
						}
					}
					if (!emptyGrid)
					{
						break;
					}
				}
				// A flagged table of a grantee outside CurrentUsers is discarded from the cache
				// instead of being reported.
				if (emptyGrid && !CurrentUsers.Contains(grid.Key))
				{
					_permissiongrids.Remove(grid.Key);
				}
				else
				{
					if (emptyGrid && !affectedObjects.Contains(grid.Key))
					{
						affectedObjects.Add(grid.Key);
					}
					if (emptyGrid)
					{
						showGrid = true;
					}
				}
			}
			objects = string.Join(",", affectedObjects.ToArray());
			return showGrid;
		}

		/// <summary>
		/// Each emitted statement ends with the connection's batch terminator. When no row reaches
		/// the emitting stage, the returned script is an empty string.
		/// </summary>
		public string GetScript()
		{
			var SelectSql = new AseSqlBuilder(Trl.Connection) { Batch = true };
			FastTable ftHis = null;
			bool oldModifyWithGrant = false;
			bool modified = false;

			foreach (var grid in _permissiongrids)
			{
				FastTable ft = grid.Value;
				ftHis = null;
				if (_permissionGridHis.ContainsKey(grid.Key))
				{
					ftHis = _permissionGridHis[grid.Key];
				}
				bool showwithgrand = false;
				showwithgrand = ft.Columns.Contains("With Grant");

				foreach (FastRow row in ft.Rows)
				{
					var permission = row[0].ToString();
					var modifyGrant = false;
					var modifyWithGrant = false;
					// TryParse leaves false when a cell is empty or not a boolean, so a missing
					// value counts as unchecked.
					bool.TryParse(row["Grant"].ToString(), out modifyGrant);
					if (showwithgrand)
					{
						bool.TryParse(row["With Grant"].ToString(), out modifyWithGrant);
					}
					var modifyRevoke = false;
					bool.TryParse(row["Revoke"].ToString(), out modifyRevoke);

					#region No Modification

					// A row is skipped only when a baseline row exists for the same permission and
					// the grantee is still current. New permissions and grantees being removed
					// always go on to emit a statement.
					if (ftHis != null && _permissionGridHis.ContainsKey(grid.Key) && CurrentUsers.Contains(grid.Key))
					{
						FastRow fastRow = ftHis.FindFirstRow("Permission", permission);
						if (fastRow != null)
						{
							bool oldModifyGrant;
							var oldModifyRevoke = false;
							bool.TryParse(fastRow["Grant"].ToString(), out oldModifyGrant);
							if (showwithgrand)
							{
								bool.TryParse(fastRow["With Grant"].ToString(), out oldModifyWithGrant);
							}
							bool.TryParse(fastRow["Revoke"].ToString(), out oldModifyRevoke);
							if (!(oldModifyGrant != modifyGrant || oldModifyWithGrant != modifyWithGrant || oldModifyRevoke != modifyRevoke))
							{
								continue;
							}
						}
					}

					#endregion No Modification

					// Example: the baseline has Grant and With Grant both true, and the user
					// unticks With Grant while leaving Grant ticked. revokeWithGrant becomes true
					// and Grant is cleared, and with no other flag set the row reaches the "revoke
					// grant option for" branch. If With Grant was newly ticked instead, the With
					// Grant branch is taken first.
					bool revokeWithGrant = oldModifyWithGrant != modifyWithGrant && modifyGrant;
					modifyGrant = revokeWithGrant ? false : modifyGrant;
					// A grantee no longer in CurrentUsers loses every listed permission, whatever
					// boxes are ticked.
					if (CurrentUsers != null && !CurrentUsers.Contains(grid.Key))
					{
						modifyGrant = modifyWithGrant = false;
						modifyRevoke = true;
					}

					// Without parser Extra data, the object is named only by the schema. With it,
					// Extra[0] and the object name are joined as base.object, each quoted by the
					// connection's scheme when needed. A stored procedure name such as "p;1" is
					// cut at its last semicolon to "p".
					string onObjectName = Trl.Parser.Schema;
					if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 0)
					{
						ITrlScheme dbScheme = Trl.Connection.Scheme;
						string base2 = Trl.Parser.Extra[0];
						var objectname = Trl.Parser.DatabaseObject;
						if (Trl.Parser.Type.Equals("STOREDPROC") && objectname.LastIndexOf(";") != -1)
						{
							objectname = objectname.Substring(0, objectname.LastIndexOf(";"));
						}
						if (dbScheme.NeedsQuoteInSql(Trl.Connection, base2))
						{
							base2 = dbScheme.Quote(Trl.Connection, base2, true);
						}
						if (dbScheme.NeedsQuoteInSql(Trl.Connection, objectname))
						{
							objectname = dbScheme.Quote(Trl.Connection, objectname, true);
						}
						onObjectName = string.Format(@"{0}.{1}", base2, objectname);
					}

					// Database-level permissions take no on clause. With Grant is tested before
					// plain Grant and Revoke last, so With Grant wins when several flags are set.
					if (Trl.Parser.Type.Equals("DATABASE"))
					{
						modified = true;
						
						if (modifyWithGrant)
						{ 
							SelectSql.AppendLine(string.Format("grant {0} to {1} with grant option", permission.ToLower(), grid.Key)).AppendLine(Trl.Connection.BatchTerminator);
						}
						else if (modifyGrant)
						{ 
							SelectSql.AppendLine(string.Format("grant {0} to {1}", permission.ToLower(), grid.Key)).AppendLine(Trl.Connection.BatchTerminator);
						}
						else if (modifyRevoke)
						{
							SelectSql.AppendLine(string.Format("revoke {0} to {1}", permission.ToLower(), grid.Key)).AppendLine(Trl.Connection.BatchTerminator);
						}
					}
					else
					{
						modified = true;

						if (modifyWithGrant)
						{
							SelectSql.AppendLine(string.Format("grant {0} on {1} to {2} with grant option", permission.ToLower(), onObjectName, grid.Key)).AppendLine(Trl.Connection.BatchTerminator);
						}
						else if (modifyGrant)
						{
							// For Select, Update and References, GetPermission may insert a column
							// list such as "(a,b ) " before to. For other permissions it adds an
							// empty string.
							SelectSql.AppendLine(string.Format("grant {0} on {1} {3} to {2}", permission.ToLower(), onObjectName, grid.Key, GetPermission(permission, grid.Key) )).AppendLine(Trl.Connection.BatchTerminator);
						}
						else if (modifyRevoke)
						{
							SelectSql.AppendLine(string.Format("revoke {0} on {1} to {2}", permission.ToLower(), onObjectName, grid.Key)).AppendLine(Trl.Connection.BatchTerminator);
						}
						else if (revokeWithGrant)
						{
							// The cascade keyword is appended only when the "Revoke grant option
							// cascade" box is checked.
							string cascade = checkEditCascade.Checked ? " cascade" : string.Empty;
							SelectSql.AppendLine(string.Format("revoke grant option for {0} on {1} to {2}{3}", permission.ToLower(), onObjectName, grid.Key, cascade)).AppendLine(Trl.Connection.BatchTerminator);
						}
					}
				}
			}
			// A second builder lets the use statement come before the collected body.
			var statement = new AseSqlBuilder(Trl.Connection) { Batch = true };
			
			if (modified)
			{
				statement.Use(Trl.Parser.Schema);
				statement.AppendLine(SelectSql.ToString());
			}

			return statement.ToString();
		}

		/// <summary>
		/// Queries the grantee's column-level permission rows for the current object through a
		/// SqlTrl running InitSql.PermissionInfoForUserSql. It returns the columns whose action
		/// equals type, excluding "All", in the form "(c1,c2 ) ". It returns an empty string for
		/// any other type, when the query has no rows, or when no column matches.
		/// </summary>
		public string GetPermission(string type, string user)
		{
			if (type == "Select" || type == "Update" || type == "References")
			{
				var mSybaseShowTrl = new SqlTrl(Trl.Location + @"/PERMISSIONS/" + user, Trl.Connection)
				{
					Name = "Permissions",
					Sql = InitSql.PermissionInfoForUserSql
				};
				// The object parameter is qualified with Extra[0] only when Extra has at least two
				// entries and the first is non-empty; otherwise Trl.Name alone is passed.
				if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(Trl.Parser.Extra[0]))
				{
					mSybaseShowTrl.Parameters = new object[] { string.Format("{0}.{1}", Trl.Parser.Extra[0], Trl.Name), user };
				}
				else
				{
					mSybaseShowTrl.Parameters = new object[] { Trl.Name, user };
				}
				var sb = new StringBuilder();
				var ft = mSybaseShowTrl.Data as FastTable;
				if (ft.Rows.Count == 0)
				{
					return "";
				}
				foreach (FastRow fr in ft.Rows)
				{
					if (!fr["column"].ToString().Equals("All") && fr["action"].ToString().Equals(type))
					{
						sb.Append(fr["column"].ToString());
						sb.Append(",");
					}
				}
				var columns = sb.ToString();

				var result = new StringBuilder();
				if (!string.IsNullOrEmpty(columns))
				{
					// Substring drops the trailing comma left by the loop, so "a,b," becomes
					// "a,b".
					return result.Append("(" + columns.Substring(0, columns.Length - 1) + " ) ").ToString();
				}
				return "";
			}
			return "";
		}

		/// <summary>
		/// Fills the table from Trl only when newTable is true, choosing the loader by Parser.Type;
		/// any other type leaves it as it is. The table is bound to the grid unless history is set.
		/// The With Grant column and its checkboxes are then hidden for databases, roles and
		/// groups.
		/// </summary>
		private void SetupPermissionsForTrl(FastTable table, string grantee, bool newTable, bool history,
			bool isRole, bool isGroup)
		{
			if (newTable && Trl.Parser.Type.Equals("TABLE"))
			{
				AssignTablePermissions(table, grantee);
			}
			if (newTable && Trl.Parser.Type.Equals("VIEW"))
			{
				AssignViewPermissions(table, grantee);
			}
			if (newTable && Trl.Parser.Type.Equals("DATABASE"))
			{
				AssignDatabasePermissions(table, grantee);
			}
			if (newTable && Trl.Parser.Type.Equals("ENCRYPTIONKEY"))
			{
				AssignEncryptionKeyPermissions(table, grantee);
			}
			if (newTable && Trl.Parser.Type.Equals("STOREDPROC"))
			{
				AssignProcedurePermissions(table, grantee);
			}
			if (newTable && Trl.Parser.Type.Equals("FUNCTION"))
			{
				AssignFunctionPermissions(table, grantee);
			}
			if (!history)
			{
				pGrid.DataSource = table;
			}
			SetWithGrantColumnVisibility(!Trl.Parser.Type.Equals("DATABASE") && !isRole && !isGroup);
		}

		/// <summary>
		/// In this and the other loaders, pGrid is the FastTable parameter, which hides the grid
		/// control field of the same name. Each row pairs a label with the action id that
		/// FindPermission matches. Create Database appears only for master, Create Encryption Key
		/// from 12.5.3, and Create Function below 12.5 or above 12.5.4.
		/// </summary>
		private void AssignDatabasePermissions(FastTable pGrid, string grantee)
		{
			// The casts need Trl to be a DatabaseTrl whose permission source is a SybaseShowTrl;
			// otherwise an InvalidCastException is thrown. The other loaders cast the same way for
			// their own types.
			var dt = (SybaseShowTrl)((DatabaseTrl)Trl).DatabasePermissions;
			var permissionTable = dt.FastTable;
			pGrid.Clear();
			if (Trl.Name.Equals("master"))
			{
				pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Database", 203, grantee));
			}
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Default", 233, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Procedure", 222, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Rule", 236, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Table", 198, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Create View", 207, grantee));
			if (Trl.Connection.Version >= new DatabaseVersion(12, 5, 3))
			{
				pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Encryption Key", 354, grantee));
			}
			if (Trl.Connection.Version < new DatabaseVersion(12, 5) || Trl.Connection.Version > new DatabaseVersion(12, 5, 4))
			{
				pGrid.AddRowAccepted(FindPermission(permissionTable, "Create Function", 280, grantee));
			}
		}

		/// <summary>
		/// Five fixed rows, plus Decrypt from version 12.5.3 and Transfer table from 15.5.0.
		/// </summary>
		private void AssignTablePermissions(FastTable pGrid, string grantee)
		{
			var tt = (SybaseShowTrl)((TableTrl)Trl).TablePermissions;
			var permissionTable = tt.FastTable;
			pGrid.Clear();
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Select", 193, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Insert", 195, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Delete", 196, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Update", 197, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "References", 151, grantee));
			if (Trl.Connection.Version >= new DatabaseVersion(12, 5, 3))
			{
				pGrid.AddRowAccepted(FindPermission(permissionTable, "Decrypt", 353, grantee));
			}
			if (Trl.Connection.Version >= new DatabaseVersion(15, 5, 0))
			{
				pGrid.AddRowAccepted(FindPermission(permissionTable, "Transfer table", 368, grantee));
			}

		}

		/// <summary>
		/// Same rows as for tables, without References and Transfer table.
		/// </summary>
		private void AssignViewPermissions(FastTable pGrid, string grantee)
		{
			var dt = (SybaseShowTrl)((ViewTrl)Trl).ViewPermissions;
			var permissionTable = dt.FastTable;
			pGrid.Clear();
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Select", 193, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Insert", 195, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Delete", 196, grantee));
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Update", 197, grantee));
			if (Trl.Connection.Version >= new DatabaseVersion(12, 5, 3))
			{
				pGrid.AddRowAccepted(FindPermission(permissionTable, "Decrypt", 353, grantee));
			}
		}

		/// <summary>
		/// Procedures and functions get a single Execute row, and encryption keys a single Select
		/// row.
		/// </summary>
		private void AssignProcedurePermissions(FastTable pGrid, string grantee)
		{
			var dt = (SybaseShowTrl)((ProcedureTrl)Trl).ProcedurePermissions;
			var permissionTable = dt.FastTable;
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Execute", 224, grantee));
		}

		private void AssignFunctionPermissions(FastTable pGrid, string grantee)
		{
			var dt = (SybaseShowTrl)((FunctionTrl)Trl).FunctionPermissions;
			var permissionTable = dt.FastTable;
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Execute", 224, grantee));
		}

		private void AssignEncryptionKeyPermissions(FastTable pGrid, string grantee)
		{
			var dt = (SybaseShowTrl)((EncryptionKeyTrl)Trl).EncryptionKeyPermissions;
			var permissionTable = dt.FastTable;
			pGrid.AddRowAccepted(FindPermission(permissionTable, "Select", 193, grantee));
		}

		/// <summary>
		/// Returns values for the first permission row whose action equals permissionID and whose
		/// name matches grantee ignoring case, in the grid's column order. The local select fills
		/// the Grant column and grant fills With Grant. protecttype 0 ticks both, 1 ticks Grant
		/// only and 2 ticks Revoke. With no match or any other protecttype, all flags are false and
		/// the grantor is empty.
		/// </summary>
		private object[] FindPermission(FastTable pTable, string permissionString, int permissionID, string grantee)
		{
			foreach (FastRow row in pTable.Rows)
			{
				int action;
				string compareName = row["name"].ToString();
				// An unparsable action becomes 0, which matches none of the ids the loaders pass.
				int.TryParse(row["action"].ToString(), out action);
				if (action.Equals(permissionID) && compareName.Equals(grantee, StringComparison.InvariantCultureIgnoreCase))
				{
					int protecttype;
					bool select = false;
					bool grant = false;
					bool revoke = false;
					var grantor = row["grantor"].ToString();
					int.TryParse(row["protecttype"].ToString(), out protecttype);
					switch (protecttype)
					{
						case 0:
							grant = select = true;
							break;

						case 1:
							select = true;
							break;

						case 2:
							revoke = true;
							break;
					}
					return new object[] { permissionString, grantor, select, grant, revoke };
				}
			}
			return new object[] { permissionString, "", false, false, false };
		}

		private void SetLabel(string objectname)
		{
			label1.Text = string.Format("E&xplicit permissions for: {0}", objectname);
		}

		/// <summary>
		/// Columns 0 and 1 (Permission, Grantor) never open an editor. Grant is locked while the
		/// row's With Grant is ticked, so With Grant must be unticked first.
		/// </summary>
		private void GridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = pGrid.GridView.FocusedColumn.AbsoluteIndex < 2;
			if ((pGrid.GridView.FocusedColumn.FieldName == "Grant") && (bool)pGrid.GridView.GetRowCellValue(pGrid.GridView.FocusedRowHandle, "With Grant"))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Detaches the handlers so that SetRowCellValue and the bulk checkbox changes below do not
		/// re-enter them, then reattaches them at the end. Any change to a flag resets the matching
		/// bulk checkbox to its grayed state.
		/// </summary>
		private void GridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			pGrid.GridView.CellValueChanged -= GridView_CellValueChanging;
			checkEditGrant.CheckedChanged -= checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged -= checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged -= checkEditDeny_CheckedChanged;

			// Grant clears Revoke. With Grant forces Grant on and clears Revoke. Revoke clears
			// both grant flags. Each rule runs on any change to its column, so unticking Grant
			// also clears Revoke.
			if (e.Column.FieldName.Equals("Grant"))
			{
				pGrid.GridView.SetRowCellValue(e.RowHandle, "Revoke", false);
				checkEditGrant.CheckState = CheckState.Indeterminate;
			}

			if (e.Column.FieldName.Equals("With Grant"))
			{
				pGrid.GridView.SetRowCellValue(e.RowHandle, "Grant", true);
				pGrid.GridView.SetRowCellValue(e.RowHandle, "Revoke", false);
				checkEditWithGrant.CheckState = CheckState.Indeterminate;
			}

			if (e.Column.FieldName.Equals("Revoke"))
			{
				pGrid.GridView.SetRowCellValue(e.RowHandle, "Grant", false);
				pGrid.GridView.SetRowCellValue(e.RowHandle, "With Grant", false);
				checkEditDeny.CheckState = CheckState.Indeterminate;
			}

			pGrid.GridView.CellValueChanged += GridView_CellValueChanging;
			checkEditGrant.CheckedChanged += checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged += checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged += checkEditDeny_CheckedChanged;
		}

		/// <summary>
		/// Applies the bulk Grant box to every row in the view. Checked ticks Grant and clears
		/// Revoke and With Grant, while any other state, including grayed, writes false to Grant.
		/// Checking also unticks the Revoke box, and the detached handlers keep that from being
		/// applied to the rows again.
		/// </summary>
		private void checkEditGrant_CheckedChanged(object sender, EventArgs e)
		{
			pGrid.GridView.CellValueChanged -= GridView_CellValueChanging;
			checkEditGrant.CheckedChanged -= checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged -= checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged -= checkEditDeny_CheckedChanged;

			for (int i = 0; i < pGrid.GridView.RowCount; i++)
			{
				bool b = checkEditGrant.CheckState == CheckState.Checked;
				pGrid.GridView.SetRowCellValue(i, "Grant", b);
				if (b)
				{
					pGrid.GridView.SetRowCellValue(i, "Revoke", false);
					pGrid.GridView.SetRowCellValue(i, "With Grant", false);
				}
			}

			if (checkEditGrant.Checked)
			{
				checkEditDeny.Checked = false;
			}

			pGrid.GridView.CellValueChanged += GridView_CellValueChanging;
			checkEditGrant.CheckedChanged += checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged += checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged += checkEditDeny_CheckedChanged;
		}

		/// <summary>
		/// Same pattern for With Grant. Checked sets With Grant and Grant and clears Revoke on
		/// every row; other states write false only to With Grant.
		/// </summary>
		private void checkEditWithGrant_CheckedChanged(object sender, EventArgs e)
		{
			pGrid.GridView.CellValueChanged -= GridView_CellValueChanging;
			checkEditGrant.CheckedChanged -= checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged -= checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged -= checkEditDeny_CheckedChanged;

			for (int i = 0; i < pGrid.GridView.RowCount; i++)
			{
				var b = checkEditWithGrant.CheckState == CheckState.Checked;
				pGrid.GridView.SetRowCellValue(i, "With Grant", b);
				if (b)
				{
					pGrid.GridView.SetRowCellValue(i, "Grant", true);
					pGrid.GridView.SetRowCellValue(i, "Revoke", false);
				}
			}

			if (checkEditWithGrant.Checked)
			{
				checkEditDeny.Checked = false;
			}

			pGrid.GridView.CellValueChanged += GridView_CellValueChanging;
			checkEditGrant.CheckedChanged += checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged += checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged += checkEditDeny_CheckedChanged;
		}

		/// <summary>
		/// Checked sets Revoke, clears both grant flags on every row and unticks the Grant and With
		/// Grant boxes. Other states clear only Revoke.
		/// </summary>
		private void checkEditDeny_CheckedChanged(object sender, EventArgs e)
		{
			pGrid.GridView.CellValueChanged -= GridView_CellValueChanging;
			checkEditGrant.CheckedChanged -= checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged -= checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged -= checkEditDeny_CheckedChanged;

			for (int i = 0; i < pGrid.GridView.RowCount; i++)
			{
				var b = checkEditDeny.CheckState == CheckState.Checked;
				pGrid.GridView.SetRowCellValue(i, "Revoke", b);
				if (b)
				{
					pGrid.GridView.SetRowCellValue(i, "Grant", false);
					pGrid.GridView.SetRowCellValue(i, "With Grant", false);
				}
			}

			if (checkEditDeny.Checked)
			{
				checkEditGrant.Checked = false;
				checkEditWithGrant.Checked = false;
			}

			pGrid.GridView.CellValueChanged += GridView_CellValueChanging;
			checkEditGrant.CheckedChanged += checkEditGrant_CheckedChanged;
			checkEditWithGrant.CheckedChanged += checkEditWithGrant_CheckedChanged;
			checkEditDeny.CheckedChanged += checkEditDeny_CheckedChanged;
		}

		/// <summary>
		/// Confirms that the column exists before indexing Columns by field name; when it is
		/// absent, the checkboxes keep their visibility. The cascade box follows the With Grant
		/// column because GetScript uses cascade only with revoke grant option.
		/// </summary>
		private void SetWithGrantColumnVisibility(bool visible)
		{
			var hasWithGrant = false;
			foreach (DevExpress.XtraGrid.Columns.GridColumn gc in pGrid.GridView.Columns)
			{
				if (gc.FieldName.Equals("With Grant"))
				{
					hasWithGrant = true;
					break;
				}
			}

			if (hasWithGrant)
			{
				pGrid.GridView.Columns["With Grant"].Visible = visible;
				checkEditWithGrant.Visible = visible;
				checkEditCascade.Visible = visible;
			}
		}

		#endregion Methods

		#region Disposing Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for the Forms Designer support - do not modify
		/// the contents of this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.pGrid = new Quest.Toad.SAP.Controls.BaseGridControl();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkEditCascade = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDeny = new DevExpress.XtraEditors.CheckEdit();
			this.labelMultiSelect = new DevExpress.XtraEditors.LabelControl();
			this.checkEditWithGrant = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditGrant = new DevExpress.XtraEditors.CheckEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditCascade.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDeny.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditWithGrant.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditGrant.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panel2
			// 
			helpTopicProvider.SetHelpFile(this.panel2, "");
			helpTopicProvider.SetHelpTopic(this.panel2, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.panel2.Controls.Add(this.pGrid);
			this.panel2.Controls.Add(this.checkEditCascade);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(572, 368);
			this.panel2.TabIndex = 3;
			// 
			// pGrid
			// 
			helpTopicProvider.SetHelpFile(this.pGrid, "");
			helpTopicProvider.SetHelpTopic(this.pGrid, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.pGrid.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right;
			this.pGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.pGrid.ConfirmationRowDeletion = false;
			this.pGrid.Connection = null;
			this.pGrid.Editable = false;
			this.pGrid.FilterInViewMode = Quest.Toad.Controls.FilterInViewMode.AllWays;
			this.pGrid.Location = new System.Drawing.Point(0, 23);
			this.pGrid.Name = "pGrid";
			this.pGrid.ResetPropertyEditableOnThis = null;
			this.pGrid.ShowContextMenu = false;
			this.pGrid.ShowGridViewMenu = true;
			this.pGrid.ShowNavigatorPanelEditButtons = true;
			this.pGrid.Size = new System.Drawing.Size(572, 310);
			this.pGrid.TabIndex = 5;
			this.pGrid.UseEmbeddedNavigator = false;
			// 
			// panel3
			// 
			helpTopicProvider.SetHelpFile(this.panel3, "");
			helpTopicProvider.SetHelpTopic(this.panel3, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.Controls.Add(this.checkEditDeny);
			this.panel3.Controls.Add(this.labelMultiSelect);
			this.panel3.Controls.Add(this.checkEditWithGrant);
			this.panel3.Controls.Add(this.checkEditGrant);
			this.panel3.Location = new System.Drawing.Point(0, 332);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(572, 35);
			this.panel3.TabIndex = 4;
			// 
			// checkEditCascade
			// 
			helpTopicProvider.SetHelpFile(this.checkEditCascade, "");
			helpTopicProvider.SetHelpTopic(this.checkEditCascade, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.checkEditCascade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkEditCascade.Location = new System.Drawing.Point(406, 4);
			this.checkEditCascade.Name = "checkEditCascade";
			this.checkEditCascade.Properties.Caption = "Revoke grant option cascade";
			this.checkEditCascade.Size = new System.Drawing.Size(163, 19);
			this.checkEditCascade.TabIndex = 19;
			// 
			// checkEditDeny
			// 
			helpTopicProvider.SetHelpFile(this.checkEditDeny, "");
			helpTopicProvider.SetHelpTopic(this.checkEditDeny, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.checkEditDeny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkEditDeny.EditValue = null;
			this.checkEditDeny.Location = new System.Drawing.Point(505, 9);
			this.checkEditDeny.Name = "checkEditDeny";
			this.checkEditDeny.Properties.AllowGrayed = true;
			this.checkEditDeny.Properties.Caption = "Revoke";
			this.checkEditDeny.Size = new System.Drawing.Size(64, 19);
			this.checkEditDeny.TabIndex = 18;
			this.checkEditDeny.CheckedChanged += new System.EventHandler(this.checkEditDeny_CheckedChanged);
			// 
			// labelMultiSelect
			// 
			helpTopicProvider.SetHelpFile(this.labelMultiSelect, "");
			helpTopicProvider.SetHelpTopic(this.labelMultiSelect, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.labelMultiSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelMultiSelect.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.labelMultiSelect.Location = new System.Drawing.Point(225, 12);
			this.labelMultiSelect.Name = "labelMultiSelect";
			this.labelMultiSelect.Size = new System.Drawing.Size(125, 13);
			this.labelMultiSelect.TabIndex = 15;
			this.labelMultiSelect.Text = "Multi-select grant options:";
			// 
			// checkEditWithGrant
			// 
			helpTopicProvider.SetHelpFile(this.checkEditWithGrant, "");
			helpTopicProvider.SetHelpTopic(this.checkEditWithGrant, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.checkEditWithGrant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkEditWithGrant.EditValue = null;
			this.checkEditWithGrant.Location = new System.Drawing.Point(419, 9);
			this.checkEditWithGrant.Name = "checkEditWithGrant";
			this.checkEditWithGrant.Properties.AllowGrayed = true;
			this.checkEditWithGrant.Properties.Caption = "With Grant";
			this.checkEditWithGrant.Size = new System.Drawing.Size(80, 19);
			this.checkEditWithGrant.TabIndex = 17;
			this.checkEditWithGrant.CheckedChanged += new System.EventHandler(this.checkEditWithGrant_CheckedChanged);
			// 
			// checkEditGrant
			// 
			helpTopicProvider.SetHelpFile(this.checkEditGrant, "");
			helpTopicProvider.SetHelpTopic(this.checkEditGrant, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.checkEditGrant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkEditGrant.EditValue = null;
			this.checkEditGrant.Location = new System.Drawing.Point(356, 9);
			this.checkEditGrant.Name = "checkEditGrant";
			this.checkEditGrant.Properties.AllowGrayed = true;
			this.checkEditGrant.Properties.Caption = "Grant";
			this.checkEditGrant.Size = new System.Drawing.Size(57, 19);
			this.checkEditGrant.TabIndex = 16;
			this.checkEditGrant.CheckedChanged += new System.EventHandler(this.checkEditGrant_CheckedChanged);
			// 
			// label1
			// 
			helpTopicProvider.SetHelpFile(this.label1, "");
			helpTopicProvider.SetHelpTopic(this.label1, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.globalImageListManager.SetGlobalImages(this.label1, null);
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(7, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 13);
			this.label1.TabIndex = 0;
			this.label1.TabStop = true;
			this.label1.Text = "E&xplicit permissions for:";
			// 
			// PermissionsControl
			// 
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "0458af84-a18d-4e88-99e1-7b4a07e5cebc.htm");
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Name = "PermissionsControl";
			this.Size = new System.Drawing.Size(572, 368);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditCascade.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDeny.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditWithGrant.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditGrant.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
