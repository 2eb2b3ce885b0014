using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Filter;

namespace Quest.Toad.DB2.Trl.Synonym
{
	/// <summary>
	/// Shows the data behind a synonym
	/// </summary>
	public sealed class NonSchemaDataTrl : DataTabShowTrl
	{
		/// <summary>
		/// Static and shared by all instances; it stays null until Init runs, so CreateAdapter's
		/// unfiltered path needs Init to have been called first.
		/// </summary>
		static private Sql sqlSynonymData;

		/// <summary>
		/// Clones this object
		/// </summary>
		/// <returns>A clone of this object</returns>
		public override object Clone()
		{
			// Only Location, Connection and ReadRows carry over; other state of this instance is
			// not copied to the clone.
			return new NonSchemaDataTrl(Location, Connection) { ReadRows = ReadRows };
		}

		/// <summary>
		/// Creates an adapter to be used to retrieve the data this Trl reports on
		/// </summary>
		/// <param name="connection">The connection object to use to create the adapter</param>
		/// <param name="filterInfo"></param>
		/// <param name="countOnly"></param>
		/// <returns>The created adapter</returns>
		protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
		{
			DataFilterInfo dfi = filterInfo as DataFilterInfo;

			// A filter applies only when it is a DataFilterInfo and is not marked Unfiltered;
			// otherwise the fixed synonym query is used.
			if (dfi != null && filterInfo != null && !filterInfo.Unfiltered)
			{
				string strSql = dfi.Sql;
				// Let the connection create the adapter
				ToadDataAdapter adapter = (ToadDataAdapter)Connection.Adapter(connection, strSql);

				// Turn off the original SQL as our SQL bears no resemblence to it
				adapter.OriginalSql = null;
				adapter.SpoolResults = true;
				return adapter;
			}
			else
			{
				// The first placeholder gets the schema already single-quoted, and the template
				// strips it again with Unquote to set CURRENT SQLID; the second is the synonym
				// name.
				object[] aobjParameters = { DB2TrlParser.SingleQuote(Parser.Schema), Parser.DatabaseObject };
				// Let the connection create the adapter
				ToadDataAdapter adapter = ((Db.Connection)Connection).Adapter(connection, sqlSynonymData, aobjParameters);

				// Turn off the original sql as our sql be unrelated to it
				adapter.OriginalSql = null;
				adapter.SpoolResults = true;
				return adapter;
			}
		}

		/// <summary>
		/// Creates the trl.
		/// </summary>
		/// <remarks>For use when loaded via a discovery plugin</remarks>
		/// <param name="trl">The location String for the new Trl.</param>
		/// <param name="conn">The connection to be used remain persistent.</param>
		/// <returns></returns>
		public static ITrl CreateTrl(string trl, Quest.Toad.Db.IConnection conn)
		{
			return new NonSchemaDataTrl(trl, conn);
		}

		/// <summary>
		/// Initialize static SQL
		/// </summary>
		/// <remarks>Called by Initialize for static instances</remarks>
		public static void Init()
		{
			sqlSynonymData = new Sql(typeof(NonSchemaDataTrl), "ShowSynonymData", "Show Synonym Data", strSynonymData, "DB2ZOS", "8.0");
		}

		/// <summary>
		/// Two statements run in order: the SQLID is switched to the synonym's schema first so the
		/// unqualified synonym name in the SELECT resolves under that schema.
		/// </summary>
		private static string strSynonymData =
@"SET CURRENT SQLID = {{Unquote(?)}};
        SELECT * from {{DB2Quote(?)}}";

		/// <summary>
		/// Constructor for the Trl
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="conn"></param>
		public NonSchemaDataTrl(string trl, IConnection conn)
			: base(trl, conn, "Toad.chm", "1002")
		{
		}
	}
}
