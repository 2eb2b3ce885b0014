/*
 * Loads the access settings of one external table, namely its type, default directory, reject
 * limit, access type and access parameters. It reads them from the SYS dictionary tables, with the
 * owner and table name taken from the URI.
 */
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    public sealed class TableExternalAttrTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableIsExternalTrl), "TableExternalAttrTrl", "External table attributes");

        /// <summary>
        /// Joins external_tab$ to obj$ by object number, and obj$ to user$ so that the owner can be
        /// matched by name. A reject limit of 2147483647 comes back as UNLIMITED, and any other
        /// value comes back as itself. A par_type of 1 reads BLOB, 2 reads CLOB, and anything else
        /// reads UNKNOWN. type_owner and default_directory_owner are always the literal SYS.
        /// </summary>
        private static string queryTextDba =
            @"SELECT o.name table_name, 'SYS' type_owner, xt.type$ type_name, 'SYS' default_directory_owner, xt.default_dir default_directory_name, decode(xt.reject_limit, 2147483647, 'UNLIMITED', xt.reject_limit) reject_limit, decode(xt.par_type, 1, 'BLOB', 2, 'CLOB', 'UNKNOWN') access_type, xt.param_clob access_parameters from sys.external_tab$ xt, sys.obj$ o, sys.user$ u WHERE o.owner# = u.user# and o.obj# = xt.obj# and u.name = :f1 and o.name = :f2";

        /// <summary>
        /// The owner comes from the session schema id, so the schema binding only takes part
        /// through the :f1 is not null term.
        /// </summary>
        private static string queryTextUser =
            @"SELECT o.name table_name, 'SYS' type_owner, xt.type$ type_name,'SYS' default_directory_owner, xt.default_dir default_directory_name, decode(xt.reject_limit, 2147483647, 'UNLIMITED', xt.reject_limit) reject_limit, decode(xt.par_type, 1, 'BLOB', 2, 'CLOB', 'UNKNOWN') access_type, xt.param_clob access_parameters FROM sys.external_tab$ xt, sys.obj$ o WHERE o.owner# = userenv('SCHEMAID') and o.obj# = xt.obj# and :f1 is not null and o.name = :f2";

        public TableExternalAttrTrl(string uri, IConnection conn)
          : base(uri, conn)
        {
            Sql = sqlStatement;
            TrlParser parser = new TrlParser(uri);
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        /// <summary>
        /// Both texts are tagged 8.1, one for DBA and one for NONDBA.
        /// </summary>
        public static void Init()
        {
            sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
