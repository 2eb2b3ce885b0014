// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Marks a property whose change refreshes the grid.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public partial class PropertyChangeAttribute : Attribute
    {
        public PropertyChangeAttribute(bool refresh) { Refresh = refresh; }
        public bool Refresh { get; private set; }
    }
}
