/*
 * Edits the permissions of one database object on a single page, with a list of grantees above a
 * PermissionsControl and a splitter between them. Initialize gives the form's Trl to both child
 * controls, and setting it on the user list fills that list from the object's existing
 * permissions. Focusing a grantee row passes its name and kind to the permissions control,
 * together with the current grantee names. GetScript then takes the script from the permissions
 * control, or records an error when the selected grantee has no permissions.
 */
using System;
using Quest.FastData;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Permissions {
    public class PermissionsEditForm : SybaseBaseDoeForm {
        private System.ComponentModel.IContainer components;
        private DoePageControl doePermissions;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private UserRoleList userRoleList1;
        private PermissionsControl permissionsControl1;

        public PermissionsEditForm() {
            InitializeComponent();
            DatabaseType = Global.GetString("Permissions");
            // The fixed sizes are applied when the user list loads, so they override the sizes
            // from the designer resources.
            userRoleList1.Load += PermissionsEditForm_Load;
            userRoleList1.GridControl.GridView.FocusedRowChanged += GridView_FocusedRowChanged;
        }

        private void PermissionsEditForm_Load(object sender, EventArgs e) {
            Width = 632;
            Height = 505;
            permissionsControl1.Width = 480;
            permissionsControl1.Height = 220;
            userRoleList1.Width = 480;
            userRoleList1.Height = 140;
        }


        public override ScriptInfo GetScript() {
            ScriptInfo scriptInfo = new ScriptInfo();
            NotificationInfo notificationInfo = new NotificationInfo(Notification.ObjectActivity.Compile, Trl);

            if (scriptInfo.Errors.Count > 0) {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(notificationInfo);
                return scriptInfo;
            }

            string name;
            // HasEmptyPermissions gives back the grantee name through the out parameter. An empty
            // grantee produces a ScriptError that points at this page and the user list instead of
            // any script text.
            if (!permissionsControl1.HasEmptyPermissions(out name)) {
                notificationInfo.Append(permissionsControl1.GetScript());
            } else {
                ScriptError error = new ScriptError(Global.GetString("No permissions assigned"),
                    Global.GetString("No permissions assigned to {0}.", name), doePermissions, userRoleList1, null);
                scriptInfo.Errors.Add(error);
            }

            // The notification is attached in both branches, so an error result still carries a
            // notification, just with no script text in it.
            scriptInfo.NotificationInfo.Add(notificationInfo);
            return scriptInfo;
        }

        /// <summary>
        /// Any Trl type is accepted.
        /// </summary>
        protected override bool HandleType(ITrl trl) {
            return true;
        }

        protected override void Initialize() {
            // Setting Trl on the user list runs its InitGrid, which loads the grantee rows.
            permissionsControl1.Trl = Trl;
            userRoleList1.Trl = Trl;
        }

        /// <summary>
        /// Row column 0 holds the name and column 1 holds one of "Server Role", "Group" or "User",
        /// as filled in by UserRoleList, so exactly one of the three flags is true. A negative
        /// handle means no row is focused, which clears the permissions control.
        /// </summary>
        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            int rowHandle = userRoleList1.GridControl.GridView.FocusedRowHandle;
            if (rowHandle >= 0) {
                FastRow row = (FastRow)userRoleList1.GridControl.GridView.GetRow(rowHandle);
                permissionsControl1.SetObjectName(row[0].ToString(), row[1].ToString().Equals("Server Role"),
                                                  row[1].ToString().Equals("Group"),
                                                  row[1].ToString().Equals("User"));
            } else {
                permissionsControl1.Clear();
            }
            // The grantee names are copied again on every focus change, including after a clear.
            permissionsControl1.CurrentUsers = userRoleList1.CurrentUsers;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the one permissions page with the SQL page shown beside it. ImageIndex 44 picks
        /// the page icon from the global image list.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermissionsEditForm));
            doePermissions = new DoePageControl();
            permissionsControl1 = new PermissionsControl();
            splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            userRoleList1 = new UserRoleList();
            doePermissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();

            globalImageListManager.SetGlobalImages(toolTip, null);

            doePermissions.Controls.Add(permissionsControl1);
            doePermissions.Controls.Add(splitterControl1);
            doePermissions.Controls.Add(userRoleList1);
            doePermissions.Description = null;
            helpTopicProvider.SetHelpFile(doePermissions, "");
            helpTopicProvider.SetHelpTopic(doePermissions, "");
            doePermissions.ImageIndex = 44;
            resources.ApplyResources(doePermissions, "doePermissions");
            doePermissions.Name = "doePermissions";
            doePermissions.ShowLabel = false;
            doePermissions.ShowPage = true;

            resources.ApplyResources(permissionsControl1, "permissionsControl1");
            helpTopicProvider.SetHelpFile(permissionsControl1, "");
            helpTopicProvider.SetHelpTopic(permissionsControl1, "");
            permissionsControl1.Name = "permissionsControl1";

            resources.ApplyResources(splitterControl1, "splitterControl1");
            helpTopicProvider.SetHelpFile(splitterControl1, "");
            helpTopicProvider.SetHelpTopic(splitterControl1, "");
            splitterControl1.Name = "splitterControl1";
            splitterControl1.TabStop = false;

            resources.ApplyResources(userRoleList1, "userRoleList1");
            helpTopicProvider.SetHelpFile(userRoleList1, "");
            helpTopicProvider.SetHelpTopic(userRoleList1, "");
            userRoleList1.Name = "userRoleList1";
            userRoleList1.Trl = null;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(doePermissions);
            helpTopicProvider.SetHelpFile(this, "toad.chm");
            helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            Name = "PermissionsEditForm";
            Pages.AddRange(new DoePageControl[] { doePermissions });
            ShowSqlPage = true;
            Controls.SetChildIndex(doePermissions, 0);
            doePermissions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
