// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial interface ITrlFilter
    {
        /// <summary>The filter class the list is filtered with.</summary>
        System.Type FilterInfoType { get; }
        TrlCollection GetFilteredTrls(Quest.Toad.Filter.FilterInfo info);
    }
}
