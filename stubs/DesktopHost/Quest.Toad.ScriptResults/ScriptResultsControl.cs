// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.ScriptResults
{
    /// <summary>The editor's script output: the statements run and their messages.</summary>
    public class ScriptResultsControl : UserControl
    {
        private readonly ListBox _results = new ListBox { Dock = DockStyle.Fill };

        public ScriptResultsControl() { Controls.Add(_results); }

        /// <summary>The last statement result shown.</summary>
        public CommandResult CommandResult { get; private set; }

        public void ShowCommandResult(CommandResult result)
        {
            CommandResult = result;
            if (result == null) return;
            string text = result.Exception != null ? result.Exception.Message : (result.Command ?? result.Statement);
            _results.Items.Add(text ?? string.Empty);
        }

        /// <summary>Shows a statement's result in the active editor's output (called on the UI thread).</summary>
        public static void ShowCommandResultCallback(object sender, ScriptEngineEventArgs e)
        {
            var editor = Quest.Toad.Util.Global.MainForm == null ? null : Quest.Toad.Util.Global.MainForm.ActiveDocument as Quest.Toad.Editor.EditorForm;
            if (editor != null) editor.ScriptResultControl.ShowCommandResult(e.Result);
        }
    }
}
