// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.ActionManagement
{
    public partial class UIActionEntry
    {
        /// <summary>The node a command was invoked on (the first selected one), or null.</summary>
        public static ITrl GetContextTrl(UIActionEntry entry)
        {
            if (entry == null || entry.UIInvocationPoint == null) return null;
            ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
            return trls != null && trls.Length > 0 ? trls[0] : null;
        }
    }
}
