// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
namespace Quest.Toad.Profiling
{
    /// <summary>Edits the query of a profile (or a view built from a query).</summary>
    public class FullProfileOptionForm : Form
    {
        private readonly TextBox _query = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };

        public FullProfileOptionForm(ProfilingOptionType optionType)
        {
            OptionType = optionType;
            Text = "Edit Query";
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(_query);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public ProfilingOptionType OptionType { get; private set; }
        public Quest.Toad.Db.IConnection Connection { get; set; }
        public void setQuery(string sql) { _query.Text = sql; }
        public string getQuery() { return _query.Text; }
        /// <summary>Whether the query is an XQuery; the host's SQL-only stand-in keeps the query as SQL.</summary>
        public void DetectXquery() { }
    }
}
