/*
 * Lists the subpartitions of one table, with owner and table from the uri bound to :f1 and :f2. It
 * reads DBA_TAB_SUBPARTITIONS or ALL_TAB_SUBPARTITIONS according to the connection category, and
 * the rows are wrapped in a DBObjectLiveCache.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TableSubPartitionsListTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TableSubPartitionsListTrl), "TableSubPartitionsList", "Subpartitions list");
		public TableSubPartitionsListTrl( string uri, Quest.Toad.Db.IConnection conn )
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

   		/// <summary>
   		/// order by 1, 2, 4 sorts by table name, then partition name, then subpartition_position,
   		/// the fourth selected column, so subpartitions appear grouped under their partition in
   		/// position order. nvl maps null statistics to -1; for example, an unanalyzed subpartition
   		/// shows NUM_ROWS -1.
   		/// </summary>
   		static string queryTextDba = @"SELECT 
		 table_name, partition_name, subpartition_name, subpartition_position, high_value, tablespace_name, freelists
		,LAST_ANALYZED, nvl(NUM_ROWS, -1) NUM_ROWS, nvl(BLOCKS, -1) BLOCKS, nvl(EMPTY_BLOCKS, -1) EMPTY_BLOCKS, nvl(AVG_SPACE, -1) AVG_SPACE, COMPRESSION 
FROM SYS.DBA_TAB_SUBPARTITIONS 
WHERE table_owner = :f1 and table_name = :f2
order by 1, 2, 4";
		/// <summary>
		/// Same columns and ordering as the DBA text; ALL_TAB_SUBPARTITIONS limits rows to tables
		/// the connected user can access.
		/// </summary>
		static string queryTextUser = @"SELECT 
		 table_name, partition_name, subpartition_name, subpartition_position, high_value, tablespace_name, freelists
		,LAST_ANALYZED, nvl(NUM_ROWS, -1) NUM_ROWS, nvl(BLOCKS, -1) BLOCKS, nvl(EMPTY_BLOCKS, -1) EMPTY_BLOCKS, nvl(AVG_SPACE, -1) AVG_SPACE, COMPRESSION 
FROM SYS.ALL_TAB_SUBPARTITIONS 
WHERE table_owner = :f1 and table_name = :f2
order by 1, 2, 4";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
