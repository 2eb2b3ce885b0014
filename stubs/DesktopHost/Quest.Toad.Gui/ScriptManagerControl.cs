// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>The script manager: the .sql files kept in the library, listed by name and path.</summary>
    public class ScriptManagerControl : UserControl
    {
        private readonly ListView _scripts = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

        public ScriptManagerControl()
        {
            _scripts.Columns.Add("Script", 200);
            _scripts.Columns.Add("Path", 400);
            Controls.Add(_scripts);
        }

        /// <summary>Adds script files to the list (those already there are skipped).</summary>
        public void AddScripts(params string[] paths)
        {
            foreach (string path in paths)
            {
                if (string.IsNullOrEmpty(path) || _scripts.Items.ContainsKey(path)) continue;
                var item = new ListViewItem(new[] { Path.GetFileName(path), path }) { Name = path };
                _scripts.Items.Add(item);
            }
        }
    }
}
