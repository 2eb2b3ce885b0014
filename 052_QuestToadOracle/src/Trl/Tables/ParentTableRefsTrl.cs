/*
 * Lists the tables that a given table's foreign keys point to, one row per key column with the
 * constraint name, owner and delete rule. The constructor binds the schema and table name from the
 * URI, Init registers a query on the dictionary base tables for DBA sessions and one on ALL_ views
 * otherwise, and the results are wrapped in a DBObjectLiveCache.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Tables
{
	public sealed class ParentTableRefsTrl : SqlTrl
	{
		private static readonly Sql ListParentTableRefs = new Sql(
			typeof(ParentTableRefsTrl),
			"ListParentTableRefs",
			"List parent tables referenced by specific table.");

		#region Sql

		/// <summary>
		/// BC holds the constraints on the table bound by :f1 and :f2, and AC is the constraint
		/// each one references, kept only when its type is 2 or 3. The delete rule is decoded from
		/// refact only when BC has type 4 and is NULL otherwise. Column rows come from
		/// DBA_CONS_COLUMNS for BC's own constraint on the bound table, while TABLE_NAME and OWNER
		/// name the referenced table.
		/// </summary>
		private static string sqlBottomPaneExpansionDba =
			@"SELECT A.TABLE_NAME, INITCAP(B.COLUMN_NAME) COLUMN_NAME, B.POSITION, A.CONSTRAINT_NAME, A.OWNER, A.DELETE_RULE, A.R_OWNER
   FROM  (SELECT AO.NAME TABLE_NAME,
                 AU.NAME OWNER,
                 BCN.NAME CONSTRAINT_NAME,
                 decode(bc.type#, 4,
                        decode(bc.refact, 1, 'CASCADE', 2, 'SET NULL', 'NO ACTION'),
                        NULL) delete_rule,
                 BO.NAME TN, BU.NAME R_OWNER
          FROM   SYS.CDEF$ BC, SYS.CON$ BCN, SYS.OBJ$ BO, SYS.USER$ BU,
                 SYS.CON$ BRC, SYS.USER$ BRU, SYS.OBJ$ BRO,
                 SYS.CDEF$ AC, SYS.CON$ ACN, SYS.OBJ$ AO, SYS.USER$ AU
          WHERE  BC.CON# = BCN.CON#
          AND    BC.OBJ# = BO.OBJ#
          AND    BO.OWNER# = BU.USER#
          AND    BU.NAME = :f1
          AND    BO.NAME = :f2
          AND    BC.RCON# = BRC.CON#(+)
          AND    BRC.OWNER# = BRU.USER#(+)
          AND    BC.ROBJ# = BRO.OBJ#(+)
          AND    AC.CON# = BC.RCON#
          AND    AC.CON# = ACN.CON#
          AND    AO.OBJ# = AC.OBJ#
          AND    AO.OWNER# = AU.USER#
          AND    AC.TYPE# IN (2,3)) A,
         DBA_CONS_COLUMNS B
   WHERE B.TABLE_NAME = A.TN
   AND   B.CONSTRAINT_NAME = A.CONSTRAINT_NAME
   AND   B.OWNER = A.R_OWNER
   ORDER BY A.Table_name, A.CONSTRAINT_NAME, B.Position";

		/// <summary>
		/// Same rows taken from ALL_ views: A1 is the referenced primary or unique key, B1 the
		/// foreign key on the bound table, and C1 that foreign key's columns. This variant returns
		/// no R_OWNER column, unlike the DBA one.
		/// </summary>
		private static string sqlBottomPaneExpansionNonDba =
			@"Select A1.TABLE_NAME, InitCap(C1.COLUMN_NAME) COLUMN_NAME, C1.POSITION,
    b1.CONSTRAINT_NAME, A1.OWNER, b1.delete_rule 
    FROM sys.ALL_CONSTRAINTS A1, sys.ALL_CONSTRAINTS B1, sys.ALL_CONS_COLUMNS C1
     where A1.Constraint_Name = B1.R_Constraint_name
     And A1.Owner=B1.R_Owner
     And a1.CONSTRAINT_TYPE IN ('P', 'U') 
     And C1.Table_name=B1.table_name 
     And C1.Constraint_Name = B1.Constraint_name 
     And C1.owner = B1.owner
     and B1.owner=:f1     and B1.table_name =:f2     order by A1.Table_name, B1.CONSTRAINT_NAME, C1.Position";
		#endregion

		/// <summary>
		/// The schema feeds the owner filter and the object name the table filter.
		/// </summary>
		public ParentTableRefsTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			Sql = ListParentTableRefs;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		public static void Init()
		{
			ListParentTableRefs.Add(sqlBottomPaneExpansionDba, "Oracle", "8.1", "DBA");
			ListParentTableRefs.Add(sqlBottomPaneExpansionNonDba, "Oracle", "8.1", "NONDBA");
		}

		protected override object EncapsulateData(object data)
		{

			return new DBObjectLiveCache(this, data);
		}
	}
}
