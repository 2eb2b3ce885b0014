// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Quest.Toad.Shortcuts
{
    /// <summary>A keyboard shortcut of a command: its id, caption and keys.</summary>
    public class Shortcut
    {
        public Shortcut(string name, string caption, BarShortcut keys)
        {
            Name = name;
            Caption = caption;
            Keys = keys;
        }

        public string Name { get; private set; }

        public string Caption { get; private set; }

        public BarShortcut Keys { get; private set; }

        /// <summary>Whether the key pressed is this shortcut.</summary>
        public bool CheckKey(Scope scope, KeyEventArgs e)
        {
            return e != null && Keys != null && e.KeyData == Keys.Key;
        }
    }
}
