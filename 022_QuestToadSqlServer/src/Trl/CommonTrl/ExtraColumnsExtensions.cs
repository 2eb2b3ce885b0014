using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.CommonTrl
{
    /// <summary>The extra columns the SQL Server 2005+ object lists share (sys.objects of alias o).</summary>
    public static class ExtraColumnsExtensions
    {
        public static List<TrlExtraColumn> AddObject2005CommonColumns(this List<TrlExtraColumn> columns)
        {
            columns.Add(new SimpleExtraColumn(Global.GetString("Creation Date"), "o.create_date", false));
            columns.Add(new SimpleExtraColumn(Global.GetString("Modification Date"), "o.modify_date", false));
            return columns;
        }
    }
}
