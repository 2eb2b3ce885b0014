using System;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Teradata
{
	/// <summary>
	/// Builds a database EXPLAIN for a statement and returns the plan as a table, or a one-row
	/// table holding the error message when the request fails.
	/// </summary>
	internal class TdExplain
	{
		#region "Methods"

		internal static FastTable GetExplainPlan(Connection conn,  string text, string currentSchema, object[] parameters)
		{
			FastTable table = new FastTable();
			var errorMsg = "SQL statement was empty for explain request. Please high light sql statement.";

			// Fetch an IDbConnection from the Toad datasource
			IDbConnection dbConn = conn.Db(ConnectionType.StandardConnection);

			// Cast to the concrete connection class for this datasource
			TeradataConnection ctdConnection = conn as TeradataConnection;

			// Sanity check, should never happen, but just in case...
			if (ctdConnection == null)
			{
				// Returning null here happens before any check of the SQL text, so an empty
				// statement against another connection type yields null, not an exception.
				return null;
			}

			if (string.IsNullOrEmpty(text))
			{
				throw new Exception(errorMsg);
			}

			// Sanity check, SQL statement is usually available either based upon
			// selected or current SQL, but we can't do an explain plan without SQL
			string cleansql = text.Trim();
			if (string.IsNullOrEmpty(cleansql))
			{
				throw new Exception(errorMsg);
			}

			// We have a connection and an SQL statement, try to perform the EXPLAIN request
			try
			{
				// Database specific EXPLAIN syntax
				string sql = string.Format("EXPLAIN {0}", cleansql);

				// Create our Toad data adapter
				ToadDataAdapter adapter = ctdConnection.Adapter(dbConn, sql, parameters);

				// Fill in our table from the explain plan results
				adapter.Fill(table);
				return table;
			}
			catch (Exception ex)
			{
				object[] values = new object[] { ex.Message };

				// A failure before Fill added columns leaves the table without any column, so one
				// unnamed string column is added to hold the message.
				if (table.Columns.Count == 0)
				{
					// Need to add a single column table to display the error message
					FastColumn column = new FastColumn(string.Empty, typeof(string));
					table.Columns.Add(column);
				}
				
				// load the error message into the table
				table.AddRow(values);

				return table;
			}
			finally 
			{
			   // Runs on success and on failure, so the connection fetched above is always
			   // released.
			   conn.Release(dbConn); 
			}
		}
		#endregion
	}
}
