/*
 * Lists the indexes that belong to a set of table spaces, indexes and tables by querying the DB2
 * z/OS catalog. At construction it builds one WHERE condition that ORs together one clause per
 * object. CreateAdapter then always uses that fixed filter instead of the one passed in. The query
 * returns one row per index, and the columns it returns are the ones the index object's row
 * constructor reads.
 */
using System;
using System.Data;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.CheckIndex
{
    public class ObjectIndexesListTrl : FilteredSqlTrl
    {
        private FixedFilterInfo _objectsFilter;

        /// <summary>
        /// The condition is built once here, so objects added to trls afterwards are not included.
        /// </summary>
        public ObjectIndexesListTrl(TrlCollection trls, IConnection connection):base(connection.TypeTrl.Location + "INDEXES", connection)
        {
            Sql = _sql;
            _objectsFilter = new FixedFilterInfo(GetWhereClause(trls));
        }

        /// <summary>
        /// For example, table S.T and index S.I give "(ix.TBCREATOR = 'S' and ix.TBNAME = 'T') OR
        /// (ix.CREATOR = 'S' and ix.NAME = 'I')". An empty collection gives an empty string. For a
        /// table space, the parser's Schema is compared with the database name.
        /// </summary>
        protected string GetWhereClause(TrlCollection trls)
        {
            var sb = new StringBuilder();
            bool isFirst = true;
            foreach (ITrl trl in trls)
            {
                if (!isFirst)
                {
                    sb.AppendFormat(" OR ");
                }

                switch (trl.Parser.Type)
                {
                    case "TABLESPACE":
                        sb.AppendFormat("(ix.DBNAME = '{0}' and t.TSNAME = '{1}')", EscapeLiteral(trl.Parser.Schema), EscapeLiteral(trl.Parser.DatabaseObject));
                        break;
                    case "INDEX":
                        sb.AppendFormat("(ix.CREATOR = '{0}' and ix.NAME = '{1}')", EscapeLiteral(trl.Parser.Schema), EscapeLiteral(trl.Parser.DatabaseObject));
                        break;
                    case "TABLE":
                        sb.AppendFormat("(ix.TBCREATOR = '{0}' and ix.TBNAME = '{1}')", EscapeLiteral(trl.Parser.Schema), EscapeLiteral(trl.Parser.DatabaseObject));
                        break;
                    default:
                        // Any other object type stops the build with NotSupportedException, so no
                        // partial condition is returned.
                        throw new NotSupportedException(trl.Parser.Type + " is not supported for check index");
                }

                if (isFirst)
                {
                    isFirst = false;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Doubles single quotes so a name is kept as one SQL literal; for example, O'B becomes
        /// O''B. A null value stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected override string FilterString
        {
            get { return "WHERE"; }
        }

        /// <summary>
        /// The filterInfo argument is ignored in favour of the object condition built in the
        /// constructor.
        /// </summary>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            return base.CreateAdapter(connection, this._objectsFilter, countOnly);
        }

        public override string Name
        {
            get
            {
                return Util.Global.GetString("Object indexes list");
            }
        }

        /// <summary>
        /// The rows are grouped by index creator and name. Because every other column is wrapped in
        /// min, the query stays valid under that grouping. max(p.PARTITION) gives the highest
        /// partition number across the index's partitions. {{Filter}} is where the object condition
        /// goes, and "with ur" reads without waiting on locks.
        /// </summary>
        private static Sql _sql = new Sql(typeof(ObjectIndexesListTrl), "ObjectIndexesListTrl", "list of indexes for trl objects",
            @"select min(sysibm.rtrim(ix.CREATOR)) as CREATOR, min(sysibm.rtrim(ix.NAME)) as NAME, min(sysibm.rtrim(ix.TBNAME)) as TBNAME, min(t.TSNAME) as TSNAME, min(sysibm.rtrim(ix.INDEXSPACE)) as INDEXSPACE, min(sysibm.rtrim(ix.DBNAME)) as DBNAME, max(p.PARTITION) PARTITIONS
                                            from sysibm.sysindexes ix                                 
                                            join sysibm.systables t on t.creator = ix.tbcreator and t.name = ix.tbname  
                                            join sysibm.sysindexpart p on ix.name = p.ixname and ix.creator = p.ixcreator 
                                            {{Filter}} 
                                            group by ix.CREATOR, ix.NAME
                                            for fetch only with ur", "DB2ZOS", "8.1");
    }
}
