// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public static partial class FastUtil
    {
        /// <summary>Sets the caption grids show for a column of the table (if it has the column).</summary>
        public static void RenameCaption(FastTable table, string columnName, string caption)
        {
            FastColumn column = table == null ? null : table.Columns[columnName];
            if (column != null) column.Caption = caption;
        }
    }
}
