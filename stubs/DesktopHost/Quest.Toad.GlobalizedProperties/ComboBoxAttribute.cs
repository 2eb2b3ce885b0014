// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>The property's value is chosen from a list another property of the object holds.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public partial class ComboBoxAttribute : Attribute
    {
        public ComboBoxAttribute(string listProperty) { ListProperty = listProperty; }
        public string ListProperty { get; private set; }
    }
}
