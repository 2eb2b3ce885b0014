// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Notification;

namespace Quest.Toad.Doe
{
    /// <summary>What an editor did to an object (sent to the browser when its script ran).</summary>
    public partial class NotificationInfo
    {
        public NotificationInfo(ObjectActivity activity, ITrl trl) { Activity = activity; Trl = trl; }
        public ObjectActivity Activity { get; private set; }
        public ITrl Trl { get; set; }
    }
}
