// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>How the property grid orders the properties of a class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PropertySortAttribute : Attribute
    {
        public PropertySortAttribute(PropertySortMode mode) { Mode = mode; }

        public PropertySortMode Mode { get; }
    }
}
