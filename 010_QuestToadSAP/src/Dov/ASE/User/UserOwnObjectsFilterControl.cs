/*
 * Lists the database objects owned by one user in a read-only grid, with a combo box that narrows
 * the list to one object type. Assigning UserTrl first builds the master table in FillGrid, which
 * puts a copy on the grid. InitObjectTypeComboBox then fills the combo with only the types found
 * in that grid data. Changing the selection rebuilds the grid's source from the master table,
 * either whole or only the rows of the chosen type.
 */
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Dov.ASE.User
{
	public class UserOwnObjectsFilterControl : BaseUserControl
	{
		UserTrl userTrl;
		/// <summary>
		/// Master list of owned objects, with name and type columns; the filter handler only reads
		/// it, so every selection starts again from the full set.
		/// </summary>
		FastTable table;
		private IContainer components;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private TrlListComboBox cbObjectType;
		private DevExpress.XtraEditors.SplitterControl splitterControl1;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

		public UserOwnObjectsFilterControl()
		{
			InitializeComponent();
		}

		public UserTrl UserTrl
		{
			set
			{
				// A null value is ignored and the previous grid stays. FillGrid must run before
				// InitObjectTypeComboBox, because that method reads the grid's DataSource and
				// returns early when it is null.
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
			// The "All Objects" entry is always added first, so SelectedIndex 0 below means no
			// filter. The handler recognises it by the CBOPTIONALL type.
			string name = "CBOPTIONALL";
			string value = TrlParser.Encode("All Objects");
			BaseTrl trl = new BaseTrl(path + name + "/" + value, userTrl.Connection);
			cbObjectType.Properties.Items.Clear();
			cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 610));

			// Example: rows typed TABLE, TABLE, VIEW add one TABLE entry and one VIEW entry, in
			// order of first appearance, because an entry whose type is already in the combo is
			// skipped.
			foreach (FastRow row in table.Rows)
			{
				string t = row["type"].ToString();
				bool added = false;
				ITrl tp = null;
				foreach (ITrl tr in allTypeTrls.GetTrls())
				{
					string ty = tr.Parser.Type;
					if (t.Equals(ty))
					{
						foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem cr in cbObjectType.Properties.Items)
						{
							tp = (ITrl)cr.Value;
							string tx = tp.Parser.Type;
							if (t.Equals(tx))
							{
								added = true;
								break;
							}
						}
						if (!added)
						{
							cbObjectType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(tr.Name, tr, tr.ImageIndex()));
						}
					}
				}
			}

			cbObjectType.SelectedIndex = 0;
		}


		void FillGrid()
		{

			table = new FastTable();
			table.Columns.Add("name");
			table.Columns.Add("type");
			string user = userTrl.Name;
			string schema = userTrl.Connection.CurrentSchema(userTrl.Connection.Db());
			schema = schema.Replace("[", "").Replace("]", "");
			SybaseTrlParser sybaseTrlParser = new SybaseTrlParser(userTrl);
			DatabaseTrl databaseTrl = new DatabaseTrl(userTrl.Connection, sybaseTrlParser.Schema, null, sybaseTrlParser.Owner);
			// Objects are the children of each database-level node other than SybaseShowTrl. An
			// object's owner is the first Extra element, or empty when there is none, so such
			// objects never match the user's name.
			foreach (ITrl trl in databaseTrl.GetTrls().Where(w => !(w is SybaseShowTrl)))
			{
				List<ITrl> trls = trl.GetTrls();
				foreach (ITrl trl1 in trls)
				{
					string owner = trl1.Parser.Extra != null && trl1.Parser.Extra.Length >= 1 ? trl1.Parser.Extra[0] : string.Empty;
					if (user.Equals(owner))
					{
						table.AddRow(new object[] { trl1.Name, trl1.Parser.Type });
					}
				}
			}
			
			gridControl.DataSource = table.Copy();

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
			// UserOwnObjectsFilterControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(gridControl);
			Controls.Add(splitterControl1);
			Controls.Add(panelControl1);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "UserOwnObjectsFilterControl";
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
			// A null selection or the All Objects entry shows the whole master table again.
			if (ITrl == null || ITrl.Parser.Type.Equals("CBOPTIONALL"))
			{
				gridControl.DataSource = table.Copy();
				return;
			}

			string objectType = ITrl.Parser.Type;
			// Rows are copied into table1 only when their type column equals the selected entry's
			// parser type. This leaves the master table unchanged.
			FastTable table1 = this.table.Clone();
			foreach (FastRow row in this.table.Rows)
			{
				string type = row["type"].ToString();
				if (type.Equals(objectType))
				{
					table1.AddRow(row.ItemArray);
				}
			}

			gridControl.DataSource = table1;
		}
	}
}
