/*
 * Lists the object types owned by one owner from DBA_TYPES or ALL_TYPES, chosen by connection
 * category. The owner comes from a constructor argument rather than from the uri.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl.Views
{
	/// <summary>
	///  Select Typename By Owner
	///  
	///   
	/// </summary>
	public sealed class SelectTypeNameByOwnerTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(SelectTypeNameByOwnerTrl), "SelectTypeNameByOwnerTrl", "Select TypeName By Owner");
		public SelectTypeNameByOwnerTrl( string uri, Quest.Toad.Db.IConnection conn, string owner )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			// The uri goes only to the base class; the single :f1 bind takes the owner argument.
			Parameters = new object[] { owner };
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

      	/// <summary>
      	/// typecode OBJECT leaves out collection types. ORDER BY 1, 2 sorts by the first two
      	/// columns of these views, owner and then type name.
      	/// </summary>
      	static string queryTextDba = "SELECT * FROM DBA_TYPES WHERE typecode = 'OBJECT' AND owner = :f1 ORDER BY 1, 2";
   		static string queryTextUser = "SELECT * FROM ALL_TYPES WHERE typecode = 'OBJECT' AND owner = :f1 ORDER BY 1, 2";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
