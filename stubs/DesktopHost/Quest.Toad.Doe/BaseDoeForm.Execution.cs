// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        private ProgressBar _executionBar;

        /// <summary>Called when another page of the form is shown (refreshes the buttons).</summary>
        protected virtual void OnActivePageChanged(object sender, System.EventArgs e) { }

        /// <summary>Whether the form's script may run on a background thread (the default).</summary>
        protected virtual bool AllowBackgroundExecute { get { return true; } }

        /// <summary>The engine running the form's script, while it runs.</summary>
        protected ScriptEngine ExecutionScriptEngine { get; set; }

        /// <summary>Results of the last script run.</summary>
        protected CommandResultCollection ExecutionResults { get; set; }

        /// <summary>The script the form ran last.</summary>
        public ScriptInfo LastScriptInfo { get; protected set; }

        /// <summary>Forgets the engine and results of the last run.</summary>
        protected void ClearExecution()
        {
            ExecutionScriptEngine = null;
            ExecutionResults = null;
        }

        /// <summary>Shows a running (marquee) bar while the script executes.</summary>
        protected void StartProgressBar()
        {
            if (_executionBar == null)
            {
                _executionBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom, Height = 8 };
                Controls.Add(_executionBar);
            }
            _executionBar.Visible = true;
        }

        protected void StopProgressBar()
        {
            if (_executionBar != null && !KeepMarqueeBar)
                _executionBar.Visible = false;
        }
    }
}
