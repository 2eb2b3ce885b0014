// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.TreeList;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>Shows a dependencies tab: two lists, the objects used and the objects using.</summary>
    public partial class DependencyControl : DovUserControl
    {
        private readonly ListBox uses = new ListBox { Dock = DockStyle.Fill };
        private readonly ListBox usedBy = new ListBox { Dock = DockStyle.Fill };

        public DependencyControl()
        {
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(uses);
            split.Panel1.Controls.Add(new Label { Text = "Uses", Dock = DockStyle.Top });
            split.Panel2.Controls.Add(usedBy);
            split.Panel2.Controls.Add(new Label { Text = "Used by", Dock = DockStyle.Top });
            Controls.Add(split);
        }

        protected override void OnTrlChanged()
        {
            base.OnTrlChanged();
            uses.Items.Clear();
            usedBy.Items.Clear();
            DependencyTrl trl = Trl as DependencyTrl;
            if (trl == null) return;
            foreach (ITrl t in trl.DependUses) uses.Items.Add(t.Location);
            foreach (ITrl t in trl.DependUsedBy) usedBy.Items.Add(t.Location);
        }

        /// <summary>Fills the context menu of a list.</summary>
        protected virtual void PopulateMenu(PopupMenu menu, ToadTreeList list) { }
    }
}
