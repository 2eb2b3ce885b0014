// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>The editor's insertion point.</summary>
    public partial class Caret
    {
        private readonly System.Windows.Forms.TextBoxBase _box;
        internal Caret(System.Windows.Forms.TextBoxBase box) { _box = box; }

        public int Offset
        {
            get { return _box.SelectionStart; }
            set { _box.SelectionStart = System.Math.Max(0, System.Math.Min(value, _box.TextLength)); _box.SelectionLength = 0; }
        }
    }
}
