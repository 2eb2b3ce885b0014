using System;
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// Clump of hacks trying to make various ODBC drivers work in the odbc data extensions
	/// which everyone seems to think are a great idea, except the people who wrote the drivers
	/// </summary>
	public static class OdbcDriverWorkarounds
	{
		/// <summary>
		/// Keys are "DriverName-DBMSName-FunctionName"; values are SQL run in place of the ODBC
		/// catalog call.
		/// </summary>
		private static readonly Dictionary<string, string> sqlWorkaroundList;
		/// <summary>
		/// Keys use the same "DriverName-DBMSName-FunctionName" form, but these pairs are handled
		/// by MSAccessAPIWorkaround, not by SQL.
		/// </summary>
		private static readonly List<string> apiWorkaroundList;
        /// <summary>
        /// One shared table, reused by every Sybase schema-list call, so each call clears what the
        /// last one returned.
        /// </summary>
        private static readonly FastTable schemaList;

		static OdbcDriverWorkarounds()
		{
			sqlWorkaroundList = new Dictionary<string, string>();
			apiWorkaroundList = new List<string>();

			//The get tabletypes call seems to barf on a Sybase driver
			sqlWorkaroundList.Add("Adaptive Server Enterprise-SQL Server-GetTableTypes",
				"Select 'TABLE' as \"TABLE_TYPE\" union select 'SYSTEM TABLE' union select 'VIEW'");

			//The get catalogs call doesn't work on a Sybase driver (sometimes)
			sqlWorkaroundList.Add("Adaptive Server Enterprise-SQL Server-GetSchemaList",
				"execute sp_helpdb");

			//Unable to list tables in some situations for Advantage Database Server, some versions
			sqlWorkaroundList.Add("ADSODBC.DLL-Advantage-GetTables",
				"select name AS TABLE_NAME, 'TABLE' as TABLE_TYPE from system.tables");

			//Unable to list views in some situations for Advantage Database Server, some versions
			sqlWorkaroundList.Add("ADSODBC.DLL-Advantage-GetViews",
				"select name AS TABLE_NAME, 'VIEW' as TABLE_TYPE from system.views");

			//MSAccess GetPrimaryKeys doesn't work on its own
			apiWorkaroundList.Add("odbcjt32.dll-ACCESS-GetPrimaryKeys");

			//MSAccess GetForeignKeys needs a workaround too
			apiWorkaroundList.Add("odbcjt32.dll-ACCESS-GetForeignKeys");

			//MSAccess ACEODBC.DLL driver has the same issue
			apiWorkaroundList.Add("ACEODBC.DLL-ACCESS-GetPrimaryKeys");
			apiWorkaroundList.Add("ACEODBC.DLL-ACCESS-GetForeignKeys");

            // Column names follow the ODBC SQLTables result shape, so callers can read the Sybase
            // result like a normal catalog result.
            schemaList = new FastTable();
            schemaList.Columns.Add("TABLE_CAT");
            schemaList.Columns.Add("TABLE_SCHEM");
            schemaList.Columns.Add("TABLE_NAME");
            schemaList.Columns.Add("TABLE_TYPE");
            schemaList.Columns.Add("REMARKS");
		}

		/// <summary>
		/// Is there a workaround configured for this particular driver and function
		/// </summary>
		public static bool HasWorkaround(NativeOdbcConnection connection, string functionName)
		{
			// The key must match the dictionary keys exactly, including case, because string
			// lookups here are ordinal.
			string key = connection.DriverInformation.DriverName + "-" + connection.DBMSInformation.DBMSName + "-" + functionName; ;
            return sqlWorkaroundList.ContainsKey(key) || apiWorkaroundList.Contains(key);
		}

		/// <summary>
		/// Return a workaround for the configured driver/function pair
		/// </summary>
		public static FastTable GetWorkaround(NativeOdbcConnection connection, string functionName, string TableName = null)
		{
			// This builds the same key as HasWorkaround. It only serves SQL workarounds; API ones
			// fall through to null.
			string key = connection.DriverInformation.DriverName + "-" + connection.DBMSInformation.DBMSName + "-" + functionName;

			//"SQL-Type" workaround!
			if (sqlWorkaroundList.ContainsKey(key))
			{
				string sql = sqlWorkaroundList[key];

				if (!String.IsNullOrEmpty(sql))
				{
					// Only the Sybase schema list needs reshaping. Other SQL workarounds already
					// return columns named like the catalog call.
					if (!key.Equals("Adaptive Server Enterprise-SQL Server-GetSchemaList"))
						{
							return connection.ExecuteSQL(sql);
					    }
					//Sybase requires additional parsing
					return ProcessSybaseSchemaList(connection.ExecuteSQL(sql));
				}
			}

			// Null means either no SQL workaround or an empty SQL text, so callers must fall back
			// to the driver call.
			return null;
		}

        /// <summary>
        /// Removes Oracle recycle-bin tables, whose names look like "BIN$...$0", and changes the
        /// input table in place.
        /// </summary>
        public static FastTable CleanOracleResultSet(FastTable inputTable)
        {
            IList<FastRow> rowsToDelete = new List<FastRow>();
            foreach (FastRow row in inputTable.Rows)
            {
                if (row["TABLE_NAME"] != null && row["TABLE_NAME"].ToString().StartsWith("BIN$") && row["TABLE_NAME"].ToString().EndsWith("$0"))
                {
                    rowsToDelete.Add(row);
                }
            }
            // Rows are removed in a second pass because removing them during the first foreach
            // would change the collection being enumerated.
            foreach (FastRow row in rowsToDelete)
            {
                inputTable.Rows.Remove(row);
            }
            return inputTable;
        }


        /// <summary>
        /// Maps sp_helpdb rows to the SQLTables layout: "name" goes to TABLE_CAT and "status" to
        /// REMARKS. The returned table is shared static state.
        /// </summary>
        private static FastTable ProcessSybaseSchemaList(FastTable table)
        {
            schemaList.Clear();
            foreach (FastRow row in table.Rows)
            {
                schemaList.Rows.Add(new object[]{ row["name"].ToString().Trim(),"","","",row["status"].ToString().Trim()});
            }
            return schemaList;
        }

        /// <summary>
        /// Return a key workaround for MSAccess driver
        /// </summary>
        public static FastTable GetForeignKeyWorkaround(NativeOdbcConnection connection, string functionName, string TableName, OdbcAPI.ForeignKeyType keyDirection)
        {
            // Gives null unless the key is listed as an API workaround.
            string key = connection.DriverInformation.DriverName + "-" + connection.DBMSInformation.DBMSName + "-" + functionName; ;
            if (apiWorkaroundList.Contains(key)) //Not a "sql" workaround!
            {
                return MSAccessAPIWorkaround.GetForeignKeyWorkaround(connection, functionName, TableName, keyDirection);
            }
            return null;
        }

        /// <summary>
        /// Return a key workaround for MSAccess driver
        /// </summary>
        public static FastTable GetPrimaryKeyWorkaround(NativeOdbcConnection connection, string functionName, string TableName)
        {
            string key = connection.DriverInformation.DriverName + "-" + connection.DBMSInformation.DBMSName + "-" + functionName; ;
            if (apiWorkaroundList.Contains(key)) //Not a "sql" workaround!
            {
                return MSAccessAPIWorkaround.GetPrimaryKeyWorkaround(connection, functionName, TableName);
            }
            return null;
        }
    }
}
