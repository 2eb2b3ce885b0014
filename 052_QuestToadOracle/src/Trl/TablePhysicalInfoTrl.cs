/*
 * Reads the physical attributes of one table from the all-tables catalog view, leaving out
 * IOT_MAPPING rows. The result also includes any SYS_IOT_OVER overflow table whose iot_name is the
 * table. For DBA connections the constructor binds owner and table name. Otherwise it binds only
 * the table name, because the USER_ALL_TABLES text has no :f1.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

using System;
namespace Quest.Toad.Oracle.Trl
{
	public sealed class TablePhysicalInfoTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TablePhysicalInfoTrl), "TablePhysicalInfoTrl", "Physical attributes for table");
		public TablePhysicalInfoTrl( string uri, Quest.Toad.Db.IConnection conn )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			TrlParser trlp = new TrlParser(uri);
			if(conn.SqlCategory.Contains("DBA"))
				Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
			else
				Parameters = new object[] { trlp.DatabaseObject };
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

   		/// <summary>
   		/// :f2 appears twice: once to match the table itself and once to match an overflow table
   		/// whose iot_name points back to it.
   		/// </summary>
   		static string queryTextDba = @"
SELECT *
FROM SYS.DBA_ALL_TABLES t
WHERE OWNER = :f1
AND ((iot_type is null) OR (iot_type <> 'IOT_MAPPING'))
AND (( table_name = :f2 )
OR (table_name like 'SYS_IOT_OVER%' AND iot_name = :f2 ))";

		/// <summary>
		/// USER OWNER adds an OWNER column holding the connected user, so these rows carry an owner
		/// just as the DBA rows do.
		/// </summary>
		static string queryTextUser = @"
SELECT t.*, USER OWNER
FROM SYS.USER_ALL_TABLES t
WHERE
(
  (IOT_TYPE IS NULL)
  OR
  (IOT_TYPE <> 'IOT_MAPPING')
)
AND
(
  (
    TABLE_NAME =  :f2
  )
  OR
  (
    TABLE_NAME LIKE 'SYS_IOT_OVER%'
    AND
    IOT_NAME = :f2
  )
)
";

		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
