// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.QueryBuilder
{
    /// <summary>A table a query reads: its object and alias.</summary>
    public partial class TableName
    {
        public string Alias { get; set; }
        public ITrl Trl { get; set; }
    }
}
