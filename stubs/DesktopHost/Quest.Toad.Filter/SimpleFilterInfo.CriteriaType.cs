// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    public partial class SimpleFilterInfo
    {
        /// <summary>Whether the filter is the user's or a fixed one of the list.</summary>
        public FilterCriteriaType CriteriaType { get; set; }
    }
}
