// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastRow
    {
        /// <summary>Whether the value at the index is null.</summary>
        public bool IsNull(int index) { object v = this[index]; return v == null || v is System.DBNull; }
    }
}
