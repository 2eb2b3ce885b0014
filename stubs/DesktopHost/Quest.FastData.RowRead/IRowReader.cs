// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>Reads the rows of a result set as value arrays (null after the last row).</summary>
    public partial interface IRowReader : IDisposable
    {
        object[] ReadRow();
        object[] ReadRowExceptionHandled(Func<Exception, IRowReaderColumn, bool> exceptionHandler);
    }
}
