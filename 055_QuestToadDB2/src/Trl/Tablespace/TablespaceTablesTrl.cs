/*
 * Lists the tables stored in one tablespace. Init registers a DB2 text that filters syscat.tables
 * by tablespace, and a DB2ZOS text that filters sysibm.systables by database and tablespace name,
 * limited to type codes T, X and M. Each instance binds Schema, then DatabaseObject, from the
 * parsed TRL.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Tablespace {
    using FastData;

    public sealed class TablespaceTablesTrl : SqlTrl {
        static Sql m_sqlTables;

        #region Constructors
        /// <summary>
        /// This overload lets a caller pass an already parsed TrlParser; the other overload parses
        /// the string itself.
        /// </summary>
        public TablespaceTablesTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn) {
            Sql = m_sqlTables;
            // In the z/OS text these bind dbname and tsname, in that order.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, };
        }
        public TablespaceTablesTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) {
        }
        #endregion
        public static void Init() {
            m_sqlTables = new Sql(typeof(TablespaceTablesTrl), "TablespaceTables", "List of tables in a tablespace",
                @"select sysibm.rtrim(tabschema) as TABSCHEMA, sysibm.rtrim(tabname) as TABNAME from syscat.tables
                            where tbspace = ?
                            order by tabschema, tabname
                            for fetch only with ur", "DB2", "8.1");
            m_sqlTables.Add(@"select sysibm.rtrim(creator) as CREATOR, sysibm.rtrim(name) as NAME, type from sysibm.systables
                                    where dbname = ? and tsname = ? and TYPE in ('T', 'X', 'M')
                                    order by creator, name
                                    for fetch only with ur", "DB2ZOS", "8.1");
        }
        public override string Name {
            get { return Global.GetString("Tablespace Tables"); }
        }
        /// <summary>
        /// Delegates directly to the base implementation.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row) {
            return base.CreateTrl(row);
        }

    }
}
