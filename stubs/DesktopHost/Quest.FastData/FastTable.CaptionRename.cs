// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>Gives a column the caption the grid shows.</summary>
        public void RenameCaption(string columnName, string caption) { FastUtil.RenameCaption(this, columnName, caption); }
    }
}
