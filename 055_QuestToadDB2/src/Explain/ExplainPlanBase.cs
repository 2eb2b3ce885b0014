using System;
using System.Data;
using System.Globalization;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Explain
{
	/// <summary>
	/// Base of the plan readers of LUW and z/OS: the statement is explained under a fresh query
	/// number (in the given current schema) and the platform's explain rows are read back through
	/// parameterized queries.
	/// </summary>
	public abstract class ExplainPlanBase
	{
		/// <summary>
		/// Explains the statement and returns what read makes of the explain rows of its query
		/// number (the markers need no values).
		/// </summary>
		protected static string Explain(Connection connection, string currentSchema, string text, Func<IDbConnection, int, string> read)
		{
			IDbConnection db = connection.Db(ConnectionType.NonTransaction);
			try
			{
				if (!string.IsNullOrEmpty(currentSchema))
					Execute(db, "SET CURRENT SCHEMA = ?", currentSchema);

				// The query number ties the explain rows to this request.
				int queryNo = new Random().Next(1, int.MaxValue);
				Execute(db, "EXPLAIN PLAN SET QUERYNO = " + queryNo.ToString(CultureInfo.InvariantCulture) + " FOR " + text);
				return read(db, queryNo);
			}
			finally
			{
				connection.Release(db);
			}
		}

		protected static void Execute(IDbConnection db, string sql, params object[] values)
		{
			using (IDbCommand command = db.CreateCommand())
			{
				command.CommandText = sql;
				AddValues(command, values);
				command.ExecuteNonQuery();
			}
		}

		protected static DataTable Query(IDbConnection db, string sql, params object[] values)
		{
			using (IDbCommand command = db.CreateCommand())
			{
				command.CommandText = sql;
				AddValues(command, values);
				DataTable table = new DataTable();
				using (IDataReader reader = command.ExecuteReader())
					table.Load(reader);
				return table;
			}
		}

		private static void AddValues(IDbCommand command, object[] values)
		{
			if (values == null)
				return;
			foreach (object value in values)
			{
				IDbDataParameter parameter = command.CreateParameter();
				parameter.Value = value ?? DBNull.Value;
				command.Parameters.Add(parameter);
			}
		}
	}
}
