/*
 * A modal picker that lists users, groups and server roles of one database that are not yet
 * grantees, each with a checkbox. Callers construct it with the current user name, call
 * PopulateForm, show the dialog, and then read SelectedRows. SelectedRows maps each checked name
 * to its kind string. UserRoleList uses this form for its Add button.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.Trl.ASE.ServerRole;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Toad.SAP.Doe.ASE.Permissions {
    public class SelectUserGrouporRoleForm : Quest.Toad.Gui.BaseDialogForm {
        private readonly FastTable _data = new FastTable();
        private string m_currentUser;
        private IContainer components;
        private Quest.Toad.Controls.ButtonPanelControl buttonPanel;
        private Quest.Toad.SAP.Controls.BaseGridControl selectionGrid;

        public SelectUserGrouporRoleForm(string currentUser) {
            InitializeComponent();

            // Column 0 is the boolean checkbox and is the only column the ShowingEditor handler
            // leaves editable. The handler relies on this column order.
            FastColumn check = _data.Columns.Add("Is Selected");
            check.DataType = typeof(bool);
            _data.Columns.Add("Name");
            _data.Columns.Add("Type");

            selectionGrid.DataSource = _data;
            // This overrides the Editable = false set in InitializeComponent, so it must stay
            // after that call.
            selectionGrid.Editable = true;
            m_currentUser = currentUser;

            selectionGrid.GridView.ShowingEditor += GridView_ShowingEditor;
        }

        public void PopulateForm(IConnection connection, string database, List<string> alreadyAdded) {
            // Rows are cleared first, so repeated calls replace the list rather than add to it.
            _data.Rows.Clear();

            UserListTrl users = new UserListTrl(database, connection);
            foreach (var trl in users.GetTrls()) {
                // The current user is left out of the users only. A group or role with the same
                // name still appears.
                if (!alreadyAdded.Contains(trl.Name) && !trl.Name.Equals(m_currentUser)) {
                    _data.AddRowAccepted(new object[] { false, trl.Name, "User" });
                }
            }

            GroupListTrl groups = new GroupListTrl(database, connection);
            foreach (var trl in groups.GetTrls()) {
                if (!alreadyAdded.Contains(trl.Name)) {
                    _data.AddRowAccepted(new object[] { false, trl.Name, "Group" });
                }
            }

            ServerRoleListTrl roles = new ServerRoleListTrl(database, connection);
            foreach (var trl in roles.GetTrls()) {
                if (!alreadyAdded.Contains(trl.Name)) {
                    _data.AddRowAccepted(new object[] { false, trl.Name, "Server Role" });
                }
            }

            selectionGrid.GridView.RefreshData();
        }

        /// <summary>
        /// The result is rebuilt from the table on each read. For example, rows (true, "bob",
        /// "User") and (false, "g1", "Group") give { "bob": "User" }.
        /// </summary>
        public Dictionary<string, string> SelectedRows {
            get {
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (FastRow row in _data.Rows) {
                    bool isSelected;
                    // A bool cell's ToString gives "True" or "False", which parses. Any other
                    // value leaves isSelected false.
                    bool.TryParse(row[0].ToString(), out isSelected);
                    if (isSelected) {
                        // Names must be unique among the checked rows, because Dictionary.Add
                        // throws on a repeated key.
                        result.Add(row[1].ToString(), row[2].ToString());
                    }
                }
                return result;
            }
        }

        private void GridView_ShowingEditor(object sender, CancelEventArgs e) {
            // Any column index above 0 cancels the editor, so Name and Type stay read-only.
            e.Cancel = selectionGrid.GridView.FocusedColumn.AbsoluteIndex > 0;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectUserGrouporRoleForm));
            buttonPanel = new Quest.Toad.Controls.ButtonPanelControl();
            selectionGrid = new Quest.Toad.SAP.Controls.BaseGridControl();
            SuspendLayout();

            globalImageListManager.SetGlobalImages(toolTip, null);

            buttonPanel.ButtonDistance = 8;
            buttonPanel.ButtonMargin = 4;
            buttonPanel.ButtonOkExtendedSizeOn = false;
            buttonPanel.ButtonType = Quest.Toad.Controls.ButtonPanelType.OkCancel;
            buttonPanel.DefaultResult = DialogResult.OK;
            resources.ApplyResources(buttonPanel, "buttonPanel");
            buttonPanel.DrawSeparator = true;
            buttonPanel.Expanded = false;
            helpTopicProvider.SetHelpFile(buttonPanel, "");
            helpTopicProvider.SetHelpTopic(buttonPanel, "");
            buttonPanel.Name = "buttonPanel";

            selectionGrid.AutoValidate = AutoValidate.Disable;
            selectionGrid.ConfirmationRowDeletion = false;
            selectionGrid.Connection = null;
            resources.ApplyResources(selectionGrid, "selectionGrid");
            selectionGrid.Editable = false;
            helpTopicProvider.SetHelpFile(selectionGrid, "");
            helpTopicProvider.SetHelpTopic(selectionGrid, "");
            selectionGrid.Name = "selectionGrid";
            selectionGrid.ResetPropertyEditableOnThis = null;
            selectionGrid.ShowContextMenu = false;
            selectionGrid.ShowNavigatorPanelEditButtons = true;
            selectionGrid.UseEmbeddedNavigator = false;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(selectionGrid);
            Controls.Add(buttonPanel);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "SelectUserGrouporRoleForm";
            ResumeLayout(false);
        }
    }
}
