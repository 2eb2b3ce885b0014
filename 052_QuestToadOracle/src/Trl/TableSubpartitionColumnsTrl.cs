/*
 * Lists the subpartitioning key columns of one table from DBA_ or ALL_SUBPART_KEY_COLUMNS, binding
 * owner and name from the uri. Rows are limited to object_type TABLE, come in key column order,
 * and are wrapped in a DBObjectLiveCache.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TableSubpartitionColumnsTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TableSubpartitionColumnsTrl), "TableSubpartitionColumnsTrl", "Subpartition columns list");
		public TableSubpartitionColumnsTrl( string uri, Quest.Toad.Db.IConnection conn )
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
   		/// The object_type filter is needed because these views also hold index entries, and an
   		/// index may have the same name as a table in the same schema.
   		/// </summary>
   		static string queryTextDba = @"SELECT 
	OBJECT_TYPE, NAME, COLUMN_NAME
FROM SYS.DBA_SUBPART_KEY_COLUMNS
WHERE owner = :f1
	and name = :f2
	and object_type = 'TABLE'
ORDER BY COLUMN_POSITION";
		static string queryTextUser = @"SELECT 
	OBJECT_TYPE, NAME, COLUMN_NAME
FROM SYS.ALL_SUBPART_KEY_COLUMNS
WHERE owner = :f1
	and name = :f2
	and object_type = 'TABLE'
ORDER BY COLUMN_POSITION";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
