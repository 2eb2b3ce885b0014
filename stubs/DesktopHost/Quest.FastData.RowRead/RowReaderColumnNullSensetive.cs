// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>A column reader that answers DBNull for a NULL without asking the typed getter.</summary>
    public abstract partial class RowReaderColumnNullSensetive<TReader> : RowReaderColumn<TReader>, IRowReaderColumn
        where TReader : IDataReader
    {
        protected RowReaderColumnNullSensetive(int columnIndex, string columnName, TReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override bool NullSensetive => true;

        object IRowReaderColumn.GetValue()
        {
            return Reader.IsDBNull(ColumnIndex) ? DBNull.Value : GetValue();
        }
    }
}
