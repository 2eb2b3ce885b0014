// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    /// <summary>The rename dialog: each object with a new-name cell; the script renames those whose name changed.</summary>
    public partial class RenameEditForm : BaseDoeForm
    {
        protected DataGridView table = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        protected DevExpress.XtraEditors.LabelControl pageLabel = new DevExpress.XtraEditors.LabelControl { Dock = DockStyle.Top };
        protected Quest.Toad.Doe.Base.DoePageControl doePageControl = new Quest.Toad.Doe.Base.DoePageControl { Name = "doePageControl" };

        public RenameEditForm()
        {
            table.Columns.Add("Name", "Name");
            table.Columns.Add("NewName", "New name");
            table.Columns[0].ReadOnly = true;
            doePageControl.Controls.Add(table);
            doePageControl.Controls.Add(pageLabel);
            doePageControl.Text = "Rename";
            Pages.Add(doePageControl);
        }

        protected override void Initialize()
        {
            table.Rows.Clear();
            if (Trl != null) { int i = table.Rows.Add(Trl.Name, Trl.Name); table.Rows[i].Tag = Trl; }
        }

        public override ScriptInfo GetScript()
        {
            var si = new ScriptInfo();
            foreach (DataGridViewRow row in table.Rows)
            {
                ITrl trl = row.Tag as ITrl;
                ITrlRename rename = trl as ITrlRename;
                string newName = System.Convert.ToString(row.Cells[1].Value);
                if (rename == null || string.IsNullOrEmpty(newName) || newName == trl.Name) continue;
                var ni = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Rename, trl);
                ni.Append(rename.GetRenameSQL(newName));
                si.NotificationInfo.Add(ni);
            }
            return si;
        }
    }
}
