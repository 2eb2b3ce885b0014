// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData.RowRead
{
    public partial interface IRowReaderColumnDefinition
    {
        /// <summary>The name of the column in the result set.</summary>
        string ColumnName { get; }
    }
}
