/*
 * Defines two SQL-backed nodes for one table's indexes. TableIndexesListTrl lists index rows from
 * SysIbm.SysIndexes, registered for DB2ZOS 8.1. TableIndexesTrl counts indexes from
 * syscat.indexes, registered for DB2 8.1. Each class keeps its Sql in a static field that its
 * static Init fills, and each constructor copies that field into base.Sql, so Init has to run
 * before any instance is built. Both classes bind the schema and object name parsed from the
 * location to the query's two placeholders.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Table
{

    public class TableIndexesListTrl : SqlTrl
    {
        /// <summary>
        /// Shared by every instance and set only by Init.
        /// </summary>
        private static Sql _tableIndexesListSql;

        /// <summary>
        /// Reuses the parent table node's location and connection, so the index list points at the
        /// same table.
        /// </summary>
        public TableIndexesListTrl(TableTrl tableTrl)
            : this(tableTrl.Location, tableTrl.Connection)
        {
        }

        public TableIndexesListTrl ( string location ,IConnection conn )
            : base ( location ,conn )
        {
            TrlParser parser = new TrlParser ( location );
            base.Sql = _tableIndexesListSql;

            // The order must match the placeholders: schema to TbCreator, then table name to
            // TbName.
            Parameters = new object[]{
				 parser.Schema ,parser.DatabaseObject
			};
        }

        public static void Init()
        {
            // RTRIM strips the padding of fixed-length CHAR columns, and "with UR" reads at
            // uncommitted-read isolation, so rows under other locks do not block the listing.
            _tableIndexesListSql =
                new Sql(typeof (TableIndexesListTrl), "TableIndexesListSql", "list of indexes for table",
                        @"select Name,  
                                               IndexType, 
                                               UniqueRule, 
                                               Clustered, 
                                               Clustering,
                                               SYSIBM.RTRIM(Creator) as Creator, 
                                               SYSIBM.RTRIM(DBName) as DBName,
                                               Remarks 
                                             from SysIbm.SysIndexes 
                                             where TbCreator = ? and TbName = ?  
                                             order by Name desc
                                             for fetch only  with UR", "DB2ZOS", "8.1");
        }

        public override string Name
        {
            get { return Global.GetString("Table Indexes List"); }
        }
    }

    public sealed class TableIndexesTrl : SqlTrl
    {
        private static Sql m_sqlTableIndexesTrl;

        /// <summary>
        /// Takes a parser that is already built, so the delegating constructor below parses the
        /// location only once.
        /// </summary>
        public TableIndexesTrl ( string trl ,TrlParser parser ,IConnection conn )
            : base ( trl ,conn )
        {
            // Schema goes to ix.tabschema and object name to ix.tabname, in that order.
            Parameters = new object[]{
				 parser.Schema ,parser.DatabaseObject
			};
            base.Sql = m_sqlTableIndexesTrl;
        }
        public TableIndexesTrl ( string trl ,IConnection conn )
            : this ( trl ,new TrlParser ( trl ) ,conn )
        {
        }

        public static void Init()
        {
            // The query returns a single row with an ixcount column, and the left outer join does
            // not drop any index row from the count.
            m_sqlTableIndexesTrl =
                new Sql(typeof (TableIndexesTrl), "TableIndexes", "Count Indexes in a table",
                        @"select count(*) as ixcount from syscat.indexes ix left outer join syscat.tables tb on ix.tabschema = tb.tabschema and ix.tabname = tb.tabname where ix.tabschema = ? AND ix.tabname = ? for fetch only with UR", "DB2", "8.1");
        }

        public override string Name
        {
            get { return Global.GetString("Table Indexes"); }
        }

        protected override ITrl CreateTrl ( Quest.FastData.FastRow row )
        {
            // The single row holds only the index count, which names no object, so it makes no
            // child.
            return null;
        }
    }
}
