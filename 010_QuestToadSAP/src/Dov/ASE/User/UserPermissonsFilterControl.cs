/*
 * Shows the permissions held for one user on tables, views, procedures and functions in a
 * read-only grid, with a combo box that filters the rows by object type. Assigning UserTrl runs
 * FillGrid. It creates a fresh master table and appends the rows of each of the four permission
 * sources, tagging each row with a type string. InitObjectTypeComboBox then adds a fixed list of
 * entries whose types are the same strings. The selection handler keeps only the rows whose Object
 * Type column equals the chosen entry's parser type, or all rows for the All Objects entry.
 */
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Dov.ASE.User
{
	public class UserPermissonsFilterControl : BaseUserControl
	{
		UserTrl userTrl;
		/// <summary>
		/// Master permission table in the column order set by InitFastTable. It is rebuilt on every
		/// non-null UserTrl assignment and only read by the filter handler.
		/// </summary>
		FastTable table;
		private IContainer components;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private TrlListComboBox cbObjectType;
		private DevExpress.XtraEditors.SplitterControl splitterControl1;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

		public UserPermissonsFilterControl()
		{
			InitializeComponent();
		}

		public UserTrl UserTrl
		{
			set
			{
				// Null is ignored. The grid must be filled first because InitObjectTypeComboBox
				// returns without adding entries when the grid has no DataSource.
				if (value != null)
				{
					userTrl = value;
					FillGrid();
					InitObjectTypeComboBox();
				}
			}
		}

		void InitObjectTypeComboBox()
		{
			ITrlList allTypeTrls = userTrl.Connection.TypeTrl as ITrlList;
			FastTable table = (FastTable)gridControl.DataSource;
			if (table == null)
			{
				return;
			}

			string path = userTrl.Connection.TypeTrlPath;
			string name = "CBOPTIONALL";
			string value = TrlParser.Encode("All Objects");
			BaseTrl trl = new BaseTrl(path + name + "/" + value, userTrl.Connection);
			// Index 0 is the All Objects entry, so the SelectedIndex of 0 set at the end means no
			// filtering.
			cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 610));

			path = userTrl.Connection.TypeTrlPath;
			// The names TABLE, VIEW, STOREDPROC and FUNCTION must match the tags written by the
			// four Resolve methods. Otherwise choosing the entry leaves the grid empty.
			name = "TABLE";
			value = TrlParser.Encode("Tables");
			trl = new BaseTrl(path + name + "/" + value, userTrl.Connection);
			cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 810));

			path = userTrl.Connection.TypeTrlPath;
			name = "VIEW";
			value = TrlParser.Encode("Views");
			trl = new BaseTrl(path + name + "/" + value, userTrl.Connection);
			cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 810));

			path = userTrl.Connection.TypeTrlPath;
			name = "STOREDPROC";
			value = TrlParser.Encode("Procedures");
			trl = new BaseTrl(path + name + "/" + value, userTrl.Connection);
			cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 96));

            path = userTrl.Connection.TypeTrlPath;
            name = "FUNCTION";
            value = TrlParser.Encode("Functions");
            trl = new BaseTrl(path + name + "/" + value, userTrl.Connection);
            cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 87));

			cbObjectType.SelectedIndex = 0;
		}


		void FillGrid()
		{
			// InitFastTable must come first: it replaces the table field, and the Resolve methods
			// append to whatever table the field holds.
			InitFastTable();

            // Resolve table permissions
            ResolveTablePermissionsTable(userTrl);

			// Resolve view permissions
			ResolveViewPermissionsTable(userTrl);
			
			// Resolve procecdure permissions
			ResolveProcedurePermissionsTable(userTrl);

            // Resolve function permissions
            ResolveFunctionPermissionsTable(userTrl);

			// Rows appear grouped as tables, views, procedures, then functions, the order of the
			// calls above.
			gridControl.DataSource = table.Copy();
		}

        private void ResolveTablePermissionsTable(UserTrl userTrl)
        {
            // Each permission source is cast to BaseSqlTrl to reach its result rows. Its columns
            // are read by the names grantee, object_name, owner, action, protecttype, grantor and
            // column.
            FastTable fastTable = ((Quest.Toad.Trl.BaseSqlTrl)userTrl.TablePermissions).FastTable;
            foreach (FastRow row in fastTable.Rows)
            {
                // The values must follow the column order set by InitFastTable. The eighth value,
                // TABLE, fills the Object Type column that the filter compares.
                table.Rows.Add(new object[] { row["grantee"], row["object_name"], row["owner"], row["action"], row["protecttype"], row["grantor"], row["column"], "TABLE" });
            }
        }

		private void ResolveViewPermissionsTable(UserTrl userTrl)
        {
            FastTable fastTable = ((Quest.Toad.Trl.BaseSqlTrl)userTrl.ViewPermissions).FastTable;
			foreach (FastRow row in fastTable.Rows)
			{
				// Same layout as the table rows, tagged VIEW so the Views entry selects them.
				table.Rows.Add(new object[] { row["grantee"], row["object_name"], row["owner"], row["action"], row["protecttype"], row["grantor"], row["column"], "VIEW" });
			}
		}

		private void ResolveProcedurePermissionsTable(UserTrl userTrl)
        {
            FastTable fastTable = ((Quest.Toad.Trl.BaseSqlTrl)userTrl.ProcedurePermissions).FastTable;
			foreach (FastRow row in fastTable.Rows)
			{
				// Procedure rows are tagged STOREDPROC, the type of the Procedures combo entry.
				table.Rows.Add(new object[] { row["grantee"], row["object_name"], row["owner"], row["action"], row["protecttype"], row["grantor"], row["column"], "STOREDPROC" });
			}
		}


        private void ResolveFunctionPermissionsTable(UserTrl userTrl)
        {
            FastTable fastTable = ((Quest.Toad.Trl.BaseSqlTrl)userTrl.FunctionPermissions).FastTable;
            foreach (FastRow row in fastTable.Rows)
            {
                // Function rows are tagged FUNCTION, the type of the Functions combo entry.
                table.Rows.Add(new object[] { row["grantee"], row["object_name"], row["owner"], row["action"], row["protecttype"], row["grantor"], row["column"], "FUNCTION" });
            }
        }

		private void InitFastTable()
		{
			// A new table, so a later UserTrl assignment does not add to rows from an earlier
			// user.
			table = new FastTable();
            table.Columns.Add("Grantee");
            table.Columns.Add("Object Name");
            table.Columns.Add("Owner");
            table.Columns.Add("Action");
            table.Columns.Add("Protect Type");
            table.Columns.Add("Grantor");
            table.Columns.Add("Column");
            table.Columns.Add("Object Type");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			panelControl1 = new DevExpress.XtraEditors.PanelControl();
			cbObjectType = new TrlListComboBox();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			gridControl = new DevExpress.XtraGrid.GridControl();
			gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
			panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)cbObjectType.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridControl).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
			SuspendLayout();
			// 
			// panelControl1
			// 
			panelControl1.Controls.Add(cbObjectType);
			panelControl1.Controls.Add(labelControl1);
			panelControl1.Dock = DockStyle.Top;
			helpTopicProvider.SetHelpFile(panelControl1, "");
			helpTopicProvider.SetHelpTopic(panelControl1, "");
			panelControl1.Location = new Point(0, 0);
			panelControl1.Name = "panelControl1";
			panelControl1.Size = new Size(379, 26);
			panelControl1.TabIndex = 0;
			// 
			// cbObjectType
			// 
			helpTopicProvider.SetHelpFile(cbObjectType, "");
			helpTopicProvider.SetHelpTopic(cbObjectType, "");
			cbObjectType.Location = new Point(101, 3);
			cbObjectType.Name = "cbObjectType";
			cbObjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cbObjectType.Size = new Size(273, 20);
			cbObjectType.TabIndex = 1;
			cbObjectType.Trl = null;
			cbObjectType.TrlWithOwner = null;
			cbObjectType.SelectedIndexChanged += cbObjectType_SelectedIndexChanged;
			// 
			// labelControl1
			// 
			helpTopicProvider.SetHelpFile(labelControl1, "");
			helpTopicProvider.SetHelpTopic(labelControl1, "");
			labelControl1.Location = new Point(5, 5);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size(90, 13);
			labelControl1.TabIndex = 0;
			labelControl1.Text = "Object Type Filter:";
			// 
			// splitterControl1
			// 
			splitterControl1.Cursor = Cursors.HSplit;
			splitterControl1.Dock = DockStyle.Top;
			helpTopicProvider.SetHelpFile(splitterControl1, "");
			helpTopicProvider.SetHelpTopic(splitterControl1, "");
			splitterControl1.Location = new Point(0, 26);
			splitterControl1.Name = "splitterControl1";
			splitterControl1.Size = new Size(379, 5);
			splitterControl1.TabIndex = 1;
			splitterControl1.TabStop = false;
			// 
			// gridControl
			// 
			gridControl.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(gridControl, "");
			helpTopicProvider.SetHelpTopic(gridControl, "");
			gridControl.Location = new Point(0, 31);
			gridControl.MainView = gridView1;
			gridControl.Name = "gridControl";
			gridControl.Size = new Size(379, 190);
			gridControl.TabIndex = 2;
			gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
			// 
			// gridView1
			// 
			gridView1.GridControl = gridControl;
			gridView1.Name = "gridView1";
			gridView1.OptionsBehavior.Editable = false;
			gridView1.OptionsView.ShowGroupPanel = false;
			gridView1.OptionsView.ShowIndicator = false;
			// 
			// UserPermissonsFilterControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(gridControl);
			Controls.Add(splitterControl1);
			Controls.Add(panelControl1);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "UserPermissonsFilterControl";
			Size = new Size(379, 221);
			((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
			panelControl1.ResumeLayout(false);
			panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)cbObjectType.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)gridControl).EndInit();
			((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
			ResumeLayout(false);
		}

		private void cbObjectType_SelectedIndexChanged(object sender, EventArgs e)
		{
			ITrl ITrl = cbObjectType.SelectedTrl;
			// A null selection or the All Objects entry restores every row of the master table.
			if (ITrl == null || ITrl.Parser.Type.Equals("CBOPTIONALL"))
			{
				gridControl.DataSource = table.Copy();
				return;
			}
			string objectType = ITrl.Parser.Type;
			FastTable table1 = this.table.Clone();
			foreach (FastRow row in this.table.Rows)
			{
                // Example: choosing Views, whose type is VIEW, keeps only rows tagged VIEW by
                // ResolveViewPermissionsTable. Rows are added to table1, so the master table is
                // never changed.
                string type = row["Object Type"].ToString();
				if (type.Equals(objectType))
				{
					table1.AddRow(row.ItemArray);
				}
			}

			gridControl.DataSource = table1;
		}
	}
}
