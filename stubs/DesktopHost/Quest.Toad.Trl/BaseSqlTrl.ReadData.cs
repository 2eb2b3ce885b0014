// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class BaseSqlTrl
    {
        /// <summary>Makes sure the node's query has run (its rows are then in FastTable).</summary>
        public void ReadData() { object data = Data; }
    }
}
