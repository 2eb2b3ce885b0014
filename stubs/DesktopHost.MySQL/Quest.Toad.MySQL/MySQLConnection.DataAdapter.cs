// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
namespace Quest.Toad.MySQL
{
    public partial class MySQLConnection
    {
        /// <summary>The data adapter of MySQL sessions (the hub's information tabs fill their tables through it).</summary>
        protected override System.Data.IDbDataAdapter Adapter() { return new MySql.Data.MySqlClient.MySqlDataAdapter(); }
    }
}
