/*
 * Lists the foreign keys in other tables that point at one table, whose owner and name come from
 * the location string. It shows them in an entity-relationship diagram control rather than a plain
 * grid. Each row pairs a referencing constraint, its table, its owner and its delete rule with one
 * column of the key it references on this table, ordered by that column's position. Init registers
 * a DBA text built on sys base tables and a non-DBA text built on the ALL_ views, and must run
 * before a node queries.
 */
using Quest.Toad.Grids;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Diagramming;

using Quest.Toad.Oracle;

namespace Quest.Toad.Oracle.Trl.Tables
{
    public sealed class TableReferencesTrl : SqlTrl, ITrlShowExtended
    {
        public TableReferencesTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser p = new TrlParser(trl);

            Sql = ListReferencedTables;

            Parameters = new object[] { p.Schema, p.DatabaseObject };
            Name = Description = Global.GetString("Relationships");
        }

        private static readonly Sql ListReferencedTables = new Sql(typeof(TableReferencesTrl),
			"ListReferences", "List references for a specific table.");

        /// <summary>
        /// Starts from the table named by :f1 and :f2 and takes each constraint definition whose
        /// referenced object is that table. It then joins back to the referencing table, the
        /// constraint's owner and the columns of the referenced constraint on this table. refact 1
        /// maps to CASCADE, 2 to SET NULL and anything else to NO ACTION. Column names are
        /// InitCap'd and cut to 30 characters.
        /// </summary>
        private static string sqlGetRefTablesDba = "select  ro.name table_name,\n" +
                                                   "    substr(InitCap(cc.COLUMN_NAME), 1, 30) column_name, cc.POSITION,\n" +
                                                   "     cn.NAME constraint_name, ru.name owner,\n" +
                                                   "     decode(C.refact, 1, 'CASCADE', 2, 'SET NULL', 'NO ACTION') DELETE_RULE \n" +
                                                   "  from   sys.obj$ o, sys.user$ u, sys.con$ cn, sys.CDEF$ c, sys.obj$ ro,\n" +
                                                   "     dba_cons_columns cc, sys.CON$ rcn, sys.user$ ru\n" +
                                                   "      where  o.OWNER#      = u.USER#\n" +
                                                   "      and    u.NAME        = :f1\n" +
                                                   "      and    o.NAME        = :f2\n" +
                                                   "      and    c.ROBJ#       = o.obj#\n" +
                                                   "      and    c.CON#        = cn.CON#\n" +
                                                   "      and    ro.OBJ#       = c.OBJ#\n" +
                                                   "      and    cc.OWNER      = u.name\n" +
                                                   "      and    cc.TABLE_NAME = o.name\n" +
                                                   "      and    rcn.CON#      = c.RCON#\n" +
                                                   "      and    cn.OWNER#     = ru.user#\n" +
                                                   "      and    c.TYPE#       = 4\n" +
                                                   "      and    cc.CONSTRAINT_NAME = rcn.NAME\n" +
                                                   "      order by rU.NAME, RO.name, CN.NAME, CC.POSITION";

        /// <summary>
        /// Returns the same columns from dictionary views. B1 is a referencing constraint (type
        /// 'R') whose referenced constraint name and owner match a constraint on the :f1.:f2
        /// table's columns in C1, and delete_rule comes straight from the view.
        /// </summary>
        private static string sqlGetRefTablesNonDba = "Select B1.TABLE_NAME, InitCap(C1.COLUMN_NAME) COLUMN_NAME, C1.POSITION,\n" +
                                                      "   B1.CONSTRAINT_NAME, B1.OWNER, b1.delete_rule \n" +
                                                      "   FROM sys.ALL_CONSTRAINTS B1, sys.ALL_CONS_COLUMNS C1\n" +
                                                      "   where B1.R_Constraint_Name = C1.Constraint_name\n" +
                                                      "    And B1.R_Owner=C1.Owner\n" +
                                                      "    And B1.CONSTRAINT_TYPE = 'R' \n" +
                                                      "    And C1.owner = :f1\n" +
                                                      "    And C1.Table_name=:f2\n" +
                                                      "    order by b1.owner, B1.Table_name, B1.CONSTRAINT_NAME, C1.Position";


        public static void Init()
        {
            ListReferencedTables.Add(sqlGetRefTablesDba, "Oracle", "8.1", "DBA");
            ListReferencedTables.Add(sqlGetRefTablesNonDba, "Oracle", "8.1", "NONDBA");
        }





        private static ITrl CreateChildTrl(ITrl parent, DataRow row)
        {
            return null;
        }

        #region ITrlShowExtended Members

        /// <summary>
        /// Reuses the previous control when it is already an ER diagram, so moving between
        /// reference nodes keeps one control; otherwise it creates a new one. Either way the
        /// diagram is pointed at this node.
        /// </summary>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            ErDiagramDovControl erDiagram = previous as ErDiagramDovControl;

            if (erDiagram == null)
            {
                erDiagram = new ErDiagramDovControl();
            }
            erDiagram.Trl = this;
            return erDiagram;
        }

        #endregion

        #region ITrlShow Members

        /// <summary>
        /// Plain ITrlShow callers pass no previous control, so they always get a new diagram.
        /// </summary>
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion
    }
}
