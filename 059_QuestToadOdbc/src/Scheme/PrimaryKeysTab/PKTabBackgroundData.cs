/*
 * Fetches one table's primary key columns in the background through the native ODBC connection,
 * and always returns a table, never null.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.PrimaryKeysTab
{
	/// <summary>The Primary Keys tab: the table's primary key columns (SQLPrimaryKeys).</summary>
	internal sealed class PKTabBackgroundData : BasicTabBackgroundData
	{
		public PKTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback)
			: base(definition, location, connection, createtrlCallback)
		{
		}

		protected override object BackgroundData
		{
			get
			{
				// Uses a non-pooled connection. The finally block rolls it back and releases it
				// even when GetPrimaryKeys throws.
				var conn = (NativeOdbcConnection)Connection.Db(ConnectionType.NonPooled);
				try
				{
					// File-based sources are queried without an owner, and all others with the
					// schema from the path.
					string owner = ((OdbcToadConnection)Connection).IsFileBasedDatabase ? null : Parser.Schema;
					return conn.GetPrimaryKeys(owner, Parser.DatabaseObject) ?? new FastTable();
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
