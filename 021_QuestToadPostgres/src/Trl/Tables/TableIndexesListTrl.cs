/*
 * Lists the indexes of one table. Its statement is registered by IntitSql for the Postgres
 * provider from its minimum version, and the table's quoted schema-qualified name is the only
 * parameter. After each query every Columns value is rewritten by CommonUtils.FixIndexColumns. The
 * child factory returns null, so rows open no child TRL.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Enums;
using Quest.Toad.Odbc;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public class TableIndexesListTrl : PgShowListTrl
    {
        /// <summary>
        /// Shared by all instances; statement text is attached only through IntitSql.
        /// </summary>
        private static Sql tableIndexesSql = new Sql(typeof(TableIndexesListTrl), "TableIndexes", 
            "Get information about indexes for a table");

        public TableIndexesListTrl(string location, IConnection connection) : base(location, 
            connection, CreateControl, CreateChildTrl)
        {
            this.Sql = tableIndexesSql;
            // A single parameter such as "public"."orders", quoted by GetFullName.
            this.Parameters = new[] { CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject) };
            Name = Global.GetString("Indexes");
        }

        public static void IntitSql()
        {
            tableIndexesSql.Add(SelectStatements.TableIndexList, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }

        protected override void OnQueryDone(object sender)
        {
            var table = FastTable;
            // A null or empty result is left untouched, and changes are not accepted in that case.
            if (table == null || table.Rows.Count == 0)
            {
                return;
            }

            foreach (FastRow fastRow in table.Rows)
            {
                var columns = fastRow["Columns"].ToString();
                // For example, {"a","b"} becomes {a, b}.
                fastRow["Columns"] = CommonUtils.FixIndexColumns(columns);
            }
            table.AcceptChanges();
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var control = (DovUserControl)BaseGridViewControl.CheckControl(trl, oldControl, CreateChildTrl);
            control.Trl = trl;

            return control;
        }

        /// <summary>
        /// Returns null for every row, so selecting an index row produces no child TRL.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            return null;
        }
    }
}
