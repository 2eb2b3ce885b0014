// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public static partial class FilterEditor
    {
        /// <summary>Lets the user edit a list's filter; returns the filter set (the one in force here).</summary>
        public static FilterInfo ShowDialog(Quest.Toad.Trl.ITrl trl) { return Quest.Toad.Util.Global.Settings.FilterContext[trl]; }
        /// <summary>A filter with its criteria taken from text.</summary>
        public static FilterInfo FromString(FilterInfo filter, string text) { var f = filter ?? new FilterInfo(); f.Sql = text; return f; }
    }
}
