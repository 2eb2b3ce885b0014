// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.Diagramming
{
    /// <summary>An entity-relationship diagram of objects and their references (here: the objects, listed).</summary>
    public class ErDiagramControl : UserControl
    {
        private readonly ListBox _objects = new ListBox { Dock = DockStyle.Fill };

        public ErDiagramControl() { Controls.Add(_objects); }

        /// <summary>How many levels of references are followed.</summary>
        public int ReferenceLevel { get; set; } = 1;
        public bool SuppressWarning { get; set; }
        public IList<ITrl> Trls { get; } = new List<ITrl>();

        public void AddTrls(object sender, params ITrl[] trls)
        {
            foreach (ITrl trl in trls)
            {
                if (trl == null) continue;
                Trls.Add(trl);
                _objects.Items.Add(trl.Name);
            }
        }
    }
}
