/*
 * Builds a WHERE clause for a table from its indexed columns, read from the DB2 catalog. The
 * catalog query is created on the first call and kept in a static field, then each distinct
 * indexed column becomes an equality test with a positional parameter, joined by AND.
 */
#region Using Directive
using System;

using Quest.FastData;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl.Index;
#endregion

namespace Quest.Toad.DB2
{
	public static class DB2QueryBuilder
	{
		#region SQL
		static Sql sqlIndexedColumns;
		#endregion

		#region Initialization
		private static void IntializeSQL()
		{
			// One statement text reads the SYSIBM catalog tables (tagged DB2ZOS) and the other the
			// SYSCAT views (tagged DB2); both take the table name, then the schema.
			sqlIndexedColumns = new Sql(typeof(IndexTrl), "GetIndexedColumns", "Returns columns with indexes for given table in given schema",
				@"SELECT DISTINCT sk.COLNAME
                                            FROM SYSIBM.SYSKEYS sk,
                                                 SYSIBM.SYSINDEXES si
                                           WHERE sk.IXNAME = si.NAME
                                             AND sk.IXCREATOR = si.CREATOR
                                             AND si.TBNAME = ?
                                             AND si.CREATOR = ?", "DB2ZOS", "9.1");

			sqlIndexedColumns.Add(@"SELECT DISTINCT ic.COLNAME
                                      FROM SYSCAT.INDEXES i,
                                           SYSCAT.INDEXCOLUSE ic
                                     WHERE ic.INDSCHEMA = i.INDSCHEMA
                                       AND ic.INDNAME = i.INDNAME
                                       AND i.TABNAME = ?
                                       AND i.TABSCHEMA = ?", "DB2", "9.5");
		}
		#endregion

		#region Where clause building methods
		public static string GetIndexWhereClause(string pTableName, string pSchemaName, DB2ToadConnection pConn)
		{
			if (sqlIndexedColumns == null)
				IntializeSQL();

			System.Text.StringBuilder wherecaluse = new System.Text.StringBuilder();
			string selectStatement = sqlIndexedColumns.String(pConn, false);
			FastTable dict = pConn.ExecuteQuery(selectStatement, pTableName, pSchemaName);
			// A table with no indexed columns yields an empty string, not an empty WHERE.
			if (dict.Rows.Count == 0)
				return string.Empty;
			wherecaluse.Append(" WHERE ( ");
			int K = 1;
			// Callers must bind one value per column, in the row order returned here.
			foreach (FastRow desc in dict.Rows)
			{
				wherecaluse.Append("( \"");
				wherecaluse.Append(desc["COLNAME"].ToString());
				wherecaluse.Append("\" = ? )");
				// K counts rows from 1, so AND follows every column but the last: columns A and B
				// give WHERE ( ( "A" = ? ) AND ( "B" = ? ) ).
				if (dict.Rows.Count > 1 && K < dict.Rows.Count)
				{
					wherecaluse.Append(" AND ");
				}
				K++;
			}
			wherecaluse.Append(" )");
			return wherecaluse.ToString();
		}
		#endregion

	}
}
