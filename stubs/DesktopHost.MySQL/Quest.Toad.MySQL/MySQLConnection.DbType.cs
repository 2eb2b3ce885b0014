// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
namespace Quest.Toad.MySQL
{
    public partial class MySQLConnection
    {
        /// <summary>The database type of every MySQL-family session (the hub providers' too): SQL registered for "MySQL" serves them.</summary>
        public override string DbType { get { return "MySQL"; } }
    }
}
