/*
 * Reads the attributes of one queue table, with owner and name from the uri. It reads
 * DBA_QUEUE_TABLES for DBA connections and USER_QUEUE_TABLES otherwise, and excludes queue tables
 * whose names start with AQ$_.
 */
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TableQueueAttrTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TableQueueAttrTrl), "TableQueueAttrTrl", "Queue table attributes");
		public TableQueueAttrTrl( string uri, Quest.Toad.Db.IConnection conn )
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

   		static string queryTextDba = @"SELECT * FROM SYS.DBA_QUEUE_TABLES WHERE owner = :f1 and SUBSTRB(queue_table, 1, 4) <> 'AQ$_' and queue_table = :f2";
		/// <summary>
		/// nvl(:f1, 'X') is never null, so this condition keeps every row. It places :f1 in the
		/// text next to :f2 while the owner is implied by the USER_ view.
		/// </summary>
		static string queryTextUser = @"SELECT * FROM SYS.USER_queue_tables WHERE SUBSTRB(queue_table, 1, 4) <> 'AQ$_' and nvl(:f1, 'X') is not null and queue_table = :f2";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
