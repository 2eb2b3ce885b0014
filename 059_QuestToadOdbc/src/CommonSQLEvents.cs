/*
 * Supplies ODBC-specific SQL text for shared statement definitions by hooking their
 * DynamicSQLGeneration events. Init attaches one handler per statement and registers fixed
 * histogram templates for the Odbc type. Each handler checks the connection's Type and, for ODBC,
 * its OdbcDBType string or schema depth. It then writes a template into args.Sql, whose {{...(?)}}
 * markers stand for quoted or unquoted arguments. Handlers that return early leave args.Sql as it
 * was.
 */
using System;

namespace Quest.Toad.Odbc
{
	public sealed class CommonSQLEvents
	{
		public static readonly Db.Sql SelectTableComment = new Db.Sql(typeof(CommonSQLEvents), "SelectTableComment", "SQL for selecting table comments");
		public static readonly Db.Sql GetProcedureSource = new Db.Sql(typeof(CommonSQLEvents), "ProcedureSource", "SQL for getting procedure source");
		public static readonly Db.Sql GetFunctionSource = new Db.Sql(typeof(CommonSQLEvents), "FunctionSource", "SQL for getting function source");
		public static readonly Db.Sql GetProjectionSource = new Db.Sql(typeof(CommonSQLEvents), "ProjectionSource", "SQL for getting projection source");
		public static readonly Db.Sql GetMacroSource = new Db.Sql(typeof(CommonSQLEvents), "MacroSource", "SQL for getting macro source");

		/// <summary>
		/// Each call adds the handlers again, so this belongs in one-time startup.
		/// </summary>
		public static void Init()
		{
			Db.CommonSql.SelectTableData.DynamicSQLGeneration += SelectTableData_DynamicSQLGeneration;
			Db.CommonSql.SelectTableDataLimited.DynamicSQLGeneration += SelectTableDataLimited_DynamicSQLGeneration;
			Db.CommonSql.TableRowCount.DynamicSQLGeneration += TableRowCount_DynamicSQLGeneration;
			Db.CommonSql.ChangeCurrentDatabase.DynamicSQLGeneration += ChangeCurrentDatabase_DynamicSQLGeneration;
			GetProcedureSource.DynamicSQLGeneration += GetProcedureSource_DynamicSQLGeneration;
			SelectTableComment.DynamicSQLGeneration += SelectTableComment_DynamicSQLGeneration;
			GetProjectionSource.DynamicSQLGeneration += GetProjectionSource_DynamicSQLGeneration;
			GetFunctionSource.DynamicSQLGeneration += GetFunctionSource_DynamicSQLGeneration;

			// The histogram templates use format slots: {0} is the row count, {1} the column and
			// {2} the table. Top orders by count descending, Bottom ascending.
			Db.CommonSql.ColumnHistogramTop.Add("SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1 DESC", "Odbc", "1.0");
			Db.CommonSql.ColumnHistogramBottom.Add("SELECT TOP {0} count({1}) AS cnt, {1} FROM {2} GROUP BY {1} ORDER BY 1", "Odbc", "1.0");
		}

		static void GetProjectionSource_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			// Projection source is the same export_objects call for every connection, with the
			// projection name as the one quoted argument.
			args.Sql = @"SELECT export_objects('', {{StringQuote(?)}}, false)";
		}

