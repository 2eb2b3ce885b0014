// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial interface IRowReaderColumn
    {
        /// <summary>The column's index in the result set.</summary>
        int ColumnIndex { get; }
        string ColumnName { get; }
    }
}
