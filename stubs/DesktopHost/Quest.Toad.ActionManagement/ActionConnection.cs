// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.ActionManagement
{
    /// <summary>The connection a command was invoked on (a plain holder).</summary>
    public partial class ActionConnection : IActionConnection
    {
        public ActionConnection(IConnection connection) { Connection = connection; }
        public IConnection Connection { get; private set; }
    }
}
