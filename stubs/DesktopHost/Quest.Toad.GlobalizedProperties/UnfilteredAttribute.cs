// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Marks a property the filtered property view always keeps.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class UnfilteredAttribute : Attribute
    {
        public UnfilteredAttribute(bool unfiltered) { Unfiltered = unfiltered; }
        public bool Unfiltered { get; private set; }
    }
}
