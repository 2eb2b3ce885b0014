using System.Windows.Forms;

using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    /// <summary>
    /// Lists the privileges of one kind (system, object, package, analytic or application) for a
    /// user or role, each with a granted and a grantable tick, and scripts the changes as GRANT and
    /// REVOKE statements. Setting Trl loads the list for the grantee it names; a new grantee
    /// starts with nothing granted.
    /// </summary>
    public class GrantedPrivilegeControl : UserControl
    {
        private readonly DataGridView grid;
        private ITrl trl;

        public GrantedPrivilegeControl()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Privilege", HeaderText = Quest.Toad.Util.Global.GetString("Privilege"), ReadOnly = true });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Granted", HeaderText = Quest.Toad.Util.Global.GetString("Granted") });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Grantable", HeaderText = Quest.Toad.Util.Global.GetString("Grantable") });
            grid.CellValueChanged += grid_CellValueChanged;
            grid.CurrentCellDirtyStateChanged += (s, e) => { if (grid.IsCurrentCellDirty) grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Controls.Add(grid);
        }

        /// <summary>
        /// The session the privileges are read on (the grantee node's own connection is used
        /// when it is not set).
        /// </summary>
        public Quest.Toad.Db.IConnection Connetion { get; set; }

        public bool IsAlter { get; set; }
        public bool IsCreate { get; set; }
        public bool IsCreateLike { get; set; }
        public GranteeType GranteeType { get; set; }
        public PrivilegeType PrivilegeType { get; set; }

        public GrantedPrivilegeEditData EditData { get; private set; }

        /// <summary>
        /// The grantee's node. A new grantee (create) loads the privileges with no name, so
        /// none are granted; create-like loads those of the grantee copied.
        /// </summary>
        public ITrl Trl
        {
            get { return trl; }
            set
            {
                trl = value;
                if (value == null)
                    return;
                string name = IsCreate ? string.Empty : value.Name;
                EditData = new GrantedPrivilegeEditData(PrivilegeFactory.CreatePrivilegeConnection(name, GranteeType, PrivilegeType, Connetion ?? value.Connection));
                LoadGrid();
            }
        }

        private void LoadGrid()
        {
            grid.Rows.Clear();
            foreach (BasePrivilege privilege in EditData.Privileges)
            {
                int i = grid.Rows.Add(privilege.GrantedPrivilege.Privilege, privilege.IsGrant, privilege.GrantedPrivilege.IsGrantable);
                grid.Rows[i].Tag = privilege;
            }
        }

        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            BasePrivilege privilege = (BasePrivilege)grid.Rows[e.RowIndex].Tag;
            bool value = true.Equals(grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            if (e.ColumnIndex == 1)
                privilege.IsGrant = value;
            else if (e.ColumnIndex == 2)
                privilege.GrantedPrivilege.IsGrantable = value;
            grid.Rows[e.RowIndex].Cells[1].Value = privilege.IsGrant;
            grid.Rows[e.RowIndex].Cells[2].Value = privilege.GrantedPrivilege.IsGrantable;
        }

        /// <summary>
        /// The GRANT and REVOKE statements for what changed; empty when nothing did.
        /// </summary>
        public string GetSql()
        {
            return EditData == null ? string.Empty : EditData.Privileges.GetSql();
        }
    }
}
