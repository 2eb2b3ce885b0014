// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    public partial class ObjectPaletteControl
    {
        /// <summary>The object-type list node the palette shows.</summary>
        public ITrl CurrentTypeTrl { get; set; }
    }
}
