// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    /// <summary>How a script engine commits: each statement, or not until asked.</summary>
    public enum AutoCommitEnum
    {
        AutoCommitOn,
        Off,
        OFF = Off,
    }
}
