using System;
using Quest.Toad.Dashboard;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget
{
    /// <summary>Base of the DB2 dashboard widgets: the server type a widget is for and the database it shows.</summary>
    public abstract class DB2DashboardWidgetBase : WidgetBase, IWidgetSingle
    {
        /// <summary>The name the widget is listed under in a summary widget (its connection).</summary>
        public string SummaryName { get; set; }

        /// <summary>The DB2 server type a widget works with.</summary>
        public enum DatabaseType
        {
            LUW,
            ZOS,
            Both
        }

        public DatabaseType DBType { get; set; }

        /// <summary>The name of the connection's database, decoded from the connection's node path.</summary>
        protected string DecodeDbName()
        {
            if (m_connection == null)
                return string.Empty;
            string database = ((DB2ToadConnection)m_connection).Database;
            return TrlParser.Encode(database ?? string.Empty);
        }
    }
}
