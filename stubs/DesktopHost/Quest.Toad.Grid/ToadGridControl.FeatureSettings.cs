// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        /// <summary>Whether custom cell editors are used when the data source is not a FastTable.</summary>
        public bool AllowCustomEditorsForNonFastTableDataSource { get; set; }
        public bool AllowSendToLocalStorage { get; set; }
        public bool AllowSendToVisualization { get; set; } = true;
        public bool AllowTransformAndCleanse { get; set; } = true;
        /// <summary>Whether deleting a row asks first.</summary>
        public bool ConfirmationRowDeletion { get; set; } = true;
        public bool IsProfilingMenuItemVisible { get; set; } = true;
        public bool IsPublishingMenuItemVisible { get; set; } = true;
        /// <summary>The command whose result the grid shows, if any.</summary>
        public object CommandResult { get; set; }
        /// <summary>Raised before the grid's layout settings change.</summary>
        public event EventHandler SettingsChanging;
        protected void OnSettingsChangingEvent() { SettingsChanging?.Invoke(this, EventArgs.Empty); }
    }
}
