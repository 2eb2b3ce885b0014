// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.FastData
{
    /// <summary>The rows of a row container (a table or a view), in order.</summary>
    public class BaseRowCollection<TContainer> : List<FastRow>
    {
    }
}
