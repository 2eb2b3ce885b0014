// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseBrowser
{
    public partial class BrowserSettings
    {
        /// <summary>How a new browser filter matches names.</summary>
        public Quest.Toad.Filter.FilterCriteriaType DefaultFilterType { get; set; }
        /// <summary>The count above which the browser warns before listing.</summary>
        public int WarnCount { get; set; } = 1000;
    }
}
