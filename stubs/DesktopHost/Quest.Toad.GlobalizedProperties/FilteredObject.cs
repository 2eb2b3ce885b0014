// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>A property-grid object that may hide (PropertyFilter) or lock (ForceReadOnly) properties.</summary>
    public partial class FilteredObject : GlobalizedObject
    {
        protected virtual bool PropertyFilter(PropertyDescriptor property) { return true; }
        protected virtual bool ForceReadOnly(PropertyDescriptor property) { return false; }
    }
}
