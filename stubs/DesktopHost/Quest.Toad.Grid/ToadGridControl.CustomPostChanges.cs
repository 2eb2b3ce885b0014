// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        /// <summary>Lets the owner write the grid's pending changes itself (Handled = true stops the grid's own post).</summary>
        public class CustomPostChangesEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }
        public delegate void CustomPostChangesEventHandler(object sender, CustomPostChangesEventArgs args);
        public event CustomPostChangesEventHandler CustomPostChanges;
        /// <summary>Posts the grid's changes: first to the owner's handler; true when it handled them.</summary>
        public bool OnCustomPostChanges()
        {
            var args = new CustomPostChangesEventArgs();
            CustomPostChanges?.Invoke(this, args);
            return args.Handled;
        }
    }
}
