// Stand-in for the desktop host's document window: the IDocumentForm members (a window's own events stand for the document's).
using System;
using Quest.FastData;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.Gui
{
    public partial class DocumentForm : IDocumentForm
    {
        /// <summary>The result the document shows (editors and grids give theirs).</summary>
        public virtual FastTable Data { get { return null; } }

        public bool IsLoaded { get { return Created; } }

        public virtual bool IsModified { get; set; }

        public string CustomTabCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        public event EventHandler ClosingCanceled;

        protected void OnClosingCanceled()
        {
            EventHandler handler = ClosingCanceled;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void DoFileSaveAs(string file, bool addToRecent)
        {
            DoFileSaveAs(file);
            FileName = file;
        }

        /// <summary>Closes without asking to save.</summary>
        public void CloseForce()
        {
            IsModified = false;
            Close();
        }
    }
}
