// Stand-in for the desktop application host framework (not in the repository): its MySQL provider; sessions hand on to MySql.Data.
using Quest.Toad.Parser;

namespace Quest.Toad.MySQL
{
    public partial class MySQLConnection
    {
        /// <summary>The MySQL parser (the stored routines' parse trees the MySQL debugger reads).</summary>
        public override IParser Parser { get { return new MySQLParser(); } }
    }
}
