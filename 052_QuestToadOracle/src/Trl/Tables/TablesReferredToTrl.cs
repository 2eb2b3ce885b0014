/*
 * Lists the foreign keys in other tables that point at a primary or unique key of one table. Init
 * registers a DBA query over dictionary tables and an ALL_ view query for other connections. Both
 * return one row per column pair: the foreign-key constraint name, the owner, table and column
 * that hold the foreign key, then this table's owner, table and key column. GetTablesReferredTo
 * folds consecutive rows of one constraint into a TrlRelation that links this table's key columns
 * to the referring table's columns.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

using Quest.FastData;


namespace Quest.Toad.Oracle.Trl.Tables
{
    public sealed class TablesReferredToTrl : SqlTrl
    {
        // Primary Key
        private static readonly Sql ListReferredToTables = new Sql(typeof(TablesReferredToTrl),
        "ListPrimaryKeyRefTable", "List Primary Key table ref for a specific table.");

        /// <summary>
        /// Starts from this table (:f1, :f2) and follows constraints whose referenced object is
        /// this table, reading the referring owner and table from the constraint's own object. Rows
        /// are sorted by referring owner, referring table, constraint name and position.
        /// </summary>
        private static string sqlGetRefTablesDba =

        "select /* Refers To Foreign Key */ cn.NAME constraint_name, ru.name owner  , ro.name ref_table_name, dd.COLUMN_NAME ref_column_name,\r\n" +
        " u.name ref_owner    ,  o.NAME table_name, cc.COLUMN_NAME\r\n" +

        "from sys.obj$ o, sys.user$ u, sys.con$ cn, sys.CDEF$ c, sys.obj$ ro, \r\n" +
        "     dba_cons_columns cc, dba_cons_columns dd, sys.CON$ rcn, sys.user$ ru \r\n" +
        "      where  o.OWNER#      = u.USER# \r\n" +
        "      and    u.NAME        = :f1 \r\n" +
        "      and    o.NAME        = :f2 \r\n" +
        "      and    c.ROBJ#       = o.obj# \r\n" +
        "      and    c.CON#        = cn.CON# \r\n" +
        "      and    ro.OBJ#       = c.OBJ# \r\n" +
        "      and    cc.OWNER      = u.name \r\n" +
        "\t\t\tand    dd.OWNER      = ru.name\r\n" +
        "      and    cc.TABLE_NAME = o.name \r\n" +
        "      and    rcn.CON#      = c.RCON# \r\n" +
        "      and    cn.OWNER#     = ru.user# \r\n" +
        "      and    c.TYPE#       = 4 \r\n" +
        "      and    cc.CONSTRAINT_NAME = rcn.NAME \r\n" +
        "\t\t\tand    dd.CONSTRAINT_NAME = cn.NAME\r\n" +
        "\t\t\tand    dd.POSITION = cc.POSITION\r\n" +
        "      order by rU.NAME, RO.name, CN.NAME, CC.POSITION";

        /// <summary>
        /// The inner query finds constraints of type 'R' whose referenced constraint is a 'P' or
        /// 'U' key on this table, and the outer query pairs their columns by position. The seven
        /// columns come out in the same order as the DBA text.
        /// </summary>
        private static string sqlGetRefTablesNonDba =
