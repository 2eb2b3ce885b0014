// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
namespace Quest.Toad.Trl
{
    /// <summary>A node moved from one location to another (NewLocation null: the node is gone).</summary>
    public class RenamedTrlArgs : EventArgs
    {
        public RenamedTrlArgs(string oldLocation, string newLocation)
        {
            OldLocation = oldLocation;
            NewLocation = newLocation;
        }
        public string OldLocation { get; private set; }
        public string NewLocation { get; private set; }
    }
}
