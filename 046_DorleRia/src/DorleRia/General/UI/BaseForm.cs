// Own code: the base of the compare tool's forms.
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public class BaseForm : Form
    {
    }
}
