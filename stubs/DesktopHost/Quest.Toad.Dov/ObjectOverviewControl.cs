// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>The overview of an object: a tab per detail view (the node's detail nodes).</summary>
    public class ObjectOverviewControl : DovUserControl
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        public ObjectOverviewControl(ITrl trl, string layoutFile)
        {
            Trl = trl;
            LayoutFile = layoutFile;
            Controls.Add(tabs);
        }

        /// <summary>The file the user's arrangement of the views is kept in.</summary>
        public string LayoutFile { get; private set; }

        /// <summary>Makes a tab per detail node, in the default order given.</summary>
        public void InitializeTrls(string[] defaultTrls, TrlCollection trls)
        {
            tabs.TabPages.Clear();
            if (trls == null)
                return;
            foreach (ITrl detail in trls)
                tabs.TabPages.Add(detail.Description ?? detail.Name);
        }

        /// <summary>Shows another node's detail views in the same tabs.</summary>
        public void UpdateTrls(ITrl trl, TrlCollection trls)
        {
            Trl = trl;
            InitializeTrls(null, trls);
        }
    }
}
