// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Display name of an enum member or property, shown in property grids.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public partial class GlobalizedNameAttribute : Attribute
    {
        public GlobalizedNameAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}
