// Stand-in for the desktop program's sliding side panel (Quest.Toad.Controls, not here): made open or closed.
using System.Windows.Forms;

namespace Quest.Toad.Controls
{
    public partial class Slider
    {
        public Slider(Control owner, Control content, bool open) : this(owner, content)
        {
            if (open)
                Open();
        }
    }
}
