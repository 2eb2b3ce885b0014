// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>A property-grid object that may hide (PropertyFilter) or lock (ForceReadOnly) properties.</summary>
    public partial class FilteredObject : GlobalizedObject, IDisposable
    {
        /// <summary>Raised when a property was changed through the object.</summary>
        public event EventHandler PropertiesUpdated;
        protected void OnPropertiesUpdated(object sender, EventArgs e) { PropertiesUpdated?.Invoke(sender, e ?? EventArgs.Empty); }
        public virtual void Dispose() { PropertiesUpdated = null; }

        protected virtual bool PropertyFilter(PropertyDescriptor property) { return true; }
        internal bool Shows(PropertyDescriptor property) { return PropertyFilter(property); }
        protected virtual bool ForceReadOnly(PropertyDescriptor property) { return false; }
    }
}
