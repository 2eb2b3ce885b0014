// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraBars;
using Shortcut = Quest.Toad.Shortcuts.Shortcut;

namespace Quest.Toad.Gui
{
    public partial class ToadMainForm
    {
        public Shortcut FindShortcut { get; } = new Shortcut("Find", "Find", new BarShortcut(Keys.Control | Keys.F));
        public Shortcut FindNextShortcut { get; } = new Shortcut("FindNext", "Find Next", new BarShortcut(Keys.F3));
        public Shortcut PrintShortcut { get; } = new Shortcut("Print", "Print", new BarShortcut(Keys.Control | Keys.P));
    }
}
