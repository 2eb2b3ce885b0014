// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedNameAttribute
    {
        /// <summary>The display name (the same as Name).</summary>
        public string Value { get { return Name; } }
    }
}
