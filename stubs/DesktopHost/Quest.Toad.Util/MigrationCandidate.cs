// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>An earlier version's settings the options are migrated from.</summary>
    public class MigrationCandidate
    {
        public string SettingsDirectory { get; set; }
    }
}
