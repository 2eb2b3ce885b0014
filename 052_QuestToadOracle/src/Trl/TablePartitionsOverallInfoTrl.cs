/*
 * Fetches the whole partitioned-table catalog row for one table, with owner and table name from
 * the uri bound to :f1 and :f2. It reads DBA_PART_TABLES for DBA connections and ALL_PART_TABLES
 * otherwise, and wraps the result in a DBObjectLiveCache.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TablePartitionsOverallInfoTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TablePartitionsOverallInfoTrl), "TablePartitionsOverallInfo", "Partitions overall info");
		public TablePartitionsOverallInfoTrl( string uri, Quest.Toad.Db.IConnection conn )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			TrlParser trlp = new TrlParser(uri);
			Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

   		static string queryTextDba = @"SELECT * FROM SYS.DBA_PART_TABLES p WHERE p.OWNER = :f1 and p.table_name = :f2";
		/// <summary>
		/// SELECT * returns whatever columns the catalog view has on the connected server, so the
		/// column set is not fixed here.
		/// </summary>
		static string queryTextUser = @"SELECT * FROM SYS.ALL_PART_TABLES p WHERE P.OWNER = :f1 and p.table_name = :f2";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
