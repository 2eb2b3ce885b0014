// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Db
{
    public partial interface IConnectMediator
    {
        /// <summary>Provider-specific settings saved with the connection, by name.</summary>
        Dictionary<string, string> ExtraParameters { get; }
    }
}
