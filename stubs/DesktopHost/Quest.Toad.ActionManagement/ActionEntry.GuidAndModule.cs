// Stand-in for the desktop host's actions: the id of an action's tool window and the module that registered it.
using System;
using Quest.Toad.Plugin;

namespace Quest.Toad.ActionManagement
{
    public partial class ActionEntry
    {
        public Guid Guid { get; set; }

        public PluginModule Module { get; set; }
    }
}
