/*
 * Lists the columns of one constraint with their key positions, ordered by position, and wraps the
 * rows in a live object cache. The owner and constraint name come from the location string. Init
 * builds two versions of one query by putting a dictionary view into its {0} slot: the DBA view
 * for DBA connections and the ALL view for the others. Init must run before the query is used.
 */
using System.Collections.Generic;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.Tables
{
    public sealed class TableConstraintColumnsTrl : SqlTrl
    {
        private static readonly Sql ListConstraintColumns = new Sql(typeof(TableConstraintColumnsTrl),
			"ListConstraintColumns", "List columns for a specific constraint.");

        private static string sqlGetIndexColumns = "Select column_name, position from \n" +
                                                   "   {0}\n" +
                                                   "    where (owner=:f1) and \n" +
                                                   "    (constraint_name=:f2) \n" +
                                                   "    order by position";

		public TableConstraintColumnsTrl(string uri, IConnection conn)
			: base(uri, conn)
        {
            Sql = ListConstraintColumns;
            TrlParser p = new TrlParser(uri);

            // The schema binds to :f1 and the parsed object, here a constraint name, binds to :f2.
            Parameters = new object[] { p.Schema, p.DatabaseObject };
        }

        public static void Init()
        {
            ListConstraintColumns.Add(string.Format(sqlGetIndexColumns, "sys.DBA_CONS_COLUMNS"), "Oracle", "8.1", "DBA");
            ListConstraintColumns.Add(string.Format(sqlGetIndexColumns, "sys.ALL_CONS_COLUMNS"), "Oracle", "8.1", "NONDBA");

        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
