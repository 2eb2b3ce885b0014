// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ScriptResults
{
    /// <summary>A line the user typed for a running script: the text, and the error to show (null when valid).</summary>
    public partial class LineInputValidateArgs : EventArgs
    {
        public LineInputValidateArgs(string text) { Text = text; }

        public string Text { get; }

        public string ErrorText { get; set; }
    }
}
