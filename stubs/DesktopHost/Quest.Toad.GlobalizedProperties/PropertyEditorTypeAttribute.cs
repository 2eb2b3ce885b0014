// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>The control the property grid uses to edit a property (e.g. a SQL editor).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyEditorTypeAttribute : Attribute
    {
        public PropertyEditorTypeAttribute(Type editorType) { EditorType = editorType; }

        public Type EditorType { get; }
    }
}
