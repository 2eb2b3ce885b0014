// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>Keeps the help file and topic of controls (F1 help).</summary>
    public partial class HelpTopicProvider : Component
    {
        private readonly Dictionary<Control, string> _files = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> _topics = new Dictionary<Control, string>();
        public void SetHelpFile(Control control, string file) { _files[control] = file; }
        public void SetHelpTopic(Control control, string topic) { _topics[control] = topic; }
        public string GetHelpFile(Control control) { string s; return _files.TryGetValue(control, out s) ? s : null; }
        public string GetHelpTopic(Control control) { string s; return _topics.TryGetValue(control, out s) ? s : null; }
    }
}
