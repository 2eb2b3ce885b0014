// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    /// <summary>Helpers on result tables the browser shows.</summary>
    public static partial class FastUtil
    {
        /// <summary>Keeps the column in the table but hides it from the grids.</summary>
        public static void HideColumn(FastTable table, string columnName)
        {
            FastColumn column = table == null ? null : table.Columns[columnName];
            if (column != null) column.ExtendedProperties["Hidden"] = true;
        }

        public static bool IsHidden(FastColumn column)
        {
            object hidden;
            return column != null && column.ExtendedProperties.TryGetValue("Hidden", out hidden) && true.Equals(hidden);
        }
    }
}
