// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Filter
{
    public partial class FilterInfo
    {
        /// <summary>Raised when a property of the filter changed (the browser then reapplies it).</summary>
        public event EventHandler PropertiesUpdated;

        protected void OnPropertiesUpdated(object sender, EventArgs e)
        {
            EventHandler handler = PropertiesUpdated;
            if (handler != null)
                handler(sender, e ?? EventArgs.Empty);
        }
    }
}
