// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxEditor
    {
        private Caret _caret;

        /// <summary>The insertion point.</summary>
        public Caret Caret { get { return _caret ?? (_caret = new Caret(this)); } }

        /// <summary>Stops redrawing during a bulk change.</summary>
        public void SuspendPainting() { SuspendLayout(); }
        public void ResumePainting() { ResumeLayout(); Invalidate(); }
    }
}
