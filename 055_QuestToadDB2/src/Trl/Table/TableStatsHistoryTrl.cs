/*
 * Shows a table's statistics history in a z/OS control. Schema and object name are parsed from the
 * location, and they are passed to the control together with the connection and the parsed type
 * each time the control is requested.
 */
using System.Windows.Forms;

using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Table
{
    public sealed class TableStatsHistoryTrl : DB2BaseSqlTrl
    {
        /// <summary>
        /// Kept so GetControl can pass the connection to the control.
        /// </summary>
        Quest.Toad.Db.IConnection m_connection;

        public TableStatsHistoryTrl(string trl, Quest.Toad.Trl.TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // Schema first, then object name. GetControl passes this array to the control in the
            // same order.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
            m_connection = conn;
        }

        public TableStatsHistoryTrl(string trl, IConnection conn)
            : this(trl, new Quest.Toad.Trl.TrlParser(trl), conn)
        {
            Name = Quest.Toad.DB2.DB.DB2Captions.Statistics;
        }

        public override string Name
        {
            get { return Quest.Toad.Util.Global.GetString("Stats History"); }
        }

        protected override Control GetControl(Control previous)
        {
            // Reuses the previous control when it is of the same type and otherwise creates one.
            // Either way, the data is reloaded.
            TableStatsHistoryControlZOS dov = previous as TableStatsHistoryControlZOS;
            if (dov == null)
            {
                dov = new TableStatsHistoryControlZOS();
            }
            dov.LoadTableStatsHistory((object[])this.Parameters, m_connection, this.Parser.Type);

            return dov;
        }

        public override string Description
        {
            get { return Quest.Toad.Util.Global.GetString("Stats History"); }
            set { }
        }
    }
}
