// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.GlobalizedProperties
{
    [AttributeUsage(AttributeTargets.Property)]
    public partial class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order) { Order = order; }
        public int Order { get; private set; }
    }
}
