/*
 * Shows the rows of a saved query in a table data view. The adapter selects all rows, or only a
 * count, from the backtick-quoted database object named by the parser. It runs the statement
 * through the connection's special execute path with result spooling on, and a failed query
 * replaces the grid data with the exception message.
 */
using System;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using System.Windows.Forms;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries
{
    public class SSASQueryDataTrl : DataTabShowTrl
    {
        /// <summary>
        /// SSASQueryTrl sets this from its OriginalSql when it builds the data child.
        /// </summary>
        public string SelectStatement { get; set; }

        public override object Clone ()
        {
            // The clone gets the location, connection and ReadRows only; a new handler and show
            // callback come from the constructor.
            return (new SSASQueryDataTrl (Location, Connection) { ReadRows = this.ReadRows }); 
        }

        public SSASQueryDataTrl(string trl, IConnection conn)
            : base(trl, conn, "Toad.chm", @"Database_Browser\Data.htm")
        {
            ShowCallback = CreateTdTableDataViewControl;
            QueryDone += new EventHandler(QueryDone_EventHandler);
        }

        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            string sql = countOnly ? 
                string.Format ("select count(*) from `{0}`", QuoteName(Parser.DatabaseObject)) : 
                string.Format("select * from `{0}`", QuoteName(Parser.DatabaseObject));
            // The cast to the concrete Connection is needed to reach AdapterSpecialExecute.
            Connection conn = Connection as Connection;
            ToadDataAdapter adapter = conn.AdapterSpecialExecute(connection, sql);
            adapter.SpoolResults = true;
            return adapter;
        }

        /// <summary>
        /// Doubles each backtick, so a`b becomes a``b and a backtick in the name cannot close the
        /// quoted identifier; a null name stays null.
        /// </summary>
        private static string QuoteName(string name)
        {
            return name == null ? null : name.Replace("`", "``");
        }

        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            // Uses the top-level exception message as is, then clears Exception.
            if (Exception != null)
            {
                SSASBaseSqlTrl.ReplaceDataWithMessage(FastTable, Exception.Message);
                Exception = null;
            }
        }
        public static System.Windows.Forms.Control CreateTdTableDataViewControl(ShowTrl trl, Control oldControl)
        {
            TableDataViewControl tdTable = oldControl as TableDataViewControl;
            if (tdTable == null)
            {
                tdTable = new TableDataViewControl();
            }
            // BackgroundProcessing is switched on at every show, whether the control was reused or
            // newly created.
            trl.BackgroundProcessing = true;
            tdTable.Trl = (DataTabShowTrl)trl;
            return tdTable;
        }
    }
}
