/*
 * Lists, by name, the views of one owner whose view_type is set, from DBA_VIEWS or ALL_VIEWS. The
 * owner comes from the constructor argument rather than the uri.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl.Views
{
	/// <summary>
	///  Select Under
	///  
	///  Query retrieves Under from Connected Database with or without dba priviliges. 
	/// </summary>
	public sealed class SelectUnderTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(SelectUnderTrl), "SelectUnderTrl", "Select Under");
		public SelectUnderTrl( string uri, Quest.Toad.Db.IConnection conn, string owner )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			// The only element fills the single :f1 bind used in both texts.
			this.Parameters = new object[] { owner };
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

     	/// <summary>
     	/// view_type is set only for typed views, so ordinary views are left out of the list.
     	/// </summary>
     	static string queryTextDba = "SELECT view_name FROM DBA_VIEWS WHERE owner = :f1 AND view_type IS NOT NULL ORDER BY 1";
   		static string queryTextUser = "SELECT view_name FROM ALL_VIEWS WHERE owner = :f1 AND view_type IS NOT NULL ORDER BY 1";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
