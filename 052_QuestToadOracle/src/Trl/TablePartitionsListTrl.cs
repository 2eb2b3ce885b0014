/*
 * Lists the partitions of one table. The constructor binds the schema and table parsed from the
 * uri to :f1 and :f2. Init registers a DBA_TAB_PARTITIONS text for DBA connections and an
 * ALL_TAB_PARTITIONS text for the rest. Results are wrapped in a DBObjectLiveCache, and CreateTrl
 * turns each row into a child TablePartitionTrl located under this one.
 */
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TablePartitionsListTrl: SqlTrl
	{
		/// <summary>
		/// Static and shared by every instance, so Init's two Add calls register both texts once
		/// for all of them.
		/// </summary>
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TablePartitionsListTrl), "TablePartitionsList", "Partitions List");
		public TablePartitionsListTrl( string uri, Quest.Toad.Db.IConnection conn )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			TrlParser trlp = new TrlParser(uri);
			// Schema comes first and object name second, matching the order in which :f1 (owner)
			// and :f2 (table) appear in both texts.
			Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

	   	/// <summary>
	   	/// nvl turns a null storage or statistics value into -1, so a reader sees a number rather
	   	/// than null; for example, a partition never analyzed has NUM_ROWS null and returns -1.
	   	/// Rows come back in partition position order.
	   	/// </summary>
	   	static string queryTextDba = @"SELECT TABLE_NAME,
       PARTITION_NAME,
       HIGH_VALUE,
       HIGH_VALUE_LENGTH,
       PARTITION_POSITION,
       TABLESPACE_NAME,
       LOGGING,
       nvl(INI_TRANS, -1) ini_trans,
       nvl(MAX_TRANS, -1) max_trans,
       nvl(INITIAL_EXTENT, -1) initial_extent,
       nvl(NEXT_EXTENT, -1) next_extent,
       nvl(MIN_EXTENT, -1) MIN_EXTENT,
       nvl(MAX_EXTENT, -1) MAX_EXTENT,
       nvl(PCT_INCREASE, -1) PCT_INCREASE,
       nvl(PCT_FREE, -1) PCT_FREE,
       nvl(PCT_USED, -1) pct_used,
       nvl(FREELISTS, -1) freelists,
       nvl(FREELIST_GROUPS, -1) freelist_groups,
       buffer_pool,
       LAST_ANALYZED,
       nvl(NUM_ROWS, -1) NUM_ROWS,
       nvl(BLOCKS, -1) BLOCKS,
       nvl(EMPTY_BLOCKS, -1) EMPTY_BLOCKS,
       nvl(AVG_SPACE, -1) AVG_SPACE,
       SUBPARTITION_COUNT,
       COMPRESSION
FROM SYS.DBA_TAB_PARTITIONS
WHERE TABLE_OWNER = :f1
  and table_name = :f2
ORDER BY TABLE_NAME, PARTITION_POSITION";
		/// <summary>
		/// Same columns as the DBA text, read from ALL_TAB_PARTITIONS, which covers only tables the
		/// connected user can access.
		/// </summary>
		static string queryTextUser = @"SELECT TABLE_NAME,
       PARTITION_NAME,
       HIGH_VALUE,
       HIGH_VALUE_LENGTH,
       PARTITION_POSITION,
       TABLESPACE_NAME,
       LOGGING,
       nvl(INI_TRANS, -1) ini_trans,
       nvl(MAX_TRANS, -1) max_trans,
       nvl(INITIAL_EXTENT, -1) initial_extent,
       nvl(NEXT_EXTENT, -1) next_extent,
       nvl(MIN_EXTENT, -1) MIN_EXTENT,
       nvl(MAX_EXTENT, -1) MAX_EXTENT,
       nvl(PCT_INCREASE, -1) PCT_INCREASE,
       nvl(PCT_FREE, -1) PCT_FREE,
       nvl(PCT_USED, -1) pct_used,
       nvl(FREELISTS, -1) freelists,
       nvl(FREELIST_GROUPS, -1) freelist_groups,
       buffer_pool,
       LAST_ANALYZED,
       nvl(NUM_ROWS, -1) NUM_ROWS,
       nvl(BLOCKS, -1) BLOCKS,
       nvl(EMPTY_BLOCKS, -1) EMPTY_BLOCKS,
       nvl(AVG_SPACE, -1) AVG_SPACE,
       SUBPARTITION_COUNT,
       COMPRESSION
FROM SYS.ALL_TAB_PARTITIONS
WHERE TABLE_OWNER = :f1
  and table_name = :f2
ORDER BY TABLE_NAME, PARTITION_POSITION";


		protected override object EncapsulateData( object data )
		{
			// Query results are handed back wrapped in a DBObjectLiveCache bound to this object.
			return new DBObjectLiveCache( this, data );
		}

		protected override ITrl CreateTrl( Quest.FastData.FastRow row )
		{
			// The child location is this Location, a slash, then PARTITION_NAME after
			// TrlParser.Encode. For example, partition P1 of a table at .../EMP becomes .../EMP/
			// followed by the encoded P1. The child shares this connection.
			return new TablePartitionTrl( Location + "/" + TrlParser.Encode( row["PARTITION_NAME"] ), Connection );
		}

	}
}
