// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.VersionControl
{
    /// <summary>
    /// The version-control repository that holds a connection's object scripts. No repository
    /// is configured in this build, so there is none for any object.
    /// </summary>
    public partial class RepositoryManager
    {
        /// <summary>The manager of the repository the object belongs to; null when there is none.</summary>
        public static RepositoryManager GetManager(ITrl trl, bool create) { return null; }
    }
}
