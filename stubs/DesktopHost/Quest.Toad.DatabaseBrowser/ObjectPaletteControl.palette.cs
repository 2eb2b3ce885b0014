// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    public partial class ObjectPaletteControl
    {
        /// <summary>The palette the main window shows (the last one made active).</summary>
        public static ObjectPaletteControl ActivePalette { get; set; }

        /// <summary>Raised when the palette shows another connection.</summary>
        public event EventHandler ConnectionChanged;
        protected void RaiseConnectionChanged() { ConnectionChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>The node selected in the palette.</summary>
        public ITrl ActiveTrl { get; private set; }
        public void SetActiveTrl(ITrl trl) { ActiveTrl = trl; if (trl != null) CurrentTypeTrl = trl; }
        /// <summary>Selects the node in the active palette (later, on its thread).</summary>
        public static void AsyncSetActiveTrl(ITrl trl)
        {
            var palette = ActivePalette;
            if (palette != null) palette.BeginInvokeOrNow(() => palette.SetActiveTrl(trl));
        }

        private void BeginInvokeOrNow(Action action)
        {
            if (IsHandleCreated) BeginInvoke(action); else action();
        }
    }
}
