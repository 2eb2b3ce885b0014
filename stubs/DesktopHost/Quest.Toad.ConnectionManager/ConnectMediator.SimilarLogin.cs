// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator
    {
        /// <summary>When this connection was last opened.</summary>
        public DateTime LastConnectionDate { get; set; }

        /// <summary>Whether the other options name the same login (the connection list keeps one of them).</summary>
        public virtual bool IsSimilar(ConnectMediator mediator)
        {
            return IsEqual(mediator);
        }
    }
}
