/*
 * Fetches the column list of one table in COLUMN_ID order, with owner and table name taken from
 * the URI. Init registers an 8i pair for Oracle 8.1 and a pair for 9.0, each with a DBA text on
 * DBA_TAB_COLUMNS and a non-DBA text on ALL_TAB_COLUMNS, all built by formatting a template with
 * the view name. Each template unions a branch that reports plain NUMBER columns as 'INTEGER' with
 * a branch for all other columns.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class TableColumnsInfoTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableColumnsInfoTrl), "TableColumnsInfoTrl", "TableColumnsInfoTrl");
        /// <summary>
        /// The array order matches :f1 (schema) and :f2 (table name), and each placeholder appears
        /// in both halves of the union.
        /// </summary>
        public TableColumnsInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            base.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { tp.Schema, tp.DatabaseObject };
        }

        public static void Init()
        {
            // Oracle 8i.
            sqlStatement.Add(queryText8iDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryText8iUser, "Oracle", "8.1", "NONDBA");

            // Oracle 9+.
            sqlStatement.Add(queryTextDba, "Oracle", "9.0", "DBA");
            sqlStatement.Add(queryTextUser, "Oracle", "9.0", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region QUERIES

        /// <summary>
        /// The first branch takes NUMBER columns with DATA_LENGTH 22, no precision and scale 0; the
        /// second takes the opposite, with DATA_SCALE IS NULL added because a null scale makes
        /// DATA_SCALE != 0 unknown. NUMBER(10,2) has precision 10, so it goes to the second branch
        /// with LENGTH 10 + 2 = 12; in the first branch LENGTH is NULL, since the precision is
        /// null. Character types report CHAR_LENGTH as NCHAR_LENGTH and other types NULL.
        /// </summary>
        private static string queryText = " SELECT COLUMN_ID, COLUMN_NAME, NULLABLE, 'INTEGER' DATA_TYPE, " +
            "DECODE(DATA_TYPE, 'CHAR', CHAR_LENGTH, 'VARCHAR', CHAR_LENGTH, 'VARCHAR2', CHAR_LENGTH, 'NCHAR', CHAR_LENGTH, 'NVARCHAR', CHAR_LENGTH, 'NVARCHAR2', CHAR_LENGTH, NULL) NCHAR_LENGTH, " +
            "DECODE( DATA_TYPE, 'NUMBER', DATA_PRECISION + DATA_SCALE, DATA_LENGTH ) LENGTH, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, DATA_DEFAULT, DATA_TYPE_MOD, CHAR_USED " +
            "FROM {0} WHERE DATA_LENGTH = 22 AND DATA_PRECISION IS NULL AND DATA_SCALE = 0 AND DATA_TYPE = 'NUMBER' AND OWNER = :f1 AND TABLE_NAME = :f2 " +
            "UNION ALL SELECT COLUMN_ID, COLUMN_NAME, NULLABLE, DATA_TYPE DATA_TYPE, " +
            "DECODE(DATA_TYPE, 'CHAR', CHAR_LENGTH, 'VARCHAR', CHAR_LENGTH, 'VARCHAR2', CHAR_LENGTH, 'NCHAR', CHAR_LENGTH, 'NVARCHAR', CHAR_LENGTH, 'NVARCHAR2', CHAR_LENGTH, NULL) NCHAR_LENGTH, " +
            "DECODE( DATA_TYPE, 'NUMBER', DATA_PRECISION + DATA_SCALE, DATA_LENGTH ) LENGTH, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, DATA_DEFAULT, DATA_TYPE_MOD, CHAR_USED " +
            "FROM {0} WHERE (DATA_LENGTH != 22 OR DATA_PRECISION IS NOT NULL OR DATA_SCALE != 0 OR DATA_SCALE IS NULL OR DATA_TYPE != 'NUMBER' ) AND OWNER = :f1 AND TABLE_NAME = :f2 " +
            "ORDER BY COLUMN_ID";

        /// <summary>
        /// The same union as queryText, except that NCHAR_LENGTH takes DATA_LENGTH for character
        /// types and CHAR_USED is a NULL literal, so these texts read neither CHAR_LENGTH nor
        /// CHAR_USED and still return the same column set.
        /// </summary>
        private static string query8iText = " SELECT COLUMN_ID, COLUMN_NAME, NULLABLE, 'INTEGER' DATA_TYPE, " +
            "DECODE(DATA_TYPE, 'CHAR', DATA_LENGTH, 'VARCHAR', DATA_LENGTH, 'VARCHAR2', DATA_LENGTH, 'NCHAR', DATA_LENGTH, 'NVARCHAR', DATA_LENGTH, 'NVARCHAR2', DATA_LENGTH, NULL) NCHAR_LENGTH, " +
            "DECODE( DATA_TYPE, 'NUMBER', DATA_PRECISION + DATA_SCALE, DATA_LENGTH ) LENGTH, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, DATA_DEFAULT, DATA_TYPE_MOD, NULL CHAR_USED " +
            "FROM {0} WHERE DATA_LENGTH = 22 AND DATA_PRECISION IS NULL AND DATA_SCALE = 0 AND DATA_TYPE = 'NUMBER' AND OWNER = :f1 AND TABLE_NAME = :f2 " +
            "UNION ALL SELECT COLUMN_ID, COLUMN_NAME, NULLABLE, DATA_TYPE DATA_TYPE, " +
            "DECODE(DATA_TYPE, 'CHAR', DATA_LENGTH, 'VARCHAR', DATA_LENGTH, 'VARCHAR2', DATA_LENGTH, 'NCHAR', DATA_LENGTH, 'NVARCHAR', DATA_LENGTH, 'NVARCHAR2', DATA_LENGTH, NULL) NCHAR_LENGTH, " +
            "DECODE( DATA_TYPE, 'NUMBER', DATA_PRECISION + DATA_SCALE, DATA_LENGTH ) LENGTH, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, DATA_DEFAULT, DATA_TYPE_MOD, NULL CHAR_USED " +
            "FROM {0} WHERE (DATA_LENGTH != 22 OR DATA_PRECISION IS NOT NULL OR DATA_SCALE != 0 OR DATA_SCALE IS NULL OR DATA_TYPE != 'NUMBER' ) AND OWNER = :f1 AND TABLE_NAME = :f2 " +
            "ORDER BY COLUMN_ID";

        /// <summary>
        /// Static initializers run in textual order, so the templates must stay declared above
        /// these lines; below them they would still be null here and string.Format would throw. The
        /// view name fills every {0}, and the templates contain no other braces.
        /// </summary>
        private static string queryTextDba = string.Format(queryText, "SYS.DBA_TAB_COLUMNS");
        private static string queryTextUser = string.Format(queryText, "SYS.ALL_TAB_COLUMNS");
        private static string queryText8iDba = string.Format(query8iText, "SYS.DBA_TAB_COLUMNS");
        private static string queryText8iUser = string.Format(query8iText, "SYS.ALL_TAB_COLUMNS");
        #endregion
    }
}
