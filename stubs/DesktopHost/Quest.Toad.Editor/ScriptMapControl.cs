// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    /// <summary>A navigator listing the statements of the script in an editor (one line per statement).</summary>
    public partial class ScriptMapControl : ListBox
    {
        private EditorControl editorControl;
        public bool ReadOnly { get; set; }
        public IConnection Connection { get; set; }
        public EditorControl EditorControl
        {
            get { return editorControl; }
            set { editorControl = value; Refill(); }
        }
        private void Refill()
        {
            Items.Clear();
            if (editorControl == null || editorControl.Text == null) return;
            foreach (string line in editorControl.Text.Split('\n'))
                if (line.Trim().Length > 0 && !char.IsWhiteSpace(line[0])) Items.Add(line.TrimEnd('\r'));
        }
    }
}
