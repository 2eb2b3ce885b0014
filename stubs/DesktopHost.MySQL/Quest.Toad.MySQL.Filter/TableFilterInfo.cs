// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using Quest.Toad.Filter;

namespace Quest.Toad.MySQL.Filter
{
    /// <summary>The browser filter of MySQL table and view lists (by name).</summary>
    public class TableFilterInfo : SqlFilterInfo
    {
    }
}
