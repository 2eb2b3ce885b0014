// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Common.Attributes
{
    /// <summary>The SQL text an enum member stands for in generated scripts.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ScriptStringAttribute : Attribute
    {
        public ScriptStringAttribute(string scriptString) { ScriptString = scriptString; }
        public string ScriptString { get; private set; }
    }
}
