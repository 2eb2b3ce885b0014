/*
 * Lists every object type of any owner visible to the connection, from DBA_TYPES or ALL_TYPES.
 * Neither text has binds, so Parameters is null.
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
	///  Select TypeName
	///  
	///  Query retrieves Type Name from Connected Database with or without dba priviliges. 
	/// </summary>
	public sealed class SelectTypeNameTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(SelectTypeNameTrl), "SelectTypeNameTrl", "Select TypeName");
		public SelectTypeNameTrl( string uri, Quest.Toad.Db.IConnection conn )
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
     	/// typecode OBJECT leaves out collection types. ORDER BY 1, 2 sorts by owner and then type
     	/// name, the first two columns of these views.
     	/// </summary>
     	static string queryTextDba = "SELECT * FROM DBA_TYPES WHERE typecode = 'OBJECT' ORDER BY 1, 2";
   		static string queryTextUser = "SELECT * FROM ALL_TYPES WHERE typecode = 'OBJECT' ORDER BY 1, 2";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
