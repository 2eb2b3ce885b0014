/*
 * Lists a table's foreign-key constraints by running PgSQLs.TableFKConstraints with the schema and
 * the table name. The private constructor means instances come only from GetTableFkConstraints,
 * which places the list at the table's location plus "/FKCONSTRAINTS" on the table's connection.
 */
using Quest.Toad.Db;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Odbc.Trl;

namespace Quest.Toad.Postgres.Trl.Constraints {
	public class FkConstraintsListTrl : SqlTrl {		
        private FkConstraintsListTrl(string trl, IConnection conn) : base(trl, conn) 
        {
			this.Sql = PgSQLs.TableFKConstraints;
			this.Parameters = new object[2] { Parser.Schema, Parser.DatabaseObject };
        }

		public static FkConstraintsListTrl GetTableFkConstraints(TableTrl tableTrl) 
        {
			return new FkConstraintsListTrl(tableTrl.Location + "/FKCONSTRAINTS", tableTrl.Connection);
		}
	}
}
