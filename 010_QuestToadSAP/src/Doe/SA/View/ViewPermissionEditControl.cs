/*
 * Lets the user edit which database users hold Select, Insert, Delete and Update on one view, and
 * turns those edits into GRANT and REVOKE text. Setting ViewTrl is the entry point: it fills the
 * read-only name and owner boxes, keeps the view's existing permission table and loads the user
 * list into the picker's navigator grid. Each time the focused user changes, the handler binds a
 * per-user grid of permission rows built by FindPermission, with the loaded grant code kept in a
 * hidden hideVal column. GetScript later walks the picker's per-user tables and compares each
 * row's checkboxes with hideVal to decide which statement, if any, to write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public class ViewPermissionEditControl : Quest.Toad.Controls.BaseUserControl
    {
        /// <summary>
        /// Query behind the navigator's user list; its rows must carry user_name, which both
        /// GetScript and the focus handler read.
        /// </summary>
        private static readonly Quest.Toad.Db.Sql SqlListUsers;
        /// <summary>
        /// The order here fixes both the row order of each user's permission grid and the order of
        /// statements per user in GetScript; each name must also be a column of the view's
        /// permission table, because FindPermission reads that column by this name.
        /// </summary>
        private static readonly List<string> PermissionNames;
        private ViewTrl viewTrl;
        /// <summary>
        /// Existing permissions of the view, one row per user keyed by user_name; set by the
        /// ViewTrl setter and read by FindPermission without a null check, so it must be set before
        /// any user row gets focus.
        /// </summary>
        private FastTable fastTablePermission;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.TextEdit textEdit_viewName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private PermissionPickerControl permissionPickerControl;
        private DevExpress.XtraEditors.TextEdit textEdit_viewOwner;
        private DevExpress.XtraEditors.LabelControl labelControl2;

        static ViewPermissionEditControl()
        {
            SqlListUsers = new Quest.Toad.Db.Sql(typeof(ViewPermissionEditControl), "SqlViewListUser", "List users");

            PermissionNames = new List<string>();

            var sb = new System.Text.StringBuilder();

            sb.AppendLine("SELECT  ");
            sb.AppendLine("/*U.user_id, U.object_id,*/ U.user_name/*, IFNULL( AG.auth, 'N', 'Y' ) AS user_group,  ");
            sb.AppendLine("IFNULL( AP.auth, 'N', 'Y' ) AS publishauth, M.\"consolidate\",  ");
            sb.AppendLine("IFNULL( AD.auth, 'N', 'Y' ) AS dbaauth,  ");
            sb.AppendLine("IFNULL( AR.auth, 'N', 'Y' ) AS resourceauth,  ");
            sb.AppendLine("IFNULL( AM.auth, 'N', 'Y' ) AS remotedbaauth,  ");
            sb.AppendLine("IFNULL( AB.auth, 'N', 'Y' ) AS backupauth,  ");
            sb.AppendLine("IFNULL( AV.auth, 'N', 'Y' ) AS validateauth,  ");
            sb.AppendLine("IFNULL( AF.auth, 'N', 'Y' ) AS profileauth,  ");
            sb.AppendLine("IFNULL( ARF.auth, 'N', 'Y' ) AS readfileauth,  ");
            sb.AppendLine("IFNULL( ARCF.auth, 'N', 'Y' ) AS readclientfileauth, IFNULL( AWCF.auth, 'N', 'Y' ) AS writeclientfileauth,  ");
            sb.AppendLine("U.login_policy_id, L.login_policy_name, U.password_creation_time, U.expire_password_on_login, ");
            sb.AppendLine("S.last_login_time, S.failed_logins, S.locked, S.reason_locked, T.type_name, M.\"address\",  ");
            sb.AppendLine("M.frequency, M.send_time*/, R.remarks/* IFNULL( AUADM.auth, 'N', 'Y' ) AS useradminauth,  ");
            sb.AppendLine("IFNULL( ASADM.auth, 'N', 'Y' ) AS spaceadminauth, IFNULL( AMADM.auth, 'N', 'Y' ) AS mpxadminauth,  ");
            sb.AppendLine("IFNULL( APADM.auth, 'N', 'Y' ) AS permsadminauth,IFNULL( AOPER.auth, 'N', 'Y' ) AS operatorauth */ ");
            sb.AppendLine("FROM SYS.SYSUSER U LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AG ON AG.user_id = U.user_id AND AG.auth = 'GROUP'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AP ON AP.user_id = U.user_id AND AP.auth = 'PUBLISH'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AD ON AD.user_id = U.user_id AND AD.auth = 'DBA'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AR ON AR.user_id = U.user_id AND AR.auth = 'RESOURCE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AM ON AM.user_id = U.user_id AND AM.auth = 'REMOTE DBA'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AB ON AB.user_id = U.user_id AND AB.auth = 'BACKUP'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AV ON AV.user_id = U.user_id AND AV.auth = 'VALIDATE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AF ON AF.user_id = U.user_id AND AF.auth = 'PROFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARF ON ARF.user_id = U.user_id AND ARF.auth = 'READFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARCF ON ARCF.user_id = U.user_id AND ARCF.auth = 'READCLIENTFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AWCF ON AWCF.user_id = U.user_id AND AWCF.auth = 'WRITECLIENTFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AUADM ON AUADM.user_id = U.user_id AND AUADM.auth = 'User Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ASADM ON ASADM.user_id = U.user_id AND ASADM.auth = 'Space Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AMADM ON AMADM.user_id = U.user_id AND AMADM.auth = 'MULTIPLEX Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY APADM ON APADM.user_id = U.user_id AND APADM.auth = 'Perms Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AOPER ON AOPER.user_id = U.user_id AND AOPER.auth = 'Operator'  ");
            sb.AppendLine("JOIN SYS.SYSLOGINPOLICY L ON L.login_policy_id = U.login_policy_id  ");
            sb.AppendLine("LEFT OUTER JOIN dbo.sa_get_user_status() S ON S.user_id = U.user_id  ");
            sb.AppendLine("LEFT OUTER JOIN ( SYS.SYSREMOTEUSER M JOIN SYS.SYSREMOTETYPE T ON T.type_id = M.type_id ) ON M.user_id = U.user_id  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = U.object_id  ");
            sb.AppendLine("ORDER BY U.user_name; ");

            // The same query text is registered for both server kinds.
            SqlListUsers.Add(sb.ToString(), "IQ", "15.0.0");
            SqlListUsers.Add(sb.ToString(), "SQLAnywhere", "9.0.0");

            PermissionNames.Add("Select");
            PermissionNames.Add("Insert");
            PermissionNames.Add("Delete");
            PermissionNames.Add("Update");
        }

        public ViewPermissionEditControl()
        {
            InitializeComponent();

            // The permission grid has to be editable so the Grant, With Grant and Revoke
            // checkboxes can change; GetScript reads those edits back.
            permissionPickerControl.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
            permissionPickerControl.TopGroupCaption = "Users";
        }


        public ViewTrl ViewTrl
        {
            get
            {
                return viewTrl;
            }
            set
            {
                // Design-time and null assignments are ignored, including the null the form's
                // designer code assigns, so the previous view stays in place.
                if (Quest.Toad.Util.Global.InDesignMode)
                {
                    return;
                }
                if (value == null)
                {
                    return;
                }
                viewTrl = value;

                TableName = viewTrl.Name;
                // Extra[0] is taken as the owner and reused as the schema part of every statement
                // GetScript writes.
                TableOwner = viewTrl.Parser.Extra[0];

                fastTablePermission = viewTrl.ViewUserPermissions.FastTable;
                permissionPickerControl.SqlFetchGridControlNavigatorFastTable = UserList();

            }
        }

        public PermissionPickerControl PermissionPickerControl
        {
            get
            {
                return permissionPickerControl;
            }
        }

        public string TableName
        {
            get
            {
                return textEdit_viewName.Text;
            }
            set
            {
                textEdit_viewName.Text = value;
            }
        }

        public string TableOwner
        {
            get
            {
                return textEdit_viewOwner.Text;
            }
            set
            {
                textEdit_viewOwner.Text = value;
            }
        }


        private FastTable UserList()
        {
            // A no-cache trl under the view's location plus /VIEWUSERLIST, on the view's
            // connection and with SqlListUsers as its query; its FastTable becomes the navigator's
            // source.
            var trl = new Toad.SAP.Trl.SybaseShowTrlNoCache(ViewTrl.Location + "/VIEWUSERLIST", ViewTrl.Connection, null);
            trl.Name = "ViewUsers";
            trl.Sql = SqlListUsers;
            return trl.FastTable;
        }

        private static string EscapeIdentifier(string identifier)
        {
            // Doubles embedded double quotes so a name stays one quoted identifier: my"view
            // becomes my""view inside the surrounding quotes. Null is returned unchanged.
            return identifier == null ? identifier : identifier.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Builds the script only from the tables in the picker's DictionaryFastRowMapFastTable, so
        /// a user with no entry there gets no statements. Output is grouped per user and then by
        /// PermissionNames order, each statement on its own line followed by the connection's batch
        /// terminator.
        /// </summary>
        public System.Text.StringBuilder GetScript()
        {
            var sb = new System.Text.StringBuilder();

            Dictionary<FastRow, FastTable> dictionaryFastRowMapFastTable = permissionPickerControl.DictionaryFastRowMapFastTable;
            foreach (FastRow fastrowUser in dictionaryFastRowMapFastTable.Keys)
            {
                string userName = fastrowUser["user_name"].ToString();

                FastTable fastTablePermission = dictionaryFastRowMapFastTable[fastrowUser];

                // Looping over PermissionNames first keeps the statement order fixed and skips any
                // row whose Permission Name is not in the list.
                foreach (string firstPermissionName in PermissionNames)
                {
                    foreach (FastRow fastRowPermission in fastTablePermission.Rows)
                    {
                        string name = fastRowPermission["Permission Name"].ToString();

                        if (firstPermissionName.Equals(name))
                        {
                            bool grant = false;
                            bool withGrant = false;
                            bool revoke = false;
                            string hideVal = fastRowPermission["hideVal"].ToString();

                            // A value that does not parse leaves the flag false, so an empty cell
                            // counts as unchecked.
                            bool.TryParse(fastRowPermission["Grant"].ToString(), out grant);
                            bool.TryParse(fastRowPermission["With Grant"].ToString(), out withGrant);
                            bool.TryParse(fastRowPermission["Revoke"].ToString(), out revoke);

                            // The else-if chain writes at most one statement per row: the first
                            // branch whose condition holds, which needs its box checked and
                            // hideVal different from that branch's literal. Example: Grant
                            // checked, hideVal "1", nothing else checked fails all four tests and
                            // writes nothing; the same row with hideVal "0" writes a GRANT.
                            if (grant && !hideVal.Equals("1"))
                            {
                                sb.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\";\n{4} ",
                                    firstPermissionName, EscapeIdentifier(ViewTrl.Parser.Extra[0]), EscapeIdentifier(ViewTrl.Name), EscapeIdentifier(userName), ViewTrl.Connection.BatchTerminator));
                            }
                            else if (withGrant && !hideVal.Equals("2"))
                            {
                                sb.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\" with grant option;\n{4} ",
                                    firstPermissionName, EscapeIdentifier(ViewTrl.Parser.Extra[0]), EscapeIdentifier(ViewTrl.Name), EscapeIdentifier(userName), ViewTrl.Connection.BatchTerminator));
                            }
                            else if (revoke && !hideVal.Equals("0"))
                            {
                                sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ",
                                    firstPermissionName, EscapeIdentifier(ViewTrl.Parser.Extra[0]), EscapeIdentifier(ViewTrl.Name), EscapeIdentifier(userName), ViewTrl.Connection.BatchTerminator));
                            }
                            else if (!grant && !withGrant && !revoke && !hideVal.Equals("0"))
                            {
                                sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ",
                                    firstPermissionName, EscapeIdentifier(ViewTrl.Parser.Extra[0]), EscapeIdentifier(ViewTrl.Name), EscapeIdentifier(userName), ViewTrl.Connection.BatchTerminator));
                            }
                        }
                    }
                }
            }
            return sb;
        }

        /// <summary>
        /// Shows the focused user's permission grid. A table already in
        /// DictionaryFastRowMapFastTable is rebound as it is; otherwise a new table is built with
        /// one row per PermissionNames entry from FindPermission. That new table is only bound to
        /// the grid; this method does not add it to the dictionary.
        /// </summary>
        private void permissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e)
        {
            FastRow fastrowUser = permissionPickerControl.CurrentSqlFetchGridControlNavigatorFastRow();

            Dictionary<FastRow, FastTable> dictionaryFastRowMapFastTable = permissionPickerControl.DictionaryFastRowMapFastTable;

            string userName = fastrowUser["user_name"].ToString();


            if (!dictionaryFastRowMapFastTable.ContainsKey(fastrowUser))
            {
                FastTable fastTable = new FastTable();
                fastTable.Columns.Add("Permission Name");
                fastTable.Columns.Add("Grant").DataType = typeof(bool);
                fastTable.Columns.Add("With Grant").DataType = typeof(bool);
                fastTable.Columns.Add("Revoke").DataType = typeof(bool);
                // hideVal receives the loaded grant code and is hidden, since GetScript uses it
                // only for comparison with the edited checkboxes.
                fastTable.Columns.Add("hideVal");

                foreach (var s in PermissionNames)
                {
                    fastTable.AddRowAccepted(FindPermission(userName, s));
                }

                FastUtil.HideColumn(fastTable, "hideVal");

                permissionPickerControl.SqlFetchGridControlPermission.DataSource = fastTable;
            }
            else
            {
                FastUtil.HideColumn(dictionaryFastRowMapFastTable[fastrowUser], "hideVal");
                permissionPickerControl.SqlFetchGridControlPermission.DataSource = dictionaryFastRowMapFastTable[fastrowUser];
            }
        }

        /// <summary>
        /// Returns a grid row in column order: name, Grant, With Grant, Revoke, hideVal. The first
        /// fastTablePermission row whose user_name equals pName (case-sensitive) supplies the code
        /// from the column named permissionName; null, DBNull or unparsable values give 0. Revoke
        /// always starts false, and a user with no row gets all false and 0.
        /// </summary>
        private object[] FindPermission(string pName, string permissionName)
        {

            foreach (FastRow fastRowUser in fastTablePermission.Rows)
            {

                string userName = fastRowUser["user_name"].ToString();

                if (userName.Equals(pName))
                {
                    int grantType = 0;
                    bool grant = false;
                    bool withGrant = false;
                    bool revoke = false;
                    string hideVal = string.Empty;

                    if (fastRowUser[permissionName] != DBNull.Value && fastRowUser[permissionName] != null)
                    {
                        int.TryParse(fastRowUser[permissionName].ToString(), out grantType);
                    }

                    // Only the Grant and WithGrant codes tick a box; any other code leaves both
                    // false but is still returned as hideVal.
                    switch (grantType)
                    {
                        case ((int)Enumerations.ViewGrant.Grant):
                            grant = true;
                            break;
                        case ((int)Enumerations.ViewGrant.WithGrant):
                            withGrant = true;
                            break;
                        case ((int)Enumerations.ViewGrant.Neither):
                            break;
                    }

                    return new object[] { permissionName, grant, withGrant, revoke, grantType };
                }
            }

            return new object[] { permissionName, false, false, false, 0 };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Besides layout, this wires the picker's focus-changed event to the handler above and
        /// makes the name and owner boxes read-only, so they only show what the ViewTrl setter
        /// writes.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.textEdit_viewOwner = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit_viewName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.permissionPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.PermissionPickerControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_viewOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_viewName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.textEdit_viewOwner);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.textEdit_viewName);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(498, 53);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "View";
            // 
            // textEdit_viewOwner
            // 
            this.helpTopicProvider.SetHelpFile(this.textEdit_viewOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_viewOwner, "");
            this.textEdit_viewOwner.Location = new System.Drawing.Point(306, 27);
            this.textEdit_viewOwner.Name = "textEdit_viewOwner";
            this.textEdit_viewOwner.Properties.ReadOnly = true;
            this.textEdit_viewOwner.Size = new System.Drawing.Size(177, 21);
            this.textEdit_viewOwner.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(225, 29);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(72, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "View Owner:";
            // 
            // textEdit_viewName
            // 
            this.helpTopicProvider.SetHelpFile(this.textEdit_viewName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_viewName, "");
            this.textEdit_viewName.Location = new System.Drawing.Point(80, 26);
            this.textEdit_viewName.Name = "textEdit_viewName";
            this.textEdit_viewName.Properties.ReadOnly = true;
            this.textEdit_viewName.Size = new System.Drawing.Size(139, 21);
            this.textEdit_viewName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(5, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(66, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "View Name:";
            // 
            // permissionPickerControl
            // 
            this.permissionPickerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.permissionPickerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.permissionPickerControl, "");
            this.permissionPickerControl.Location = new System.Drawing.Point(0, 53);
            this.permissionPickerControl.Name = "permissionPickerControl";
            this.permissionPickerControl.Size = new System.Drawing.Size(498, 395);
            this.permissionPickerControl.SqlFetchGridControlPermissionFastTable = null;
            this.permissionPickerControl.TabIndex = 1;
            this.permissionPickerControl.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.permissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged);
            // 
            // ViewPermissionEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.permissionPickerControl);
            this.Controls.Add(this.groupControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ViewPermissionEditControl";
            this.Size = new System.Drawing.Size(498, 448);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_viewOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_viewName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
