// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    public partial class TableDataViewControl
    {
        /// <summary>The "Data" tab node of a table or view: shows its rows in a grid.</summary>
        public static ITrl CreateTrl(string location, IConnection connection, string helpFile, string helpTopic)
        {
            return new DataTabTrl(location, connection);
        }

        private sealed class DataTabTrl : BaseTrl, ITrlShowExtended
        {
            public DataTabTrl(string location, IConnection connection) : base(location, connection) { }
            public override string Description { get { return "Data"; } }
            public Control Show() { return Show(null); }
            public Control Show(Control previous)
            {
                var c = previous as TableDataViewControl ?? new TableDataViewControl();
                c.Trl = this;
                return c;
            }
        }
    }
}
