// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Security
{
    public partial class SecurityClass
    {
        /// <summary>A securable class with its caption and the group it is listed under.</summary>
        public SecurityClass(string category, string name, string description, string caption, string group) : this(category, name, description, caption) { Group = group; }
        public string Group { get; private set; }
    }
}
