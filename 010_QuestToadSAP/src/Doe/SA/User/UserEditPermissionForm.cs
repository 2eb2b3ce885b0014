/*
 * Edits a database user's permissions and authorities in an object-editor form and turns the
 * user's changes into an alter script. Initialize hands the user object to the embedded permission
 * control and fills the authorities grid, ticking the authorities the user already holds according
 * to the catalog query. It then keeps a copy of that table as a baseline. GetScript joins the
 * control's script with GetAuthoritiesScript, which compares the grid with the baseline and writes
 * GRANT or REVOKE only where a tick changed. Initialize has to run before GetScript, because the
 * grid's data source and the baseline are set there.
 */
#pragma warning disable 1591

namespace Quest.Toad.SAP.Doe.SA.User {
    
    public class UserEditPermissionForm : Quest.Toad.SAP.Doe.SybaseBaseDoeForm {
        
        /// <summary>
        /// Baseline copy of the authorities as loaded, which GetAuthoritiesScript diffs against;
        /// the grid is bound to a separate table, so edits in the grid leave this copy unchanged.
        /// </summary>
        private System.Data.DataTable tableAuthorities;
        private System.ComponentModel.IContainer components = null;
        
        private Quest.Toad.Doe.Base.DoePageControl doePageControl_general;
        
        private UserEditPermissionControl userEditPermissionControl;
        
        private Quest.Toad.Doe.Base.DoePageControl doePageControlA;
        
        private DevExpress.XtraGrid.GridControl gridAuthorities;
        
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceSelect;
        
        /// <summary>
        /// DatabaseType is set to the localized text for "Permissions" once the designer controls
        /// exist.
        /// </summary>
        public UserEditPermissionForm() {
            this.InitializeComponent();
            this.DatabaseType = Quest.Toad.Util.Global.GetString("Permissions");
        }
        
        /// <summary>
        /// The form accepts only user objects of type UserTrl.
        /// </summary>
        protected override bool HandleType(Quest.Toad.Trl.ITrl trl) {
            return (trl is Quest.Toad.SAP.Trl.SA.User.UserTrl);
        }
        
        protected override void Initialize() {
            base.Initialize();
            // The same Trl, cast to UserTrl, feeds both the permission control and the authorities
            // grid.
            this.userEditPermissionControl.UserTrl = ((Quest.Toad.SAP.Trl.SA.User.UserTrl)(this.Trl));
            this.InitAuthorities(((Quest.Toad.SAP.Trl.SA.User.UserTrl)(this.Trl)));
        }
        
        private void CheckForErrors(Quest.Toad.Doe.ScriptInfo script) {
        }
        
        public override Quest.Toad.Doe.ScriptInfo GetScript() {
            Quest.Toad.Doe.ScriptInfo script = new Quest.Toad.Doe.ScriptInfo();
            this.CheckForErrors(script);
            Quest.Toad.Doe.NotificationInfo notification = new Quest.Toad.Doe.NotificationInfo(Quest.Toad.Notification.ObjectActivity.Alter, this.Trl);
            // If any errors were recorded, the notification carries only the two hint lines and no
            // SQL is returned.
            if ((script.Errors.Count > 0)) {
                notification.Append(Quest.Toad.Util.Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Quest.Toad.Util.Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);
                return script;
            }
            System.Text.StringBuilder userEditPermissionScript = this.userEditPermissionControl.GetScript();
            // A non-empty control script gets the authorities text followed by a line break. An
            // empty one gets the authorities text with no trailing break.
            if ((string.IsNullOrEmpty(userEditPermissionScript.ToString()) == false)) {
                userEditPermissionScript.AppendLine(this.GetAuthoritiesScript().ToString());
            }
            else {
                userEditPermissionScript.Append(this.GetAuthoritiesScript().ToString());
            }
            // The combined text becomes one Alter notification for this Trl.
            notification.Append(userEditPermissionScript.ToString());
            script.NotificationInfo.Add(notification);
            return script;
        }
        
