// Stand-in for the desktop host's main window: tool windows in dock panels, the bars, and the connection-changed event.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Quest.Toad.Notification;

namespace Quest.Toad.Gui
{
    public partial class ToadMainForm
    {
        private readonly DockManager dockManager = new DockManager();
        private readonly Dictionary<Guid, DockPanel> toolWindows = new Dictionary<Guid, DockPanel>();
        private BarManager barManager;
        private Bar menuBar;
        private Bar statusBar;

        public DockManager DockManager { get { return dockManager; } }

        public BarManager BarManager
        {
            get
            {
                if (barManager == null)
                {
                    barManager = new BarManager { Form = this };
                    menuBar = new Bar();
                    statusBar = new Bar { DockStyle = BarDockStyle.Bottom };
                    barManager.Bars.Add(menuBar);
                    barManager.Bars.Add(statusBar);
                }
                return barManager;
            }
        }

        public Bar MenuBar { get { return BarManager == null ? null : menuBar; } }

        public Bar StatusBar { get { return BarManager == null ? null : statusBar; } }

        /// <summary>Raised when the connection of the active window changes.</summary>
        public event EventHandler<ConnectionEventArgs> ConnectionChanged;

        public void OnConnectionChanged(ConnectionEventArgs e)
        {
            ConnectionChanged?.Invoke(this, e);
        }

        /// <summary>Puts a tool window created for an action (its id) into a dock panel on the left.</summary>
        public DockPanel AddToolWin(Guid id, Control control)
        {
            DockPanel panel = new DockPanel { Dock = DockStyle.Left, Width = control.Width > 0 ? control.Width : 320 };
            control.Dock = DockStyle.Fill;
            panel.ControlContainer.Controls.Add(control);
            dockManager.AddPanel(panel);
            panel.ClosedPanel += (s, e) => toolWindows.Remove(id);
            toolWindows[id] = panel;
            Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// The dock panel of the action's tool window (created by ToolWinControl.CreateDock for
        /// that action when it is not open yet); shown and, when asked, activated.
        /// </summary>
        public DockPanel ShowToolWin(Guid id, bool show, bool activate)
        {
            DockPanel panel;
            if (!toolWindows.TryGetValue(id, out panel))
            {
                Control control = ToolWinControl.FindCreated(id);
                if (control == null)
                    return null;
                panel = AddToolWin(id, control);
            }
            if (show)
                panel.Visible = true;
            if (activate)
                panel.Focus();
            return panel;
        }

        /// <summary>The open tool window of the type, or a new one when create is set (else null).</summary>
        public Control GetToolWin(Type type, bool create)
        {
            Control control = FindOpenedToolWin(type);
            if (control != null || !create)
                return control;
            control = (Control)Activator.CreateInstance(type);
            AddToolWin(Guid.NewGuid(), control);
            return control;
        }
    }
}
