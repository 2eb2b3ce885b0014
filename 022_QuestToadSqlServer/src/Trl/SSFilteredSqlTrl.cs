using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// A SQL Server list whose query has a {{Filter}} place for the browser filter. The list
    /// queries put the place after their own WHERE clause ("WHERE 1 = 1{{Filter}}" where the list
    /// has no condition of its own), so the filter's condition joins with AND. A {{SysFilter}} place
    /// takes the condition of a fixed filter the list applies (e.g. no system objects).
    /// </summary>
    public abstract class SSFilteredSqlTrl : FilteredSqlTrl
    {
        protected SSFilteredSqlTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public override System.Type FilterInfoType
        {
            get { return typeof(SimpleFilterInfo); }
        }

        /// <summary>
        /// The keyword the list's filter clause starts with in its query ("WHERE" when the query
        /// has no WHERE of its own before the filter place).
        /// </summary>
        protected new virtual string FilterString
        {
            get { return "AND"; }
        }

        private string _fixedCondition;

        /// <summary>The rows are read with the fixed filter's condition (if any) in the {{SysFilter}} place.</summary>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            _fixedCondition = filterInfo == null || filterInfo.Unfiltered ? null : filterInfo.Sql;
            return ((Connection)Connection).Adapter(connection, SqlText, Parameters ?? new object[0]);
        }

        protected override string SqlText
        {
            get
            {
                string baseSql = base.SqlText;
                if (baseSql == null)
                    return null;
                return baseSql.Replace("{{SysFilter}}", string.IsNullOrEmpty(_fixedCondition) ? string.Empty : " AND " + _fixedCondition);
            }
        }

        /// <summary>Whether the list can count its rows before reading them.</summary>
        protected virtual bool HasCount
        {
            get { return true; }
        }
    }
}
