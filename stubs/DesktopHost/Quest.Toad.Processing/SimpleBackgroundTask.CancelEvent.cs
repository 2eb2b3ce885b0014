// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Processing
{
    public partial class SimpleBackgroundTask
    {
        /// <summary>Raised when the user cancels the task (Cancel).</summary>
        public event EventHandler CancelInvoked;
    }
}
