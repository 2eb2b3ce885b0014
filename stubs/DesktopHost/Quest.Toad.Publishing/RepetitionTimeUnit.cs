// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Publishing
{
    /// <summary>The unit of a snapshot refresh schedule.</summary>
    public enum RepetitionTimeUnit { Minutes, Hours, Days, Weeks, Months, Other, Once, Day }
}
