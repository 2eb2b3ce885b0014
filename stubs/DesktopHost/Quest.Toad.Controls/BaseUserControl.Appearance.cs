// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.Utils;

namespace Quest.Toad.Controls
{
    public partial class BaseUserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
