// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject : IDisposable
    {
        /// <summary>Raised when a property was changed through the object (editors rebuild their script on it).</summary>
        public event EventHandler PropertiesUpdated;

        public virtual void OnPropertiesUpdated(object sender, EventArgs e) { PropertiesUpdated?.Invoke(sender, e ?? EventArgs.Empty); }

        public void Dispose() { Dispose(true); PropertiesUpdated = null; }
    }
}
