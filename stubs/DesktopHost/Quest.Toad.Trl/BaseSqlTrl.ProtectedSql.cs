// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;
namespace Quest.Toad.Trl
{
    public partial class BaseSqlTrl
    {
        /// <summary>The node's query (the same as Sql; derived nodes set it under this name).</summary>
        protected Sql sql { get { return Sql; } set { Sql = value; } }
    }
}
