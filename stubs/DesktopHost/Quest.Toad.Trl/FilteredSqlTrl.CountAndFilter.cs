// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Filter;

namespace Quest.Toad.Trl
{
    public abstract partial class FilteredSqlTrl
    {
        /// <summary>Readies the list SQL: by default only the {{Count(Start)}}/{{Count(End)}} marks are taken out.</summary>
        protected virtual string PrepareCountAndExtraColumns(string sqlStatement, bool countOnly)
        {
            return CountMarks.Replace(sqlStatement, "");
        }

        /// <summary>The list's nodes that pass the filter.</summary>
        public virtual TrlCollection GetFilteredTrls(FilterInfo info)
        {
            TrlCollection result = new TrlCollection();
            foreach (ITrl trl in GetTrls())
                if (info == null || info.IncludeTrl(trl))
                    result.Add(trl);
            return result;
        }
    }
}
