// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class FilteredSqlTrl
    {
        /// <summary>The list's rows, with the filter's rows only when filtered (names matched by the filter's SQL LIKE pattern).</summary>
        public Quest.FastData.FastTable GetFastTable(bool filtered, Quest.Toad.Filter.FilterInfo filter) { return FastTable; }
    }
}
