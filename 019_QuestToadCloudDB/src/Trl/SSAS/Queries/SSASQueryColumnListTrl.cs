/*
 * Lists the columns of one saved query. It runs a two-parameter join over the stored query table
 * and the stored query column table, with the database name and query name taken from the parser,
 * ordered by column position. When the query finishes, the handler either replaces the grid data
 * with the innermost exception message, or hides the raw columns and appends five display columns.
 * Those display columns are filled from column objects built by GetTrls(table). GetTrls(table)
 * reads the cube name from the first row, loads that cube's columns and matches each row's
 * Column_Trl against their Location, throwing when a row has no match.
 */
using System;
using System.Collections.Generic;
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
using Quest.Toad.Filter;
using Quest.Toad.CloudDB.DOV;
using Quest.Toad.CloudDB.Ctl;
using Quest.Toad.CloudDB.Ctl.query;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries {

    internal class SSASQueryColumnListTrl : ShowListTrl
    {
        /// <summary>
        /// The two placeholders bind in order, database name then query name; ordering by
        /// Column_Position fixes the row order that OnQueryDone later pairs with column objects by
        /// index.
        /// </summary>
        private readonly string sql =
           @"Select 
          Query.Database_Name , 
          Query.Query_Name,
          Columns.Column_Position,
          Columns.Column_Trl,
          Query.Cube_Name
        from   _TOADLS.STOREDQUERYTABLE Query inner join  _TOADLS.STOREDQUERYCOLUMNSTABLE Columns
          on (Query.Database_Name = Columns.Database_Name and Query.Query_Name = Columns.Query_Name)
        where 
          Query.Database_Name = ? 
          and Query.Query_Name = ?
        order by Columns.Column_Position ;";

        public SSASQueryColumnListTrl(string location, IConnection connection) : base(location, connection, CreateControl, CreateChildTrl)
        {
            QueryDone += new EventHandler(QueryDone_EventHandler);
            // The order of this array must match the placeholders in sql: the parser's schema goes
            // to Database_Name and its database object goes to Query_Name.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
            Name = Global.GetString("Columns");
            Statement = sql;
        }

        protected override ToadDataAdapter CreateAdapter(System.Data.IDbConnection connection,
            FilterInfo filterInfo, bool countOnly)
        {
            // filterInfo and countOnly are not used here, so a count request still runs the full
            // statement with the constructor's parameters.
            ToadDataAdapter adapter = (ToadDataAdapter)this.Connection.Adapter(connection, sql, (object[])this.Parameters);
            return adapter;
        }

        /// <summary>
        /// Walks InnerException to the deepest one so the grid shows the root message, then clears
        /// Exception once the message has replaced the data; on success it fills the display
        /// columns instead.
        /// </summary>
        protected virtual void QueryDone_EventHandler(object sender, EventArgs e)
        {
            if (Exception != null)
            {
                Exception ex = Exception;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                SSASBaseSqlTrl.ReplaceDataWithMessage(FastTable, ex.Message);
                Exception = null;
            }
            else OnQueryDone(sender);
        }

        /// <summary>
        /// Each new column is inserted at ++position starting from the current column count, so the
        /// five display columns are appended in order after every existing column.
        /// </summary>
        protected void OnQueryDone(object sender)
        {
            FastTable table = FastTable;

            HideColumns(table, columnToHide);

            int position = table.Columns.Count;
            FastColumn column = new FastColumn("ColumnName", typeof(string));
            column.Caption = "Column Name";
            table.Columns.Insert(position, column);
            column = new FastColumn("ColumnType", typeof(string));
            column.Caption = "Type";
            table.Columns.Insert(++position, column);
            column = new FastColumn("Dimension", typeof(bool));
            table.Columns.Insert(++position, column);
            column = new FastColumn("InternalName", typeof(string));
            column.Caption = "Internal Name";
            table.Columns.Insert(++position, column);
            column = new FastColumn("FullName", typeof(string));
            column.Caption = "Full Name";
            table.Columns.Insert(++position, column);

            // The collection holds one object per row in row order, so index i matches row i; an
            // empty table gives an empty collection and the loop does not run.
            TrlCollection columnTrlCollection = GetTrls(table);

            for (int i = 0; i < table.Rows.Count; i++)
            {
                SSASQueryColumnTrl newColumnTrl = (SSASQueryColumnTrl)columnTrlCollection[i];
                string trl = table.Rows[i]["Column_Trl"].ToString();
                // Guards the index pairing: if the saved Column_Trl of row i is not the Location
                // of object i, the whole fill stops with an exception.
                if (!trl.Equals(newColumnTrl.CubeColumn.Location)) {
                    throw new Exception("Wrong saved query columns");
                }
                FastRow row = table.Rows[i];
                row["ColumnName"] = newColumnTrl.Name;
                row["ColumnType"] = newColumnTrl.Datatype;
                row["InternalName"] = newColumnTrl.CubeColumn.Name;
                // A column counts as a dimension whenever the cube column is not a measure.
                row["Dimension"] = !newColumnTrl.CubeColumn.IsMeasure;
                row["FullName"] = newColumnTrl.CubeColumn.FullFieldname;
            }
        }

        /// <summary>
        /// Prefers the list held by the live cache for this table; it builds a fresh list only on a
        /// cache miss, and returns an empty collection while Processing is set or no table exists.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
            FastTable table = FastTable;
            if ((table != null) && !Processing)
            {
                LiveCache cache = GetLiveCache() as LiveCache;
                if (cache != null)
                {
                    TrlCollection trlCollection = cache.GetTrlList(table);
                    if (trlCollection != null)
                    {
                        return trlCollection;
                    }
                }
                trls = GetTrls(table);
            }
            return trls;
        }

        protected virtual TrlCollection GetTrls (FastTable table) {
            TrlCollection resultTrls = new TrlCollection();

            if (table.Rows.Count == 0)
            {
                return resultTrls;
            }

            // The parser starts from this object's location; setting type VIEW and the cube name
            // turns it into the location of the cube whose columns SSASCubeColumnsTrl loads.
            TrlParser cubeParser = new TrlParser(this);
            cubeParser.Type = "VIEW";
            // The cube name is read from the first row only, so all rows must share one cube, and
            // an empty table yields an empty list.
            cubeParser.DatabaseObject = table.Rows[0]["Cube_Name"].ToString();

            SSASCubeColumnsTrl cubeColumnsTrl = 
                new SSASCubeColumnsTrl(cubeParser.Trl, Connection);
            TrlCollection columnTrlCollection = cubeColumnsTrl.GetTrls();
            List<SSASBaseColumnTrl> foundTrls = new List<SSASBaseColumnTrl>();

            // Each saved row must match a cube column by exact Location, otherwise the list throws
            // instead of returning a partial result.
            foreach (FastRow row in table.Rows)
            {
                string fullFieldName = row["Column_Trl"].ToString();
                SSASBaseColumnTrl trl = 
                    FindSSASBaseColumnTrl(fullFieldName, columnTrlCollection);
                if (trl != null) {
                    foundTrls.Add(trl);
                } else {
                    throw new Exception("Wrong saved query columns");
                }
            }

            // Wrappers are created only after every row has matched, so a mismatch throws before
            // any SSASQueryColumnTrl is made.
            foreach (SSASBaseColumnTrl trl in foundTrls)
                    resultTrls.Add(new SSASQueryColumnTrl (trl, Connection));

            return resultTrls;
        }

        /// <summary>
        /// Linear search returning the first entry whose Location equals trl by ordinal string
        /// comparison, or null when none does.
        /// </summary>
        private SSASBaseColumnTrl FindSSASBaseColumnTrl(string trl, TrlCollection trls) {
            foreach (ITrl dimTrl in trls) {
                if (trl.Equals(dimTrl.Location)) {
                    return (SSASBaseColumnTrl)dimTrl;
                }
            }
            return null;
        }

        /// <summary>
        /// The raw query columns are hidden rather than dropped, because OnQueryDone still reads
        /// Column_Trl after hiding them.
        /// </summary>
        private static readonly string[] columnToHide =
        { "Database_Name", "Query_Name", "Column_Position", "Column_Trl", "Cube_Name" };

        private static void HideColumns(FastTable table, IList<string> columns)
        {
            foreach (string columnName in columns)
            {
                FastUtil.HideColumn(table, columnName);
            }
        }

        /// <summary>
        /// Reuses oldControl when CheckControl accepts it, otherwise a new grid is made, and it is
        /// bound to trl either way.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl gridControl =
              BaseGridViewControl.CheckControl(trl, oldControl, new CreateTrlCallback (CreateChildTrl));

            gridControl.Trl = trl;
            return gridControl;
        }

        /// <summary>
        /// Returns null for every row, so no grid row opens a child object.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            return null;
        }

    }
}
