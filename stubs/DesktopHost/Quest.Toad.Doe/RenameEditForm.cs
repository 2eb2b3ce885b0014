// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    /// <summary>The rename dialog: each object with a new-name cell; the script renames those whose name changed.</summary>
    public partial class RenameEditForm : BaseDoeForm
    {
        /// <summary>One row per object: its name and the new name typed for it.</summary>
        protected DataTable table = new DataTable("Rename");
        /// <summary>The row of each object.</summary>
        protected Hashtable trlToRow = new Hashtable();
        protected DevExpress.XtraGrid.GridControl gridControl = new DevExpress.XtraGrid.GridControl { Dock = DockStyle.Fill };
        protected DevExpress.XtraGrid.Views.Grid.GridView gridView;
        protected DevExpress.XtraGrid.Columns.GridColumn nameColumn = new DevExpress.XtraGrid.Columns.GridColumn { FieldName = "Name", Caption = "Name", Visible = true };
        protected DevExpress.XtraGrid.Columns.GridColumn newNameColumn = new DevExpress.XtraGrid.Columns.GridColumn { FieldName = "NewName", Caption = "New name", Visible = true };
        protected DevExpress.XtraEditors.LabelControl pageLabel = new DevExpress.XtraEditors.LabelControl { Dock = DockStyle.Top };
        protected Quest.Toad.Doe.Base.DoePageControl doePageControl = new Quest.Toad.Doe.Base.DoePageControl { Name = "doePageControl" };

        public RenameEditForm()
        {
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("NewName", typeof(string));
            gridView = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView;
            nameColumn.OptionsColumn.AllowEdit = false;
            gridView.Columns.Add(nameColumn);
            gridView.Columns.Add(newNameColumn);
            gridControl.DataSource = table;
            doePageControl.Controls.Add(gridControl);
            doePageControl.Controls.Add(pageLabel);
            doePageControl.Text = "Rename";
            Pages.Add(doePageControl);
        }

        protected override void Initialize()
        {
            table.Rows.Clear();
            trlToRow.Clear();
            if (Trl != null) trlToRow[Trl] = table.Rows.Add(Trl.Name, Trl.Name);
        }

        public override ScriptInfo GetScript()
        {
            var si = new ScriptInfo();
            foreach (DictionaryEntry e in trlToRow)
            {
                ITrl trl = e.Key as ITrl;
                ITrlRename rename = trl as ITrlRename;
                string newName = System.Convert.ToString(((DataRow)e.Value)[1]);
                if (rename == null || string.IsNullOrEmpty(newName) || newName == trl.Name) continue;
                var ni = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Rename, trl);
                ni.Append(rename.GetRenameSQL(newName));
                si.NotificationInfo.Add(ni);
            }
            return si;
        }
    }
}
