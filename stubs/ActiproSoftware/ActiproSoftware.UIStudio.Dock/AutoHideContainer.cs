// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call - the edge area where auto-hidden tool windows slide out.
using System.Windows.Forms;

namespace ActiproSoftware.UIStudio.Dock
{
    public class AutoHideContainer : Panel
    {
    }
}
