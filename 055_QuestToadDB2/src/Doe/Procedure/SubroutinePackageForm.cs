/*
 * Builds and runs a dialog that rebinds or alters the DB2 packages behind compiled SQL procedures
 * and functions. A static menu handler creates the form, picks Rebind or Alter from the action ID,
 * collects the selected routine objects that pass HandleType and check-out, and shows the form. A
 * second static method enables the menu item only when every selected object is a compiled
 * routine. Initialize fills a tree list with one checked row per routine, each tagged with a
 * RoutinePackageItem holding an editable copy and an original snapshot of the package properties.
 * Per-row script generation compares the two to emit a CALL to SYSPROC.REBIND_ROUTINE_PACKAGE or
 * SYSPROC.ALTER_ROUTINE_PACKAGE, and after execution the rows that succeeded are unchecked and
 * their snapshot is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using IBM.Data.DB2;

using Quest.Toad.Trl;
using Quest.Toad.Trl.Print;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ActionManagement;

using Quest.Toad.DB2.Doe.PackageLUW;
using ConnectApreuseEnum = Quest.Toad.DB2.Common.YesNoEnum;
using Quest.Toad.DB2.Gui.Trl.Tasks;
using Quest.Toad.DB2.Printing;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Common;
using Quest.Toad.Notification;

namespace Quest.Toad.DB2.Doe.Procedure
{
	/// <summary>
	/// Multi-object form whose rows are routines on one connection; the action type set before
	/// showing decides which property class, SQL procedure, help topic and messages are used.
	/// </summary>
	internal sealed class SubroutinePackageForm : DB2BaseMultiDoeForm
	{
		/// <summary>
		/// Set in Initialize by casting Connection, and read by GetRoutines and both statement
		/// builders, so it must be assigned before the rows are built.
		/// </summary>
		DB2ToadConnection	m_conn;
		/// <summary>
		/// Unknown is the default until AlterRebindPackage assigns a real action; a
		/// RoutinePackageItem built with Unknown gets no properties.
		/// </summary>
		private enum ActionType
		{
			Rebind,
			Alter,
			Unknown
		};

		private ActionType		m_actionType = ActionType.Unknown;

		/// <summary>
		/// True when the server version is at least V97; it changes the REBIND argument layout and
		/// which options are written.
		/// </summary>
		private	bool			m_isV97;

		private System.ComponentModel.IContainer components;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlGeneral;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
		private Quest.Toad.TreeList.ToadTreeList treelistObjects;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colSelected;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colRoutine;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkedtObjSelect;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colSpecificName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colPackage;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid ParameterPropertyGrid;

		/// <summary>
		/// Menu click handler that opens the form. It returns without a form when the entry or data
		/// objects are missing, or when no object qualifies.
		/// </summary>
		static public void AlterRebindPackage(System.Object sender, ItemClickEventArgs e)
		{
			UIActionEntry action = UIActionEntry.GetUIActionEntry(e.Item);

			if (action == null)
			{
				return;
			}

			ITrl[] dataTrls = action.UIInvocationPoint.GetDataTrls();
			if ((dataTrls == null) ||
				(dataTrls.Length < 1))
			{
				return;
			}

			ITrl currentTrl = UIActionEntry.GetContextTrl(action);
			ActionEntry actionEntry = action.InvocationPoint.Action;

			SubroutinePackageForm dlg = new SubroutinePackageForm();
			if (dlg != null)
			{
				// Matched by prefix, so any action ID beginning with "Rebind" selects the rebind
				// mode, and likewise for "Alter".
				if (actionEntry.ActionID.StartsWith("Rebind"))
				{
					dlg.Operation = GlobalString.Rebind;
					dlg.m_actionType = ActionType.Rebind;
				}
				else if (actionEntry.ActionID.StartsWith("Alter"))
				{
					dlg.Operation = GlobalString.Alter;
					dlg.m_actionType = ActionType.Alter;
				}
				else
				{
					// Don't know how we got in here, but the action ID is unexpected so bail out
					dlg.Dispose();
					return;
				}

				Image actionImage = actionEntry.Glyph;
				if (actionImage != null)
				{
					// The glyph is copied into a bitmap and turned into an icon handle so the form
					// shows the action's image instead of the default icon.
					Bitmap bm = new Bitmap(actionImage);
					dlg.Icon = Icon.FromHandle(bm.GetHicon());
					dlg.UseDefaultIcon = false;
				}

				dlg.Trl = currentTrl;
				dlg.Connection = (Quest.Toad.Db.Connection)currentTrl.Connection;

				foreach (ITrl trl in dataTrls)
				{
					ITrl trl2;

					// Object links are resolved to the object they point at before filtering, so
					// the form works on the real routine.
					ITrlObjectLink link = trl as ITrlObjectLink;
					if (link != null)
					{
						trl2 = (ITrl)link.GetLinkObjectTrl();
					}
					else
					{
						trl2 = trl;
					}

					// A routine is added only if it is compiled, on the form's connection, and
					// checked out successfully.
					if (dlg.HandleType(trl2))
					{
						// There's no good way to tell back in the action mgr file whether we should use the connection of the trl or
						// the current doe window for checkout so use the doe window
						if (CheckOut(trl2, dlg))
						{
							dlg.Trls.Add(trl2);
						}
					}
				}

				if (dlg.Trls.Count > 0)
				{
					// The proc or func type won't change so grab it from the first trl
					ITrl frstTrl = dlg.Trls[0];

					// Only PROCEDURE and FUNCTION set a caption; any other parser type leaves
					// DatabaseType unchanged.
					switch (frstTrl.Parser.Type)
					{
						case "PROCEDURE":
							dlg.DatabaseType = GlobalString.ProcedurePackages;
							break;
						case "FUNCTION":
							dlg.DatabaseType = GlobalString.FunctionPackages;
							break;
						default:
							break;
					}

					dlg.Show();
					dlg = null;
				}
				else
				{
					// Nothing qualified, so the form is disposed without being shown.
					dlg.Dispose();
				}
			}
		}

		protected override Type TrlType
		{
			get { return typeof(SubroutineTrl); }
		}

		/// <summary>
		/// Accepts only compiled SubroutineTrl objects whose connection equals the form's
		/// Connection.
		/// </summary>
		protected override bool HandleType(ITrl trl)
		{
			return (trl is SubroutineTrl &&
					((SubroutineTrl)trl).Compiled &&
					(trl.Connection == Connection));
		}

		/// <summary>
		/// The message follows the action type; with Unknown an empty message is shown.
		/// </summary>
		protected override void NotifySuccess()
		{
			string msg = string.Empty;
			if (m_actionType == ActionType.Rebind)
			{
				msg = Global.GetString("Selected routine packages successfully rebound.");
			}
			else if (m_actionType == ActionType.Alter)
			{
				msg = Global.GetString("Selected routine packages successfully altered.");
			}

			ConfirmationForm.Show(Confirmations.RebindObject,
									ConfirmationButtons.OK,
									Global.ApplicationTitle,
									msg);
		}

		/// <summary>
		/// Enables the item only if the data objects exist and each is a compiled SubroutineTrl; an
		/// empty array leaves it enabled. Enabled is written only when it changes.
		/// </summary>
		static public void CheckSelected(BarItem item)
		{
			bool state = true;

			UIActionEntry action = UIActionEntry.GetUIActionEntry(item);
			ITrl[] connTrls = action.UIInvocationPoint.GetDataTrls();
			if (connTrls == null)
			{
				state = false;
			}
			else
			{
				foreach (Quest.Toad.Trl.ITrl trl in connTrls)
				{
					if (!(trl is SubroutineTrl) ||
						(!((SubroutineTrl)trl).Compiled))
					{
						state = false;
						break;
					}
				}
			}

			if (item.Enabled != state)
			{
				item.Enabled = state;
			}
		}

		/// <summary>
		/// TreeList is assigned so the base form walks treelistObjects when it gathers checked
		/// rows.
		/// </summary>
		public SubroutinePackageForm()
		{
			InitializeComponent();

			this.ActivePage = doePageControlGeneral;
			TreeList = treelistObjects;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Removes the two handlers wired in InitializeComponent.
				treelistObjects.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treelistObjects_FocusedNodeChanged);
				chkedtObjSelect.CheckedChanged -= new System.EventHandler(this.chkedtObjSelect_CheckedChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Column order Include, Routine, SpecificName, Package matches the value
		/// array in GetRoutines, and column index 1 is the routine column relabeled in Initialize
		/// and NoneSelected.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubroutinePackageForm));
			this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.treelistObjects = new Quest.Toad.TreeList.ToadTreeList();
			this.colSelected = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.chkedtObjSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.colRoutine = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colSpecificName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colPackage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.ParameterPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
			this.splitContainerControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treelistObjects)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkedtObjSelect)).BeginInit();
			this.doePageControlGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// splitContainerControl
			// 
			resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
			this.helpTopicProvider.SetHelpFile(this.splitContainerControl, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainerControl, "");
			this.splitContainerControl.Horizontal = false;
			this.splitContainerControl.Name = "splitContainerControl";
			this.splitContainerControl.Panel1.Controls.Add(this.treelistObjects);
			resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
			this.splitContainerControl.Panel2.Controls.Add(this.ParameterPropertyGrid);
			resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
			this.splitContainerControl.SplitterPosition = 240;
			// 
			// treelistObjects
			// 
			this.treelistObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.colSelected,
				this.colRoutine,
				this.colSpecificName,
				this.colPackage});
			resources.ApplyResources(this.treelistObjects, "treelistObjects");
			this.globalImageListManager.SetGlobalImages(this.treelistObjects, null);
			this.helpTopicProvider.SetHelpFile(this.treelistObjects, "");
			this.helpTopicProvider.SetHelpTopic(this.treelistObjects, "");
			this.treelistObjects.Name = "treelistObjects";
			this.treelistObjects.OptionsBehavior.AllowIncrementalSearch = true;
			this.treelistObjects.OptionsBehavior.AutoNodeHeight = false;
			this.treelistObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.treelistObjects.OptionsView.AutoWidth = false;
			this.treelistObjects.OptionsView.ShowButtons = false;
			this.treelistObjects.OptionsView.ShowIndicator = false;
			this.treelistObjects.OptionsView.ShowRoot = false;
			this.treelistObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.chkedtObjSelect});
			this.treelistObjects.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
			this.treelistObjects.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treelistObjects_FocusedNodeChanged);
			// 
			// colSelected
			// 
			this.colSelected.AppearanceCell.Options.UseTextOptions = true;
			this.colSelected.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.colSelected, "colSelected");
			this.colSelected.ColumnEdit = this.chkedtObjSelect;
			this.colSelected.FieldName = "Include";
			this.colSelected.Name = "colSelected";
			this.colSelected.OptionsColumn.AllowSize = false;
			this.colSelected.OptionsColumn.FixedWidth = true;
			// 
			// chkedtObjSelect
			// 
			resources.ApplyResources(this.chkedtObjSelect, "chkedtObjSelect");
			this.globalImageListManager.SetGlobalImages(this.chkedtObjSelect, null);
			this.chkedtObjSelect.Name = "chkedtObjSelect";
			this.chkedtObjSelect.CheckedChanged += new System.EventHandler(this.chkedtObjSelect_CheckedChanged);
			// 
			// colRoutine
			// 
			resources.ApplyResources(this.colRoutine, "colRoutine");
			this.colRoutine.FieldName = "Routine";
			this.colRoutine.Name = "colRoutine";
			this.colRoutine.OptionsColumn.AllowEdit = false;
			// 
			// colSpecificName
			// 
			resources.ApplyResources(this.colSpecificName, "colSpecificName");
			this.colSpecificName.FieldName = "SpecificName";
			this.colSpecificName.Name = "colSpecificName";
			this.colSpecificName.OptionsColumn.AllowEdit = false;
			// 
			// colPackage
			// 
			resources.ApplyResources(this.colPackage, "colPackage");
			this.colPackage.FieldName = "Package";
			this.colPackage.Name = "colPackage";
			this.colPackage.OptionsColumn.AllowEdit = false;
			// 
			// ParameterPropertyGrid
			// 
			resources.ApplyResources(this.ParameterPropertyGrid, "ParameterPropertyGrid");
			this.helpTopicProvider.SetHelpFile(this.ParameterPropertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.ParameterPropertyGrid, "");
			this.ParameterPropertyGrid.Name = "ParameterPropertyGrid";
			this.ParameterPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			// 
			// doePageControlGeneral
			// 
			this.doePageControlGeneral.Controls.Add(this.splitContainerControl);
			this.doePageControlGeneral.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
			this.doePageControlGeneral.ImageIndex = 44;
			resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
			this.doePageControlGeneral.Name = "doePageControlGeneral";
			this.doePageControlGeneral.ShowLabel = false;
			this.doePageControlGeneral.ShowPage = true;
			// 
			// SubroutinePackageForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doePageControlGeneral);
			this.DatabaseObject = "";
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "SubroutinePackageForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
				this.doePageControlGeneral});
			this.ShowRefresh = false;
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
			this.splitContainerControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treelistObjects)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkedtObjSelect)).EndInit();
			this.doePageControlGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds one row per routine, first column true so every routine starts selected. The
		/// routine cell joins schema and true name with a dot, each wrapped by DoubleQuote only
		/// when the current connection's scheme says it needs quoting.
		/// </summary>
		private void GetRoutines()
		{
			// BeginUpdate and EndUpdate batch the appends into one redraw.
			treelistObjects.BeginUpdate();

			foreach (SubroutineTrl trl in Trls)
			{
				string schema = trl.Parser.Schema;
				string spName = trl.TrueName;

				// Use the current connection to quote the object name since it may be different than the one it was created on.  The
				// database can enforce case sensitivity for standard and quoted database object names.

				string colVal = m_conn.Scheme.NeedsQuoteInSql(m_conn, schema)
							? DB2TrlParser.DoubleQuote(schema)
							: schema;

				colVal = colVal + "." +
						(m_conn.Scheme.NeedsQuoteInSql(m_conn, spName)
							? DB2TrlParser.DoubleQuote(spName)
							: spName);

				// The item is built with the current action type, so m_actionType must already be
				// set.
				RoutinePackageItem routinePackageItem = new RoutinePackageItem(trl, m_actionType);
				TreeListNode node = treelistObjects.AppendNode(new object[] { true, colVal, trl.SpecificName, routinePackageItem.PackageName },
																(TreeListNode)null);
				node.Tag = routinePackageItem;

				// Need to keep track of the alter form data so the pages remain visible
				if (routinePackageItem.Properties != null)
				{
					// Registering the properties object keeps the grid pages tied to each row's
					// data.
					RegisterObject(routinePackageItem.Properties);
				}
			}

			treelistObjects.EndUpdate();
		}

		/// <summary>
		/// Returns false when no rows were added, which makes Initialize close the form; otherwise
		/// shows the focused row's properties.
		/// </summary>
		private bool GetRoutineInformation()
		{
			GetRoutines();

			if (treelistObjects.Nodes.Count <= 0)
			{
				return false;
			}

			if (treelistObjects.FocusedNode != null)
			{
				ParameterPropertyGrid.SelectedObject = ((RoutinePackageItem)treelistObjects.FocusedNode.Tag).Properties;
			}

			return true;
		}

		/// <summary>
		/// Writes the editor's value straight into the focused row's first cell so the selection is
		/// stored at once rather than when the editor closes.
		/// </summary>
		private void chkedtObjSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckEdit chkedit = sender as CheckEdit;
			if (chkedit != null)
			{
				TreeListNode node = treelistObjects.FocusedNode;
				if (node != null)
				{
					node[0] = chkedit.Checked;
				}
			}
		}

		/// <summary>
		/// Shows the focused row's properties, or clears the grid when no row is focused or its tag
		/// is not a RoutinePackageItem.
		/// </summary>
		private void treelistObjects_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			TreeListNode node = treelistObjects.FocusedNode;
			if ((node == null) ||
				!(node.Tag is RoutinePackageItem item))
			{
				ParameterPropertyGrid.SelectedObject = null;
			}
			else
			{
				ParameterPropertyGrid.SelectedObject = item.Properties;
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a SQL string literal, e.g. O'NEIL
		/// becomes O''NEIL; null is returned as null.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return (value == null) ? value : value.Replace("'", "''");
		}

		#region //-----DoeBaseForm Override Methods-----

		/// <summary>
		/// Order matters: m_conn and m_isV97 are set before GetRoutineInformation builds rows and
		/// before any script is generated.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			helpTopicProvider.SetHelpFile(doePageControlGeneral, "TS90.chm");
			helpTopicProvider.SetHelpFile(SqlPageControl, "Toad.chm");
			if (m_actionType == ActionType.Alter)
			{
				helpTopicProvider.SetHelpTopic(doePageControlGeneral, "59");
			}
			else if (m_actionType == ActionType.Rebind)
			{
				helpTopicProvider.SetHelpTopic(doePageControlGeneral, "72");
			}
			helpTopicProvider.SetHelpTopic(SqlPageControl, "1010");

			IsDatabaseObjectNameEmpty = true;

			m_conn = Connection as DB2ToadConnection;

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			m_isV97 = m_conn.Version >= Constants.Versions.V97;

			// We don't really know the proc or func type and this form handles both so GlobalStrings are not
			// implememnted for it.  Get the from the first trl however - the type will not change.
			if ((Trls != null) &&
				(Trls.Count > 0))
			{
				// Both kinds share this form, so the routine column caption comes from the first
				// object's DatabaseObject; other values keep the designer caption.
				if (Trls[0].Parser.DatabaseObject == "PROCEDURE")
				{
					treelistObjects.Columns[1].Caption = GlobalString.Procedure;
				}
				else if (Trls[0].Parser.DatabaseObject == "FUNCTION")
				{
					treelistObjects.Columns[1].Caption = GlobalString.Function;
				}
			}

			if (!GetRoutineInformation())
			{
				Close();
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Adds an error pointing at the first row; it names the routine kind from column 1 and the
		/// verb from the action type.
		/// </summary>
		protected override void NoneSelected(ScriptInfo retInfo)
		{
			retInfo.Errors.Add(new ScriptError(Global.GetString("No routines selected"),
											   Global.GetString("You must select at least one {0} package to {1}.",
																	treelistObjects.Columns[1].Caption,
																	(m_actionType == ActionType.Rebind) ? GlobalString.Rebind : GlobalString.Alter),
											   doePageControlGeneral, treelistObjects, treelistObjects.Nodes[0]));
		}

		/// <summary>
		/// Builds the script for one row and stores it on the item so GetNodeNotificationInfo can
		/// return it later. A row without an item or routine adds nothing.
		/// </summary>
		protected override void GetNodeScript(ScriptInfo retInfo, TreeListNode node)
		{
			RoutinePackageItem routinePackageItem = node.Tag as RoutinePackageItem;
			SubroutineTrl trl = null;

			NotificationInfo ninfo = null;

			if ((routinePackageItem == null) ||
				((trl = routinePackageItem.RoutineTrl) == null))
			{
				return;
			}

			// The PACKAGE parser in the routine's schema names the package list to refresh after
			// the script runs.
			TrlParser parser = new TrlParser(m_conn.TypeTrl);
			parser.Type = "PACKAGE";
			parser.Schema = trl.Schema;
			ninfo = new NotificationInfo(ObjectActivity.Refresh, new PackageListTrl(parser.ToString(), m_conn));

			switch (m_actionType)
			{
				case ActionType.Rebind:
					GetRebindStatement(ninfo, trl, routinePackageItem);
					break;
				case ActionType.Alter:
					GetAlterStatement(ninfo, trl, routinePackageItem);
					break;
				default:
					return;
			}

			// Appends a newline only when the text is non-empty and lacks one; an Alter with no
			// changes leaves the statement empty.
			string stmt = ninfo.Statement.ToString();
			if (!String.IsNullOrEmpty(stmt) && !stmt.EndsWith(Environment.NewLine))
			{
				ninfo.Append(Environment.NewLine);
			}		

			routinePackageItem.ItemScriptInfo = ninfo;
			retInfo.NotificationInfo.Add(ninfo);
		}

		/// <summary>
		/// Emits a REBIND_ROUTINE_PACKAGE call: 'SP' or 'SF', then schema and specific name, then
		/// an options string. On V9.7 the options are RESOLVE unless Na, REOPT only if changed and
		/// not Na, and APREUSE only if changed, separated by spaces; e.g. Resolve Conservative with
		/// Reopt changed to Once gives 'RESOLVE CONSERVATIVE REOPT ONCE'.
		/// </summary>
		private void GetRebindStatement(NotificationInfo ninfo, SubroutineTrl trl, RoutinePackageItem routinePackageItem)
		{
			SubroutinePackageRebindProperties routinePackageRebindProperties =
				routinePackageItem.Properties as SubroutinePackageRebindProperties;
			SubroutinePackageRebindProperties routinePackageRebindPropertiesOriginal =
				routinePackageItem.OriginalProperties as SubroutinePackageRebindProperties;

			string term = m_conn.StatementTerminator + Environment.NewLine;
			string nlsp = Environment.NewLine + "       ";
			string txt = "CALL SYSPROC.REBIND_ROUTINE_PACKAGE(" + nlsp +
						((trl.Parser.Type == "PROCEDURE") ? "'SP'" : "'SF'") +
						"," + nlsp + "'" + EscapeLiteral(trl.Parser.Schema);

			if (m_isV97)
			{
				// Rebinding of routines using the remote module name introduced in the V9.7 builds fails unless the
				// remote module name is the same as the local module name.  Specifying a blank remote module name and
				// the local module name in the specific name provides the correct unambiguous name for the routine.
				txt += "'," + nlsp + "''," + nlsp + "'";
			}
			else
			{
				// Before V9.7 schema and specific name go into one literal as schema.specificname.
				txt += ".";
			}

			txt += EscapeLiteral(trl.SpecificName) + "'," + nlsp + "'";

			if (m_isV97)
			{
				bool firstOpt = true;
				if (routinePackageRebindProperties.Resolve != ResolveEnum.Na)
				{
					txt += "RESOLVE " +
						(routinePackageRebindProperties.Resolve == ResolveEnum.Conservative ? "CONSERVATIVE" : "ANY");
					firstOpt = false;
				}

				if (routinePackageRebindProperties.Reopt != routinePackageRebindPropertiesOriginal.Reopt &&
					routinePackageRebindProperties.Reopt != ReoptEnum.Na)
				{
					txt += (firstOpt) ? string.Empty : " ";
					txt += "REOPT ";
					switch (routinePackageRebindProperties.Reopt)
					{
						case ReoptEnum.Always:
							txt += "ALWAYS";
							break;
						case ReoptEnum.None:
							txt += "NONE";
							break;
						case ReoptEnum.Once:
							txt += "ONCE";
							break;
						default:
							break;
					}

					firstOpt = false;
				}

				if (routinePackageRebindProperties.Apreuse != routinePackageRebindPropertiesOriginal.Apreuse)
				{
					txt += (firstOpt) ? string.Empty : " ";
					txt += "APREUSE " + (routinePackageRebindProperties.Apreuse == ConnectApreuseEnum.Yes ? "YES" : "NO");
				}
			}
			else
			{
				// Before V9.7 only the resolve word is written; any value other than Conservative,
				// Na included, gives ANY.
				txt += routinePackageRebindProperties.Resolve == ResolveEnum.Conservative
					? "CONSERVATIVE"
					: "ANY";
			}
		
			// Closes the options literal and the call, then adds the connection's terminator.
			txt += "'" + Environment.NewLine + "     )" + term + Environment.NewLine;

			ninfo.Append(txt);
		}

		/// <summary>
		/// Emits an ALTER_ROUTINE_PACKAGE call with 'SP' or 'SF', schema, an empty module argument,
		/// specific name and options. Nothing is appended when the properties equal the original.
		/// </summary>
		private void GetAlterStatement(NotificationInfo ninfo, SubroutineTrl trl, RoutinePackageItem routinePackageItem)
		{
			SubroutinePackageAlterProperties routinePackageAlterProperties = routinePackageItem.Properties as SubroutinePackageAlterProperties;
			SubroutinePackageAlterProperties routinePackageAlterPropertiesOriginal =
				routinePackageItem.OriginalProperties as SubroutinePackageAlterProperties;

			if (routinePackageAlterPropertiesOriginal.Equals(routinePackageAlterProperties))
			{
				return;
			}

			string term = m_conn.StatementTerminator + Environment.NewLine;
			string nlsp = Environment.NewLine + "       ";
			string txt = "CALL SYSPROC.ALTER_ROUTINE_PACKAGE(" + nlsp +
						((trl.Parser.Type == "PROCEDURE") ? "'SP'" : "'SF'") +
						"," + nlsp + "'" + EscapeLiteral(trl.Parser.Schema) +
						"'," + nlsp + "''," + nlsp + "'" + EscapeLiteral(trl.SpecificName) + "'," + nlsp + "'";

			bool firstOpt = true;
			// APREUSE is written only when it differs from the original value.
			if (routinePackageAlterProperties.Apreuse != routinePackageAlterPropertiesOriginal.Apreuse)
			{
				txt += (firstOpt) ? string.Empty : " ";
				txt += "APREUSE " + (routinePackageAlterProperties.Apreuse == ConnectApreuseEnum.Yes ? "YES" : "NO");
				firstOpt = false;
			}

			// OPTIMIZATION PROFILE is written when the mode changed, or when it is Specified and
			// the profile location differs.
			if (routinePackageAlterProperties.OptimizationProfile != routinePackageAlterPropertiesOriginal.OptimizationProfile ||
				(routinePackageAlterProperties.OptimizationProfile == OptProfileEnum.Specified &&
				routinePackageAlterProperties.OptimizationProfileName.Location != routinePackageAlterPropertiesOriginal.OptimizationProfileName.Location))
			{
				txt += (firstOpt) ? string.Empty : " ";
				txt += "OPTIMIZATION PROFILE ";

				if (routinePackageAlterProperties.OptimizationProfile == OptProfileEnum.None)
				{
					txt += "NONE";
				}
				else
				{
					// The profile is written as double-quoted schema and name, with single quotes
					// doubled for the surrounding literal.
					txt += EscapeLiteral(DB2TrlParser.DoubleQuote(routinePackageAlterProperties.OptimizationProfileName.Parser.Schema) + "." +
							DB2TrlParser.DoubleQuote(routinePackageAlterProperties.OptimizationProfileName.Parser.DatabaseObject));
				}
			}

			txt += "'" + Environment.NewLine + "     )" + term + Environment.NewLine;

			ninfo.Append(txt);
		}

		/// <summary>
		/// Returns the script stored by GetNodeScript, or null when the tag is not an item or after
		/// NodeExecutionComplete has cleared it.
		/// </summary>
		protected override NotificationInfo GetNodeNotificationInfo(TreeListNode node)
		{
			NotificationInfo ninfo = null;
			RoutinePackageItem routinePackageItem = node.Tag as RoutinePackageItem;

			if (routinePackageItem != null)
			{
				ninfo = routinePackageItem.ItemScriptInfo;
			}

			return ninfo;
		}


		/// <summary>
		/// Success sets the item's flag, which also snapshots its properties; the stored script is
		/// cleared whether or not it succeeded.
		/// </summary>
		protected override void NodeExecutionComplete(TreeListNode node, bool successful)
		{
			RoutinePackageItem item = node.Tag as RoutinePackageItem;
			if (item != null)
			{
				if (successful)
				{
					item.RoutinePackageActionOK = true;
				}

				item.ItemScriptInfo = null;
			}
		}

		/// <summary>
		/// Unchecks rows whose action succeeded and resets their flag; failed rows stay checked.
		/// </summary>
		protected override void ScriptExecutionComplete()
		{
			foreach (TreeListNode node in treelistObjects.Nodes)
			{
				if ((bool)node[0])
				{
					RoutinePackageItem item = node.Tag as RoutinePackageItem;
					if (item != null &&
						item.RoutinePackageActionOK)
					{
						node[0] = false;
						item.RoutinePackageActionOK = false;
					}
				}
			}
		}

		#endregion

		#region "RoutinePackageItem Class"

		/// <summary>
		/// Pairs one routine with an editable properties object shown in the grid and an original
		/// snapshot the script builders compare against. With Unknown both stay null.
		/// </summary>
		private sealed class RoutinePackageItem
		{
			private readonly SubroutineTrl routineTrl;
			private global::Quest.Toad.GlobalizedProperties.GlobalizedObject routinePackageProperties;
			private global::Quest.Toad.GlobalizedProperties.GlobalizedObject origRoutinePackageProperties;
			private ActionType actionType;
			private NotificationInfo itemScriptInfo;
			private bool routinePackageActionOK = false;

			public RoutinePackageItem(SubroutineTrl routineTrl, ActionType actionType)
			{
				this.routineTrl = routineTrl;
				this.actionType = actionType;
				if (actionType == ActionType.Rebind)
				{
					origRoutinePackageProperties = new SubroutinePackageRebindProperties(routineTrl);
					// The editable copy is a clone so grid edits leave the original for
					// comparison.
					routinePackageProperties = (SubroutinePackageRebindProperties)origRoutinePackageProperties.Clone();
				}
				else if (actionType == ActionType.Alter)
				{
					origRoutinePackageProperties = new SubroutinePackageAlterProperties(routineTrl);
					routinePackageProperties = (SubroutinePackageAlterProperties)origRoutinePackageProperties.Clone();
				}
			}

			public SubroutineTrl RoutineTrl
			{
				get { return routineTrl; }
			}

			/// <summary>
			/// Builds schema.package from the current properties, quoting each part when the
			/// routine's connection says it is needed; returns an empty string for Unknown.
			/// </summary>
			public string PackageName
			{
				get
				{
					string name = string.Empty;

					// Use the current connection to quote the object name since it may be different than the one it was created on.  The
					// database can enforce case sensitivity for standard and quoted database object names.

					IConnection conn = routineTrl.Connection;

					switch (actionType)
					{
						case ActionType.Rebind:
							SubroutinePackageRebindProperties properties = routinePackageProperties as SubroutinePackageRebindProperties;

							name += conn.Scheme.NeedsQuoteInSql(conn, properties.PackageSchema)
										? DB2TrlParser.DoubleQuote(properties.PackageSchema)
										: properties.PackageSchema;
							name += ".";
							name += conn.Scheme.NeedsQuoteInSql(conn, properties.PackageName)
										? DB2TrlParser.DoubleQuote(properties.PackageName)
										: properties.PackageName;
							break;
						case ActionType.Alter:
							SubroutinePackageAlterProperties properties1 = routinePackageProperties as SubroutinePackageAlterProperties;

							name += conn.Scheme.NeedsQuoteInSql(conn, properties1.PackageSchema)
										? DB2TrlParser.DoubleQuote(properties1.PackageSchema)
										: properties1.PackageSchema;
							name += ".";
							name += conn.Scheme.NeedsQuoteInSql(conn, properties1.PackageName)
										? DB2TrlParser.DoubleQuote(properties1.PackageName)
										: properties1.PackageName;
							break;
						default:
							break;
					}


					return name;
				}
			}

			public global::Quest.Toad.GlobalizedProperties.GlobalizedObject OriginalProperties
			{
				get
				{
					return origRoutinePackageProperties;
				}
			}

			public global::Quest.Toad.GlobalizedProperties.GlobalizedObject Properties
			{
				get
				{
					return routinePackageProperties;
				}
			}

			public NotificationInfo ItemScriptInfo
			{
				set
				{
					itemScriptInfo = value;
				}
				get
				{
					return itemScriptInfo;
				}
			}

			/// <summary>
			/// Setting true replaces the original with a clone of the current properties, so the
			/// next script compares against what was just applied; setting false only clears the
			/// flag.
			/// </summary>
			public bool RoutinePackageActionOK
			{
				get
				{
					return (routinePackageActionOK);
				}
				set
				{
					routinePackageActionOK = value;

					if (routinePackageActionOK)
					{
						switch (actionType)
						{
							case ActionType.Rebind:
								if (routinePackageProperties is SubroutinePackageRebindProperties properties)
								{
									// Uses a shallow clone so set it equal to its own properties instead of the base class props
									origRoutinePackageProperties = (global::Quest.Toad.GlobalizedProperties.GlobalizedObject)properties.Clone();
								}
								break;
							case ActionType.Alter:
								if (routinePackageProperties is SubroutinePackageAlterProperties properties1)
								{
									// Uses a shallow clone so set it equal to its own properties instead of the base class props
									origRoutinePackageProperties = (global::Quest.Toad.GlobalizedProperties.GlobalizedObject)properties1.Clone();
								}
								break;
							default:
								break;
						}
					}
				}
			}
		}

		#endregion "RoutinePackageItem Class"
	}
}
