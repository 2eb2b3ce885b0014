/*
 * A dialog for creating a table type: the user picks a schema, enters a name and defines columns,
 * and the form turns them into SQL. The constructor builds the designer controls and then docks a
 * separately created columns editor into the panel. Initialize gives that editor the form's Trl
 * and fills the schema list from the connection. GetScript validates the input first and returns
 * either error notices or the SQL from SAPHanaSqlBuilder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.SAPHana.DataType
{
	public class TTEditForm : SAPHanaBaseDoeForm
	{
		private System.ComponentModel.IContainer components=null;
		private DoePageControl doePageControl1;
		private Quest.Toad.SAPHana.Controls.TrlListComboBox cbeSchemas;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.TextEdit teName;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DoePageControl doePageControl2;
		/// <summary>
		/// Created at field initialisation rather than in InitializeComponent, so
		/// InitializeColumnControl has to add it to the panel by hand.
		/// </summary>
		private ColumnsControl columnsControl = new ColumnsControl();

		public TTEditForm()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because panelControl1 only exists after that call.
			InitializeColumnControl();
			DatabaseType = "Table Type";
		}

		private void InitializeColumnControl()
		{
			helpTopicProvider.SetHelpFile(columnsControl, "");
			helpTopicProvider.SetHelpTopic(columnsControl, "");
			columnsControl.Location = new Point(108, 56);
			columnsControl.Name = "columnsControl";
			columnsControl.Size = new Size(277, 202);
			columnsControl.TabIndex = 0;
			// Fill docking makes the panel's size win over the location and size set above.
			columnsControl.Dock = DockStyle.Fill;
			panelControl1.Controls.Add(columnsControl);

		}
		protected override void Initialize()
		{
			base.Initialize();

			//This needs to take place before the user starts interacting with the page.
			columnsControl.Trl = Trl;

			// The schema list is built from the live connection, and the parser's schema is
			// preselected.
			cbeSchemas.Trl = new Quest.Toad.SAPHana.Trl.SAPHana.Scheme.SchemaListTrl(Connection);
			cbeSchemas.SelectItemByName(Trl.Parser.Schema);

		}
		private void CheckForErrors(ScriptInfo script)
		{
			// Each error carries the page and the control to focus, so picking it in the error
			// list can lead the user to the field.
			if (string.IsNullOrEmpty(teName.Text))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing table type name"), Global.GetString("You need to enter a table type name"),
					doePageControl1, teName, null);
				script.Errors.Add(scriptError);
			}

			if (columnsControl.Columns.Count <= 0)
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing columns"), Global.GetString("You need to enter table columns"),
					doePageControl1, null, "Columns");
				script.Errors.Add(scriptError);
			}
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);
			NotificationInfo notificationLine = new NotificationInfo(Toad.Notification.ObjectActivity.CreateObject, Trl);
			// When any check fails, the script holds only comment notices, and the SQL builder is
			// never run.
			if (script.Errors.Count > 0)
			{
				notificationLine.Append(Global.GetString("-- Errors encountered generating script"));
				notificationLine.Append("\n");
				notificationLine.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(notificationLine);
				return script;
			}

			SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(Connection);
			builder.CreateTableType(cbeSchemas.SelectedTrl.Name, teName.Text, columnsControl.Columns);
			notificationLine.Append(builder.ToString());
			script.NotificationInfo.Add(notificationLine);
			return script;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.doePageControl1 = new Quest.Toad.Doe.Base.DoePageControl();
			this.doePageControl2 = new Quest.Toad.Doe.Base.DoePageControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.teName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.cbeSchemas = new Quest.Toad.SAPHana.Controls.TrlListComboBox();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.doePageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeSchemas.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// globalImageListManager
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doePageControl1
			// 
			this.doePageControl1.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
			this.doePageControl1.ImageIndex = 44;
			this.doePageControl1.Location = new System.Drawing.Point(0, 0);
			this.doePageControl1.Name = "doePageControl1";
			this.doePageControl1.ShowLabel = false;
			this.doePageControl1.ShowPage = true;
			this.doePageControl1.Size = new System.Drawing.Size(200, 100);
			this.doePageControl1.TabIndex = 0;
			this.doePageControl1.Text = "General";
			// 
			// doePageControl2
			// 
			this.doePageControl2.Controls.Add(this.panelControl1);
			this.doePageControl2.Controls.Add(this.teName);
			this.doePageControl2.Controls.Add(this.labelControl2);
			this.doePageControl2.Controls.Add(this.cbeSchemas);
			this.doePageControl2.Controls.Add(this.labelControl1);
			this.doePageControl2.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl2, "");
			this.doePageControl2.ImageIndex = 44;
			this.doePageControl2.Location = new System.Drawing.Point(144, 31);
			this.doePageControl2.Name = "doePageControl2";
			this.doePageControl2.ShowLabel = false;
			this.doePageControl2.ShowPage = true;
			this.doePageControl2.Size = new System.Drawing.Size(480, 365);
			this.doePageControl2.TabIndex = 0;
			this.doePageControl2.Text = "General";
			// 
			// panelControl1
			// 
			this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Location = new System.Drawing.Point(4, 52);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(473, 310);
			this.panelControl1.TabIndex = 4;
			// 
			// teName
			// 
			this.teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.teName, "");
			this.helpTopicProvider.SetHelpTopic(this.teName, "");
			this.teName.Location = new System.Drawing.Point(51, 26);
			this.teName.Name = "teName";
			this.teName.Size = new System.Drawing.Size(426, 20);
			this.teName.TabIndex = 3;
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			this.labelControl2.Location = new System.Drawing.Point(4, 29);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(31, 13);
			this.labelControl2.TabIndex = 2;
			this.labelControl2.Text = "Name:";
			// 
			// cbeSchemas
			// 
			this.cbeSchemas.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.cbeSchemas, "");
			this.helpTopicProvider.SetHelpTopic(this.cbeSchemas, "");
			this.cbeSchemas.Location = new System.Drawing.Point(51, 3);
			this.cbeSchemas.Name = "cbeSchemas";
			this.cbeSchemas.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbeSchemas.Size = new System.Drawing.Size(426, 20);
			this.cbeSchemas.TabIndex = 1;
			this.cbeSchemas.Trl = null;
			this.cbeSchemas.TrlWithOwner = null;
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			this.labelControl1.Location = new System.Drawing.Point(3, 6);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(41, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Schema:";
			// 
			// TTEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 429);
			this.Controls.Add(this.doePageControl2);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "TTEditForm";
			this.Pages.AddRange(new DoePageControl[] {
            this.doePageControl2});
			this.ShowSqlPage = true;
			this.Text = "Create Table Type";
			this.Controls.SetChildIndex(this.doePageControl2, 0);
			this.doePageControl2.ResumeLayout(false);
			this.doePageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeSchemas.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
