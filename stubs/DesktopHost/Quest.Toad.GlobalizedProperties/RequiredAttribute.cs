// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Marks a property that must be filled in; the editor type shows it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public partial class RequiredAttribute : Attribute
    {
        public RequiredAttribute() { }
        public RequiredAttribute(Type editorType) { EditorType = editorType; }
        public Type EditorType { get; private set; }
    }
}