"    select\r\n" +
"   fkc.constraint_name as fk_constraint_name, fkc.owner as fk_constraint_owner,\r\n" +
"   fkc.table_name as fk_constraint_table_name, fkc.column_name as fk_constraint_column_name,\r\n" +
"   pc.owner as parent_owner, pc.table_name as parent_table_name,\r\n" +
"   pc.column_name as parent_column_name\r\n" +
" from\r\n" +
"   all_cons_columns fkc, all_cons_columns pc,\r\n" +
"   (\r\n" +
"    select\r\n" +
"       fk.owner as table_owner, fk.table_name as table_name,\r\n" +
"       fk.constraint_name as fk_constraint_name,\r\n" +
"       p.owner as parent_table_owner, p.table_name as parent_table_name,\r\n" +
"       p.constraint_name as parent_constraint_name\r\n" +
"     from all_constraints p, all_constraints fk\r\n" +
"     where\r\n" +
"       p.owner = :f1\r\n" +
"       and p.table_name = :f2\r\n" +
"       and p.constraint_type in ('P', 'U')\r\n" +
"       and p.constraint_name = fk.r_constraint_name\r\n" +
"       and p.owner = fk.r_owner\r\n" +
"       and fk.constraint_type = 'R') cons\r\n" +
"where\r\n" +
"  fkc.owner = cons.table_owner\r\n" +
"  and fkc.constraint_name = cons.fk_constraint_name\r\n" +
"  and pc.owner = cons.parent_table_owner\r\n" +
"  and pc.constraint_name = cons.parent_constraint_name\r\n" +
"  and fkc.position = pc.position\r\n" +
"order by\r\n" +
"  cons.parent_table_owner, cons.fk_constraint_name, fkc.position ";

        #region ctors, Init and DelayedInit

        /// <summary>
        /// Binds the owner to :f1 and the table name to :f2.
        /// </summary>
        public TablesReferredToTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            this.Sql = ListReferredToTables;

            TrlParser parser = new TrlParser(uri);
            this.Parameters = new object[]{parser.Schema, parser.DatabaseObject};
        }

        public static void Init()
        {
            ListReferredToTables.Add(sqlGetRefTablesDba, "Oracle", "8.1", "DBA");
            ListReferredToTables.Add(sqlGetRefTablesNonDba, "Oracle", "8.1", "NONDBA");
        }

        #endregion ctors, Init and DelayedInit

        /// <summary>
        /// Stores the result wrapped in a DBObjectLiveCache tied to this instance.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// in the foreign key constraint columns on the table current list expansion is referring to
        /// Result Set -> [ con name ] [ r owner] [ r table name ] [ r column name ] [ owner ] [ table name ] [ column name ]
        /// </summary>
        public TrlRelation[] GetTablesReferredTo()
        {
            // Expects Data to be a FastTable; an empty one returns an empty array before any Trl
            // is built.
            FastTable result = this.Data as FastTable;
            List<TrlRelation> relations = new List<TrlRelation>();

            if (result.Rows.Count == 0)
            {
                return relations.ToArray();
            }            

            // sourceTrlParser keeps this table, and parentTrlParser is repointed at each referring
            // table inside the loop.
            TrlParser sourceTrlParser = new TrlParser(this);
            sourceTrlParser.Extra = null; // set it in the loop below
            TrlParser parentTrlParser = new TrlParser(this);
            parentTrlParser.Extra = null; // set it in the loop below
            ITrl parentTrl = null;

            // create trl object for the Source table used in TrlRelation constructor
            ITrl sourceTrl = new TableTrl(sourceTrlParser.ToString(), this.Connection, null);

            // i only advances in the inner loop. That loop always consumes at least the row that
            // set the group's values, so every pass makes progress.
            for (int i = 0; i < result.Rows.Count; )
            {
                // Columns 1 and 2 carry the owner and table that declare the foreign key, and
                // parentTrl is built from them.
                string name      = result.Rows[i][0].ToString();
                string parentOwner     = result.Rows[i][1].ToString();
                string parentTableName = result.Rows[i][2].ToString();

                parentTrlParser.Schema = parentOwner;
                parentTrlParser.DatabaseObject = parentTableName;
                parentTrl = new TableTrl(parentTrlParser.Trl, Connection, null);

                TrlCollection desc = new TrlCollection();
                TrlCollection r_desc = new TrlCollection();

                for (; (i < result.Rows.Count) && (name == result.Rows[i][0].ToString()
                    && parentOwner == result.Rows[i][1].ToString() && parentTableName == result.Rows[i][2].ToString()); i++)
                {
                    // desc collects the referring table's columns (column 3), and r_desc collects
                    // this table's key columns (column 6).
                    desc.Add(new BaseTrl(parentTrlParser.Trl + "/COLUMNS/" + TrlParser.Encode(result.Rows[i][3].ToString())));
                    r_desc.Add(new BaseTrl(sourceTrlParser.Trl + "/COLUMNS/" + TrlParser.Encode(result.Rows[i][6].ToString())));
                }

                if (parentTrl != null)
                {
                    // One relation is added per group, with no check on the constraint name. This
                    // table and its key columns come first and the referring table second, the
                    // same order as the referred-by list.
                    relations.Add(new TrlRelation(name, sourceTrl, r_desc.ToArray(), parentTrl, desc.ToArray()));
                }
            }
            return relations.ToArray();
        }

    }
}
