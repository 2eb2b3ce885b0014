// Own code: the base of the compare tool's user controls.
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public class BaseUserControl : UserControl
    {
    }
}
