/*
 * Shows a list of indexes or constraints from a ShowTrl in the top grid, and below a collapsible
 * splitter either a read-only script editor or a detail grid. For index lists, focusing, sorting
 * or rebinding the grid builds an IndexTrl for the focused row, wraps it in a DB2ScriptTrl cached
 * in a hidden "ScriptTrl" column, and shows its script. The editor is refreshed when that script
 * object raises Updated. For the constraint types KEYPRIMARY, KEYUNIQUE, KEYFOREIGN, CHECK and
 * CONSTRAINT, it instead loads the referenced parent key's columns into the detail grid. The Trl
 * and ScriptTrl setters move event subscriptions, so only the current objects notify the control.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using NJFLib.Controls;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.ObjectHelper;
using Quest.Toad.DB2.Trl.PL.Content;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad;

namespace Quest.Toad.DB2.Dov
{
	public sealed class TableIndexViewControl : BaseObjectViewControl, IExtendedSimpleExtensible, ISimpleExtensible, IContextSimpleExtensible
	{
		private CollapsibleSplitter collapsibleSplitter;
		private ToadGridControl detailGrid;
		private EditorControl editorControl;
		private DevExpress.XtraEditors.GroupControl grpDetail;
		private ToadGridControl grid;
		private ShowTrl m_trl;
		private DB2ScriptTrl m_scriptTrl;

		#region CLR

		/// <summary>
		/// Runs when the list trl reports an update. Unless it is still processing, cached script
		/// objects are invalidated and cleared. The hidden column is added once, and only if the
		/// table already has rows, after pending row changes are accepted.
		/// </summary>
		private void TrlUpdated(object sender, EventArgs e)
		{
			if (!m_trl.Processing)
				this.ClearTrls(true);

			var dataTable = m_trl.FastTable;
			if (dataTable.Rows.Count > 0 && !dataTable.Columns.Contains("ScriptTrl"))
			{
				dataTable.AcceptChanges();
				dataTable.Columns.Add(new FastColumn("ScriptTrl", typeof(DB2ScriptTrl)));
				FastUtil.HideColumn(dataTable, "ScriptTrl");
			}

			grid.DataSource = dataTable;
		}

		/// <summary>
		/// The detail grid starts in card view without captions; CreateControl switches it to grid
		/// view for constraint nodes.
		/// </summary>
		public TableIndexViewControl()
			: base()
		{
			InitializeComponent();

			grid.GridView.FocusedRowChanged += this.grid_FocusedRowChanged;
			grid.AllowCardView = false;
			grid.GridView.EndSorting += this.GridView_EndSorting;
			grid.GridDoubleClick += this.GridView_DoubleClick;
			grid.GridView.MouseMove += this.GridView_MouseMove;
			grid.GridView.DataSourceChanged += this.grid_DataSourceChanged;

			detailGrid.GridControl.MainView = detailGrid.CardView;
			detailGrid.CardView.OptionsView.ShowCardCaption = false;
			detailGrid.ColumnAutoWidth = true;
			detailGrid.CardView.OptionsBehavior.AutoHorzWidth = true;
			grid.GridView.OptionsBehavior.Editable = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Going through the setter detaches TrlUpdated, so the disposed control stops
				// receiving list updates.
				this.Trl = null;
			}
			base.Dispose(disposing);
		}

		public ShowTrl Trl
		{
			get { return m_trl; }
			set
			{
				// Assigning the current instance again does nothing, so the Updated handler is
				// never attached twice.
				if (value != m_trl)
				{
					if (m_trl != null)
						m_trl.Updated -= this.TrlUpdated;

					m_trl = value;

					if (m_trl != null)
						m_trl.Updated += this.TrlUpdated;
				}
			}
		}

		/// <summary>
		/// Requires Trl to be set; it forwards to the list trl's connection.
		/// </summary>
		public IConnection Connection
		{
			get { return this.Trl.Connection; }
		}

		private DB2ScriptTrl ScriptTrl
		{
			get { return m_scriptTrl; }
			set
			{
				// A non-null value with the same Location as the current one is ignored, so the
				// existing object and its subscription stay in place. Null always clears.
				if (value == null || m_scriptTrl == null || value.Location != m_scriptTrl.Location)
				{
					if (m_scriptTrl != null)
						m_scriptTrl.Updated -= this.db2ScriptTrl_Updated;

					m_scriptTrl = value;

					if (m_scriptTrl != null)
						m_scriptTrl.Updated += this.db2ScriptTrl_Updated;
				}
			}
		}

		/// <summary>
		/// Drops the shown script, then nulls every cached cell in the hidden column so
		/// DisplayScript builds fresh objects. With invalidate set, each cached object's cache is
		/// invalidated first.
		/// </summary>
		private void ClearTrls(bool invalidate)
		{
			this.ScriptTrl = null;

			FastTable dataSource;
			if ((dataSource = grid.DataSource as FastTable) != null)
			{
				int index;
				if ((index = dataSource.Columns.IndexOf("ScriptTrl")) >= 0)
				{
					DB2ScriptTrl db2ScriptTrl;
					foreach (FastRow row in dataSource.Rows)
					{
						if (invalidate)
						{
							if ((db2ScriptTrl = (row[index] as DB2ScriptTrl)) != null)
							{
								db2ScriptTrl.InvalidateCache();
							}
						}

						row[index] = null;
					}
				}
			}
		}

		private void db2ScriptTrl_Updated(object sender, EventArgs e)
		{
			if (this.ScriptTrl != null)
			{
				// Background generation finished; replaces the placeholder text with the generated
				// script.
				this.editorControl.Editor.Text = this.ScriptTrl.Script;
			}
		}

		/// <summary>
		/// Reuses the row's cached DB2ScriptTrl, or creates one at the parser location plus
		/// "/SCRIPT", and stores it back in the row. If the table lacks the hidden column, nothing
		/// is cached and an empty string is returned. A null Script means generation is still
		/// running, so a comment placeholder is shown until db2ScriptTrl_Updated fills it in.
		/// </summary>
		private string DisplayScript(TrlParser parser, FastRow row)
		{
			var dataSource = row.Table;
			string script = string.Empty;
			DB2ScriptTrl db2ScriptTrl = null;
			if (row.Table.Columns.Contains("ScriptTrl"))
			{
				if ((db2ScriptTrl = row["ScriptTrl"] as DB2ScriptTrl) == null)
				{
					db2ScriptTrl = new DB2ScriptTrl(parser + "/" + "SCRIPT", this.Trl.Connection);
				}

				db2ScriptTrl.BackgroundProcessing = true;
				row["ScriptTrl"] = db2ScriptTrl;
			}

			this.ScriptTrl = db2ScriptTrl;
			if (db2ScriptTrl != null)
			{
				if ((script = db2ScriptTrl.Script) == null)
					script = "-- " + GlobalString.GeneratingScriptinBackground;
			}

			return script;
		}

		/// <summary>
		/// Hides the detail grid and shows the editor. A negative handle, such as int.MinValue for
		/// an empty list, leaves the editor empty.
		/// </summary>
		private void DisplayIndexScript(int focusedRowHandle)
		{
			grpDetail.ShowCaption = false;
			detailGrid.Visible = false;
			editorControl.Visible = !false;
			string script = string.Empty;
			if (focusedRowHandle >= 0)
			{
				var view = grid.GridView;
				// The view handle is mapped to the data source index because sorting reorders the
				// visible rows.
				int row = view.GetDataSourceRowIndex(focusedRowHandle);
				var dataSource = grid.DataSource as FastTable;
				var dataRow = dataSource.Rows[row];
				editorControl.Editor.Text = String.Empty;
				if (dataRow != null)
				{
					var trl = CreateIndexTrl(this.Trl, dataRow);
					if (trl != null)
					{
						script = this.DisplayScript(new TrlParser(trl), dataRow);
					}
				}
			}
			editorControl.Editor.Text = script;

		}

		/// <summary>
		/// Reads the foreign key whose name is Parser.Extra[0] and shows the columns of the parent
		/// key it references. The cache is invalidated so the reference row is reread.
		/// </summary>
		private void DisplayParentKeyColumns()
		{
			editorControl.Visible = false;
			this.Name = m_trl.Parser.DatabaseObject;
			string keyName = m_trl.Parser.Extra[0];
			string fkLocation = this.Trl.Location + "/REFERENCES";
			var fkTrl = new FKConstraintTrl(fkLocation, m_trl.Parser.DatabaseObject, m_trl.Parser.Schema, keyName, Trl.Connection);
			fkTrl.InvalidateCache();
			var fkTable = fkTrl.FastTable;
			if (fkTable != null && fkTable.Rows.Count > 0)
			{
				string fkKeyName, rtable, rcreator;
				{
					var locRow = fkTable.Rows[0];
					// Catalog column names differ by connection type: "DB2" uses REFTABNAME,
					// REFTABSCHEMA and REFKEYNAME, while other types use REFTBNAME, REFTBCREATOR
					// and CONSTNAME. Trailing blanks are trimmed.
					if (Connection.Type == "DB2")
					{
						rtable = locRow["REFTABNAME"].ToString().TrimEnd();
						rcreator = locRow["REFTABSCHEMA"].ToString().TrimEnd();
						fkKeyName = locRow["REFKEYNAME"].ToString().TrimEnd();
					}
					else
					{
						rtable = locRow["REFTBNAME"].ToString().TrimEnd();
						rcreator = locRow["REFTBCREATOR"].ToString().TrimEnd();
						fkKeyName = locRow["CONSTNAME"].ToString().TrimEnd();
					}
				}

				// For example, creator "S", key "PK1" and table "T" give TypeTrlPath +
				// "/S/PK1/T/COLUMNS".
				fkLocation = Connection.TypeTrlPath + "/" + rcreator + "/" + fkKeyName + "/" + rtable + "/" + "COLUMNS";
				var colsTrl = ConstraintTrl.CreateConstraintColumnsTrl(
					fkLocation, Connection, "");
				FastTable colTable = ((ShowTrl)colsTrl).FastTable;
				if (colTable != null)
				{
					this.detailGrid.DataSource = colTable;
					this.grpDetail.Text = "Parent Key [" + rcreator + "." + rtable + "." + fkKeyName + "] Columns";
					grpDetail.ShowCaption = true;
					detailGrid.Visible = true;
					grpDetail.Visible = true;
				}
			}
			else
			{
				this.detailGrid.DataSource = null;
				grpDetail.Visible = false;
			}
		}

		/// <summary>
		/// Reuses oldControl when it is already this type, otherwise builds a new one. It then
		/// rebinds it to trl and resets the cached script.
		/// </summary>
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			var control = oldControl as TableIndexViewControl;
			if (control == null)
			{
				control = new TableIndexViewControl();
			}

			control.Trl = trl;
			control.ScriptTrl = null;
			control.grid.DataSource = trl.FastTable;

			if (trl.Parser.Type == "KEYPRIMARY" ||
				trl.Parser.Type == "KEYUNIQUE" ||
				trl.Parser.Type == "KEYFOREIGN" ||
				trl.Parser.Type == "CHECK" ||
				trl.Parser.Type == "CONSTRAINT")
			{
				control.DisplayParentKeyColumns();
				control.detailGrid.GridControl.MainView = control.detailGrid.GridView;
				control.detailGrid.ColumnAutoWidth = true;
			}
			return control;
		}

		/// <summary>
		/// Copies the parent location, switches the type to INDEX and takes the index name and
		/// schema from the row. The catalog columns depend on the type: "DB2" uses
		/// INDNAME/INDSCHEMA and "DB2ZOS" uses NAME/CREATOR. Other types keep the parent's names.
		/// </summary>
		public static ITrl CreateIndexTrl(ITrl parent, FastRow row)
		{
			var parser = new TrlParser(parent.Location);
			parser.Type = "INDEX";
			if (parent.Connection.Type == "DB2")
			{
				parser.DatabaseObject = row["INDNAME"].ToString();
				parser.Schema = row["INDSCHEMA"].ToString();
			}
			else if(parent.Connection.Type == "DB2ZOS")
			{
				parser.DatabaseObject = row["NAME"].ToString();
				parser.Schema = row["CREATOR"].ToString();
			}
			parser.Extra = null;

			string location = parser.ToString();

			return new IndexTrl(location, parent.Connection);
		}

		#endregion

		#region Event Handler

		private void grid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Constraint list nodes show the parent key columns
			// instead of an index script, so no refresh is needed for them.
			if(!(null!=m_trl && 
				( m_trl.Parser.Type == "KEYPRIMARY" ||
				m_trl.Parser.Type == "KEYUNIQUE" ||
				m_trl.Parser.Type == "KEYFOREIGN" ||
				m_trl.Parser.Type == "CHECK" ||
				m_trl.Parser.Type == "CONSTRAINT")))
			{
				DisplayIndexScript(e.FocusedRowHandle);
			}
		}

		/// <summary>
		/// After a sort the focused handle may point at a different row, so the script is
		/// redisplayed for index lists.
		/// </summary>
		void GridView_EndSorting(object sender, EventArgs e)
		{
			GridView view = sender as GridView;
			if (view != null && view.FocusedRowHandle >= 0)
			{
				// Referential constraint nodes - do not need scripts.
				if (!(null != m_trl  &&
					(m_trl.Parser.Type == "KEYPRIMARY" ||
					m_trl.Parser.Type == "KEYUNIQUE" ||
					m_trl.Parser.Type == "KEYFOREIGN" ||
					m_trl.Parser.Type == "CHECK" ||
					m_trl.Parser.Type == "CONSTRAINT")))
				{
					DisplayIndexScript(view.FocusedRowHandle);
				}
			}
		}

		/// <summary>
		/// Clears the detail grid, then shows either the parent key columns or the script of the
		/// first row. An empty list passes int.MinValue so the editor ends up blank. The data
		/// source must be a FastTable.
		/// </summary>
		private void grid_DataSourceChanged(object sender, EventArgs e)
		{
			detailGrid.DataSource = null;

			if (m_trl != null)
			{
				if (m_trl.Parser.Type == "KEYPRIMARY" ||
					m_trl.Parser.Type == "KEYUNIQUE" ||
					m_trl.Parser.Type == "KEYFOREIGN" ||
					m_trl.Parser.Type == "CHECK" ||
					m_trl.Parser.Type == "CONSTRAINT")
				{
					DisplayParentKeyColumns();
					return;
				}
			}

			if (((FastTable)grid.DataSource).Count > 0)
			{
				DisplayIndexScript(0);
			}
			else
			{
				DisplayIndexScript(int.MinValue);
			}
		}

		#endregion

		#region Toolbar extender

		private void GridView_DoubleClick(object sender, ToadGridControl.GridDoubleClickArgs e)
		{
			// Opens the object linked from the current grid cell, if there is one.
			FollowObjectLink(grid, m_trl);
		}

		void GridView_MouseMove(object sender, MouseEventArgs e)
		{
			CheckObjectLink(grid, m_trl);
		}

		#endregion

		#region IExtendedSimpleExtensible Members

		public Bar Toolbar
		{
			get { return null; }
		}

		public PopupMenu PopupMenu
		{
			get { return grid.PopupMenu; }
		}

		public BarManager BarManager
		{
			get { return grid.BarManager; }
		}

		/// <summary>
		/// For example, Type "INDEX" with Extra ["X"] gives "DB2.INDEX.X"; with no Extra it gives
		/// "DB2.INDEX".
		/// </summary>
		public string InvocationPoint
		{
			get
			{
				TrlParser parser = new TrlParser((ITrl)m_trl);

				if ((parser.Extra != null) && (parser.Extra.Length > 0))
					return "DB2." + parser.Type + "." + parser.Extra[0];
				else
					return "DB2." + parser.Type;
			}
		}

		public string ModuleName
		{
			get { return "DatabaseBrowser"; }
		}

		#endregion IExtendedSimpleExtensible Members

		#region ISimpleExtensible Members

		/// <summary>
		/// Returns 0 when the main view is not a GridView or no selection array comes back.
		/// </summary>
		public int GetSelCount()
		{
			var view = grid.GridView as GridView;
			if (view != null)
			{
				int[] rows = view.GetSelectedRows();
				if (rows != null) return rows.Length;
				else return 0;
			}
			else return 0;
		}

		/// <summary>
		/// Requires m_trl to be a ShowListTrl; each selected row goes through its
		/// CreateTrlCallback, and rows for which it returns null are skipped.
		/// </summary>
		public ITrl[] GetDataTrls()
		{
			var view = grid.GridView as GridView;
			if (view != null)
			{
				int[] rows = view.GetSelectedRows();
				if (rows == null) return null;
				else
				{
					ArrayList selectedTrls = new ArrayList();
					foreach (int r in rows)
					{
						FastRow row = ToadGridControl.GetFastRow(view, r);
						ITrl trl = ((ShowListTrl)m_trl).CreateTrlCallback(m_trl, row);
						if (trl != null) selectedTrls.Add(trl);
					}
					return (ITrl[])selectedTrls.ToArray(typeof(ITrl));
				}
			}
			else return null;
		}

		#endregion ISimpleExtensible Members

		#region IContextSimpleExtensible Members

		public Control MainControl
		{
			get { return grid.GridControl; }
		}

		/// <summary>
		/// Resolves the list's own location, with Extra removed, to a new trl on the same
		/// connection.
		/// </summary>
		public ITrl GetContextTrl()
		{
			TrlParser parser = new TrlParser((ITrl)m_trl);
			parser.Extra = null;

			ITrl trl = TrlScheme.CreateTrl(parser.Trl, m_trl.Connection);
			return trl;
		}

		#endregion IContextSimpleExtensible Members

		#region Component Designer generated code

		/// <summary>
		/// The splitter collapses grpDetail, which holds both the detail grid and the script
		/// editor; the two are switched by visibility.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TableIndexViewControl));
			this.detailGrid = new ToadGridControl();
			this.editorControl = new EditorControl();
			this.grpDetail = new DevExpress.XtraEditors.GroupControl();
			this.collapsibleSplitter = new CollapsibleSplitter();
			this.grid = new ToadGridControl();
			((ISupportInitialize)(this.grpDetail)).BeginInit();
			this.grpDetail.SuspendLayout();
			this.SuspendLayout();
			// 
			// detailGrid
			// 
			this.detailGrid.AllowGridView = false;
			this.detailGrid.AllowGroup = SettingOverride.True;
			this.detailGrid.AllowOpenInReportDesigner = true;
			this.detailGrid.AllowOpenInTableBrowser = true;
			this.detailGrid.AutoValidate = AutoValidate.Disable;
			this.detailGrid.ConfirmationRowDeletion = true;
			this.detailGrid.Connection = null;
			resources.ApplyResources(this.detailGrid, "detailGrid");
			this.detailGrid.Editable = false;
			this.helpTopicProvider.SetHelpFile(this.detailGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.detailGrid, "");
			this.detailGrid.Name = "detailGrid";
			this.detailGrid.ShowContextMenu = false;
			this.detailGrid.ShowNavigatorPanelEditButtons = true;
			this.detailGrid.UseEmbeddedNavigator = false;
			// 
			// editorControl
			// 
			this.editorControl.AllowDrop = true;
			this.editorControl.AutoList = true;
			resources.ApplyResources(this.editorControl, "editorControl");
			this.editorControl.EditorForm = null;
			this.editorControl.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.editorControl, "");
			this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
			this.editorControl.HighPerformanceMode = false;
			this.editorControl.Name = "editorControl";
			this.editorControl.ReadOnly = true;
			// 
			// grpDetail
			// 
			this.grpDetail.Controls.Add(this.detailGrid);
			this.grpDetail.Controls.Add(this.editorControl);
			resources.ApplyResources(this.grpDetail, "grpDetail");
			this.helpTopicProvider.SetHelpFile(this.grpDetail, "");
			this.helpTopicProvider.SetHelpTopic(this.grpDetail, "");
			this.grpDetail.Name = "grpDetail";
			// 
			// collapsibleSplitter
			// 
			this.collapsibleSplitter.AnimationDelay = 20;
			this.collapsibleSplitter.AnimationStep = 20;
			this.collapsibleSplitter.BorderStyle3D = Border3DStyle.Flat;
			this.collapsibleSplitter.ControlToHide = this.grpDetail;
			resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
			this.collapsibleSplitter.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
			this.collapsibleSplitter.HotColor = Color.Lavender;
			this.collapsibleSplitter.Name = "collapsibleSplitter";
			this.collapsibleSplitter.TabStop = false;
			this.collapsibleSplitter.UseAnimations = false;
			this.collapsibleSplitter.VisualStyle = VisualStyles.Mozilla;
			// 
			// grid
			// 
			this.grid.AllowCardView = false;
			this.grid.AllowGroup = SettingOverride.True;
			this.grid.AllowOpenInReportDesigner = true;
			this.grid.AllowOpenInTableBrowser = true;
			this.grid.AutoValidate = AutoValidate.Disable;
			this.grid.ConfirmationRowDeletion = true;
			this.grid.Connection = null;
			resources.ApplyResources(this.grid, "grid");
			this.grid.Editable = false;
			this.helpTopicProvider.SetHelpFile(this.grid, "");
			this.helpTopicProvider.SetHelpTopic(this.grid, "");
			this.grid.Name = "grid";
			this.grid.ShowNavigatorPanelEditButtons = true;
			this.grid.UseEmbeddedNavigator = false;
			// 
			// TableIndexViewControl
			// 
			this.Controls.Add(this.grid);
			this.Controls.Add(this.collapsibleSplitter);
			this.Controls.Add(this.grpDetail);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TableIndexViewControl";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)(this.grpDetail)).EndInit();
			this.grpDetail.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
