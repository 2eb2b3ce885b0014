// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject
    {
        /// <summary>The descriptor of the named property (null when there is none).</summary>
        public PropertyDescriptor GetProperty(string name)
        {
            return GetProperties()[name];
        }
    }
}
