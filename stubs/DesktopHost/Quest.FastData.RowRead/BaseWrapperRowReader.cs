// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>A row reader that hands on to another one.</summary>
    public abstract partial class BaseWrapperRowReader : IRowReader
    {
        protected BaseWrapperRowReader(IRowReader baseRowReader) { BaseRowReader = baseRowReader; }
        public IRowReader BaseRowReader { get; private set; }
        public virtual object[] ReadRow() { return BaseRowReader.ReadRow(); }
        public virtual object[] ReadRowExceptionHandled(Func<Exception, IRowReaderColumn, bool> exceptionHandler) { return BaseRowReader.ReadRowExceptionHandled(exceptionHandler); }
        public virtual void Dispose() { BaseRowReader.Dispose(); }
    }
}
