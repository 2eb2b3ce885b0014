// The hub client's own code, missing from the sources; written from its callers.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>The hub browser tool window: shows the nodes of a hub connection and selects one.</summary>
    public class RallerexToolWindow : UserControl
    {
        private readonly RallerexBrowser browser = new RallerexBrowser { Dock = DockStyle.Fill };

        public RallerexToolWindow()
        {
            Text = "Intelligence Central";
            Controls.Add(browser);
        }

        public ITrl ActiveTrl { get; private set; }

        /// <summary>Shows the node's connection and selects the node.</summary>
        public void SetActiveTrl(ITrl trl)
        {
            ActiveTrl = trl;
            if (trl != null) browser.Connection = trl.Connection;
        }
    }
}
