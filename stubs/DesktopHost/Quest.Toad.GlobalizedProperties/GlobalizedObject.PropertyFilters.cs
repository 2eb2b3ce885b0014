// Stand-in for the desktop application host framework (not in the repository): the members the DB2 parts call.
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject
    {
        /// <summary>Whether the property grid shows a property (all are shown unless a subclass filters).</summary>
        protected virtual bool PropertyFilter(PropertyDescriptor property) { return true; }

        /// <summary>Whether the property grid shows a property as read-only.</summary>
        protected virtual bool ForceReadOnly(PropertyDescriptor property) { return false; }
    }
}
