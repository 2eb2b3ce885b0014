// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public partial class FixedFilterInfo
    {
        /// <summary>A fixed filter given as its condition (SQL text the list adds to its query).</summary>
        public FixedFilterInfo(string sql) : this(new FilterInfo { Sql = sql }) { }
    }
}
