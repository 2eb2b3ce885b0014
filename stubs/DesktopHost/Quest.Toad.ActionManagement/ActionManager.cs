// Stand-in for the desktop host's action registry: named actions (menu and toolbar commands) that plug-ins register and invoke.
using System.Collections.Generic;

namespace Quest.Toad.ActionManagement
{
    public static partial class ActionManager
    {
        private static readonly Dictionary<string, ActionEntry> actions = new Dictionary<string, ActionEntry>();

        public static void Register(ActionEntry entry)
        {
            lock (actions)
                actions[entry.Name] = entry;
        }

        /// <summary>The action with the name, or null when no plug-in registered it.</summary>
        public static ActionEntry GetActionByName(string name)
        {
            lock (actions)
            {
                ActionEntry entry;
                return actions.TryGetValue(name, out entry) ? entry : null;
            }
        }
    }
}
