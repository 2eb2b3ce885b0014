/*
 * Builds the create-segment editor for an ASE database: a General page with a segment name box and
 * a device combo box. Initialize fills the combo box with the devices of the database being
 * edited. GetScript checks the name first. It then returns either error comment lines or a batch
 * that switches to that database and creates the segment on the chosen device.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.SAP.SQL;
using Quest.Toad.Doe;

namespace Quest.Toad.SAP.Doe.ASE.Segment
{
	/// <summary>
	/// Editor for creating a segment.
	/// </summary>
	public sealed class SegmentEditForm : SybaseBaseDoeForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public SegmentEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Sets the localized object type label used by the base form.
			base.DatabaseType = Quest.Toad.Util.Global.GetString("Segment");
		}
		private void CheckForErrors(ScriptInfo script)
		{
			// Only a null or empty name is rejected; a name made only of spaces passes. The error
			// records the General page and the name box as where the problem lies.
			if (string.IsNullOrEmpty(teName.Text))
			{
				ScriptError error = new ScriptError(Quest.Toad.Util.Global.GetString("Missing segment name"), Quest.Toad.Util.Global.GetString("You need to enter a segment name"), doeGeneral, teName, null);
				script.Errors.Add(error);
			}
		}
		protected override void Initialize()
		{
			// Lists devices for the database named by the parser's schema, using the current
			// connection and the device query from InitSql.
			deviceCombo.Trl = new SAP.Trl.ASE.Database.DatabaseDeviceListTrl(new SAP.Trl.ASE.Database.DatabaseTrl(Trl.Connection, Trl.Parser.Schema, null, null), Connection, Quest.Toad.SAP.SQL.InitSql.DatabaseDeviceNoLogOnlySql);
		}

		#region Overriden methods

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();
			CheckForErrors(scriptInfo);
			NotificationInfo notification = new NotificationInfo(Notification.ObjectActivity.Create, Trl);
			// On any error the script holds only comment lines, so no runnable SQL is produced.
			if (scriptInfo.Errors.Count > 0)
			{
				notification.Append(Quest.Toad.Util.Global.GetString("-- Errors encountered generating script"));
				notification.Append("\n");
				notification.Append(Quest.Toad.Util.Global.GetString("-- Select items in the error list to the left"));
				scriptInfo.NotificationInfo.Add(notification);
				return scriptInfo;
			}

			AseSqlBuilder sql = new AseSqlBuilder(Trl.Connection);
			sql.Batch = true;
			// Use receives the schema as parsed, while CreateSegment receives it with brackets
			// removed; for example [pubs] becomes pubs. The device is whatever text the combo box
			// holds.
			sql.Use(Trl.Parser.Schema).CreateSegment(teName.Text, Trl.Parser.Schema.Replace("[", "").Replace("]", ""), deviceCombo.Text);

			notification.Append(sql.ToString());
			scriptInfo.NotificationInfo.Add(notification);
			return scriptInfo;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SegmentEditForm));
			this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			this.deviceCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.teName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.doeGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.deviceCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// globalImageListManager
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doeGeneral
			// 
			this.doeGeneral.Controls.Add(this.deviceCombo);
			this.doeGeneral.Controls.Add(this.teName);
			this.doeGeneral.Controls.Add(this.labelControl2);
			this.doeGeneral.Controls.Add(this.labelControl1);
			this.doeGeneral.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
			this.doeGeneral.ImageIndex = 44;
			resources.ApplyResources(this.doeGeneral, "doeGeneral");
			this.doeGeneral.Name = "doeGeneral";
			this.doeGeneral.ShowLabel = false;
			this.doeGeneral.ShowPage = true;
			// 
			// deviceCombo
			// 
			resources.ApplyResources(this.deviceCombo, "deviceCombo");
			this.helpTopicProvider.SetHelpFile(this.deviceCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.deviceCombo, "");
			this.deviceCombo.Name = "deviceCombo";
			this.deviceCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("deviceCombo.Properties.Buttons"))))});

			this.deviceCombo.Trl = null;
			// 
			// teName
			// 
			resources.ApplyResources(this.teName, "teName");
			this.helpTopicProvider.SetHelpFile(this.teName, "");
			this.helpTopicProvider.SetHelpTopic(this.teName, "");
			this.teName.Name = "teName";
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// SegmentEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doeGeneral);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "SegmentEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doeGeneral, 0);
			this.doeGeneral.ResumeLayout(false);
			this.doeGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.deviceCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private Base.Controls.TrlListComboBox deviceCombo;
		private DevExpress.XtraEditors.TextEdit teName;
	}
}
