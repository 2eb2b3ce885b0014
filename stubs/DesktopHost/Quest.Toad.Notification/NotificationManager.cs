// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Notification
{
    /// <summary>Tells the rest of the application that an editor created, changed or dropped an object.</summary>
    public static partial class NotificationManager
    {
        public static event EventHandler<DBObjectEventArgs> ObjectChanged;

        public static void DBObjectAlert(object sender, ITrl trl, ObjectActivity activity, string createStatement, string alterStatement, object data)
        {
            ObjectChanged?.Invoke(sender, new DBObjectEventArgs(trl) { Activity = activity, CreateStatement = createStatement, AlterStatement = alterStatement, Data = data });
        }
    }
}