        /// <summary>
        /// Builds the grid's table with a Select flag, a display label, a description and the
        /// keyword used in SQL. It then ticks the rows the user currently holds.
        /// </summary>
        private void InitAuthorities(Quest.Toad.SAP.Trl.SA.User.UserTrl userTrl) {
            System.Data.DataTable tableAuthorities = new System.Data.DataTable();
            tableAuthorities.Columns.Add("Select", typeof(bool));
            tableAuthorities.Columns.Add("Authority");
            tableAuthorities.Columns.Add("Description");
            tableAuthorities.Columns.Add("Permission");
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "DBA",
                        "(Required to fully administer the database)",
                        "DBA"});
            // IQ connections get five extra authorities, giving 14 rows instead of 9.
            if ((this.Trl.Connection.Provider is Quest.Toad.SAP.IQProvider)) {
                tableAuthorities.Rows.Add(new object[] {
                            false,
                            "Perms Admin",
                            "(Required for management of data permissions,groups,authorities and passwords)",
                            "PERMS ADMIN"});
                tableAuthorities.Rows.Add(new object[] {
                            false,
                            "Space Admin",
                            "(Required for dbspace management,manage CREATE permission on dbspace and take Read-Only Selective restore of database)",
                            "SPACE ADMIN"});
                tableAuthorities.Rows.Add(new object[] {
                            false,
                            "User Admin",
                            "(Required for user,external login and login policy management)",
                            "USER ADMIN"});
                tableAuthorities.Rows.Add(new object[] {
                            false,
                            "Multiplex Admin",
                            "(Required for Multiplex server administration)",
                            "MULTIPLEX ADMIN"});
                tableAuthorities.Rows.Add(new object[] {
                            false,
                            "Operator",
                            "(Required for backup and checkpoint of database,System monitoring and dropping connections)",
                            "OPERATOR"});
            }
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Remote DBA",
                        "(Required by the SQL Remote Message Agent and the MobiLink client utility)",
                        "REMOTE DBA"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Resource",
                        "(Required to create database objects)",
                        "RESOURCE"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Backup",
                        "(Required to perform database backups)",
                        "BACKUP"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Validate",
                        "(Required to perform validations of tables,materialized views and indexes)",
                        "VALIDATE"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Profile",
                        "(Required for application and procedure profiling , request log creation and analysis,and by the index Consultant)",
                        "PROFILE"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Read file",
                        "(Required to execute a SELECT statement against a file using the OPENSTRING clause)",
                        "READFILE"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Read client file",
                        "(Required to read from a file on the client computer,for example when loading data)",
                        "READCLIENTFILE"});
            tableAuthorities.Rows.Add(new object[] {
                        false,
                        "Write client file",
                        "(Required to write to a file on the client computer,for example when unloading data)",
                        "WRITECLIENTFILE"});
            this.gridAuthorities.DataSource = tableAuthorities;
            // Permission stays hidden: it only holds the keyword that is matched against the
            // catalog and written into GRANT and REVOKE.
            this.gridView1.Columns["Permission"].Visible = false;
            this.gridView1.BestFitColumns();
            if ((userTrl != null)) {
                // Joins authority rows to the user by user_id and filters on the name. Single
                // quotes in the name are doubled to fit inside the quoted literal.
                string inquiry = string.Format("select * from SYSUSERAUTHORITY SA, SYSUSER SU where SA.[user_id] = SU.[user_id] AND user_n" +
                        "ame = \'{0}\'", (userTrl.Name ?? string.Empty).Replace("'", "''"));
                Quest.FastData.FastTable results = new Quest.FastData.FastTable();
                userTrl.Connection.Adapter(inquiry).Fill(results);
                foreach (Quest.FastData.FastRow row in results.Rows) {
                    // Each returned auth value ticks every row whose keyword matches it, ignoring
                    // case. Values with no matching row are ignored, and repeated values just tick
                    // the same row again.
                    string rowPermission = row["auth"].ToString();
                    foreach (System.Data.DataRow dataRow in tableAuthorities.Rows) {
                        if (dataRow["Permission"].ToString().Equals(rowPermission, System.StringComparison.InvariantCultureIgnoreCase)) {
                            dataRow["Select"] = true;
                        }
                    }
                }
            }
            // The copy is taken after ticking, so the baseline matches what the user holds now.
            this.tableAuthorities = tableAuthorities.Copy();
        }
        
        /// <summary>
        /// Walks the grid rows and, for each one, finds the baseline row with the same keyword. It
        /// emits a statement only when the Select values differ. Example: DBA was ticked and is now
        /// unticked, giving REVOKE DBA FROM "name". Resource was unticked and is now ticked, giving
        /// GRANT RESOURCE to "name". Unchanged rows add nothing, so an untouched grid yields an
        /// empty builder.
        /// </summary>
        public System.Text.StringBuilder GetAuthoritiesScript() {
            System.Text.StringBuilder script = new System.Text.StringBuilder();
            // Reads the table InitAuthorities bound to the grid, so this depends on Initialize
            // having run.
            System.Data.DataTable dataTable = ((System.Data.DataTable)(this.gridAuthorities.DataSource));
            // Double quotes in the name are doubled because the name is written as a quoted
            // identifier.
            string userName = (this.Trl.Name ?? string.Empty).Replace("\"", "\"\"");
            foreach (System.Data.DataRow dataRow in dataTable.Rows) {
                string permission = dataRow["Permission"].ToString();
                // The flag is stored as a bool, so ToString gives "True" or "False", which
                // bool.Parse reads back.
                bool select = bool.Parse(dataRow["Select"].ToString());
                foreach (System.Data.DataRow tableRow in tableAuthorities.Rows) {
                    if ((tableRow["Permission"].ToString().Equals(permission, System.StringComparison.InvariantCultureIgnoreCase) 
                                && (bool.Parse(tableRow["Select"].ToString()) != select))) {
                        if (select) {
                            script.AppendLine(string.Format("GRANT {0} to \"{1}\";", tableRow["Permission"], userName));
                        }
                        else {
                            script.AppendLine(string.Format("REVOKE {0} FROM \"{1}\";", tableRow["Permission"], userName));
                        }
                        // Each statement is followed by the connection's batch terminator on its
                        // own line.
                        script.AppendLine(this.Connection.BatchTerminator);
                    }
                }
            }
            return script;
        }
        
        /// <summary>
        /// Releases the designer container's components before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout with two pages. "Database Objects" holds the permission control, and
        /// "Authorities" holds the grid. Both are added to Pages alongside the SQL page.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
            this.userEditPermissionControl = new Quest.Toad.SAP.Doe.SA.User.UserEditPermissionControl();
            this.doePageControlA = new Quest.Toad.Doe.Base.DoePageControl();
            this.gridAuthorities = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.riceSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.doePageControl_general.SuspendLayout();
            this.doePageControlA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAuthorities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl_general
            // 
            this.doePageControl_general.Controls.Add(this.userEditPermissionControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new System.Drawing.Size(563, 365);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "Database Objects";
            // 
            // userEditPermissionControl
            // 
            this.userEditPermissionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.userEditPermissionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.userEditPermissionControl, "");
            this.userEditPermissionControl.Location = new System.Drawing.Point(0, 0);
            this.userEditPermissionControl.Name = "userEditPermissionControl";
            this.userEditPermissionControl.Size = new System.Drawing.Size(563, 365);
            this.userEditPermissionControl.TabIndex = 0;
            this.userEditPermissionControl.UserName = "";
            this.userEditPermissionControl.UserTrl = null;
            // 
            // doePageControlA
            // 
            this.doePageControlA.Controls.Add(this.gridAuthorities);
            this.doePageControlA.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlA, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlA, "");
            this.doePageControlA.ImageIndex = 44;
            this.doePageControlA.Location = new System.Drawing.Point(144, 31);
            this.doePageControlA.Name = "doePageControlA";
            this.doePageControlA.ShowLabel = false;
            this.doePageControlA.ShowPage = true;
            this.doePageControlA.Size = new System.Drawing.Size(563, 365);
            this.doePageControlA.TabIndex = 0;
            this.doePageControlA.Text = "Authorities";
            // 
            // gridAuthorities
            // 
            this.gridAuthorities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridAuthorities, "");
            this.helpTopicProvider.SetHelpTopic(this.gridAuthorities, "");
            this.gridAuthorities.Location = new System.Drawing.Point(0, 0);
            this.gridAuthorities.MainView = this.gridView1;
            this.gridAuthorities.Name = "gridAuthorities";
            this.gridAuthorities.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riceSelect});
            this.gridAuthorities.Size = new System.Drawing.Size(563, 365);
            this.gridAuthorities.TabIndex = 1;
            this.gridAuthorities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.globalImageListManager.SetGlobalImages(this.gridView1, null);
            this.gridView1.GridControl = this.gridAuthorities;
            this.gridView1.Name = "gridView1";
            // 
            // riceSelect
            // 
            this.riceSelect.AutoHeight = false;
            this.globalImageListManager.SetGlobalImages(this.riceSelect, null);
            this.riceSelect.Name = "riceSelect";
            // 
            // UserEditPermissionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 429);
            this.Controls.Add(this.doePageControlA);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "UserEditPermissionForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general,
            this.doePageControlA});
            this.ShowSqlPage = true;
            this.Text = "User Permission Edit Form";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.Controls.SetChildIndex(this.doePageControlA, 0);
            this.doePageControl_general.ResumeLayout(false);
            this.doePageControlA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAuthorities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            
        }
    }
}
