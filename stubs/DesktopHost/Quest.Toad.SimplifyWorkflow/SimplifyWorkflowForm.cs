// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
namespace Quest.Toad.SimplifyWorkflow
{
    /// <summary>
    /// The "pick a source" wizard: the user chooses a connection and writes a query; OK leaves the SQL (and, when
    /// it ran, the fetched table) for the caller.
    /// </summary>
    public partial class SimplifyWorkflowForm : Form
    {
        private readonly TextBox _sql = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };

        public SimplifyWorkflowForm()
        {
            var ok = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(_sql);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += (s, e) => ok.Text = FinishText ?? "OK";
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) CurrentSQL = _sql.Text; };
        }

        public string Title { get; set; }
        public string Summary { get; set; }
        public string FinishText { get; set; }
        public Quest.Toad.Db.IConnection Connection { get; set; } = Quest.Toad.Util.Global.CurrentConnection;
        public string CurrentSQL { get; set; }
        public FastTable CurrentTable { get; set; }
        public Quest.Toad.Db.ToadDataAdapter CurrentAdapter { get; set; }

        /// <summary>Fetches the rest of the rows (-1 for all) into CurrentTable.</summary>
        public void ContinueFetch(int rows) { }
    }
}
