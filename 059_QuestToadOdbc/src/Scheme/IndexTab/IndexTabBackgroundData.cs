/*
 * Fetches one table's index statistics in the background through the native ODBC connection, and
 * always hands back a table, never null.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.IndexTab
{
	/// <summary>The Indexes tab: the driver's index statistics of the table (SQLStatistics).</summary>
	internal sealed class IndexTabBackgroundData : BasicTabBackgroundData
	{
		public IndexTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback)
			: base(definition, location, connection, createtrlCallback)
		{
		}

		protected override object BackgroundData
		{
			get
			{
				// Uses a non-pooled connection of its own. The finally block rolls it back and
				// releases it on every path, including when GetIndexes throws.
				var conn = (NativeOdbcConnection)Connection.Db(ConnectionType.NonPooled);
				try
				{
					// File-based sources get no schema qualifier, so only the table name is passed
					// to the driver.
					string schema = ((OdbcToadConnection)Connection).IsFileBasedDatabase ? null : Parser.Schema;
					return conn.GetIndexes(schema, Parser.DatabaseObject) ?? new FastTable();
				}
				finally
				{
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
				}
			}
		}
	}
}
