/*
 * Lists the referenced datatypes (metatype 'R') of one schema by running a shared query with the
 * schema as its single parameter. Init must run before any instance is built, because the
 * constructor copies the static Sql object that Init creates; before that, Sql is set to null.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.TableColumns
{
	public sealed class ReferencedTypeTrl : DB2FilteredSqlTrl
	{
		public static void Init ()
		{
			sqlRefTypeSql = new Sql ( typeof ( ReferencedTypeTrl ), "ReferencedTypeTrl", "List of referenced datatypes", m_reftypestmt, "DB2", "8.1" );
		}

		public ReferencedTypeTrl ( string _trl, IConnection _conn )
			: base ( _trl, _conn )
		{
			TrlParser p = new TrlParser ( _trl );

			Description = Global.GetString ( "Referenced Datatype {0}", p.Schema );
			Sql = sqlRefTypeSql;
			Parameters = new object[1] { p.Schema };
		}

		/// <summary>
		/// Values assigned here are discarded, so the getter always rebuilds the text by parsing
		/// Location.
		/// </summary>
		public override string Description
		{
			get
			{
				TrlParser p = new TrlParser ( Location );

				return p.ToString ();
			}
			set
			{
			}
		}

		private static string m_reftypestmt = "SELECT SYSIBM.RTRIM(typename) as typename FROM syscat.datatypes WHERE metatype = 'R'  and  typeschema = ? FOR FETCH ONLY";
		private static Sql sqlRefTypeSql;
	}
}
