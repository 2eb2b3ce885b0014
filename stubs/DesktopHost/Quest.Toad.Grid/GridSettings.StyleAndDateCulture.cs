// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Globalization;

namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>The look the grids take (a style scheme name).</summary>
        public string StyleScheme { get; set; }

        /// <summary>The culture dates typed into grids are read in.</summary>
        public CultureInfo DateTimeCulture { get; set; } = CultureInfo.CurrentCulture;
    }
}
