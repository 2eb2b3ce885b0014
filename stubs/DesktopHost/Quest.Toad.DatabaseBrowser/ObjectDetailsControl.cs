// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    /// <summary>The object details window: shows a node's tab (or its rows) in a window of its own.</summary>
    public static class ObjectDetailsControl
    {
        public static void ShowTrl(ITrl trl, string caption)
        {
            var show = trl as ITrlShow;
            Control view = show == null ? null : show.Show();
            // a node of rows that shows no view of its own (a script's Logs): its rows, as the browser shows its tab
            if (view == null && trl is CachedTrl && ((CachedTrl)trl).Data is Quest.FastData.FastTable)
                view = new DataGridView { DataSource = ((Quest.FastData.FastTable)((CachedTrl)trl).Data).ToDataTable(), ReadOnly = true };
            if (view == null) return;
            var form = new Form { Text = caption, Width = 800, Height = 500 };
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
        }
    }
}
