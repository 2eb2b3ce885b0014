// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Filter;

namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>The browser filters in force.</summary>
        public TrlContextCollection FilterContext { get; } = new TrlContextCollection();
    }
}
