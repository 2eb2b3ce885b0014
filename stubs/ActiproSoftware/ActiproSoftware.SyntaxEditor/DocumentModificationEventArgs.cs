// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>The document's text changed.</summary>
    public partial class DocumentModificationEventArgs : EventArgs
    {
        public DocumentModificationEventArgs(Document document) { Document = document; }

        public Document Document { get; }
    }
}
