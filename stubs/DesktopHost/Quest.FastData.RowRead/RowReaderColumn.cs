// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>Reads one column of the current row of a provider's reader.</summary>
    public abstract partial class RowReaderColumn<TReader> : IRowReaderColumn
        where TReader : IDataReader
    {
        protected RowReaderColumn(int columnIndex, string columnName, TReader reader)
        {
            ColumnIndex = columnIndex;
            ColumnName = columnName;
            Reader = reader;
        }

        public int ColumnIndex { get; }

        public string ColumnName { get; }

        protected TReader Reader { get; }

        /// <summary>Whether a database NULL is checked before the value is read.</summary>
        public virtual bool NullSensetive => false;

        public abstract object GetValue();
    }
}
