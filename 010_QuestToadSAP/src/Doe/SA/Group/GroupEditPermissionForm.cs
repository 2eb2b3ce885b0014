/*
 * Lets the user edit a database group's permissions and authorities, and turns the edits into a
 * SQL script. Initialize passes the group to the embedded permission control and fills the
 * authority grid. That grid is ticked from the group's rows in SYSUSERAUTHORITY, and a copy of the
 * table is kept as the starting state. GetScript takes the permission control's script and appends
 * GRANT or REVOKE statements from GetAuthoritiesScript, which compares the grid's ticks with that
 * copy. Initialize must therefore have run before any authority statements can appear.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Trl.SA.Group;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using iAnywhere.Data.SQLAnywhere;

namespace Quest.Toad.SAP.Doe.SA.Group {
    public class GroupEditPermissionForm : SybaseBaseDoeForm {

        /// <summary>
        /// Snapshot taken at the end of InitAuthorities. GetAuthoritiesScript compares the live
        /// grid with it, and while it is null no authority statements are produced.
        /// </summary>
        DataTable tableAuthorities;

        /// <summary>
        /// Constructor for object
        /// </summary>
        public GroupEditPermissionForm() {
            InitializeComponent();
            base.DatabaseType = "GroupPermission";
        }

        /// <summary>
        /// Is this browser of the right type
        /// </summary>
        /// <param name="trl"></param>
        protected override bool HandleType(ITrl trl) {
            // Only GroupTrl objects are handled, which Initialize depends on because it casts Trl
            // to GroupTrl without checking.
            return (trl is GroupTrl);
        }

        /// <summary>
        /// Override of initialize method - Create GUI elements, etc.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();
            // If InitAuthorities throws an SAException before the snapshot is taken, the error is
            // reported through NotificationManager and tableAuthorities stays null, so later
            // scripts carry no authority changes.
            try {
                permissionControl.GroupTrl = (GroupTrl)Trl;
                InitAuthorities((GroupTrl)Trl);
            }
            catch (SAException ex) {
                NotificationManager.Exception(this, ex);
            }
        }

        /// <summary>
        /// Each row holds a Select tick, a display name, a description and a hidden Permission
        /// keyword. That keyword is matched against the catalog's auth values and written into the
        /// generated GRANT or REVOKE.
        /// </summary>
        private void InitAuthorities(GroupTrl userTrl)
        {
            DataTable tblAuthorities = new DataTable();
            tblAuthorities.Columns.Add("Select", typeof(bool));
            tblAuthorities.Columns.Add("Authority");
            tblAuthorities.Columns.Add("Description");
            tblAuthorities.Columns.Add("Permission");

            tblAuthorities.Rows.Add(new object[] { false, "DBA", "(Required to fully administer the database)", "DBA" });
            // Without an IQProvider the table has 9 rows (DBA plus the 8 added below). With one,
            // the 5 admin and operator rows are added after DBA, giving 14.
            if (Trl.Connection.Provider is IQProvider)
            {
                tblAuthorities.Rows.Add(new object[] { false, "Perms Admin", "(Required for management of data permissions,groups,authorities and passwords)", "PERMS ADMIN" });
                tblAuthorities.Rows.Add(new object[] { false, "Space Admin", "(Required for dbspace management,manage CREATE permission on dbspace and take Read-Only Selective restore of database)", "SPACE ADMIN" });
                tblAuthorities.Rows.Add(new object[] { false, "User Admin", "(Required for user,external login and login policy management)", "USER ADMIN" });
                tblAuthorities.Rows.Add(new object[] { false, "Multiplex Admin", "(Required for Multiplex server administration)", "MULTIPLEX ADMIN" });
                tblAuthorities.Rows.Add(new object[] { false, "Operator", "(Required for backup and checkpoint of database,System monitoring and dropping connections)", "OPERATOR" });
            }
            tblAuthorities.Rows.Add(new object[] { false, "Remote DBA", "(Required by the SQL Remote Message Agent and the MobiLink client utility)", "REMOTE DBA" });
            tblAuthorities.Rows.Add(new object[] { false, "Resource", "(Required to create database objects)", "RESOURCE" });
            tblAuthorities.Rows.Add(new object[] { false, "Backup", "(Required to perform database backups)", "BACKUP" });
            tblAuthorities.Rows.Add(new object[] { false, "Validate", "(Required to perform validations of tables,materialized views and indexes)", "VALIDATE" });
            tblAuthorities.Rows.Add(new object[] { false, "Profile", "(Required for application and procedure profiling , request log creation and analysis,and by the index Consultant)", "PROFILE" });
            tblAuthorities.Rows.Add(new object[] { false, "Read file", "(Required to execute a SELECT statement against a file using the OPENSTRING clause)", "READFILE" });
            tblAuthorities.Rows.Add(new object[] { false, "Read client file", "(Required to read from a file on the client computer,for example when loading data)", "READCLIENTFILE" });
            tblAuthorities.Rows.Add(new object[] { false, "Write client file", "(Required to write to a file on the client computer,for example when unloading data)", "WRITECLIENTFILE" });

            // The table is bound before the column lookup below, so the grid has generated a
            // "Permission" column to hide.
            gridAuthorities.DataSource = tblAuthorities;

            ((GridView)(gridAuthorities.MainView)).Columns["Permission"].Visible = false;
            ((GridView)(gridAuthorities.MainView)).BestFitColumns();

            if (userTrl != null) {
                // Single quotes are doubled because the name is placed inside a quoted SQL string
                // literal, so ab'c becomes ab''c; a null name becomes an empty string.
                string groupName = (userTrl.Name ?? string.Empty).Replace("'", "''");
                string sql = string.Format("select sa.user_id, sa.auth from SYSUSERAUTHORITY sa, SYSUSER su where sa.[user_id] = su.[user_id] AND su.[user_name] = '{0}'", groupName);
                FastTable table = new FastTable();
                using (ToadDataAdapter da = (ToadDataAdapter)userTrl.Connection.Adapter(sql)) {
                    da.Fill(table);
                    // Each auth value returned for the group ticks every grid row whose Permission
                    // matches it ignoring case. Values with no matching row are ignored.
                    foreach (FastRow row in table.Rows) {
                        string auth = row["auth"].ToString();
                        foreach (DataRow r in tblAuthorities.Rows) {
                            if (r["Permission"].ToString().Equals(auth, StringComparison.InvariantCultureIgnoreCase)) {
                                r["Select"] = true;
                            }
                        }
                    }
                }
            }

            //save editor current state
            tableAuthorities = tblAuthorities.Copy();
        }

        /// <summary>
        /// Make sure we have everything valid
        /// </summary>
        /// <param name="script"></param>
        void CheckForErrors(ScriptInfo script) {
        }

        /// <summary>
        /// Get script for this DOE form
        /// </summary>
        /// <returns></returns>
        public override ScriptInfo GetScript() {
            ScriptInfo rv = new ScriptInfo();
            // CheckForErrors adds nothing to rv, so the error branch below is reached only if
            // errors get into rv some other way.
            CheckForErrors(rv);
            NotificationInfo notification = new NotificationInfo(ObjectActivity.None, Trl);

            // When errors exist, the notification holds only the two hint lines and no script is
            // generated.
            if (rv.Errors.Count > 0) {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                rv.NotificationInfo.Add(notification);
                return rv;
            }

            StringBuilder sb = permissionControl.GetScript();
            // The authority statements follow the permission control's script. AppendLine adds a
            // line break after them only when the control produced text.
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                sb.AppendLine(GetAuthoritiesScript().ToString());
            }
            else
            {
                sb.Append(GetAuthoritiesScript().ToString());
            }

            notification.Append(sb.ToString());
            rv.NotificationInfo.Add(notification);
            return rv;
        }

        /// <summary>
        /// Builds one statement for each authority whose tick differs from the snapshot. For
        /// example, if DBA was unticked at load and is now ticked, it writes GRANT DBA to "grp";
        /// followed by the batch terminator. Unchanged rows add nothing, so an untouched grid gives
        /// an empty builder.
        /// </summary>
        public StringBuilder GetAuthoritiesScript()
        {
            StringBuilder sbAuthorities = new StringBuilder();
            // Without a loaded state there is nothing to compare against, so no statement is produced.
            if (tableAuthorities == null)
            {
                return sbAuthorities;
            }
            // The grid's DataSource is the table built in InitAuthorities, and the grid edits it
            // in place; the snapshot is a separate copy.
            DataTable currentAuth = (DataTable)gridAuthorities.DataSource;
            // Embedded double quotes are doubled because the name sits inside a double-quoted
            // identifier, so a"b becomes a""b.
            string groupName = (Trl.Name ?? string.Empty).Replace("\"", "\"\"");
            foreach (DataRow currentRow in currentAuth.Rows)
            {
                string permission = currentRow["Permission"].ToString();
                // Select is a bool column filled with false or true, so its text is "False" or
                // "True" and bool.Parse reads it back.
                bool authoritySelected = bool.Parse(currentRow["Select"].ToString());
                foreach (DataRow originalRow in tableAuthorities.Rows)
                {
                    if (originalRow["Permission"].ToString().Equals(permission, StringComparison.InvariantCultureIgnoreCase)
                        && bool.Parse(originalRow["Select"].ToString()) != authoritySelected)
                    {
                        if (authoritySelected)
                        {
                            sbAuthorities.AppendLine(string.Format("GRANT {0} to \"{1}\";", originalRow["Permission"], groupName));
                        }
                        else
                        {
                            sbAuthorities.AppendLine(string.Format("REVOKE {0} FROM \"{1}\";", originalRow["Permission"], groupName));
                        }
                        // Every GRANT or REVOKE is followed by its own line holding the
                        // connection's batch terminator.
                        sbAuthorities.AppendLine(Connection.BatchTerminator);
                    }
                }
            }
            return sbAuthorities;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DoePageControl doePageControl_general;
        /// <summary>
        /// Produces the first part of GetScript's output and receives the group's Trl in
        /// Initialize.
        /// </summary>
        private GroupEditPermissionControl permissionControl;
        private DoePageControl doePageControl1;
        /// <summary>
        /// Shown on the "Authorities" page. Its DataSource is the live table that
        /// GetAuthoritiesScript reads.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridAuthorities;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceSelect;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here; all other disposal is left to the base
            // form.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            doePageControl_general = new DoePageControl();
            permissionControl = new GroupEditPermissionControl();
            doePageControl1 = new DoePageControl();
            gridAuthorities = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            riceSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            doePageControl_general.SuspendLayout();
            doePageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridAuthorities).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riceSelect).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // globalImageListManager
            // 
            globalImageListManager.SetGlobalImages(toolTip, null);
            // 
            // doePageControl_general
            // 
            doePageControl_general.Controls.Add(permissionControl);
            doePageControl_general.Description = null;
            helpTopicProvider.SetHelpFile(doePageControl_general, "");
            helpTopicProvider.SetHelpTopic(doePageControl_general, "");
            doePageControl_general.ImageIndex = 44;
            doePageControl_general.Location = new System.Drawing.Point(144, 31);
            doePageControl_general.Name = "doePageControl_general";
            doePageControl_general.ShowLabel = false;
            doePageControl_general.ShowPage = true;
            doePageControl_general.Size = new System.Drawing.Size(563, 365);
            doePageControl_general.TabIndex = 7;
            doePageControl_general.Text = "Database Objects";
            // 
            // permissionControl
            // 
            permissionControl.Dock = DockStyle.Fill;
            permissionControl.GroupName = "";
            permissionControl.GroupTrl = null;
            helpTopicProvider.SetHelpFile(permissionControl, "");
            helpTopicProvider.SetHelpTopic(permissionControl, "");
            permissionControl.Location = new System.Drawing.Point(0, 0);
            permissionControl.Name = "permissionControl";
            permissionControl.Size = new System.Drawing.Size(563, 365);
            permissionControl.TabIndex = 0;
            // 
            // doePageControl1
            // 
            doePageControl1.Controls.Add(gridAuthorities);
            doePageControl1.Description = null;
            helpTopicProvider.SetHelpFile(doePageControl1, "");
            helpTopicProvider.SetHelpTopic(doePageControl1, "");
            doePageControl1.ImageIndex = 44;
            doePageControl1.Location = new System.Drawing.Point(144, 31);
            doePageControl1.Name = "doePageControl1";
            doePageControl1.ShowLabel = false;
            doePageControl1.ShowPage = true;
            doePageControl1.Size = new System.Drawing.Size(563, 365);
            doePageControl1.TabIndex = 9;
            doePageControl1.Text = "Authorities";
            // 
            // gridAuthorities
            // 
            gridAuthorities.Dock = DockStyle.Fill;
            helpTopicProvider.SetHelpFile(gridAuthorities, "");
            helpTopicProvider.SetHelpTopic(gridAuthorities, "");
            gridAuthorities.Location = new System.Drawing.Point(0, 0);
            gridAuthorities.MainView = gridView1;
            gridAuthorities.Name = "gridAuthorities";
            gridAuthorities.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { riceSelect });
            gridAuthorities.Size = new System.Drawing.Size(563, 365);
            gridAuthorities.TabIndex = 2;
            gridAuthorities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            globalImageListManager.SetGlobalImages(gridView1, null);
            gridView1.GridControl = gridAuthorities;
            gridView1.Name = "gridView1";
            // 
            // riceSelect
            // 
            riceSelect.AutoHeight = false;
            globalImageListManager.SetGlobalImages(riceSelect, null);
            riceSelect.Name = "riceSelect";
            // 
            // GroupEditPermissionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(707, 429);
            Controls.Add(doePageControl1);
            Controls.Add(doePageControl_general);
            helpTopicProvider.SetHelpFile(this, "toad.chm");
            helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            Name = "GroupEditPermissionForm";
            Pages.AddRange(new DoePageControl[] { doePageControl_general, doePageControl1 });
            ShowSqlPage = true;
            Text = "User Permission Edit Form";
            Controls.SetChildIndex(doePageControl_general, 0);
            Controls.SetChildIndex(doePageControl1, 0);
            doePageControl_general.ResumeLayout(false);
            doePageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridAuthorities).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)riceSelect).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);

        }
        #endregion
    }
}
