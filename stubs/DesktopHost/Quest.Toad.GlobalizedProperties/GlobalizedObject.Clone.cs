// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject
    {
        /// <summary>A shallow copy of the properties object.</summary>
        public virtual object Clone() { return MemberwiseClone(); }
    }
}
