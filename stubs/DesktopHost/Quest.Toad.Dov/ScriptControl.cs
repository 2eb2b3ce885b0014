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

        private CachedTrl _watched;

        protected override void OnTrlChanged()
        {
            if (_watched != null) _watched.Updated -= OnTrlUpdated;
            _watched = Trl as CachedTrl;
            if (_watched != null) _watched.Updated += OnTrlUpdated;
            LoadSource();
        }

        private void OnTrlUpdated(object sender, EventArgs e) { TrlUpdated(sender, e); }

        /// <summary>Called when the node's data was worked out again: shows its script again.</summary>
        protected virtual void TrlUpdated(object sender, EventArgs eventArgs) { LoadSource(); }

        private void LoadSource()
        {
            var src = Trl as ITrlSource;
            if (src != null)
            {
                try { LoadString(src.Source); } catch (Exception ex) { LoadString("-- " + ex.Message); }
            }
        }

        /// <summary>The script viewer of a node: a read-only editor with its source (the previous one is reused when it is an editor).</summary>
        public static EditorControl CreateScriptViewer(ITrl trl, Control oldControl)
        {
            var c = oldControl as EditorControl ?? new EditorControl { ReadOnly = true };
            var src = trl as ITrlSource;
            try { c.LoadString(src == null ? string.Empty : src.Source); } catch (Exception ex) { c.LoadString("-- " + ex.Message); }
            return c;
        }
    }
}
