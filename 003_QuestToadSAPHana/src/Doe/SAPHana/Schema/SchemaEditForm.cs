/*
 * Form for entering a new schema, with a name box and a user combo on a single General page.
 * Initialize fills the combo with users from the form's connection and preselects the connected
 * user. GetScript validates the name first. If that fails, it returns a notification holding only
 * comment lines that point to the error list. Otherwise it returns a notification holding the text
 * of a SAPHanaSqlBuilder after CreateSchema has run with the chosen name and user.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.SQL;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Schema
{
    public class SchemaEditForm : SAPHanaBaseDoeForm
	{
		private System.ComponentModel.IContainer components = null;
		private Quest.Toad.Doe.Base.DoePageControl doePageGeneral;
		private DevExpress.XtraEditors.TextEdit teName;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private Quest.Toad.SAPHana.Controls.TrlListComboBox cbeUsers;
        private DevExpress.XtraEditors.LabelControl labelControl2;

		public SchemaEditForm()
		{
			InitializeComponent();

            this.DatabaseType = "Schema";
		}

        protected override void Initialize()
        {
            // The combo draws its items from a UserListTrl over the current connection, so
            // Connection must already be set when Initialize runs.
            cbeUsers.Trl = new UserListTrl(this.Connection);
            // The login name is upper-cased before the lookup, so a connection as "dev" looks for
            // an item named DEV.
            cbeUsers.SelectItemByName(this.Connection.ConnectOptions.UserName.ToUpper());
        }

        private void CheckForErrors(ScriptInfo script)
        {
            // Only emptiness is checked. The error carries the General page and the name box so it
            // can be tied back to that control.
            if (string.IsNullOrEmpty(this.teName.Text))
            {
                ScriptError err = new ScriptError(Global.GetString("Missing schema name"), Global.GetString("You need to enter a schema name"), doePageGeneral, teName);
                script.Errors.Add(err);
            }
            return;
        }

        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();
            CheckForErrors(script);
            var ni = new NotificationInfo(ObjectActivity.Add, this.Trl);
            // When any error is present, no SQL is built, and the notification holds only the two
            // comment lines.
            if (script.Errors.Count > 0)
            {
                ni.Append(Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(ni);
                return script;
            }
            else
            {

                string strName = teName.Text;
                // SelectedTrl is read without a null check, so a user must be selected when the
                // name is valid.
                string strUser = cbeUsers.SelectedTrl.Name;

                SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(this.Connection);

                // The return value is not used. The script text comes from builder.ToString() on
                // the next step.
                builder.CreateSchema(strName,strUser);

                ni.Append(builder.ToString());
                script.NotificationInfo.Add(ni);
                return script;
            }
        }

		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called with
			// disposing false.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.doePageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbeUsers = new Quest.Toad.SAPHana.Controls.TrlListComboBox();
            this.doePageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageGeneral
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            this.doePageGeneral.Controls.Add(this.cbeUsers);
            this.doePageGeneral.Controls.Add(this.labelControl2);
            this.doePageGeneral.Controls.Add(this.teName);
            this.doePageGeneral.Controls.Add(this.labelControl1);
            this.doePageGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageGeneral, "");
            this.doePageGeneral.ImageIndex = 44;
            this.doePageGeneral.Location = new System.Drawing.Point(146, 31);
            this.doePageGeneral.Name = "doePageGeneral";
            this.doePageGeneral.ShowLabel = false;
            this.doePageGeneral.ShowPage = true;
            this.doePageGeneral.Size = new System.Drawing.Size(478, 365);
            this.doePageGeneral.TabIndex = 0;
            this.doePageGeneral.Text = "General";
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
            // teName
            // 
            this.teName.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Location = new System.Drawing.Point(52, 3);
            this.teName.Name = "teName";
            this.teName.Size = new System.Drawing.Size(423, 20);
            this.teName.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(4, 28);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(26, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "User:";
            // 
            // cbeUsers
            // 
            this.cbeUsers.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.cbeUsers, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeUsers, "");
            this.cbeUsers.Location = new System.Drawing.Point(52, 25);
            this.cbeUsers.Name = "cbeUsers";
            this.cbeUsers.Properties.Buttons.AddRange(new[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeUsers.Size = new System.Drawing.Size(423, 20);
            this.cbeUsers.TabIndex = 3;
            // 
            // SchemaEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "SchemaEditForm";
            this.Pages.AddRange(new[] {this.doePageGeneral});
            this.ShowSqlPage = true;
            this.Text = "SchemaEditForm";
            this.Controls.SetChildIndex(this.doePageGeneral, 0);
            this.doePageGeneral.ResumeLayout(false);
            this.doePageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
