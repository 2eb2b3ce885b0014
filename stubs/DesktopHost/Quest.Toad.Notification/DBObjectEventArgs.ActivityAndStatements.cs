// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Notification
{
    public partial class DBObjectEventArgs
    {
        public ObjectActivity Activity { get; set; }
        public string CreateStatement { get; set; }
        public string AlterStatement { get; set; }
        public object Data { get; set; }
    }
}
