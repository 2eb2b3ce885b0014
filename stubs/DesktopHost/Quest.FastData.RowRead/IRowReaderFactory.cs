// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>Makes the row readers of a connection's result sets.</summary>
    public partial interface IRowReaderFactory
    {
        IRowReader CreateReader(object reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns);
    }
}
