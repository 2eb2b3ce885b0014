// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraBars;
using Quest.Toad.Db;

namespace Quest.Toad.ActionManagement
{
    /// <summary>Renders commands as menu items.</summary>
    public static partial class ActionsRenderer
    {
        /// <summary>The connection a command's click is for.</summary>
        public static IConnection ResolveConnection(ItemClickEventArgs e)
        {
            var entry = UIActionEntry.GetUIActionEntry(e == null ? null : e.Item);
            return entry == null || entry.UIInvocationPoint == null ? Quest.Toad.Util.Global.CurrentConnection : entry.UIInvocationPoint.GetConnection().Connection;
        }
    }
}
