// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call - the strip of tabs of auto-hidden tool windows.
using System.Windows.Forms;

namespace ActiproSoftware.UIStudio.Dock
{
    public class AutoHideTabStripPanel : Panel
    {
    }
}
