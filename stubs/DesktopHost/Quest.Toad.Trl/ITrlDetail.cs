// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Trl
{
    /// <summary>A node whose grid rows open a detail node.</summary>
    public partial interface ITrlDetail
    {
        ITrl DetailTrl(FastRow row);
    }
}
