// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>Converts values read from a driver to the column types of a FastTable.</summary>
    public partial interface IFastConversion
    {
        object Convert(object value, Type type);
    }
}
