// Stand-in for the desktop host's document-form interface: the members the workflow engine calls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.FastData;

namespace Quest.Toad.Gui.Module
{
    public partial interface IDocumentForm
    {
        string FileName { get; set; }
        FastTable Data { get; }
        Control Parent { get; set; }
        bool IsLoaded { get; }
        bool IsModified { get; set; }
        string CustomTabCaption { get; set; }
        event EventHandler Load;
        event EventHandler Activated;
        event EventHandler Closed;
        event CancelEventHandler Closing;
        event EventHandler ClosingCanceled;
        void DoFileOpen(string file);
        void DoFileSaveAs(string file, bool addToRecent);
        void CloseForce();
    }
}
