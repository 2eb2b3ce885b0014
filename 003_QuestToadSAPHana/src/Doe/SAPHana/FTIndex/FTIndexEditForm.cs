/*
 * Provides an editor form for a fulltext index, with a read-only name page and an options property
 * grid. Initialize shows the name and puts an IndexProperties object, built in create mode, into
 * the grid. GetScript later reads that same object back from the grid, so Initialize must run
 * before it. GetScript passes the object to the SQL builder's alter method and returns the result
 * as one notification in a ScriptInfo.
 */
using DevExpress.XtraEditors;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe.Components;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
	public class FTIndexEditForm : SAPHanaBaseDoeForm
	{
		private IContainer components;

		private DoePageControl doePageGeneral;

		private TextEdit teName;

		private LabelControl labelControl1;

		private DoePageControl doePageOptions;

		private LivePropertyGrid lpgOptions;

		public FTIndexEditForm()
		{
			InitializeComponent();
			base.DatabaseType = "Fulltext index";
		}

		protected override void Initialize()
		{
			teName.Text = Trl.Name;
			// The grid edits this object, and GetScript casts SelectedObject back to
			// IndexProperties.
			lpgOptions.SelectedObject = new IndexProperties(Trl, EnumActionType.Create);
		}

		protected override bool HandleType(ITrl trl)
		{
			// Accepting only FTIndexTrl is what makes the cast of Trl in GetScript hold.
			return trl is FTIndexTrl;
		}

		private void CheckForErrors(ScriptInfo script)
		{
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();
			CheckForErrors(scriptInfo);
			// When any error is recorded, only the error notice is returned and no SQL is built.
			if (scriptInfo.Errors.Count > 0)
			{
				NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.None, Trl);
				notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
				notificationInfo.Append("\n");
				notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
				scriptInfo.NotificationInfo.Add(notificationInfo);
				return scriptInfo;
			}
			IndexProperties indexProperties = (IndexProperties)lpgOptions.SelectedObject;
			NotificationInfo notificationInfo2 = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Alter, Trl);
			SAPHanaSqlBuilder sAPHanaSqlBuilder = new SAPHanaSqlBuilder(base.Connection);
			sAPHanaSqlBuilder.AlterFullTextIndex((FTIndexTrl)Trl, indexProperties);
			notificationInfo2.Append(sAPHanaSqlBuilder.ToString());
			scriptInfo.NotificationInfo.Add(notificationInfo2);
			return scriptInfo;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.doePageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doePageOptions = new Quest.Toad.Doe.Base.DoePageControl();
            this.lpgOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.globalImageListManager)).BeginInit();
            this.globalImageListManager.SuspendLayout();
            this.doePageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            this.doePageOptions.SuspendLayout();
            base.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageGeneral
            // 
            this.doePageGeneral.Controls.Add(this.teName);
            this.doePageGeneral.Controls.Add(this.labelControl1);
            this.doePageGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageGeneral, "");
            this.doePageGeneral.ImageIndex = 44;
            this.doePageGeneral.Location = new System.Drawing.Point(144, 31);
            this.doePageGeneral.Name = "doePageGeneral";
            this.doePageGeneral.ShowLabel = false;
            this.doePageGeneral.ShowPage = true;
            this.doePageGeneral.Size = new System.Drawing.Size(480, 365);
            this.doePageGeneral.TabIndex = 0;
            this.doePageGeneral.Text = "General";
            // 
            // teName
            // 
            this.teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teName.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Location = new System.Drawing.Point(41, 3);
            this.teName.Name = "teName";
            this.teName.Properties.ReadOnly = true;
            this.teName.Size = new System.Drawing.Size(436, 20);
            this.teName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(4, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(31, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Name:";
            // 
            // doePageOptions
            // 
            this.doePageOptions.Controls.Add(this.lpgOptions);
            this.doePageOptions.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageOptions, "");
            this.doePageOptions.ImageIndex = 44;
            this.doePageOptions.Location = new System.Drawing.Point(144, 31);
            this.doePageOptions.Name = "doePageOptions";
            this.doePageOptions.ShowLabel = false;
            this.doePageOptions.ShowPage = true;
            this.doePageOptions.Size = new System.Drawing.Size(480, 365);
            this.doePageOptions.TabIndex = 0;
            this.doePageOptions.Text = "Options";
            // 
            // lpgOptions
            // 
            this.lpgOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.lpgOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.lpgOptions, "");
            this.lpgOptions.Location = new System.Drawing.Point(0, 0);
            this.lpgOptions.Name = "lpgOptions";
            this.lpgOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.lpgOptions.Size = new System.Drawing.Size(480, 365);
            this.lpgOptions.TabIndex = 0;
            // 
            // FTIndexEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageOptions);
            this.Controls.Add(this.doePageGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "FTIndexEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageGeneral,
            this.doePageOptions});
            this.ShowSqlPage = true;
            this.Text = "FTIndexForm";
            this.Controls.SetChildIndex(this.doePageGeneral, 0);
            this.Controls.SetChildIndex(this.doePageOptions, 0);
            ((System.ComponentModel.ISupportInitialize)(this.globalImageListManager)).EndInit();
            this.globalImageListManager.ResumeLayout(false);
            this.doePageGeneral.ResumeLayout(false);
            this.doePageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            this.doePageOptions.ResumeLayout(false);
            base.ResumeLayout(false);

		}
	}
}
