// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    /// <summary>The program's short version ("5.0"): its text is the version.</summary>
    public class ApplicationVersion
    {
        public ApplicationVersion(string version) { Version = version; }
        public string Version { get; private set; }
        public override string ToString() { return Version; }
    }
}
