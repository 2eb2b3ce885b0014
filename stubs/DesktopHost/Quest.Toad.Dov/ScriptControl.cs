// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Editor;

namespace Quest.Toad.Dov
{
    /// <summary>A viewer showing a node's script in a read-only editor.</summary>
    public partial class ScriptControl : DovUserControl
    {
        public ScriptControl()
        {
            EditorControl = new EditorControl { Dock = DockStyle.Fill, ReadOnly = true };
            Controls.Add(EditorControl);
        }

        public EditorControl EditorControl { get; private set; }

        public void LoadString(string text) { EditorControl.LoadString(text); }

        protected override void OnTrlChanged()
        {
            var src = Trl as ITrlSource;
            if (src != null)
            {
                try { LoadString(src.Source); } catch (Exception ex) { LoadString("-- " + ex.Message); }
            }
        }

        /// <summary>The script viewer of a node (the previous one is reused when it is one).</summary>
        public static Control CreateScriptViewer(ShowTrl trl, Control oldControl)
        {
            var c = oldControl as ScriptControl ?? new ScriptControl();
            c.Trl = trl;
            return c;
        }
    }
}
