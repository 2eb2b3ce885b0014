// Stand-in for the desktop host's object viewer: shows an object's details (its TRL's data) in a document window.
using System.Windows.Forms;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DatabaseBrowser
{
    public class ObjectViewerForm : DocumentForm
    {
        public ITrl Trl { get; private set; }

        public static ObjectViewerForm OpenAndShowTrl(ITrl trl)
        {
            ObjectViewerForm form = new ObjectViewerForm { Trl = trl, Text = trl == null ? string.Empty : trl.Name };
            BaseTrl baseTrl = trl as BaseTrl;
            Quest.FastData.FastTable data = baseTrl == null ? null : baseTrl.Data as Quest.FastData.FastTable;
            if (data != null)
                form.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = data.ToDataTable(), ReadOnly = true });
            if (Global.MainForm != null)
                Global.MainForm.SetActiveForm(form);
            return form;
        }
    }
}
