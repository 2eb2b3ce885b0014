// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public partial class FilterInfo
    {
        /// <summary>The criteria a new filter starts with (everything).</summary>
        public static string DefaultCriteria() { return "%"; }
        /// <summary>The icon of a filter button: filtered or not.</summary>
        public static int FilterImageIndex(FilterInfo filter) { return filter == null || filter.Unfiltered ? 0 : 1; }
        /// <summary>The filter as a WHERE condition (empty when nothing is filtered).</summary>
        public virtual string GetSql() { return Sql ?? string.Empty; }
    }
}
