// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Trl
{
    /// <summary>Arguments of a source preparation run: the id the run is kept under.</summary>
    public partial class TrlAsynchronousEventArgs : EventArgs
    {
        public TrlAsynchronousEventArgs(Guid id) { Id = id; }
        public Guid Id { get; private set; }
    }
}
