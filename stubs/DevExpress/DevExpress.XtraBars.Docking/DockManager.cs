// Stand-in for DevExpress (not served): only the members the parts call - the dock panels of a form.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Docking
{
    public partial class DockManager
    {
        private readonly List<DockPanel> panels = new List<DockPanel>();

        public IList<DockPanel> Panels { get { return panels; } }

        public DockPanel AddPanel(DockPanel panel)
        {
            panel.DockManager = this;
            panels.Add(panel);
            return panel;
        }

        /// <summary>Raised when the user has finished resizing a panel.</summary>
        public event EndSizingEventHandler EndSizing;

        internal void RaiseEndSizing(DockPanel panel)
        {
            EndSizing?.Invoke(this, new EndSizingEventArgs(panel));
        }
    }
}
