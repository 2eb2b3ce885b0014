// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Gui
{
    /// <summary>Told when the active document group of the main window changes.</summary>
    public partial interface IDocumentGroupEventSink
    {
        void GroupChanged(object sender, DocumentGroupChangedEventArgs args);
    }
}
