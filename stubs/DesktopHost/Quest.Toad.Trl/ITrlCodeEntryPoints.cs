// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A program unit with several entry points that can be run or debugged.</summary>
    public partial interface ITrlCodeEntryPoints
    {
        TrlCollection GetChildEntries();
    }
}
