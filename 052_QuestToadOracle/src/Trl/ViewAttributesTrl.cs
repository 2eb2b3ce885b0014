/*
 * Lists the constraint names and types on one view, with owner and view name from the uri bound to
 * :f1 and :f2. It reads DBA_CONSTRAINTS for DBA connections and USER_CONSTRAINTS otherwise.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class ViewAttributesTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.ViewAttributesTrl), "ViewAttributesTrl", "View constrains");
		public ViewAttributesTrl( string uri, Quest.Toad.Db.IConnection conn )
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

		static string queryTextDba = "SELECT c.constraint_name, c.constraint_type FROM SYS.DBA_CONSTRAINTS c WHERE OWNER = :f1 AND c.table_name = :f2";
   		/// <summary>
   		/// USER_CONSTRAINTS also has an OWNER column, so the same two binds apply here, though only
   		/// the connected user's rows are present.
   		/// </summary>
   		static string queryTextUser = "SELECT c.constraint_name, c.constraint_type FROM SYS.USER_CONSTRAINTS c WHERE OWNER = :f1 AND c.table_name = :f2";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
