// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call - a docked area holding tool windows.
using System.Windows.Forms;

namespace ActiproSoftware.UIStudio.Dock
{
    public class ToolWindowContainer : Panel
    {
    }
}
