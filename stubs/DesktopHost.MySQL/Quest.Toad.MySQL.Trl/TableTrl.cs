// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using Quest.Toad.Db;

namespace Quest.Toad.MySQL.Trl
{
    /// <summary>A MySQL table (or view) node.</summary>
    public class TableTrl : BaseTableTrl
    {
        public TableTrl(string trl, IConnection conn) : base(trl, conn) { }
        public TableTrl(int typeIndex, string trl, IConnection conn) : base(typeIndex, trl, null, conn) { }
        public TableTrl(int typeIndex, string trl, string comment, IConnection conn) : base(typeIndex, trl, comment, conn) { }
    }
}
