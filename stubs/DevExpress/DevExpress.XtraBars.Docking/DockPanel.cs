// Stand-in for DevExpress (not served): only the members the parts call - a docked tool window (a panel holding a ControlContainer).
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public partial class DockPanel : Panel
    {
        public DockPanel()
        {
            Options = new DockPanelOptions();
            ControlContainer = new ControlContainer { Dock = DockStyle.Fill };
            Controls.Add(ControlContainer);
        }

        public DockManager DockManager { get; set; }

        public DockPanelOptions Options { get; private set; }

        /// <summary>The panel's client area; tool window controls are placed in it.</summary>
        public ControlContainer ControlContainer { get; private set; }

        public event DockPanelEventHandler ClosedPanel;

        /// <summary>Closes the panel unless a ClosingPanel handler cancels: hides it and raises ClosedPanel.</summary>
        public void Close()
        {
            var closing = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, closing);
            if (closing.Cancel) return;
            Visible = false;
            ClosedPanel?.Invoke(this, new DockPanelEventArgs(this));
        }

        /// <summary>A finished resize of the panel is reported to its dock manager.</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (DockManager != null)
                DockManager.RaiseEndSizing(this);
        }
    }
}
