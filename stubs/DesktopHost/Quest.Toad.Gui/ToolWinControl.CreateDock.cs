// Stand-in for the desktop host's tool windows: created by their action, then shown by the main window.
using System;
using System.Collections.Generic;
using Quest.Toad.ActionManagement;

namespace Quest.Toad.Gui
{
    public partial class ToolWinControl
    {
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();

        private static readonly Dictionary<Guid, ToolWinControl> created = new Dictionary<Guid, ToolWinControl>();

        /// <summary>Runs the action, whose handler makes the tool window, and keeps it by the action's id.</summary>
        public static ToolWinControl CreateDock(ActionEntry entry)
        {
            if (entry == null)
                return null;
            ToolWinControl control = entry.Invoker.Invoke() as ToolWinControl;
            if (control != null)
                created[entry.Guid] = control;
            return control;
        }

        internal static ToolWinControl FindCreated(Guid id)
        {
            ToolWinControl control;
            return created.TryGetValue(id, out control) && !control.IsDisposed ? control : null;
        }
    }
}
