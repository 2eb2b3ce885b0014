// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Notification
{
    /// <summary>A database object was created, changed or dropped.</summary>
    public partial class DBObjectEventArgs : EventArgs
    {
        public DBObjectEventArgs(ITrl trl) { Trl = trl; }
        public ITrl Trl { get; private set; }
    }
}
