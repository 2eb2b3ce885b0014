// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Processing
{
    /// <summary>Shows the wait cursor while it is alive (using (new Busy()) {...}).</summary>
    public sealed partial class Busy : IDisposable
    {
        private readonly Cursor _previous;
        public Busy() { _previous = Cursor.Current; Cursor.Current = Cursors.WaitCursor; }
        public void Dispose() { Cursor.Current = _previous ?? Cursors.Default; }
    }
}
