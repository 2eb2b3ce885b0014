/*
 * Handles the database wizard's tablespace container lists, its permissions grid and its script
 * page. Container buttons on each of the three tablespace tabs forward to shared add, remove and
 * move helpers. Leaving the permissions page checks the grid's rows and builds grantsScript, a set
 * of GRANT statements. Entering the script page either shows a DROP DATABASE statement or starts
 * GenerateScript on a background thread. That thread fills a scripter model from the wizard's
 * controls and hands its result to ScriptThreadDone on the window thread, which joins the script
 * with grantsScript and checks it for a CREATE DATABASE statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.Property;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Gui;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.Parser;
using Quest.Toad.Plugin;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.Controls.Wizard;


namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
	public sealed partial class DatabaseWizard : BaseDialogForm
	{
		#region Container list
		private void containerSize_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			TreeListNode containerNode;
			// The container list is chosen by the selected tab, and any tab other than catalog or
			// user falls through to the temporary list.
			if (TSTabControl.SelectedTab == tabCatTS)
			{
				containerNode = catTSContainerList.FocusedNode;
			}
			else if (TSTabControl.SelectedTab == tabUserTS)
			{
				containerNode = userTSContainerList.FocusedNode;
			}
			else
			{
				containerNode = tempTSContainerList.FocusedNode;
			}

			if (containerNode != null)
			{
				// LUW
				ContainerSizePropertyControl piece = new ContainerSizePropertyControl();
				// Column 2 of a container node holds its size text, the third value put in by the
				// Add buttons below.
				piece.PropertyValue = containerNode[2].ToString();
				using (PropertyEditorDialog dlg = new PropertyEditorDialog(piece))
				{
					dlg.Text = piece.Caption;
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						// The edited size is written back only on OK, and only after SaveChanges
						// has updated the piece's PropertyValue.
						piece.SaveChanges();
						containerNode[2] = piece.PropertyValue;
					}
				}
			}
		}

		// ADD/DEL
		private void btnCatTSAdd_Click(object sender, EventArgs e)
		{
			// New containers start as a "File" row with empty values in the other two columns.
			btnAdd_Click(catTSContainerList, new object[] { "File", string.Empty, string.Empty });
		}

		private void btnCatTSRemove_Click(object sender, EventArgs e)
		{
			btnRemove_Click(catTSContainerList);
		}

		private void btnUserTSAdd_Click(object sender, EventArgs e)
		{
			btnAdd_Click(userTSContainerList, new object[] { "File", string.Empty, string.Empty });
		}

		private void btnUserTSRemove_Click(object sender, EventArgs e)
		{
			btnRemove_Click(userTSContainerList);
		}

		private void btnTempTSAdd_Click(object sender, EventArgs e)
		{
			btnAdd_Click(tempTSContainerList, new object[] { "File", string.Empty, string.Empty });
		}

		private void btnTempTSRemove_Click(object sender, EventArgs e)
		{
			btnRemove_Click(tempTSContainerList);
		}

		// MOVE UP/DOWN
		private void btnCatTSMoveUp_Click(object sender, EventArgs e)
		{
			btnMoveUp_Click(catTSContainerList);
		}

		private void btnCatTSMoveDown_Click(object sender, EventArgs e)
		{
			btnMoveDown_Click(catTSContainerList);
		}

		private void btnUserTSMoveUp_Click(object sender, EventArgs e)
		{
			btnMoveUp_Click(userTSContainerList);
		}

		private void btnUserTSMoveDown_Click(object sender, EventArgs e)
		{
			btnMoveDown_Click(userTSContainerList);
		}

		private void btnTempTSMoveUp_Click(object sender, EventArgs e)
		{
			btnMoveUp_Click(tempTSContainerList);
		}

		private void btnTempTSMoveDown_Click(object sender, EventArgs e)
		{
			btnMoveDown_Click(tempTSContainerList);
		}

		private void catTSContainerList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			focusedNodeChanged(catTSContainerList, btnCatTSMoveUp, btnCatTSMoveDown);
		}

		private void userTSContainerList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			focusedNodeChanged(userTSContainerList, btnUserTSMoveUp, btnUserTSMoveDown);
		}

		private void tempTSContainerList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			focusedNodeChanged(tempTSContainerList, btnTempTSMoveUp, btnTempTSMoveDown);
		}
		#endregion

		#region Permissions

		private void pageDBParms_CloseFromNext(object sender, PageEventArgs e)
		{
			// The grid is bound once, on the first pass through this page, so going Back and Next
			// again keeps the user's edits. pageDBPermissions_CloseFromNext reads permissionsTable
			// directly, so it must be set by the time that page closes.
			if (permissionsTable == null)
			{
				PermissionsGridControl.ShowNotNullIndicator = false;
				PermissionsGridControl.DataSource = GetPermissionsTable();
				PermissionsGridControl.Editable = true;
			}

			e.Page = pageDBPermissions;
		}

		private void ckeAutconfigure_CheckedChanged(object sender, EventArgs e)
		{
			// The apply choice and the autoconfigure grid can be used only while autoconfigure is
			// checked.
			cbxApply.Enabled = autoconfigureGridControl.Enabled = ckeAutoconfigure.Checked;
		}

		private void pageDBPermissions_CloseFromNext(object sender, PageEventArgs e)
		{
			// check permission table
			string errorMessage = string.Empty;
			errorProvider.Clear();
			// grantsScript is rebuilt from empty on every Next, so a second pass never repeats
			// grants from the first.
			grantsScript = string.Empty;
			bool changed = false;
			if (permissionsTable.Rows.Count > 0)
			{
				string name;
				List<string> users = new List<string>();
				List<string> groups = new List<string>();
				// First pass: checks the rows. Users and groups are tracked in separate lists, so
				// one name may appear once as a user and once as a group.
				foreach (FastRow row in permissionsTable.Rows)
				{
					name = row["GRANTEE"].ToString();
					// A row with a blank grantee is an error only if it grants something; a blank
					// row with nothing granted is skipped.
					if (string.IsNullOrEmpty(TrlUtil.RealObjectName(name)))
					{
						for (int i = 2; i < permissionsTable.Columns.Count; i++)
						{
							if (row[i].ToString() == DbConstant.GrantYes)
							{
								errorMessage = Global.GetString("Missing grantee name.");
								break;
							}
						}
					}
					else
					{
						name = TrlUtil.RealObjectName(name);
						if (row["TYPE"].ToString() == GlobalString.User)
						{
							if (users.Contains(name))
							{
								errorMessage = Global.GetString("Duplicate user name.");
								break;
							}
							else
							{
								users.Add(name);
								// changed becomes true once any row has a grantee name, which
								// gates the script-building pass below.
								changed = true;
							}
						}
						else
						{
							if (groups.Contains(name))
							{
								errorMessage = Global.GetString("Duplicate group name.");
								break;
							}
							else
							{
								groups.Add(name);
								changed = true;
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(errorMessage))
				{
					errorProvider.SetError(PermissionsGridControl, errorMessage);
					if (PermissionsGridControl.CanFocus)
					{
						PermissionsGridControl.Focus();
					}
					// The wizard stays on this page while the error is shown.
					e.Page = pageDBPermissions;
					return;
				}
				else if (changed)
				{
					foreach (FastRow row in permissionsTable.Rows)
					{
						int c = 0;
						name = row["GRANTEE"].ToString();
						if (!string.IsNullOrEmpty(TrlUtil.RealObjectName(name)))
						{
							string privileges = string.Empty;
							// Columns 2 onward are privilege flags, and their column names become
							// the privilege keywords. Once DBADM is found, the bound i drops to 4,
							// so no column at index 4 or beyond is added. For example, if DBADM
							// sits at index 2 and the row has Yes in columns 2, 3 and 5, the list
							// becomes DBADM plus column 3's name.
							for (int i = permissionsTable.Columns.Count, j = 2; j < i; j++)
							{
								if (row[j].ToString() == DbConstant.GrantYes)
								{
									if (c++ > 0)
									{
										privileges += ", ";
									}
									privileges += permissionsTable.Columns[j].ColumnName;
									if (permissionsTable.Columns[j].ColumnName == "DBADM")
									{
										i = 4;
									}
								}
							}
							// A grantee with no Yes column gets no GRANT statement.
							if (c == 0)
							{
								continue;
							}
							if (!string.IsNullOrEmpty(grantsScript))
							{
								grantsScript += Environment.NewLine + Environment.NewLine;
							}
							grantsScript += "GRANT " + privileges + " ON DATABASE TO ";
							// The PUBLIC check uses the RealObjectName form, but USER and GROUP
							// use the grantee text as typed.
							if (TrlUtil.RealObjectName(name) == "PUBLIC")
							{
								grantsScript += "PUBLIC";
							}
							else
							{
								if (row["TYPE"].ToString() == GlobalString.User)
								{
									grantsScript += "USER " + name;
								}
								else
								{
									grantsScript += "GROUP " + name;
								}
							}
							grantsScript += terminator;
						}
					}
					if (!string.IsNullOrEmpty(grantsScript))
					{
						// A single COMMIT follows the last GRANT, and only when at least one GRANT
						// was written.
						grantsScript += Environment.NewLine + Environment.NewLine + "COMMIT" + terminator;
					}
				}
			}
			e.Page = pageScript;
		}

		private void grantAddUserButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// A new row holds twelve values: an empty grantee, its type, and ten privilege flags
			// all set to GrantNo.
			permissionsTable.AddRowAccepted(new object[] { string.Empty, GlobalString.User, DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo,
				DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo, 
				DbConstant.GrantNo, DbConstant.GrantNo });
		}

		private void grantAddGroupButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			permissionsTable.AddRowAccepted(new object[] { string.Empty, GlobalString.Group, DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo,
				DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo, DbConstant.GrantNo,
				DbConstant.GrantNo, DbConstant.GrantNo });
		}

		private void PermissionsGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			// The grant and revoke items are added only to column header menus.
			if (e.MenuType != GridMenuType.Column) return;

			GridColumn gridColumn;

			// Read-only columns and a grid with no selected rows get no extra items.
			if ((gridColumn = e.HitInfo.Column) != null && !gridColumn.OptionsColumn.ReadOnly && PermissionsGridControl.GridView.GetSelectedRows().Length > 0)
			{
				// Store the indicies of the clicked column
				int columnNumber = e.HitInfo.Column.ColumnHandle;

				// Suspend layout
				DXMenuItemCollection menuCollection = e.Menu.Items;
				menuCollection.BeginUpdate();

				// Insert the first item
				DXMenuItem menuItem = new DXMenuItem(grantSelected, ColumnItemClick, Global.ImageList.Images[384]);
				// Each tag holds the column handle and the value to write, which ColumnItemClick
				// unpacks.
				menuItem.Tag = new object[] { columnNumber, DbConstant.GrantYes };
				menuCollection.Insert(0, menuItem);

				// Insert the second item
				int insertionPosition = 1;
				menuItem = new DXMenuItem(revokeSelected, ColumnItemClick, Global.ImageList.Images[385]);
				menuItem.Tag = new object[] { columnNumber, DbConstant.GrantNo };
				menuCollection.Insert(insertionPosition++, menuItem);

				// Create a separator between items
				if (menuCollection.Count > insertionPosition)
				{
					// The separator is placed above the first item the grid itself put in the
					// menu, if the menu has one.
					menuCollection[insertionPosition].BeginGroup = true;
				}

				// Resume layout
				menuCollection.EndUpdate();
			}
		}

		private void ColumnItemClick(object sender, EventArgs e)
		{

			GridView gridView = PermissionsGridControl.GridView as GridView;
			DXMenuItem menuItem = sender as DXMenuItem;

			object[] tagValues;
			if (menuItem == null || (tagValues = menuItem.Tag as object[]) == null)
				return;

			// The column handle is used directly as the FastRow index, so the grid's column order
			// must match permissionsTable's.
			int columnNumber = (int)tagValues[0];
			string grantValue = (string)tagValues[1];

			// Only granting DBADM cascades. Revoking DBADM leaves the other columns as they are.
			bool dbadm = gridView.Columns[columnNumber].FieldName == "DBADM" && grantValue == DbConstant.GrantYes;

			// The scroll position and the selected row handles are saved so the view can be put
			// back after RefreshData.
			int topRowIndex = gridView.TopRowIndex;

			int[] selectedRows = gridView.GetSelectedRows();
			foreach (int rowHandle in selectedRows)
			{
				FastRow fastRow = (FastRow)gridView.GetRow(rowHandle);
				fastRow.BeginEdit();
				fastRow[columnNumber] = grantValue;
				if (dbadm)
				{
					// Granting DBADM also sets every column from index 4 onward to Yes, the same
					// columns the GRANT builder skips after DBADM.
					for (int i = 4; i < gridView.Columns.Count; i++)
					{
						fastRow[i] = DbConstant.GrantYes;
					}
				}
				fastRow.EndEdit();
			}
			gridView.RefreshData();

			bool restoreSelection = true;
			// Row handles are positions in the view. When the edited column is grouped, the rows
			// regroup and the saved handles would point at other rows, so selection is not
			// restored.
			foreach (GridColumn gridColumn in gridView.GroupedColumns)
			{
				if (gridColumn.ColumnHandle == columnNumber)
				{
					restoreSelection = false;
					break;
				}
			}
			if (restoreSelection)
			{
				foreach (int handle in selectedRows)
				{
					gridView.SelectRow(handle);
				}
				gridView.TopRowIndex = topRowIndex;
			}
		}

		private static void PermissionsGridView_CustomDrawCell(object sender,
		   RowCellCustomDrawEventArgs e)
		{
			// Column 0, the grantee, keeps the grid's default drawing. Every other cell is drawn
			// as an icon.
			if (e.Column.AbsoluteIndex >= 1)
			{
				Rectangle bounds = e.Bounds;
				int iX = bounds.X + 2;
				// The icon is centred vertically. For example, a cell 20 pixels high with 16-pixel
				// images gives iY = Y + 2.
				int iY = bounds.Y + (bounds.Height - Global.ImageList.ImageSize.Height) / 2;
				string value = e.CellValue.ToString();

				if (e.Column.AbsoluteIndex == 1)
				{
					if (value == GlobalString.User)
					{
						e.Graphics.DrawImageUnscaled(Global.ImageList.Images[114], iX, iY);
					}
					else if (value == GlobalString.Group)
					{
						e.Graphics.DrawImageUnscaled(Global.ImageList.Images[103], iX, iY);
					}
				}
				else
				{
					if (value == DbConstant.GrantYes)
					{
						e.Graphics.DrawImageUnscaled(Global.ImageList.Images[384], iX, iY);
					}
					else if (value == DbConstant.GrantNo)
					{
						e.Graphics.DrawImageUnscaled(Global.ImageList.Images[385], iX, iY);
					}
					else if (value == DbConstant.GrantYesGrantable)
					{
						e.Graphics.DrawImageUnscaled(Global.ImageList.Images[364], iX, iY);
					}
				}

				// Handled stops the default text drawing, so a value that matches none of these
				// cases shows as an empty cell.
				e.Handled = true;
			}
		}

		private void PermissionsGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			GridView view = sender as GridView;
			string columnName = e.Column.Name;
			if (view == null)
			{
				// With no view or no row, the cell gets the empty editor and cannot be changed.
				e.RepositoryItem = valueEmptyRepository;
				return;
			}
			FastRow fastRow = PermissionsGridControl.GridView.GetFastRow(e.RowHandle);
			if (fastRow == null)
			{
				e.RepositoryItem = valueEmptyRepository;
				return;
			}
			if (columnName == "colGRANTEE")
			{
			}
			else if (columnName == "colSECADM" || columnName == "colTYPE")
			{
				// SECADM and TYPE stay editable even when DBADM is granted.
				e.RepositoryItem = grantsRepositoryComboBox;
			}
			else
			{
				// While DBADM is Yes, each other privilege cell shows the empty editor, so it
				// cannot be edited. DBADM itself stays editable so it can be revoked.
				if (columnName != "colDBADM" && fastRow["DBADM"].ToString() == DbConstant.GrantYes)
				{
					e.RepositoryItem = valueEmptyRepository;
				}
				else
				{
					e.RepositoryItem = grantsRepositoryComboBox;
				}
			}
		}


		private void grantsRepositoryComboBox_Enter(object sender, EventArgs e)
		{
			ImageComboBoxEdit grantsEdit = sender as ImageComboBoxEdit;
			string columnName = string.Empty;
			if (grantsEdit == null) return;
			// A negative focused handle, such as a group row, leaves columnName empty, and the
			// combo then opens with no items.
			if (PermissionsGridControl.GridView.FocusedRowHandle >= 0)
			{
				columnName = PermissionsGridControl.GridView.FocusedColumn.Name;
			}
			// One repository combo serves every column, so its items are rebuilt on each entry:
			// user or group choices for TYPE, grant values for the rest.
			grantsEdit.Properties.Items.Clear();
			if (!string.IsNullOrEmpty(columnName))
			{
				if (columnName == "colTYPE")
				{
					grantsEdit.Properties.Items.AddRange(userGroupItems);
				}
				else
				{
					grantsEdit.Properties.Items.AddRange(grantItems);
				}
			}
		}

		private void GrantsRepositoryEditor_EditValueChanged(object sender, EventArgs e)
		{
			if (PermissionsGridControl.GridView is GridView)
			{
				GridView view = (GridView)PermissionsGridControl.GridView;
				int topRowIndex = ((ColumnView)view).TopRowIndex;
				// Each change is written to the row at once, not when the editor closes. Only the
				// first selected cell is updated.
				GridCell[] cells = view.GetSelectedCells();
				GridCell cell = cells[0];
				ColumnView columnView = view;
				FastRow fastRow = columnView.GetFastRow(cell.RowHandle);
				fastRow.BeginEdit();
				// The grantee column is matched by its caption, not its field name, and is never
				// written here.
				if (!(cell.Column.Caption == DB2Captions.Grantee))
				{
					fastRow[cell.Column.FieldName] =
					   (sender as ImageComboBoxEdit).EditValue;

				}
				if (cell.Column.FieldName == "DBADM" && fastRow["DBADM"].ToString() == DbConstant.GrantYes)
				{

					// As in ColumnItemClick, setting DBADM to Yes fills every column from index 4
					// onward with Yes.
					for (int i = 4; i < PermissionsGridControl.GridView.Columns.Count; i++)
					{
						fastRow[i] = DbConstant.GrantYes;
					}
				}
				fastRow.EndEdit();
				columnView.RefreshData();
				bool restore = true;
				// Selection is restored unless the edited column is grouped, for the same reason
				// as in ColumnItemClick.
				foreach (GridColumn gridColumn in columnView.GroupedColumns)
				{
					if (gridColumn == cell.Column)
					{
						restore = false;
						break;
					}
				}
				if (restore)
				{
					view.SelectCell(cell);
					((ColumnView)view).TopRowIndex = topRowIndex;
				}
			}
		}

		#endregion



		#region pageScript

		private void pageScript_ShowFromNext(object sender, EventArgs e)
		{
			if (actionType == ActionType.Create)
			{
				pageScript.Description = Global.GetString("Review the script for creating the database.");
				editor.Editor.Document.Text = string.Empty;
				// Next, Back, Cancel and the editor stay disabled until ScriptThreadDone runs on
				// the window thread after GenerateScript ends.
				AsyncThread = Plugin.Plugin.CreateThread(GenerateScript);
				lblScriptExecute.Visible = false;
				scriptProgressBar.Text = Global.GetString("Generating script...");
				scriptProgressBar.Visible = true;
				scriptProgressBar.Properties.Stopped = false;
				editor.Enabled = false;
				wizard.NextEnabled = false;
				wizard.BackEnabled = false;
				wizard.CancelEnabled = false;
				AsyncThread.Start();
			}
			else
			{
				pageScript.Description = Global.GetString("Review the script for dropping the database.");
				// The alias is wrapped in double quotes, and each embedded quote is doubled. For
				// example, my"db becomes "my""db".
				dropScript = "DROP DATABASE \"" + cbxAliasName.Text.Trim().Replace("\"", "\"\"") + "\"" + terminator;
				editor.Editor.Document.Text = dropScript;
			}
		}

		// after generating create script
		private void ScriptThreadDone(object sender, EventArgs e)
		{
			// This runs on the window thread through BeginInvoke, and Join waits until
			// GenerateScript has returned.
			AsyncThread.Join();
			scriptProgressBar.Visible = false;
			scriptProgressBar.Properties.Stopped = true;
			editor.Enabled = true;
			wizard.NextEnabled = true;
			wizard.BackEnabled = true;
			wizard.CancelEnabled = true;
			AsyncThread = null;

			string finalScript = string.Empty;
			// When createScript is empty, the grants follow two leading newlines.
			if (!string.IsNullOrEmpty(createScript))
			{
				finalScript += createScript;
			}
			if (!string.IsNullOrEmpty(grantsScript))
			{
				finalScript += Environment.NewLine + Environment.NewLine + grantsScript;
			}

			editor.Editor.Document.Text = finalScript;

			// createScript is split into statements on the wizard's terminator to find the CREATE
			// DATABASE statement, whose text is kept in createStatement. grantsScript is not
			// searched.
			bool ctFound = false;
			Shell.Init(0L);
			ParserShell.SetQp5SystemMessage();
			Shell shell = new Shell(Language.DB2UDB);
			shell.SetParseInfoVersion(ParseInfoVersion.Version1);
			shell.SetLanguageExtensions(LanguageExtensions.Toad);
			shell.ChunkTerminator = terminator;
			foreach (Chunk c in shell.Chunks(createScript))
			{
				if (c.ChunkType == ChunkTypes.CreateDatabase)
				{
					createStatement = c.Text;
					ctFound = true;
					break;
				}
			}

			// If GenerateScript failed, createScript holds the exception message and has no CREATE
			// DATABASE statement, so Next stays disabled and an error is shown on the editor.
			if (ctFound)
			{
				lblScriptExecute.Visible = true;
			}
			else
			{
				wizard.NextEnabled = false;
				errorProvider.SetError(editor, Global.GetString("Database script generation error"));
				if (editor.CanFocus)
				{
					editor.Focus();
				}
			}
		}

		/// <summary>
		/// The thread that will actually create the database script.
		/// </summary>
		private void GenerateScript()
		{
			try
			{
				CNS2Database dB2Database = null;
				// The wizard's controls are read on the window thread; only the scripting below
				// runs on this one.
				Global.Invoke(new Action(() =>
				{
					// The alias is the "catalog as" name when one is given, and otherwise the
					// database name.
					if (!string.IsNullOrEmpty(TrlUtil.RealObjectName(txtCatalogAs.Text)))
					{
						dbAlias = TrlUtil.RealObjectName(txtCatalogAs.Text);
					}
					else
					{
						dbAlias = TrlUtil.RealObjectName(txtDBName.Text);
					}
					NodeId nodeId = NodeId.Create(dbAlias, SQLObject.Database);
					// The factory is created once and reused on later runs, so the terminator
					// option is set only the first time it is built.
					if (factory == null)
					{
						factory = new DB2Scripter.Factory();
						factory.PLSettings.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.TerminationString, terminator);
					}
					factory.CreateFakeConnection(DBInd.UDB);
					dB2Database = factory.CreateAddNode(nodeId) as CNS2Database;
					//parms
					dB2Database.DBName = TrlUtil.RealObjectName(txtDBName.Text);
					dB2Database.LocalAlias = TrlUtil.RealObjectName(txtCatalogAs.Text);
					dB2Database.AtDBPartitionNum = false;

					// Trailing path characters are trimmed from the database path.
					if (!string.IsNullOrEmpty(fbDBPath.ButtonEdit.Text))
					{
						dB2Database.DBPath = fbDBPath.ButtonEdit.Text.TrimEnd(pathChar);
					}
					// The assignment stores the checkbox state in AutomaticStorage and then tests
					// it. Storage paths are added only when it is checked.
					if (dB2Database.AutomaticStorage = ckeAutomaticStorage.Checked)
					{
						List<string> paths = new List<string>();
						string path;
						foreach (TreeListNode pathNode in pathList.Nodes)
						{
							// Paths are trimmed and then deduplicated, so C:\db\ and C:\db are
							// added once.
							path = pathNode[0].ToString().TrimEnd(pathChar);
							if (!paths.Contains(path))
							{
								paths.Add(path);
							}
						}
						if (paths.Count > 0)
						{
							dB2Database.Paths.AddRange(paths);
						}
					}
					if (!string.IsNullOrEmpty(txtCodeset.Text))
					{
						dB2Database.Codeset = txtCodeset.Text;
					}
					if (!string.IsNullOrEmpty(txtTerritory.Text))
					{
						dB2Database.Territory = txtTerritory.Text;
					}
					if (!string.IsNullOrEmpty(cbxCollate.Text))
					{
						dB2Database.CollateUsing = cbxCollate.Text;
					}
					// tablespace
					switch (properties.Pagesize)
					{
						// A page size outside these four cases leaves PageSize unset.
						case TSPageSize._4KB:
							dB2Database.PageSize = new SizeExt(4, SizeMarkerInd.K);
							break;
						case TSPageSize._8KB:
							dB2Database.PageSize = new SizeExt(8, SizeMarkerInd.K);
							break;
						case TSPageSize._16KB:
							dB2Database.PageSize = new SizeExt(16, SizeMarkerInd.K);
							break;
						case TSPageSize._32KB:
							dB2Database.PageSize = new SizeExt(32, SizeMarkerInd.K);
							break;
					}
					dB2Database.NumSegs = properties.Numsegs;
					int result;
					// An extent size that is not a whole number leaves DftExtentSz unset.
					if (int.TryParse(properties.Extentsize, out result))
					{
						dB2Database.DftExtentSz = result;
					}
					dB2Database.Restrictive = properties.Restictive;
					if (properties.Comment != null)
					{
						dB2Database.Comments = properties.Comment;
					}
					if (ckeAutoconfigure.Checked)
					{
						Dictionary<string, string> autoconfigure = autoconfigureGridControl.UsingDictionary;
						string[] keys = new string[autoconfigure.Count];
						string[] Values = new string[autoconfigure.Count];
						// A Dictionary's Keys and Values list their items in the same order, so
						// index i in both arrays refers to the same pair.
						autoconfigure.Keys.CopyTo(keys, 0);
						autoconfigure.Values.CopyTo(Values, 0);
						for (int i = 0; i < autoconfigure.Count; i++)
						{
							dB2Database.AutoUsings.Add(keys[i], Values[i]);
						}

						// A selected index outside 0 to 2, including -1 for no selection, leaves
						// Apply unset.
						switch (cbxApply.SelectedIndex)
						{
							case 0:
								dB2Database.Apply = CNS2Database.ApplyInd.DB_ONLY;
								break;
							case 1:
								dB2Database.Apply = CNS2Database.ApplyInd.Dictionary;
								break;
							case 2:
								dB2Database.Apply = CNS2Database.ApplyInd.DB_AND_DBM;
								break;
						}
					}

					//tablespaces
					if (specifyCatTS)
					{
						dB2Database.CatalogTS = FillCNS2DBTS(catTSProperties, catTSContainerList);
					}
					if (specifyUserTS)
					{
						dB2Database.UserTS = FillCNS2DBTS(userTSProperties, userTSContainerList);
					}
					if (specifyTempTS)
					{
						dB2Database.TempTS = FillCNS2DBTS(tempTSProperties, tempTSContainerList);
						dB2Database.TempTS.IsTemporaryTS = true;
					}
				}));
				// The model is scripted on this background thread, after the Invoke above has
				// returned.
				createScript = factory.ScriptCreate(dB2Database);
			}
			catch (System.Exception e)
			{
				// The exception message is stored as the script, and ScriptThreadDone then reports
				// the failed CREATE DATABASE check.
				createScript = e.Message;
			}
			// ScriptThreadDone is queued only while the main form exists. Otherwise the wizard's
			// buttons stay disabled.
			if (Global.MainForm.Created)
			{
				Global.BeginInvoke(new EventHandler(ScriptThreadDone), this, new EventArgs());
			}

		}
		#endregion
	}
}
