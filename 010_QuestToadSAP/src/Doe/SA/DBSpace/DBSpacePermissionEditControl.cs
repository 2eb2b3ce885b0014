/*
 * Edits per-user permissions on one dbspace and turns the edits into GRANT and REVOKE statements.
 * Setting DBSpaceTrl does three things: it shows the dbspace name, keeps the dbspace's permission
 * table and fills the picker's navigator with users. When the focused user changes, a grid of
 * Grant/Revoke checkboxes is built from that permission table. A hidden hideVal column in the grid
 * holds each permission's stored value. GetScript walks the picker's map of user rows to
 * permission tables and compares each row's checkboxes with hideVal, so only changes produce
 * statements. DBSpaceTrl must be set before a user is focused or a script is requested, because
 * both read it.
 */
namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Views.Base;
    using FastData;
    using Quest.Toad.Controls;
    using Quest.Toad.Db;
    using Quest.Toad.SAP.Doe.Base.Controls;
    using Quest.Toad.SAP.Trl.SA.DBSpaces;
    using Quest.Toad.SAP.Trl;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    /// <summary>
    /// Summary description for DBSpacePermissionEditControl.
    /// </summary>
    public class DBSpacePermissionEditControl : BaseUserControl
    {
        /// <summary>
        /// Shared by all instances: it is built once in the static constructor and handed to each
        /// user-list fetch in UserList.
        /// </summary>
        private static readonly Sql SqlListUsers;
        /// <summary>
        /// Permission names in the order that both the focused-row grid and GetScript walk them.
        /// Each name must also be a column of the dbspace permission table, since FindPermission
        /// reads that column by name.
        /// </summary>
        private static readonly List<string> DBSpacePermissionNames = new List<string>();

        /// <summary>
        /// Written only through the DBSpaceTrl setter, which skips null, so it stays null until a
        /// real dbspace object arrives.
        /// </summary>
        private DBSpaceTrl MDBSpaceTrl;
        /// <summary>
        /// Stored permission rows of the dbspace; FindPermission looks up one per user by
        /// user_name.
        /// </summary>
        private FastTable MFastTableDBSpacePermission;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private PermissionPickerControl permissionPickerControl;
        private DevExpress.XtraEditors.TextEdit textEdit_dbspaceName;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <returns></returns>
        static DBSpacePermissionEditControl()
        {
            // Registers the user-list query under one name; the query text is attached per server
            // kind below.
            SqlListUsers = new Sql(typeof(DBSpacePermissionEditControl), "SqlListDBSpaceUser",
                "List dbspace permission users");

            StringBuilder SqlPersmissins = new StringBuilder();
            SqlPersmissins.AppendLine("SELECT  ");
            SqlPersmissins.AppendLine("/*U.user_id, U.object_id,*/ U.user_name/*, IFNULL( AG.auth, 'N', 'Y' ) AS user_group,  ");
            SqlPersmissins.AppendLine("IFNULL( AP.auth, 'N', 'Y' ) AS publishauth, M.\"consolidate\",  ");
            SqlPersmissins.AppendLine("IFNULL( AD.auth, 'N', 'Y' ) AS dbaauth,  ");
            SqlPersmissins.AppendLine("IFNULL( AR.auth, 'N', 'Y' ) AS resourceauth,  ");
            SqlPersmissins.AppendLine("IFNULL( AM.auth, 'N', 'Y' ) AS remotedbaauth,  ");
            SqlPersmissins.AppendLine("IFNULL( AB.auth, 'N', 'Y' ) AS backupauth,  ");
            SqlPersmissins.AppendLine("IFNULL( AV.auth, 'N', 'Y' ) AS validateauth,  ");
            SqlPersmissins.AppendLine("IFNULL( AF.auth, 'N', 'Y' ) AS profileauth,  ");
            SqlPersmissins.AppendLine("IFNULL( ARF.auth, 'N', 'Y' ) AS readfileauth,  ");
            SqlPersmissins.AppendLine("IFNULL( ARCF.auth, 'N', 'Y' ) AS readclientfileauth, IFNULL( AWCF.auth, 'N', 'Y' ) AS writeclientfileauth,  ");
            SqlPersmissins.AppendLine("U.login_policy_id, L.login_policy_name, U.password_creation_time, U.expire_password_on_login, ");
            SqlPersmissins.AppendLine("S.last_login_time, S.failed_logins, S.locked, S.reason_locked, T.type_name, M.\"address\",  ");
            SqlPersmissins.AppendLine("M.frequency, M.send_time*/, R.remarks/* IFNULL( AUADM.auth, 'N', 'Y' ) AS useradminauth,  ");
            SqlPersmissins.AppendLine("IFNULL( ASADM.auth, 'N', 'Y' ) AS spaceadminauth, IFNULL( AMADM.auth, 'N', 'Y' ) AS mpxadminauth,  ");
            SqlPersmissins.AppendLine("IFNULL( APADM.auth, 'N', 'Y' ) AS permsadminauth,IFNULL( AOPER.auth, 'N', 'Y' ) AS operatorauth */ ");
            SqlPersmissins.AppendLine("FROM SYS.SYSUSER U LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AG ON AG.user_id = U.user_id AND AG.auth = 'GROUP'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AP ON AP.user_id = U.user_id AND AP.auth = 'PUBLISH'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AD ON AD.user_id = U.user_id AND AD.auth = 'DBA'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AR ON AR.user_id = U.user_id AND AR.auth = 'RESOURCE'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AM ON AM.user_id = U.user_id AND AM.auth = 'REMOTE DBA'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AB ON AB.user_id = U.user_id AND AB.auth = 'BACKUP'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AV ON AV.user_id = U.user_id AND AV.auth = 'VALIDATE'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AF ON AF.user_id = U.user_id AND AF.auth = 'PROFILE'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARF ON ARF.user_id = U.user_id AND ARF.auth = 'READFILE'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARCF ON ARCF.user_id = U.user_id AND ARCF.auth = 'READCLIENTFILE'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AWCF ON AWCF.user_id = U.user_id AND AWCF.auth = 'WRITECLIENTFILE'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AUADM ON AUADM.user_id = U.user_id AND AUADM.auth = 'User Admin'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ASADM ON ASADM.user_id = U.user_id AND ASADM.auth = 'Space Admin'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AMADM ON AMADM.user_id = U.user_id AND AMADM.auth = 'MULTIPLEX Admin'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY APADM ON APADM.user_id = U.user_id AND APADM.auth = 'Perms Admin'  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AOPER ON AOPER.user_id = U.user_id AND AOPER.auth = 'Operator'  ");
            SqlPersmissins.AppendLine("JOIN SYS.SYSLOGINPOLICY L ON L.login_policy_id = U.login_policy_id  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN dbo.sa_get_user_status() S ON S.user_id = U.user_id  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN ( SYS.SYSREMOTEUSER M JOIN SYS.SYSREMOTETYPE T ON T.type_id = M.type_id ) ON M.user_id = U.user_id  ");
            SqlPersmissins.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = U.object_id  ");
            SqlPersmissins.AppendLine("ORDER BY U.user_name; ");

            // The same text is attached for both the IQ and SQLAnywhere keys, so either server
            // kind runs an identical query.
            SqlListUsers.Add(SqlPersmissins.ToString(), "IQ", "15.0.0");
            SqlListUsers.Add(SqlPersmissins.ToString(), "SQLAnywhere", "9.0.0");

            // Global dbspace permission names.
            DBSpacePermissionNames.Add("Create");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <returns></returns>
        public DBSpacePermissionEditControl()
        {
            InitializeComponent();

            // Keep the permission grid editable.
            this.PermissionPickerControl.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;

            // Set the navigator caption.
            this.PermissionPickerControl.TopGroupCaption = "Users";
        }

        /// <summary>
        /// Get/Set DBSpace node.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public DBSpaceTrl DBSpaceTrl
        {
            get
            {
                return MDBSpaceTrl;
            }

            set
            {
                // Suppress updating while in design mode.
                if (Global.InDesignMode == true)
                {
                    // Returning early leaves any earlier dbspace and its loaded tables in place.
                    return;
                }

                if (value == null)
                {
                    // The form's designer code assigns null here, and this guard keeps that
                    // assignment from reaching the lines below, which dereference it.
                    return;
                }

                // Must be stored before UserList runs, because UserList reads Location and
                // Connection through the DBSpaceTrl getter.
                this.MDBSpaceTrl = value;

                this.DBSpaceName = this.MDBSpaceTrl.Name;

                this.MFastTableDBSpacePermission = this.MDBSpaceTrl.DBSpacePermissions.FastTable;

                // Gives the navigator one row per user from SqlListUsers; focusing one of those
                // rows later builds that user's permission grid.
                this.PermissionPickerControl.SqlFetchGridControlNavigatorFastTable = this.UserList();
            }
        }

        /// <summary>
        /// Get permission picker control.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public PermissionPickerControl PermissionPickerControl
        {
            get
            {
                return this.permissionPickerControl;
            }
        }

        /// <summary>
        /// Get/Set DBSpace node name.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string DBSpaceName
        {
            get
            {
                return this.textEdit_dbspaceName.Text;
            }

            set
            {
                this.textEdit_dbspaceName.Text = value;
            }
        }

        /*
           Read all users.
        */
        private FastTable UserList()
        {
            // The key is the dbspace's location plus a fixed suffix; for example, "a/b" becomes
            // "a/b/DBSPACEUSERLIST". The fetch runs on the dbspace's own connection.
            SybaseShowTrlNoCache trl = new SybaseShowTrlNoCache(
                this.DBSpaceTrl.Location + "/" + "DBSPACEUSERLIST", this.DBSpaceTrl.Connection, null);
            trl.Name = "DBSpaceUsers";
            trl.Sql = SqlListUsers;
            return trl.FastTable;
        }

        /// <summary>
        /// Generated script.
        /// </summary>
        /// <returns>Script.</returns>
        /// <remarks></remarks>
        public StringBuilder GetScript()
        {
            // Stays empty when no user was picked, so the caller then gets an empty script.
            StringBuilder script = new StringBuilder();

            // Get result of panel control.
            Dictionary<FastRow, FastTable> pickedResult = this.PermissionPickerControl.DictionaryFastRowMapFastTable;

            // Each key is a navigator user row, and each value is the Grant/Revoke table edited
            // for that user.
            foreach (FastRow objectFastRow in pickedResult.Keys)
            {
                // Doubling embedded quotes keeps the name inside its quoted identifier; for
                // example, a"b is written as "a""b".
                string prompName = objectFastRow["user_name"].ToString().Replace("\"", "\"\"");
                FastTable permissionFastTable = pickedResult[objectFastRow];

                // Make string as permission name in the same order as saved by setting options. 
                // Keep the same order for comparison.
                foreach (string permissionName in DBSpacePermissionNames)
                {
                    // Find permission name in the table in order.
                    foreach (FastRow fr in permissionFastTable.Rows)
                    {
                        // Exact, case-sensitive match against the names in DBSpacePermissionNames.
                        string strPermissionName = fr["Permission Name"].ToString();

                        if (permissionName.Equals(strPermissionName))
                        {
                            bool isGrant = false;
                            bool isRevoke = false;
                            // Holds the value FindPermission read from the database when the grid
                            // was built: "1" means already granted, and "0" means not granted or
                            // no row.
                            string isDataBaseVal = fr["hideVal"].ToString();
                            // A null dbspace name becomes empty text instead of failing the
                            // Replace.
                            string dbspaceName = (this.DBSpaceTrl.Name ?? string.Empty).Replace("\"", "\"\"");

                            // Text that does not parse leaves the flag false, so an empty cell
                            // counts as unchecked.
                            bool.TryParse(fr["Grant"].ToString(), out isGrant);
                            bool.TryParse(fr["Revoke"].ToString(), out isRevoke);

                            // Grant wins over Revoke when both are checked, and it is skipped when
                            // hideVal is already "1", so an unchanged grant emits nothing.
                            if (isGrant == true && isDataBaseVal != "1")
                            {
                                // Each statement is followed by a newline and the connection's
                                // batch terminator; AppendLine then adds one more newline.
                                script.AppendLine(string.Format("GRANT {0} ON \"{1}\" TO \"{2}\";\n{3} ",
                                    permissionName, dbspaceName, prompName, this.DBSpaceTrl.Connection.BatchTerminator));
                            }
                            else if (isRevoke == true && isDataBaseVal != "0")
                            {
                                // Revoke is emitted unless hideVal is "0"; for example, hideVal
                                // "1" with Revoke checked gives REVOKE Create ON "space" FROM
                                // "user".
                                script.AppendLine(string.Format("REVOKE {0} ON \"{1}\" FROM \"{2}\";\n{3} ",
                                    permissionName, dbspaceName, prompName, this.DBSpaceTrl.Connection.BatchTerminator));
                            }
                            else if (isGrant == false && isRevoke == false && isDataBaseVal != "0")
                            {
                                // Clearing both boxes on a held permission also revokes it:
                                // hideVal "1" with Grant and Revoke both false gives a REVOKE,
                                // while hideVal "0" with both clear emits nothing.
                                script.AppendLine(string.Format("REVOKE {0} ON \"{1}\" FROM \"{2}\";\n{3} ",
                                    permissionName, dbspaceName, prompName, this.DBSpaceTrl.Connection.BatchTerminator));
                            }
                        }
                    }
                }
            }
            
            return script;
        }

        private void PermissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged(
            object sender, FocusedRowChangedEventArgs e)
        {
            // The row that has just gained focus in the user navigator.
            FastRow fr = this.PermissionPickerControl.CurrentSqlFetchGridControlNavigatorFastRow();
            Dictionary<FastRow, FastTable> resultPairTable = this.PermissionPickerControl.DictionaryFastRowMapFastTable;

            string prompName = fr["user_name"].ToString();

            // Avoid recreating the permission table
            // if the user was mapped already.
            if (!resultPairTable.ContainsKey(fr))
            {
                // Columns must be added in the same order as the array FindPermission returns:
                // name, Grant, Revoke, hideVal.
                FastTable permission1FastTable = new FastTable();
                permission1FastTable.Columns.Add("Permission Name");
                // Typed as bool so that GetScript's bool.TryParse on the cell text sees True or
                // False.
                permission1FastTable.Columns.Add("Grant").DataType = typeof(bool);
                permission1FastTable.Columns.Add("Revoke").DataType = typeof(bool);
                permission1FastTable.Columns.Add("hideVal");

                foreach (string name in DBSpacePermissionNames)
                {
                    // One row per known permission, prefilled from the dbspace's stored
                    // permissions for this user.
                    permission1FastTable.AddRowAccepted(this.FindPermission(prompName, name));
                }

                // hideVal stays in the table for GetScript but is kept out of view.
                FastUtil.HideColumn(permission1FastTable, "hideVal");

                // The new table is only bound to the grid here; this method does not add it to
                // DictionaryFastRowMapFastTable.
                this.PermissionPickerControl.SqlFetchGridControlPermission.DataSource = permission1FastTable;
            }
            else
            {
                // Rebinding the stored table keeps this user's earlier checkbox edits instead of
                // reloading them from the database.
                FastUtil.HideColumn(resultPairTable[fr], "hideVal");
                this.PermissionPickerControl.SqlFetchGridControlPermission.DataSource = resultPairTable[fr];
            }
        }

        /// <summary>
        /// Retrieve permission result.
        /// </summary>
        /// <param name="pName">user name</param>
        /// <param name="permissionName">permission name</param>
        /// <returns></returns>
        private object[] FindPermission(string pName, string permissionName)
        {
            // Linear scan; only the first row whose user_name matches is used.
            foreach (FastRow fr in this.MFastTableDBSpacePermission.Rows)
            {
                string type = fr["user_name"].ToString();

                // Ordinal, case-sensitive comparison, so names that differ only in case do not
                // match.
                if (type.Equals(pName) == true)
                {
                    int permissionResult = 0;

                    bool isGrant = false;
                    bool isRevoke = false;
                    string hideVal = string.Empty;

                    // The column is looked up by the permission name itself, for example "Create";
                    // DBNull or null leaves the result at 0.
                    if (fr[permissionName] != System.DBNull.Value && fr[permissionName] != null)
                    {
                        // Non-numeric text also leaves 0, because TryParse sets its output to 0 on
                        // failure.
                        int.TryParse(fr[permissionName].ToString(), out permissionResult);
                    }

                    // Only the exact value 1 checks Grant; any other number leaves Grant clear but
                    // is still returned as hideVal.
                    if (permissionResult == 1)
                    {
                        isGrant = true;
                    }

                    // Revoke always starts unchecked; for example, a Create value of 1 yields
                    // {"Create", true, false, 1}.
                    return new object[] { permissionName, isGrant, isRevoke, permissionResult };
                }
            }

            // A user with no row gets both boxes clear and hideVal 0, so the only statement
            // GetScript can emit for them is a GRANT.
            return new object[] { permissionName, false, false, 0 };
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">If true, releases also the managed resources.</param>
        /// <remarks></remarks>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only when disposing is true; base disposal runs in
            // both cases.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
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
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.textEdit_dbspaceName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.permissionPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_dbspaceName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.textEdit_dbspaceName);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(523, 49);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "DBSpace";
            // 
            // textEdit_dbspaceName
            // 
            this.helpTopicProvider.SetHelpFile(this.textEdit_dbspaceName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_dbspaceName, "");
            this.textEdit_dbspaceName.Location = new System.Drawing.Point(84, 24);
            this.textEdit_dbspaceName.Name = "textEdit_dbspaceName";
            this.textEdit_dbspaceName.Properties.ReadOnly = true;
            this.textEdit_dbspaceName.Size = new System.Drawing.Size(337, 20);
            this.textEdit_dbspaceName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(4, 27);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(76, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "DBSpace Name:";
            // 
            // permissionPickerControl
            // 
            this.permissionPickerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.permissionPickerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl, "");
            this.permissionPickerControl.Location = new System.Drawing.Point(0, 49);
            this.permissionPickerControl.Name = "permissionPickerControl";
            this.permissionPickerControl.Size = new System.Drawing.Size(523, 367);
            this.permissionPickerControl.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.PermissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged);
            this.permissionPickerControl.SqlFetchGridControlPermissionFastTable = null;
            this.permissionPickerControl.TabIndex = 1;
            // 
            // DBSpacePermissionEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.permissionPickerControl);
            this.Controls.Add(this.groupControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DBSpacePermissionEditControl";
            this.Size = new System.Drawing.Size(523, 416);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_dbspaceName.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
