// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastColumn
    {
        /// <summary>Whether the column's values may not be edited in the grid.</summary>
        public bool ReadOnly { get; set; }
    }
}
