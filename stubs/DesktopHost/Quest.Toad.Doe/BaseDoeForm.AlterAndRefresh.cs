// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>Opens the editor for altering the objects, with what the caller hands it.</summary>
        public static BaseDoeForm Alter(object sender, ITrl[] trls, object customTag) { return Alter(sender, null, trls, customTag); }

        /// <summary>Opens the editor for the object the action was invoked on, with what the caller hands it.</summary>
        public static BaseDoeForm Alter(object sender, object entry, object customTag) { return Alter(sender, entry, null, customTag); }

        /// <summary>Raised when the user asks the editor to read the object again.</summary>
        public event EventHandler RefreshClicked;
        protected void OnRefreshClicked() { if (RefreshClicked != null) RefreshClicked(this, EventArgs.Empty); }

        /// <summary>A utility run (not a create or alter of an object).</summary>
        public bool IsUtility { get; set; }

        /// <summary>Lays the pages out again after pages were shown or hidden.</summary>
        protected void UpdatePageList() { PerformLayout(); }
    }
}
