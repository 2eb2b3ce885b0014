/*
 * Lists each owner that has at least one object type once, in name order, from DBA_TYPES or
 * ALL_TYPES. Neither text has binds.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

using System;
namespace Quest.Toad.Oracle.Trl.Views
{
	/// <summary>
	///  Select Type Owner
	///  
	///  Query retrieves Type Owner from Connected Database with or without dba priviliges. 
	/// </summary>
	public sealed class SelectTypeOwnerTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(SelectTypeOwnerTrl), "SelectTypeOwnerTrl", "Select Type Owner");
		public SelectTypeOwnerTrl( string uri, Quest.Toad.Db.IConnection conn )
			: base( uri, conn )
		{
			this.Sql = sqlStatement;
			this.Parameters = null;
		}

		public static void Init()
		{
			sqlStatement.Add( queryTextDba, "Oracle","8.1", "DBA" );
			sqlStatement.Add( queryTextUser, "Oracle","8.1", "NONDBA" );
		}

     	/// <summary>
     	/// DISTINCT collapses an owner with many types into a single row; for example, an owner
     	/// with five object types yields one row.
     	/// </summary>
     	static string queryTextDba = "SELECT DISTINCT owner FROM DBA_TYPES WHERE typecode = 'OBJECT' ORDER BY 1";
   		static string queryTextUser = "SELECT DISTINCT owner FROM ALL_TYPES WHERE typecode = 'OBJECT' ORDER BY 1";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
