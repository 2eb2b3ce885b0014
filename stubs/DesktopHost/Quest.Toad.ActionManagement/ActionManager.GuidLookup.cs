// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ActionManagement
{
    public static partial class ActionManager
    {
        /// <summary>The registered action with the Guid, or null.</summary>
        public static ActionEntry GetActionByGuid(Guid guid)
        {
            lock (actions)
            {
                foreach (ActionEntry entry in actions.Values)
                    if (entry.Guid == guid)
                        return entry;
            }
            return null;
        }
    }
}
