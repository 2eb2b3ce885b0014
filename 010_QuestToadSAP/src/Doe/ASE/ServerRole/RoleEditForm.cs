/*
 * Creates or alters a server role: it checks the name and password input, shows the logins in a
 * grid with checkboxes, and turns the form state into an ASE SQL script. Initialize fills the
 * controls from the role being altered, or unlocks them for a new role, and then builds the login
 * grid. When altering, it records the role's current members in _currentMembers. GetScript runs
 * CheckForErrors first and returns only error notes if any were found. Otherwise it writes
 * create-and-grant statements for a new role. For an existing role it writes password, lock and
 * membership changes, with grants and revokes worked out against the members recorded by
 * Initialize.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Quest.Toad.Doe;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Trl.ASE.ServerRole;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Trl;
using System.Collections.Generic;
using Quest.Toad.Util;


namespace Quest.Toad.SAP.Doe.ASE.ServerRole
{
    public sealed class RoleEditForm : SybaseBaseDoeForm
    {
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.PanelControl PasswordPanel;
        private DevExpress.XtraEditors.TextEdit roleEdit;
        private Quest.Toad.Controls.ToadLabel toadLabel1;
        private DevExpress.XtraEditors.CheckEdit cePassword;
        private DevExpress.XtraEditors.TextEdit confirmPasswordEdit;
        private Quest.Toad.Controls.ToadLabel toadLabel3;
        private DevExpress.XtraEditors.TextEdit passwordEdit;
        private Quest.Toad.Controls.ToadLabel toadLabel2;

        private DoePageControl doeMembership;
        private Quest.Toad.SAP.Controls.BaseGridControl loginGrid;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl optionsPanel;
        private DevExpress.XtraEditors.CheckEdit ceLocked;
        private Quest.Toad.Controls.ToadLabel lblPasswordExists;
        /// <summary>
        /// Names of logins that already belong to the role, filled only in alter mode by
        /// Initialize. GetScript compares grid rows against this list to decide grants and revokes.
        /// In create mode it stays empty.
        /// </summary>
        private readonly System.Collections.ArrayList _currentMembers = new System.Collections.ArrayList();

        public RoleEditForm()
        {
            InitializeComponent();

            DatabaseType = Global.GetString("Role");
            // Limits grid editing to the checkbox column; see GridView_ShowingEditor.
            loginGrid.GridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(GridView_ShowingEditor);
        }

        private void CheckForErrors(ScriptInfo script)
        {
            // Falls back to false when Trl is not a ServerRoleTrl, so both blank-password checks
            // below then apply.
            bool hasPwd =  Trl is ServerRoleTrl ? ((ServerRoleTrl) Trl).HasPassword : false;
            
            if (string.IsNullOrEmpty(roleEdit.Text))
            {
                var error = new ScriptError(Global.GetString("Missing Role Name"),
                    Global.GetString("You need to enter a role name"), doeGeneral, roleEdit);
                script.Errors.Add(error);
            }

            // string.Equals here is an ordinal, case-sensitive comparison. The mismatch check runs
            // whether or not the role already has a password.
            if (cePassword.Checked && !passwordEdit.Text.Equals(confirmPasswordEdit.Text))
            {
                var error = new ScriptError(Global.GetString("Role passwords do not match"),
                    Global.GetString("You need to confirm the role password."), doeGeneral,
                    passwordEdit);
                script.Errors.Add(error);
            }

            // The blank checks are skipped when the role already has a password, so for such a
            // role only a mismatch is reported.
            if (!hasPwd && cePassword.Checked && String.IsNullOrEmpty(passwordEdit.Text))
            {
                var error = new ScriptError(Global.GetString("Wrong Password"),
                                Global.GetString("Password field cannot be blank"), doeGeneral,
                                passwordEdit);
                script.Errors.Add(error);
            }


            if (!hasPwd && cePassword.Checked && String.IsNullOrEmpty(confirmPasswordEdit.Text))
            {
                var error = new ScriptError(Global.GetString("Wrong password"),
                                Global.GetString("Confirm Password field cannot be blank"), doeGeneral,
                                confirmPasswordEdit);
                script.Errors.Add(error);
            }
        }

        protected override bool HandleType(ITrl trl)
        {
            // Restricts this form to ServerRoleTrl objects.
            return (trl is ServerRoleTrl);
        }

        protected override void Initialize()
        {

            if (IsAlter)
            {
                //read the server role data from class
                roleEdit.Text = Trl.Name;
                // The name cannot be edited when altering, so roleEdit.Text stays equal to
                // Trl.Name in the grant and revoke statements built later.
                roleEdit.Enabled = false;
                cePassword.Text = Global.GetString("Change role password");

                //grab list of current members
                var f = (SybaseShowTrl)ServerRoleMembersTab.CreateTrl((ServerRoleTrl)Trl, Connection);
                var ds = f.FastTable;
                foreach (Quest.FastData.FastRow dr in ds.Rows)
                {
                    _currentMembers.Add(dr[0].ToString());
                }

                optionsPanel.Visible = true;
                ceLocked.Checked = ((ServerRoleTrl)Trl).Locked;

                lblPasswordExists.Visible = ((ServerRoleTrl)Trl).HasPassword;

            }
            else
            {
                roleEdit.Enabled = passwordEdit.Enabled = cePassword.Enabled = true;
                // In create mode the password fields follow the checkbox state, as
                // cePassword_CheckedChanged also does.
                PasswordPanel.Enabled = cePassword.Checked;
                
            }

            // Column 0 is the boolean checkbox, then Name and Type. GetScript reads row[0] and
            // row[1] by position, so this order must stay.
            var fastTable = new Quest.FastData.FastTable();
            fastTable.Columns.Add("", typeof(bool));
            fastTable.Columns[0].ColumnName = "select";
            fastTable.Columns.Add("Name", typeof(string));
            fastTable.Columns.Add("Type", typeof(string));

            var roles = new LoginListTrl(Trl.Connection);

           
            foreach (var trl in roles.GetTrls())
            {
                // Example: current members {a} and logins a, b give rows (true, a) and (false, b).
                // With no members every row starts unchecked.
                if (IsAlter && _currentMembers.Count > 0)
                {
                    fastTable.AddRowAccepted(new object[]
                    {
                        _currentMembers.Contains(trl.Name), trl.Name, Global.GetString("Login")
                    });
                }
                else
                {
                    fastTable.AddRowAccepted(new object[] { false, trl.Name, 
                        Global.GetString("Login") });
                }
                
            }

            loginGrid.DataSource = fastTable;
            loginGrid.GridView.BestFitColumns();
            // Editing is switched on only after the data is bound; the designer leaves it off.
            loginGrid.Editable = true;
        }

        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();

            //errors
            CheckForErrors(script);

            var notificationInfo = new NotificationInfo(Notification.ObjectActivity.Unknown, Trl);
            // On any validation error the script carries only the error notes and no SQL.
            if (script.Errors.Count > 0)
            {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notificationInfo);
                return script;
            }

            var sqlBuilder = new AseSqlBuilder(Trl.Connection) { Batch = true };
            bool hasChanges = false;
           
            // The script always starts by switching to the master database.
            sqlBuilder.Use("master");
            if (IsCreate)
            {
                // When the password box is unchecked, an empty string is passed as the password.
                sqlBuilder.CreateRole(roleEdit.Text, cePassword.Checked ? passwordEdit.Text : string.Empty);
                var rows = (Quest.FastData.FastTable)loginGrid.DataSource;
                foreach (Quest.FastData.FastRow row in rows.Rows)
                {
                    //row[0] -> the column containing the checkbox
                    bool bVal;
                    // The cell's text is parsed. "True" or "False" parse, and anything else leaves
                    // bVal false, so that row is skipped.
                    bool.TryParse(row[0].ToString(), out bVal);
                    if(bVal)     
                        sqlBuilder.AppendLine(string.Format("grant role {0} to {1}", roleEdit.Text, row[1])).
                            AppendLine(Connection.BatchTerminator);
                }

            }
            else if (IsAlter)
            {
                if (cePassword.Checked)
                {
                    // Sends the new password together with whether the role already has one.
                    sqlBuilder.ChangeRolePassword(Trl.Name, passwordEdit.Text, ((ServerRoleTrl)Trl).HasPassword);
                    hasChanges = true;
                }
                // A lock statement is written only when the checkbox differs from the role's
                // current state.
                if (ceLocked.Checked != ((ServerRoleTrl)Trl).Locked)
                {
                    sqlBuilder.AlterRole(Trl.Name, ceLocked.Checked);
                    hasChanges = true;
                }


                //grant or revoke changed memberships

                var rows = (Quest.FastData.FastTable)loginGrid.DataSource;
                // Membership statements go into their own builder, so an empty result shows that
                // no membership changed. Example: current {a, b} and checked {b, c} give a grant
                // to c and a revoke from a, and b stays untouched.
                var subBuilder = new AseSqlBuilder(Trl.Connection) { Batch = true };
                foreach (Quest.FastData.FastRow row in rows.Rows)
                {
                    //row[0] -> the column containing the checkbox
                    bool bVal;
                    bool.TryParse(row[0].ToString(), out bVal);

                    // Checked but not yet a member: grant.
                    if (bVal && !_currentMembers.Contains(row[1].ToString()))
                        subBuilder.AppendLine(string.Format("grant role {0} to {1}", roleEdit.Text, row[1])).
                            AppendLine(Connection.BatchTerminator);

                    //for items not selected and they are current members, we want to revoke
                    if (!bVal && _currentMembers.Contains(row[1].ToString()))
                        subBuilder.AppendLine(string.Format("revoke role {0} from {1}", roleEdit.Text, row[1])).
                            AppendLine(Connection.BatchTerminator);
                }

                var s = subBuilder.ToString();
                // hasChanges is set only when at least one grant or revoke was written.
                if (!string.IsNullOrEmpty(s))
                {
                    sqlBuilder.Append(s);
                    hasChanges = true;
                }

            }

            // A new role always shows its script. An alter with no detected changes shows only a
            // note.
            if (hasChanges || IsCreate)
            {
                notificationInfo.Append(sqlBuilder.ToString());
            }
            else
            {
                notificationInfo.Append(Global.GetString("-- No changes detected"));
            }
            script.NotificationInfo.Add(notificationInfo);
            return script;
        }

        private void cePassword_CheckedChanged(object sender, EventArgs e)
        {
            // Reads cePassword whatever the sender is. The designer also wires ceLocked to this
            // handler, so toggling ceLocked only re-syncs the panel to the password checkbox.
            PasswordPanel.Enabled = cePassword.Checked;
        }

        private void GridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // only allow editing on the first column
            e.Cancel = loginGrid.GridView.FocusedColumn.AbsoluteIndex > 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is null when the designer created no container-managed components.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.SAP.Doe.ASE.ServerRole.RoleEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.cePassword = new DevExpress.XtraEditors.CheckEdit();
            this.PasswordPanel = new DevExpress.XtraEditors.PanelControl();
            this.confirmPasswordEdit = new DevExpress.XtraEditors.TextEdit();
            this.toadLabel3 = new Quest.Toad.Controls.ToadLabel();
            this.passwordEdit = new DevExpress.XtraEditors.TextEdit();
            this.toadLabel2 = new Quest.Toad.Controls.ToadLabel();
            this.roleEdit = new DevExpress.XtraEditors.TextEdit();
            this.toadLabel1 = new Quest.Toad.Controls.ToadLabel();
            this.lblPasswordExists = new Quest.Toad.Controls.ToadLabel();
            this.doeMembership = new Quest.Toad.Doe.Base.DoePageControl();
            this.loginGrid = new Quest.Toad.SAP.Controls.BaseGridControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.optionsPanel = new DevExpress.XtraEditors.PanelControl();
            this.ceLocked = new DevExpress.XtraEditors.CheckEdit();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordPanel)).BeginInit();
            this.PasswordPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roleEdit.Properties)).BeginInit();
            this.doeMembership.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsPanel)).BeginInit();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            base.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.optionsPanel);
            this.doeGeneral.Controls.Add(this.cePassword);
            this.doeGeneral.Controls.Add(this.PasswordPanel);
            this.doeGeneral.Controls.Add(this.roleEdit);
            this.doeGeneral.Controls.Add(this.toadLabel1);
            this.doeGeneral.Controls.Add(this.lblPasswordExists);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // cePassword
            // 
            this.helpTopicProvider.SetHelpFile(this.cePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.cePassword, "");
            resources.ApplyResources(this.cePassword, "cePassword");
            this.cePassword.Name = "cePassword";
            this.cePassword.Properties.Caption = resources.GetString("cePassword.Properties.Caption");
            this.cePassword.CheckedChanged += new System.EventHandler(this.cePassword_CheckedChanged);
            // 
            // PasswordPanel
            // 
            resources.ApplyResources(this.PasswordPanel, "PasswordPanel");
            this.PasswordPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.PasswordPanel.Controls.Add(this.confirmPasswordEdit);
            this.PasswordPanel.Controls.Add(this.toadLabel3);
            this.PasswordPanel.Controls.Add(this.passwordEdit);
            this.PasswordPanel.Controls.Add(this.toadLabel2);
            this.helpTopicProvider.SetHelpFile(this.PasswordPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.PasswordPanel, "");
            this.PasswordPanel.Name = "PasswordPanel";
            // 
            // confirmPasswordEdit
            // 
            resources.ApplyResources(this.confirmPasswordEdit, "confirmPasswordEdit");
            this.helpTopicProvider.SetHelpFile(this.confirmPasswordEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.confirmPasswordEdit, "");
            this.confirmPasswordEdit.Name = "confirmPasswordEdit";
            this.confirmPasswordEdit.Properties.PasswordChar = '*';
            // 
            // toadLabel3
            // 
            resources.ApplyResources(this.toadLabel3, "toadLabel3");
            base.globalImageListManager.SetGlobalImages(this.toadLabel3, null);
            this.helpTopicProvider.SetHelpFile(this.toadLabel3, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel3, "");
            this.toadLabel3.Name = "toadLabel3";
            // 
            // passwordEdit
            // 
            resources.ApplyResources(this.passwordEdit, "passwordEdit");
            this.helpTopicProvider.SetHelpFile(this.passwordEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.passwordEdit, "");
            this.passwordEdit.Name = "passwordEdit";
            this.passwordEdit.Properties.PasswordChar = '*';
            // 
            // toadLabel2
            // 
            resources.ApplyResources(this.toadLabel2, "toadLabel2");
            base.globalImageListManager.SetGlobalImages(this.toadLabel2, null);
            this.helpTopicProvider.SetHelpFile(this.toadLabel2, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel2, "");
            this.toadLabel2.Name = "toadLabel2";
            // 
            // roleEdit
            // 
            resources.ApplyResources(this.roleEdit, "roleEdit");
            this.helpTopicProvider.SetHelpFile(this.roleEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.roleEdit, "");
            this.roleEdit.Name = "roleEdit";
            // 
            // toadLabel1
            // 
            resources.ApplyResources(this.toadLabel1, "toadLabel1");
            base.globalImageListManager.SetGlobalImages(this.toadLabel1, null);
            this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
            this.toadLabel1.Name = "toadLabel1";
            // 
            // lblPasswordExists
            // 
            resources.ApplyResources(this.lblPasswordExists, "lblPasswordExists");
            base.globalImageListManager.SetGlobalImages(this.lblPasswordExists, null);
            this.helpTopicProvider.SetHelpFile(this.lblPasswordExists, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPasswordExists, "");
            this.lblPasswordExists.Name = "lblPasswordExists";
            this.lblPasswordExists.Visible = false;
            // 
            // doeMembership
            // 
            this.doeMembership.Controls.Add(this.loginGrid);
            this.doeMembership.Controls.Add(this.labelControl1);
            this.doeMembership.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeMembership, "");
            this.helpTopicProvider.SetHelpTopic(this.doeMembership, "");
            this.doeMembership.ImageIndex = 44;
            resources.ApplyResources(this.doeMembership, "doeMembership");
            this.doeMembership.Name = "doeMembership";
            this.doeMembership.ShowLabel = false;
            this.doeMembership.ShowPage = true;
            // 
            // loginGrid
            // 
            this.loginGrid.AllowCardView = false;
            this.loginGrid.AllowDataHistogram = false;
            this.loginGrid.AllowDeleteRow = false;
            this.loginGrid.AllowInsertRow = false;
            resources.ApplyResources(this.loginGrid, "loginGrid");
            this.loginGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.loginGrid.ConfirmationRowDeletion = false;
            this.loginGrid.Connection = null;
            this.loginGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.loginGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.loginGrid, "");
            this.loginGrid.Name = "loginGrid";
            this.loginGrid.ResetPropertyEditableOnThis = default(bool?);
            this.loginGrid.ShowContextMenu = false;
            this.loginGrid.ShowNavigatorPanelEditButtons = true;
            this.loginGrid.UseEmbeddedNavigator = false;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // optionsPanel
            // 
            resources.ApplyResources(this.optionsPanel, "optionsPanel");
            this.optionsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.optionsPanel.Controls.Add(this.ceLocked);
            this.helpTopicProvider.SetHelpFile(this.optionsPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.optionsPanel, "");
            this.optionsPanel.Name = "optionsPanel";
            // 
            // ceLocked
            // 
            this.helpTopicProvider.SetHelpFile(this.ceLocked, "");
            this.helpTopicProvider.SetHelpTopic(this.ceLocked, "");
            resources.ApplyResources(this.ceLocked, "ceLocked");
            this.ceLocked.Name = "ceLocked";
            this.ceLocked.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            this.ceLocked.CheckedChanged += new System.EventHandler(this.cePassword_CheckedChanged);
            // 
            // RoleEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeMembership);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "RoleEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeMembership});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeMembership, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordPanel)).EndInit();
            this.PasswordPanel.ResumeLayout(false);
            this.PasswordPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roleEdit.Properties)).EndInit();
            this.doeMembership.ResumeLayout(false);
            this.doeMembership.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsPanel)).EndInit();
            this.optionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
