// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>The wanted name and type of a column read into a FastTable.</summary>
    public partial interface IRowReaderColumnDefinition
    {
        string Name { get; }
        Type DataType { get; }
    }
}
