// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject
    {
        /// <summary>The object's properties (for setting one by name).</summary>
        public System.ComponentModel.PropertyDescriptorCollection GetProperties() { return System.ComponentModel.TypeDescriptor.GetProperties(this); }
    }
}
