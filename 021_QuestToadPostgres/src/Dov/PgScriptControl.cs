/*
 * Shows a script in an editor control and reloads the text when the bound item reports an update.
 * CreateScriptControl must run first, because updates are ignored while no editor is set.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Postgres.Trl.BaseTrls;

namespace Quest.Toad.Postgres.Dov
{
    class PgScriptControl:ScriptControl
    {
        EditorControl control = null;

        internal Control CreateScriptControl(ITrl trl, Control oldControl)
        {
            Trl = trl;
            control = ScriptControl.CreateScriptViewer(trl, oldControl);
            return control;
        }

        /// <summary>
        /// Only PgBaseScriptTrl items supply text. Any exception raised while fetching or loading
        /// is swallowed, so the editor keeps its previous text.
        /// </summary>
        protected override void TrlUpdated(object sender, EventArgs eventArgs)
        {
            try
            {
                PgBaseScriptTrl t = Trl as PgBaseScriptTrl;
                if (t != null)
                {
                    string script = t.GetScript();

                    updateScriptView(script);
                }
            }catch{}
        }

        private void updateScriptView(string script)
        {
            if (control == null)
                return;

            Action<string> al = (str) => { control.LoadString(str); };
            // Updates can arrive off the UI thread, so in that case the load is marshalled through
            // Invoke.
            if (control.InvokeRequired)
                control.Invoke(al, script);
            else
                al(script);
        }
    }
}
