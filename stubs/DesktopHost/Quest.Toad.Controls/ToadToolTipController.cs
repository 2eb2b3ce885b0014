// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    /// <summary>The host's tool tip controller (a DevExpress tool tip controller).</summary>
    public partial class ToadToolTipController : DevExpress.Utils.ToolTipController
    {
    }
}