		static void GetFunctionSource_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
				// Casts without checking the connection type. SQL is set only when the type string
				// contains DB2/400 SQL, reading the QSYS2 function catalogue by schema and
				// specific name.
				OdbcToadConnection conn = (OdbcToadConnection)args.Connection;
				if (conn.OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					args.Sql = "\r\nSELECT \r\nROUTINE_NAME, \r\nROUTINE_BODY,\r\nIS_DETERMINISTIC,\r\nSQL_DATA_ACCESS,\r\nROUTINE_DEFINITION\r\nFROM QSYS2.sysfuncs  where specific_schema = {{StringQuote(?)}} AND specific_name = {{StringQuote(?)}} ";
				}
		}

		static void GetProcedureSource_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			// The checks below are independent ifs, so when several match, the last one wins in
			// this order: Netezza, Teradata, PostgreSQL or Redshift, DB2/400, Vertica.
			if (args.Connection.Type != "Odbc" && args.Connection.Type != "PostgreSQL")
			{
				return;
			}

			OdbcToadConnection conn = (OdbcToadConnection)args.Connection;
			if (conn.OdbcDBType.IndexOf("netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				args.Sql = "SHOW PROCEDURE {{Unquote(?)}} VERBOSE";
			}

			if (conn.OdbcDBType.IndexOf("teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				// For Teradata, each matching row yields a generated SHOW PROCEDURE or SHOW MACRO
				// statement, chosen by TABLEKIND P or M.
				args.Sql = " \r\nSELECT \r\nCASE\r\nWHEN TABLEKIND = 'P' THEN\r\n'SHOW PROCEDURE ' || TRIM(DATABASENAME) || '.' || TRIM(TABLENAME) || ';'\r\nWHEN TABLEKIND = 'M' THEN\r\n'SHOW MACRO ' || TRIM(DATABASENAME) || '.' || TRIM(TABLENAME) || ';' END,\r\nTABLEKIND\r\nFROM DBC.TABLES WHERE TABLEKIND IN ('P','M') AND DATABASENAME = {{StringQuote(?)}} AND TABLENAME = {{StringQuote(?)}} \r\n";
			}

			if (conn.IsPostgreSql || conn.IsRedShift)
			{
				// PostgreSQL and Redshift rebuild a CREATE OR REPLACE FUNCTION text from pg_proc,
				// skipping C and internal languages.
				args.Sql = "\r\nSELECT 'CREATE OR REPLACE FUNCTION ' ||\r\n         n.nspname::text || '.' || p.proname::text ||\r\n         '(' || oidvectortypes(p.proargtypes) || ')' || chr(13) ||\r\n         'RETURNS ' || t.typname || ' AS' || chr(13) ||\r\n         '$$' || p.prosrc || '$$' || chr(13) ||\r\n         'LANGUAGE ''' || l.lanname || ''';' || chr(13) as text,\r\n         proname as function, nspname as schema, t.typname as rettype,\r\n         oidvectortypes(p.proargtypes) as args, l.lanname as language\r\n      FROM pg_proc p, pg_type t, pg_namespace n, pg_language l\r\n      WHERE p.prorettype = t.oid AND p.pronamespace = n.oid AND p.prolang = l.oid\r\n     AND l.lanname <> 'c' AND l.lanname <> 'internal' \r\n     AND n.nspname = {{StringQuote(?)}} AND p.proname = {{StringQuote(?)}};\r\n";
			}

			if (conn.OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				args.Sql = "\r\nSELECT \r\nROUTINE_NAME, \r\nROUTINE_BODY,\r\nIS_DETERMINISTIC,\r\nSQL_DATA_ACCESS,\r\nRESULT_SETS,\r\nROUTINE_DEFINITION,\r\nNEW_SAVEPOINT_LEVEL\r\nFROM QSYS2.sysprocs  where specific_schema = {{StringQuote(?)}} AND specific_name = {{StringQuote(?)}} ";
			}

			if (conn.OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				args.Sql = "select *\r\nfrom v_catalog.user_functions \r\nwhere schema_name = {{StringQuote(?)}} AND function_name = {{StringQuote(?)}}";
			}
		}

		static void SelectTableDataLimited_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			if (args.Connection.Type != "Odbc")
				return;

			OdbcToadConnection conn = (OdbcToadConnection)args.Connection;
			// Schema depth decides the FROM clause: 1 gives the table alone, 2 gives schema.table
			// and anything else gives three parts. LIMIT forms put the row-count marker last; TOP
			// forms put it first.
			if (OdbcScheme.SupportsLimit(conn))
			{
				switch (OdbcScheme.NumSchemaArgs(conn, "", new string[] { }))
				{
					case 1:
						args.Sql = "SELECT * FROM {{Quote(?)}} LIMIT {{Unquote(?)}}";
						break;
					case 2:
						args.Sql = "SELECT * FROM {{Quote(?)}}.{{Quote(?)}} LIMIT {{Unquote(?)}}";
						break;
					default:
						args.Sql = "SELECT * FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}} LIMIT {{Unquote(?)}}";
						break;
				}
			}
			else
			{
				switch (OdbcScheme.NumSchemaArgs(conn, "", new string[] { }))
				{
					case 1:
						args.Sql = "SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}";
						break;
					case 2:
						args.Sql = "SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}.{{Quote(?)}}";
						break;
					default:
						args.Sql = "SELECT TOP {{Unquote(?)}} * FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}}";
						break;
				}
			}
		}

		static void SelectTableComment_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			if (args.Connection.Type != "Odbc")
				return;
			OdbcToadConnection conn = (OdbcToadConnection)args.Connection;
			// These are exact matches, unlike the substring checks elsewhere. Any other ODBC type
			// gets an empty SQL string.
			if (conn.OdbcDBType.Equals("AS", StringComparison.InvariantCultureIgnoreCase) || conn.OdbcDBType.Equals("DB2/400 SQL",StringComparison.InvariantCultureIgnoreCase))
			{
				args.Sql = "select LONG_COMMENT as COMMENT from QSYS2.SYSTABLES where TABLE_NAME = {{StringQuote(?)}} and TABLE_SCHEMA = {{StringQuote(?)}}";
			}
			else
			{
				args.Sql = String.Empty;
			}
		}

		static void TableRowCount_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			if (args.Connection.Type != "Odbc")
				return;
			OdbcToadConnection conn = (OdbcToadConnection)args.Connection;
			// Uses the same schema-depth rule as the data queries. For example, depth 2 gives
			// SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}.
			switch (OdbcScheme.NumSchemaArgs(conn, "", new string[] { }))
			{
				case 1:
					args.Sql = "SELECT COUNT(*) FROM {{Quote(?)}}";
					break;
				case 2:
					args.Sql = "SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}";
					break;
				default:
					args.Sql = "SELECT COUNT(*) FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}}";
					break;
			}
		}

		static void ChangeCurrentDatabase_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			if (args.Connection.Type == "Odbc")
			{
				// ODBC gets a comment-only statement, so nothing switches the database; other
				// types are left alone.
				args.Sql = "--Changing schema/database via SQL on ODBC currently not supported";
			}
		}

		static void SelectTableData_DynamicSQLGeneration(object sender, Db.DynamicSqlArgs args)
		{
			if (args.Connection.Type != "Odbc")
				return;
			OdbcToadConnection conn = (OdbcToadConnection)args.Connection;
			switch (OdbcScheme.NumSchemaArgs(conn, "", new string[] { }))
			{
				case 1:
					args.Sql = "SELECT * FROM {{Quote(?)}}";
					break;
				case 2:
					args.Sql = "SELECT * FROM {{Quote(?)}}.{{Quote(?)}}";
					break;
				default:
					args.Sql = "SELECT * FROM {{Quote(?)}}.{{Quote(?)}}.{{Quote(?)}}";
					break;
			}
			// This is appended after whichever FROM form was chosen, for any type string
			// containing DB2. For example, depth 2 gives SELECT * FROM {{Quote(?)}}.{{Quote(?)}}
			// FOR READ ONLY WITH UR.
			if (conn.OdbcDBType.IndexOf("DB2", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				args.Sql += " FOR READ ONLY WITH UR";
			}
		}
	}
}
