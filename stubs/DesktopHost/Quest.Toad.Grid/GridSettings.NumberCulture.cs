// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Globalization;

namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>The culture numbers are shown in.</summary>
        public CultureInfo NumberCulture { get; set; } = CultureInfo.CurrentCulture;
    }
}
