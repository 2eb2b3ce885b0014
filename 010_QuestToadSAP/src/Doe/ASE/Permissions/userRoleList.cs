/*
 * A grid control listing the grantees (name and kind) of the object being edited. Assigning Trl
 * fills the grid from that object's permission rows. Add opens SelectUserGrouporRoleForm and
 * appends the chosen entries, and Remove deletes the focused row. CurrentUsers exposes the listed
 * names, both to filter the picker and for PermissionsEditForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Permissions {
    public class UserRoleList : Quest.Toad.Controls.BaseUserImageListControl {

        private ITrl _trl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.LabelControl lblUsersLabel;
        private DevExpress.XtraEditors.SimpleButton AddButton;
        private DevExpress.XtraEditors.SimpleButton RemoveButton;
        private Quest.Toad.SAP.Controls.BaseGridControl userGrid;

        public UserRoleList() {
            InitializeComponent();
            userGrid.GridView.FocusedRowChanged += GridView_FocusedRowChanged;
            _data.Columns.Add("Name");
            _data.Columns.Add("Type");
            userGrid.DataSource = _data;
        }

        public Quest.Toad.SAP.Controls.BaseGridControl GridControl {
            get { return userGrid; }
        }

        public List<string> CurrentUsers {
            // The names are read from every row in _data, in row order.
            get { return _data.Rows.Cast<FastRow>().Select(row => row["Name"].ToString()).ToList(); }
        }

        private readonly FastTable _data = new FastTable();


        public ITrl Trl {
            get { return _trl; }
            // Every assignment runs InitGrid, which appends rows to _data.
            set {
                _trl = value;
                InitGrid();
            }
        }

        private void InitGrid() {
            // Names are gathered into a dictionary first so that each name appears only once, even
            // when it has several permission rows.
            var _items = new Dictionary<string, string>();

            // Each check takes the permissions result for one object kind and casts it to
            // SybaseShowTrl, so that FindItems can read its FastTable and Parser.
            if (_trl is DatabaseTrl) {
                SybaseShowTrl trl = (SybaseShowTrl)((DatabaseTrl)Trl).DatabasePermissions;
                FindItems(trl, _items);
            }

            if (_trl is TableTrl) {
                SybaseShowTrl trl = (SybaseShowTrl)((TableTrl)Trl).TablePermissions;
                FindItems(trl, _items);
            }

            if (_trl is ViewTrl) {
                SybaseShowTrl trl = (SybaseShowTrl)((ViewTrl)Trl).ViewPermissions;
                FindItems(trl, _items);
            }

            if (_trl is ProcedureTrl) {
                SybaseShowTrl trl = (SybaseShowTrl)((ProcedureTrl)Trl).ProcedurePermissions;
                FindItems(trl, _items);
            }

            if (_trl is FunctionTrl) {
                SybaseShowTrl trl = (SybaseShowTrl)((FunctionTrl)Trl).FunctionPermissions;
                FindItems(trl, _items);
            }

            if (_trl is EncryptionKeyTrl) {
                SybaseShowTrl trl = (SybaseShowTrl)((EncryptionKeyTrl)Trl).EncryptionKeyPermissions;
                FindItems(trl, _items);
            }

            // The rows are added in the dictionary's enumeration order.
            foreach (var item in _items) {
                _data.AddRowAccepted(new object[] { item.Key, item.Value });
                userGrid.RefreshDataSource();
            }
        }

        /// <summary>
        /// Kind precedence is server role, then group, then user. A row with IsServerRole "True"
        /// and IsGroup "True" becomes "Server Role". A row where neither flag parses becomes
        /// "User".
        /// </summary>
        private void FindItems(SybaseShowTrl trl, Dictionary<string, string> items) {
            foreach (FastRow row in trl.FastTable.Rows) {
                string name = row["name"].ToString();
                string type;
                bool isRole;
                bool.TryParse(row["IsServerRole"].ToString(), out isRole);
                bool isGroup;
                bool.TryParse(row["IsGroup"].ToString(), out isGroup);

                if (isRole)
                    type = "Server Role";
                else if (isGroup)
                    type = "Group";
                else
                    type = "User";

                // The first kind seen for a name wins. Later rows with the same name are ignored.
                if (!items.ContainsKey(name)) {
                    // A user whose name equals Parser.Extra[0] is skipped. AddButton_Click passes
                    // that same value to the picker, which leaves it out there as well.
                    if (type == "User" && name.Equals(trl.Parser.Extra[0])) {
                        continue;
                    }
                    items.Add(name, type);
                }
            }
        }

        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            int rowHandle = userGrid.GridView.FocusedRowHandle;
            // Remove is enabled only while a row is focused.
            RemoveButton.Enabled = (rowHandle >= 0);
        }

        private void AddButton_Click(object sender, EventArgs e) {
            // The picker is given Parser.Schema as the database and the names already listed, so
            // it offers only new grantees. The using block disposes it after the dialog closes.
            using (SelectUserGrouporRoleForm form = new SelectUserGrouporRoleForm(Trl.Parser.Extra[0])) {
                form.PopulateForm(Trl.Connection, Trl.Parser.Schema, CurrentUsers);
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    var rows = form.SelectedRows;
                    foreach (var row in rows) {
                        _data.AddRowAccepted(new object[] { row.Key, row.Value });
                        userGrid.RefreshDataSource();
                        // Focus moves to the last row after each append, so the newest entry ends
                        // up focused.
                        userGrid.GridView.MoveLast();
                    }
                }
            }
        }

        private void RemoveButton_Click(object sender, EventArgs e) {
            int rowHandle = userGrid.GridView.FocusedRowHandle;
            if (rowHandle < 0)
                return;

            userGrid.GridView.DeleteRow(rowHandle);
            // Setting the handle to -1 leaves no row focused. The FocusedRowChanged handler then
            // disables Remove, and PermissionsEditForm clears its permissions control.
            userGrid.GridView.FocusedRowHandle = -1;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Remove starts disabled until a row gains focus. Add and Remove are wired to their click
        /// handlers here.
        /// </summary>
        private void InitializeComponent() {
            panel1 = new System.Windows.Forms.Panel();
            userGrid = new Quest.Toad.SAP.Controls.BaseGridControl();
            lblUsersLabel = new DevExpress.XtraEditors.LabelControl();
            AddButton = new DevExpress.XtraEditors.SimpleButton();
            RemoveButton = new DevExpress.XtraEditors.SimpleButton();
            panel1.SuspendLayout();
            SuspendLayout();

            panel1.Controls.Add(userGrid);
            panel1.Controls.Add(lblUsersLabel);
            panel1.Controls.Add(AddButton);
            panel1.Controls.Add(RemoveButton);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(panel1, "");
            helpTopicProvider.SetHelpTopic(panel1, "");
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(679, 373);
            panel1.TabIndex = 1;

            userGrid.AllowDataHistogram = false;
            userGrid.AllowDeleteRow = false;
            userGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.False;
            userGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                              | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            userGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            userGrid.ConfirmationRowDeletion = false;
            userGrid.Connection = null;
            userGrid.Editable = false;
            helpTopicProvider.SetHelpFile(userGrid, "");
            helpTopicProvider.SetHelpTopic(userGrid, "");
            userGrid.Location = new System.Drawing.Point(0, 26);
            userGrid.Name = "userGrid";
            userGrid.ResetPropertyEditableOnThis = null;
            userGrid.ShowContextMenu = false;
            userGrid.ShowNavigatorPanelEditButtons = true;
            userGrid.Size = new System.Drawing.Size(679, 310);
            userGrid.TabIndex = 4;
            userGrid.UseEmbeddedNavigator = false;

            lblUsersLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            helpTopicProvider.SetHelpFile(lblUsersLabel, "");
            helpTopicProvider.SetHelpTopic(lblUsersLabel, "");
            lblUsersLabel.Location = new System.Drawing.Point(7, 7);
            lblUsersLabel.Name = "lblUsersLabel";
            lblUsersLabel.Size = new System.Drawing.Size(114, 13);
            lblUsersLabel.TabIndex = 0;
            lblUsersLabel.Text = "&Users, Groups or Roles:";

            AddButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            globalImageListManager.SetGlobalImages(AddButton, null);
            helpTopicProvider.SetHelpFile(AddButton, "");
            helpTopicProvider.SetHelpTopic(AddButton, "");
            AddButton.Location = new System.Drawing.Point(519, 342);
            AddButton.Name = "AddButton";
            AddButton.Size = new System.Drawing.Size(75, 23);
            AddButton.TabIndex = 2;
            AddButton.Text = "&Add";
            AddButton.Click += AddButton_Click;

            RemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            RemoveButton.Enabled = false;
            globalImageListManager.SetGlobalImages(RemoveButton, null);
            helpTopicProvider.SetHelpFile(RemoveButton, "");
            helpTopicProvider.SetHelpTopic(RemoveButton, "");
            RemoveButton.Location = new System.Drawing.Point(600, 342);
            RemoveButton.Name = "RemoveButton";
            RemoveButton.Size = new System.Drawing.Size(75, 23);
            RemoveButton.TabIndex = 3;
            RemoveButton.Text = "&Remove";
            RemoveButton.Click += RemoveButton_Click;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "UserRoleList";
            Size = new System.Drawing.Size(679, 373);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
