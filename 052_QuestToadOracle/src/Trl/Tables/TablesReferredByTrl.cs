/*
 * Lists the foreign keys declared on one table and the tables they point at. Init registers a
 * dictionary-table query for DBA connections and an ALL_ view query for others. Both return one
 * row per column pair: the constraint name, this table's owner, table and column, then the
 * referenced owner, table and column. After the query has loaded, GetTablesReferredBy folds
 * consecutive rows of the same constraint into one TrlRelation each.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Tables
{    
    /// <summary>
    /// All instances share the ListTablesReferredby Sql object and differ only in the bind values
    /// parsed from their Trl.
    /// </summary>
    public sealed class TablesReferredByTrl : SqlTrl
    {
        // Primary Key
        private static readonly Sql ListTablesReferredby = new Sql(typeof(TablesReferredByTrl),
        "ListParentTableRefs", "List parent tables referenced by specific table.");

        /// <summary>
        /// Filters on the source owner and table through :f1 and :f2 and pairs each foreign-key
        /// column with the referenced key column at the same position. It sorts by owner, table,
        /// constraint and position so that the rows of one constraint stay together.
        /// </summary>
        private static string sqlBottomPaneExpansionDba =
        "select /* Referred by dependancy */ cn.name constraint_name, u.name owner , o.name table_name, cc.column_name column_name,\r\n " +
        " ru.name r_owner,  ro.name r_table_name, rcc.column_name r_column_name\r\n"+
        "from sys.obj$ o, sys.user$ u, dba_cons_columns cc, sys.con$ cn, sys.cdef$ c,\r\n " +
        " sys.obj$ ro, sys.user$ ru, dba_cons_columns rcc, sys.con$ rcn \r\n"+
        "where \r\n"+
        "      u.name         = :f1 \r\n"+
        "  and o.name         = :f2 \r\n"+
        "  and o.owner#       = u.user# \r\n"+
        "  and c.obj#         = o.obj# \r\n"+
        "  and c.type#        = 4 \r\n"+
        "  and cn.con#        = c.con# \r\n"+
        "  and rcn.con#       = c.rcon# \r\n"+
        "  and ro.obj#        = c.robj# \r\n"+
        "  and ru.user#       = rcn.owner# \r\n"+
        "  and cc.owner       = u.name\r\n"+
        "  and cc.constraint_name  = cn.name \r\n"+
        "  and cc.table_name  = o.name\r\n"+
        "  and rcc.owner      = ru.name \r\n"+
        "  and rcc.table_name = ro.name \r\n"+
        "  and rcc.constraint_name = rcn.name \r\n"+
        "  and rcc.position   = cc.position \r\n" +
        "order by u.name, o.name, cn.name, cc.position"
        ;

        /// <summary>
        /// Returns the same seven columns in the same order as the DBA text. It keeps constraints
        /// of type 'R' on this table whose referenced constraint is a primary ('P') or unique ('U')
        /// key, and matches columns by position.
        /// </summary>
        private static string sqlBottomPaneExpansionNonDba = 
        "select /* Referred by dependancy */\r\n" +
        "  fk.constraint_name \r\n" +
        ", fk.owner \r\n" +
        ", fk.table_name \r\n" +
        ", c_fk.column_name \r\n" +
        ", rpk.owner \r\n" +
        ", rpk.table_name \r\n" +
        ", c_pk.column_name \r\n" +
        "from \r\n" +
        "  sys.all_constraints rpk \r\n" +
        ", sys.all_constraints fk \r\n" +
        ", sys.all_cons_columns c_fk \r\n" +
        ", sys.all_cons_columns c_pk \r\n" +
        "where \r\n" +
        "      rpk.constraint_type in ('P', 'U') \r\n" +
        "  and fk.owner = :f1 \r\n" +
        "  and fk.table_name = :f2 \r\n" +
        "  and fk.r_constraint_name = rpk.constraint_name \r\n" +
        "  and fk.constraint_type = 'R' \r\n" +
        "  and fk.r_owner = rpk.owner \r\n" +
        "  and c_fk.owner = fk.owner \r\n" +
        "  and c_fk.constraint_name = fk.constraint_name \r\n" +
        "  and c_fk.table_name = fk.table_name \r\n" +
        "  and c_pk.owner = rpk.owner \r\n" +
        "  and c_pk.constraint_name = rpk.constraint_name \r\n" +
        "  and c_pk.table_name = rpk.table_name \r\n" +
        "  and c_pk.position = c_fk.position \r\n" +
        "order by \r\n" +
        "  fk.owner \r\n" +
        ", fk.table_name \r\n" +
        ", fk.constraint_name \r\n" +
        ", c_pk.position \r\n" 
        ;

        #region ctors, Init and DelayedInit

        /// <summary>
        /// Binds the owner to :f1 and the table name to :f2.
        /// </summary>
        public TablesReferredByTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            this.Sql = ListTablesReferredby;

            TrlParser parser = new TrlParser(uri);
            this.Parameters = new object[]{parser.Schema, parser.DatabaseObject};
        }

        public static void Init()
        {
            ListTablesReferredby.Add(sqlBottomPaneExpansionDba, "Oracle", "8.1", "DBA");
            ListTablesReferredby.Add(sqlBottomPaneExpansionNonDba, "Oracle", "8.1", "NONDBA");
        }

        #endregion ctors, Init and DelayedInit

        /// <summary>
        /// Wraps the raw query result in a DBObjectLiveCache tied to this instance before it is
        /// stored.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        
        /// <summary>
        /// Walks the rows once and groups runs that share constraint name, referenced owner and
        /// referenced table. Example: rows (FK_A, ..., DEPT_ID, HR, DEPT, ID), (FK_A, ...,
        /// DEPT_LOC, HR, DEPT, LOC) and (FK_B, ..., MGR, HR, EMP, EMP_ID) give two relations: FK_A
        /// with two column pairs and FK_B with one.
        /// </summary>
        public TrlRelation[] GetTablesReferredBy()
        {
            // Expects Data to be a FastTable; a null result makes the Rows access throw.
            FastTable result = this.Data as FastTable;
            List<TrlRelation> relations = new List<TrlRelation>();
            // With no rows, no source Trl is built and an empty array is returned.
            if (result.Rows.Count == 0)
            {
                return relations.ToArray();
            }

            // Both parsers start as copies of this Trl. The source parser keeps this table, and
            // the ref parser is repointed at each referenced table.
            TrlParser trlParserSourceTable = new TrlParser(this);
            trlParserSourceTable.Extra = null; // set it in the loop below
            TrlParser trlParserRefTable = new TrlParser(this);
            trlParserRefTable.Extra = null; // set it in the loop below

            // create trl object for the Source table used in TrlRelation constructor
            ITrl sourceTrl = new TableTrl(trlParserSourceTable.Trl, Connection, null);

            // There is no increment here; the inner loop advances i. Row i always matches the
            // values just read from it, so each pass consumes at least one row and the loop ends.
            for (int i = 0; i < result.Rows.Count; )
            {
                // create trl object for Ref table used in TrlRelation constructor
                TrlCollection desc = new TrlCollection();
                TrlCollection r_desc = new TrlCollection();

                // Column 0 is the constraint name, and columns 4 and 5 are the referenced owner
                // and table.
                string name = result.Rows[i][0].ToString();
                string refOwner    = result.Rows[i][4].ToString();
                string refTableName  = result.Rows[i][5].ToString();

                trlParserRefTable.Schema = refOwner;
                trlParserRefTable.DatabaseObject = refTableName;
                ITrl refTrl = new TableTrl(trlParserRefTable.Trl, Connection, null);

                // aggregate foreign key columns, use it as tail reference in TrlRelation constructor
                // aggregate primary key columns, use it as head reference in TrlRelation constructor

                for (; (i < result.Rows.Count) && (name == result.Rows[i][0].ToString()
                    && refOwner == result.Rows[i][4].ToString() && refTableName == result.Rows[i][5].ToString()); i++)
                {
                    // Column 3 is this table's column and column 6 is the matching referenced
                    // column. Names are encoded before they are appended under /COLUMNS/.
                    desc.Add(new BaseTrl(trlParserSourceTable.Trl + "/COLUMNS/" + TrlParser.Encode(result.Rows[i][3].ToString())));
                    r_desc.Add(new BaseTrl(trlParserRefTable.Trl + "/COLUMNS/" + TrlParser.Encode(result.Rows[i][6].ToString())));
                }

                // Groups with an empty constraint name add no relation.
                if (refTrl != null && !String.IsNullOrEmpty(name))
                {
                    // The referenced table and its key columns come first, and this table and its
                    // foreign-key columns come second.
                    relations.Add(new TrlRelation(name, refTrl, r_desc.ToArray(), sourceTrl, desc.ToArray()));
                }
            }
            return relations.ToArray();
        }
    }
}
