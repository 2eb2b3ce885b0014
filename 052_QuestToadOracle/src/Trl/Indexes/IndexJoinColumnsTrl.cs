/*
 * Fetches the join columns of an Oracle join index and turns the first returned row into FROM and
 * WHERE fragments. Init registers one query per privilege tag on a shared static Sql. The
 * constructor stores the caller's table schema and join-index flag, then binds the owner and name
 * parsed from the TRL. Each string property reads FastTable, looks only at its first row, and
 * returns an empty string when no row came back.
 */
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Loads the information from Database Connection to FastTable.
    /// </summary>
    public sealed class IndexJoinColumnsTrl : SqlTrl
    {
        /// <summary>
        /// Compared against each row's owner columns, so tables that belong to this schema are
        /// named without a schema prefix.
        /// </summary>
        private string tableSchema = string.Empty;
        /// <summary>
        /// When false, JoinIndexFrom and JoinIndexWhere return an empty string even if rows exist.
        /// </summary>
        private bool joinIndex;

        static readonly Sql ListIndexJoinColumns = new Sql(
            typeof(IndexJoinColumnsTrl),
            "ListIndexJoinColumns",
            "Index JoinColumns.");

        public static void Init()
        {
            ListIndexJoinColumns.Add(string.Format(indexJoinColumnsSql, "DBA"), "Oracle", "8.1", "DBA");
            ListIndexJoinColumns.Add(string.Format(indexJoinColumnsSql, "ALL"), "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// {0} becomes DBA or ALL, giving SYS.DBA_JOIN_IND_COLUMNS or SYS.ALL_JOIN_IND_COLUMNS. :f1
        /// and :f2 filter by index owner and index name.
        /// </summary>
        static string indexJoinColumnsSql = "select INNER_TABLE_OWNER, INNER_TABLE_NAME, INNER_TABLE_COLUMN, OUTER_TABLE_OWNER, OUTER_TABLE_NAME, OUTER_TABLE_COLUMN from SYS.{0}_JOIN_IND_COLUMNS where index_owner = :f1 and index_name = :f2";

        public string JoinInnerTable
        {
            get
            {
                var columns = FastTable;
                if (columns.Rows.Count == 0)
                {
                    return string.Empty;
                }

                var row = columns.Rows[0];
                // This is an ordinal, case-sensitive comparison. With tableSchema HR, owner HR and
                // name EMP give EMP, while owner SCOTT gives SCOTT.EMP.
                if (tableSchema == row["INNER_TABLE_OWNER"].ToString())
                {
                    return row["INNER_TABLE_NAME"].ToString();
                }

                return string.Format("{0}.{1}", row["INNER_TABLE_OWNER"].ToString(), row["INNER_TABLE_NAME"].ToString());
            }
        }

        /// <summary>
        /// Mirrors JoinInnerTable, using the OUTER_TABLE_OWNER and OUTER_TABLE_NAME columns
        /// instead.
        /// </summary>
        public string JoineOuterTable
        {
            get
            {
                var columns = FastTable;
                if (columns.Rows.Count == 0)
                {
                    return string.Empty;
                }

                var row = columns.Rows[0];
                if (tableSchema == row["OUTER_TABLE_OWNER"].ToString())
                {
                    return row["OUTER_TABLE_NAME"].ToString();
                }

                return string.Format("{0}.{1}", row["OUTER_TABLE_OWNER"].ToString(), row["OUTER_TABLE_NAME"].ToString());
            }
        }

        public string JoinIndexFrom
        {
            get
            {
                var fastTable = FastTable;
                if (fastTable.Rows.Count == 0)
                {
                    return string.Empty;
                }

                // Example: with inner table EMP and outer table SCOTT.DEPT, this returns "EMP,
                // SCOTT.DEPT".
                if (joinIndex)
                {
                    return string.Format("{0}, {1}", JoinInnerTable, JoineOuterTable);
                }

                return string.Empty;
            }
        }

        public string JoinIndexWhere
        {
            get
            {
                var columns = FastTable;
                if (columns.Rows.Count == 0)
                {
                    return string.Empty;
                }

                var row = columns.Rows[0];
                if (joinIndex)
                {
                    // Reuses the names built by the two properties above. With inner and outer
                    // column DEPTNO this gives EMP.DEPTNO = SCOTT.DEPT.DEPTNO, and any rows after
                    // the first are ignored.
                    return string.Format("{0}.{1} = {2}.{3}", JoinInnerTable, row["INNER_TABLE_COLUMN"].ToString(), JoineOuterTable, row["OUTER_TABLE_COLUMN"].ToString());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexJoinColumnsTrl"/> class for Index Details.
        /// Loads ListIndexJoinColumns.
        /// </summary>
        /// <param name="trl">TRL</param>
        /// <param name="tableSchema">Table schema name</param>
        /// <param name="joinIndex">Whether the index is a join index</param>
        /// <param name="conn">Connection</param>
        public IndexJoinColumnsTrl(string trl, string tableSchema, bool joinIndex, IConnection conn) : base(trl, conn)
        {
            // Both values are kept only for the properties above and do not affect the query
            // parameters.
            this.tableSchema = tableSchema;
            this.joinIndex = joinIndex;
            Sql = ListIndexJoinColumns;

            var parsed = new TrlParser(trl);
            // Schema and object name are listed in the same order as :f1 (index_owner) and :f2
            // (index_name) appear in the query.
            Parameters = new object[] { parsed.Schema, parsed.DatabaseObject };
        }
    }
}
