// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The panel of the connection dialog that holds a provider's connection panel and its buttons.</summary>
    public partial class ConnectionPropertiesControl : UserControl
    {
    }
}
