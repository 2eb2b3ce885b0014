/*
 * Execution plan operator kinds, each tagged with a readable label through OperatorFriendlyName.
 * UNKNOWN is explicitly 0 and the rest follow implicitly, so ColumnSearch is 1, Limit is 2, and so
 * on up to MonitorScan at 25.
 */
namespace Quest.Toad.SAPHana.ExplainPlan
{
    public enum HanaOperatorType
    {
        /// <summary>
        /// Because UNKNOWN is 0, it is also the value of default(HanaOperatorType) and of any
        /// unassigned field of this type.
        /// </summary>
        [OperatorFriendlyName("Unknown")]     UNKNOWN = 0,
        [OperatorFriendlyName("Column search")]     ColumnSearch,
        [OperatorFriendlyName("Limit")]     Limit,
        [OperatorFriendlyName("Order by")]   OrderBy,
        [OperatorFriendlyName("Having")]     Having,
        [OperatorFriendlyName("Group by")]              GroupBy,
        [OperatorFriendlyName("Distinct")]              Distinct,
        [OperatorFriendlyName("Filter")]     Filter,
        [OperatorFriendlyName("Join")]                  Join,
        [OperatorFriendlyName("Column table")]            ColumnTable,
        [OperatorFriendlyName("Multiprovider")]       Multiprovider,
        [OperatorFriendlyName("Row search")]      RowSearch,
        [OperatorFriendlyName("Merge aggregation")]     MergeAggregation,
        [OperatorFriendlyName("Union all")]             UnionAll,
        [OperatorFriendlyName("Materialized union all")]   MaterializedUnionAll,

        /// <summary>
        /// Join strategies run from 15 here through MixedInvertedIndexJoin at 19, and inserting a
        /// member above them shifts these values.
        /// </summary>
        [OperatorFriendlyName("B-tree index join")]   BtreeIndexJoin,
        [OperatorFriendlyName("CPB-tree index join")]   CpbtreeIndexJoin,
        [OperatorFriendlyName("Hash join")]     HashJoin,
        [OperatorFriendlyName("Nested loop join")]     NestedLoopJoin,
        [OperatorFriendlyName("Mixed inverted index join")]     MixedInvertedIndexJoin,

        /// <summary>
        /// Index searches and scans occupy 20 through 25, and appending new members after
        /// MonitorScan leaves every existing number unchanged.
        /// </summary>
        [OperatorFriendlyName("B-tree index search")]   BtreeIndexSearch,
        [OperatorFriendlyName("CPB-tree index search")]   CpbtreeIndexSearch,
        [OperatorFriendlyName("Table scan")]  TableScan,
        [OperatorFriendlyName("Aggregate table")]  AggrTable,
        [OperatorFriendlyName("Monitor search")]  MonitorSearch,
        [OperatorFriendlyName("Monitor scan")]  MonitorScan,
    }
}
