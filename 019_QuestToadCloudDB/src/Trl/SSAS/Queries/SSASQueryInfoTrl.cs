/*
 * Loads the stored record of one saved query and shows it in a SavedQueryInfoDov. The constructor
 * binds the connection's current schema and the query name from the parser. The adapter selects
 * the matching row from the stored query table, and OnQueryDone copies its cube name, comment and
 * statement into internal fields that the view reads.
 */
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Dov.Grid;
using Quest.Toad.Util;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Comparer;
using System.Data;
using Quest.Toad.Filter;
using Quest.Toad.CloudDB.DOV;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries
{
    internal class SSASQueryInfoTrl : SSASBaseSqlTrl, ITrlShowExtended
    {
        /// <summary>
        /// These three fields stay null until a query returns at least one row.
        /// </summary>
        internal string Comment;
        internal string Query;
        internal string CubeName;

        public SSASQueryInfoTrl(string trl, IConnection conn) : base(trl, conn) {
            Name = Global.GetString("Query Info");
            // The database comes from the connection's current schema rather than from the parser;
            // the array order matches the placeholders in CreateAdapter.
            string db = conn.CurrentSchema(conn.Db());
            string query = Parser.DatabaseObject;
            Parameters = new object [] { db, query};
         }

        #region ITrlShowExtended Members

        /// <summary>
        /// Reuses previous when it is a SavedQueryInfoDov, otherwise creates one, and binds this
        /// object to it.
        /// </summary>
        public Control Show(Control previous)
        {
            SavedQueryInfoDov control = previous as SavedQueryInfoDov;
            if (control == null)
            {
                control = new SavedQueryInfoDov();
            }
            control.Trl = this;
            return control;
        }

        #endregion

        #region ITrlShow Members

        public Control Show()
        {
            return Show(null);
        }

        #endregion

        protected override void OnQueryDone(object sender) {
            FastTable table = FastTable;
            SetValues(table);
        }

        internal  void SetValues(FastTable table) {
            // With no matching row the fields keep their earlier values; with several rows only
            // the first is read.
            if (table.Rows.Count == 0) return;
            FastRow row = table.Rows[0];
            CubeName = row["Cube_Name"].ToString();
            Comment = row["Comment"].ToString();
            Query = row["Sql_Statement"].ToString();
        }

        protected override ToadDataAdapter CreateAdapter(IDbConnection connection,
            FilterInfo filterInfo, bool countOnly){

            string sql = "Select Query_Name, Sql_Statement, Comment, Cube_Name from _TOADLS.STOREDQUERYTABLE Where Database_Name =  ? and Query_Name = ?";
            ToadDataAdapter adapter = (ToadDataAdapter)this.Connection.Adapter(connection, sql, (object [])Parameters);
            return adapter;
        }
    }
}
