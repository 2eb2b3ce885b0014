// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Doe
{
    /// <summary>A problem in an editor's input, pointing at the page and control to fix.</summary>
    public partial class ScriptError
    {
        public ScriptError(string title, string reason, Control page, Control control) { Title = title; Reason = reason; Page = page; Control = control; }
        public ScriptError(string title, string reason, Control page, Control control, object extraContext) : this(title, reason, page, control) { ExtraContext = extraContext; }
        /// <summary>What the error is about in detail (a control or value to point at).</summary>
        public object ExtraContext { get; private set; }
        public string Description { get { return Reason; } }
        public string Title { get; private set; }
        public string Reason { get; private set; }
        public Control Page { get; private set; }
        public Control Control { get; private set; }
        public override string ToString() { return Title + ": " + Reason; }
    }
}
