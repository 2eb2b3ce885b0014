// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.FastData.RowRead
{
    /// <summary>A row reader that lets ExceptionHandler decide, column by column, whether a read error is passed over.</summary>
    public abstract partial class ExceptionHandlingBaseWrapperRowReader : BaseWrapperRowReader
    {
        protected ExceptionHandlingBaseWrapperRowReader(IRowReader baseRowReader) : base(baseRowReader) { }

        /// <summary>True when the error is handled (the column's value is left empty).</summary>
        protected virtual bool ExceptionHandler(Exception exception, IRowReaderColumn column) { return false; }

        public override object[] ReadRow()
        {
            return BaseRowReader.ReadRowExceptionHandled(ExceptionHandler);
        }
    }
}
