/*
 * Lists the names of permanent tablespaces in name order, from DBA_TABLESPACES for DBA connections
 * and USER_TABLESPACES otherwise.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TablespacesTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TablespacesTrl), "TablespacesTrl", "Tablespaces");
		public TablespacesTrl( string uri, Quest.Toad.Db.IConnection conn )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			// Neither text has a bind variable, so no parameters are set and the uri is not
			// parsed.
			this.Parameters = null;
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

   		/// <summary>
   		/// contents = 'PERMANENT' leaves out temporary and undo tablespaces.
   		/// </summary>
   		static string queryTextDba = "SELECT TABLESPACE_NAME FROM DBA_TABLESPACES WHERE contents = 'PERMANENT' ORDER BY TABLESPACE_NAME";
		static string queryTextUser = "SELECT TABLESPACE_NAME FROM USER_TABLESPACES WHERE contents = 'PERMANENT' ORDER BY TABLESPACE_NAME";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	   }
}
