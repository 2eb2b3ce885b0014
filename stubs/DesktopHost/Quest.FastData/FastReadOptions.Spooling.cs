// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastReadOptions
    {
        /// <summary>Whether rows are spooled to disk while read (kept in memory here).</summary>
        public bool SpoolResults { get; set; }
    }
}
