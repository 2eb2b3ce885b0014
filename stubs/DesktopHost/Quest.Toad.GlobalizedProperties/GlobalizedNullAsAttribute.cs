// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Text the property grid shows for a property whose value is null.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GlobalizedNullAsAttribute : Attribute
    {
        public GlobalizedNullAsAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }
}
