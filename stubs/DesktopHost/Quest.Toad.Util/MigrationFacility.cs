// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>A plug-in's step of the settings migration from an earlier version.</summary>
    public abstract class MigrationFacility
    {
        public abstract void PerformMigration(MigrationCandidate source);
    }
}
