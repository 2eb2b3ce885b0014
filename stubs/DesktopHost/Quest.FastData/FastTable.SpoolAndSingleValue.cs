// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>A table that may spool its rows (kept in memory here).</summary>
        public FastTable(bool spool) { }
        /// <summary>Adds one row of a single value.</summary>
        public FastRow AddRowAccepted(object value) { return AddRowAccepted(new[] { value }); }
    }
}
