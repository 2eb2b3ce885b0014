// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>A node that has a data type (a column).</summary>
    public partial interface ITrlDatatype
    {
        /// <summary>The type name of the column (e.g. "VARCHAR").</summary>
        string Datatype { get; }
    }
}
