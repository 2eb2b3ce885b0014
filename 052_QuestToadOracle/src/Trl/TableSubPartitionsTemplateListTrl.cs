/*
 * Lists the subpartition template of one table, with the owner bound to user_name and the table
 * name taken from the uri. It reads DBA_SUBPARTITION_TEMPLATES for DBA connections and
 * ALL_SUBPARTITION_TEMPLATES otherwise, and rows come back in subpartition_position order.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl
{
	public sealed class TableSubPartitionsTemplateListTrl: SqlTrl
	{
		static readonly Sql sqlStatement = new Sql(typeof(Quest.Toad.Oracle.Trl.TableSubPartitionsListTrl), "TableSubPartitionsTemplateListTrl", "Subpartitions template list");
		public TableSubPartitionsTemplateListTrl( string uri, Quest.Toad.Db.IConnection conn )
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
   		/// subpartition_position only drives the ordering and is not among the returned columns, so
   		/// readers get template rows already in position order without the position itself.
   		/// </summary>
   		static string queryTextDba = "SELECT table_name, subpartition_name, tablespace_name, high_bound FROM SYS.DBA_SUBPARTITION_TEMPLATES WHERE user_name = :f1 and TABLE_NAME =  :f2 order by table_name, subpartition_position";
		static string queryTextUser = "SELECT table_name, subpartition_name, tablespace_name, high_bound FROM SYS.ALL_SUBPARTITION_TEMPLATES WHERE user_name = :f1 and TABLE_NAME =  :f2 order by table_name, subpartition_position";


		protected override object EncapsulateData( object data )
		{
			return new DBObjectLiveCache( this, data );
		}

	}
}
