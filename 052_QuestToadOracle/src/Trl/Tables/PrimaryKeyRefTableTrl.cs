/*
 * Lists the foreign keys in other tables that reference keys of a given table, one row per
 * referenced key column, with the referencing table, constraint, owner and delete rule. The
 * constructor binds the schema and table from the URI, Init registers a dictionary-table variant
 * and an ALL_ view variant, and the results go into a DBObjectLiveCache.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Tables
{
	/// <summary>
	/// Summary description for PrimaryKeyRefTableTrl.
	/// </summary>
	public sealed class PrimaryKeyRefTableTrl : SqlTrl
	{
		private static readonly Sql ListPrimaryKeyRefTable = new Sql(
			typeof(PrimaryKeyRefTableTrl),
			"ListPrimaryKeyRefTable",
			"List Primary Key table ref for a specific table.");

		#region Sql

		/// <summary>
		/// Matches foreign keys (type 4) whose referenced object is the bound table. ro is the
		/// table that holds the foreign key, and the columns listed are those of the referenced
		/// constraint on the bound table. Column names are cut to 30 characters after InitCap.
		/// </summary>
		private static string sqlGetRefTablesDba =
	@"select  ro.name table_name,
    substr(InitCap(cc.COLUMN_NAME), 1, 30) column_name, cc.POSITION,
     cn.NAME constraint_name, ru.name owner,
     decode(C.refact, 1, 'CASCADE', 2, 'SET NULL', 'NO ACTION') DELETE_RULE 
  from   sys.obj$ o, sys.user$ u, sys.con$ cn, sys.CDEF$ c, sys.obj$ ro,
     dba_cons_columns cc, sys.CON$ rcn, sys.user$ ru
      where  o.OWNER#      = u.USER#
      and    u.NAME        = :f1
      and    o.NAME        = :f2
      and    c.ROBJ#       = o.obj#
      and    c.CON#        = cn.CON#
      and    ro.OBJ#       = c.OBJ#
      and    cc.OWNER      = u.name
      and    cc.TABLE_NAME = o.name
      and    rcn.CON#      = c.RCON#
      and    cn.OWNER#     = ru.user#
      and    c.TYPE#       = 4
      and    cc.CONSTRAINT_NAME = rcn.NAME
      order by rU.NAME, RO.name, CN.NAME, CC.POSITION";

		/// <summary>
		/// ALL_ view equivalent: B1 is any foreign key whose referenced constraint's columns C1 lie
		/// on the bound table.
		/// </summary>
		private static string sqlGetRefTablesNonDba =
	@"Select B1.TABLE_NAME, InitCap(C1.COLUMN_NAME) COLUMN_NAME, C1.POSITION,
   B1.CONSTRAINT_NAME, B1.OWNER, b1.delete_rule FROM
   sys.ALL_CONSTRAINTS B1, sys.ALL_CONS_COLUMNS C1
   where B1.R_Constraint_Name = C1.Constraint_name
    And B1.R_Owner=C1.Owner
    And B1.CONSTRAINT_TYPE = 'R' 
    And C1.owner = :f1
    And C1.Table_name=:f2
    order by b1.owner, B1.Table_name, B1.CONSTRAINT_NAME, C1.Position";


		#endregion

		public PrimaryKeyRefTableTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			Sql = ListPrimaryKeyRefTable;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		public static void Init()
		{
			ListPrimaryKeyRefTable.Add(sqlGetRefTablesDba, "Oracle", "8.1", "DBA");
			ListPrimaryKeyRefTable.Add(sqlGetRefTablesNonDba, "Oracle", "8.1", "NONDBA");
		}

		protected override object EncapsulateData(object data)
		{

			return new DBObjectLiveCache(this, data);
		}

	}
}
