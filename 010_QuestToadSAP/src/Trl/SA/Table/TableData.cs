/*
 * Carries a table's remarks text, read from the list query's fourth column, into the TableTrl
 * built for that row.
 */
#pragma warning disable 1591

using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Parse2.SA;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.SAP.Trl.SA.View;

namespace Quest.Toad.SAP.Trl.SA.Table
{
    public sealed class TableData
    {
        public string Comments { get; set; }
    }
}
