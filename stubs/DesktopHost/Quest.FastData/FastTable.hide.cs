// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>Hides a column from the grid.</summary>
        public void HideColumn(string columnName) { FastUtil.HideColumn(this, columnName); }
    }
}
