// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData.RowRead.Columns
{
    public abstract partial class RowReaderColumnWrapper
    {
        public int ColumnIndex { get { return BaseColumn.ColumnIndex; } }
        public string ColumnName { get { return BaseColumn.ColumnName; } }
    }
}
