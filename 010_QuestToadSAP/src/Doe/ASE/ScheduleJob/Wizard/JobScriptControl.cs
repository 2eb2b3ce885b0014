using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    /// <summary>
    /// Last wizard page: the script the wizard generated, in an editor where it can be changed
    /// before it runs.
    /// </summary>
    public class JobScriptControl : BaseUserControl
    {
        private Editor.EditorControl txtScript;

        public JobScriptControl()
        {
            txtScript = new Editor.EditorControl { Dock = DockStyle.Fill };
            Controls.Add(txtScript);
        }

        public IConnection Connection { get; set; }
        public string Script { get { return txtScript.Editor.Text; } set { txtScript.Editor.Text = value; } }
    }
}
