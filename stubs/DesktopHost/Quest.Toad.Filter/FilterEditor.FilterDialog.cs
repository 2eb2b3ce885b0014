// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public static partial class FilterEditor
    {
        /// <summary>Lets the user edit the given filter of a list; returns the filter set (here the one given, or the one in force).</summary>
        public static FilterInfo ShowDialog(Quest.Toad.Trl.ITrl trl, FilterInfo filter) { return filter ?? ShowDialog(trl); }
    }
}
