// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Common.Attributes
{
    /// <summary>Marks code that may be called off the UI thread (documentation only).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class UsableFromNonMainThreadAttribute : Attribute
    {
        public UsableFromNonMainThreadAttribute() { }
        public UsableFromNonMainThreadAttribute(string reason) { Reason = reason; }
        public string Reason { get; private set; }
    }
}
