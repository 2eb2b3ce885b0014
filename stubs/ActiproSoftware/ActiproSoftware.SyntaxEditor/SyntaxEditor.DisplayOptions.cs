// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxEditor
    {
        /// <summary>An editor keeps its own document over its text: a document given to it hands over its text and language.</summary>
        private Document AdoptDocument(Document given)
        {
            if (given != null && given.IsOver(this)) return given;
            var own = _document ?? new Document(this);
            if (given != null)
            {
                if (!string.IsNullOrEmpty(given.Text)) Text = given.Text;
                own.Language = given.Language;
                own.LineModificationMarkingEnabled = given.LineModificationMarkingEnabled;
            }
            return own;
        }

        public SyntaxEditorSplitType SplitType { get; set; }
        public ScrollBarType ScrollBarType
        {
            get { return ScrollBars == System.Windows.Forms.ScrollBars.None ? ScrollBarType.None : ScrollBarType.Both; }
            set { ScrollBars = value == ScrollBarType.None ? System.Windows.Forms.ScrollBars.None : value == ScrollBarType.Horizontal ? System.Windows.Forms.ScrollBars.Horizontal : value == ScrollBarType.Vertical ? System.Windows.Forms.ScrollBars.Vertical : System.Windows.Forms.ScrollBars.Both; }
        }
        public bool ContentDividersVisible { get; set; }
        public bool IndentationGuidesVisible { get; set; }
        public bool IndicatorMarginVisible { get; set; }
        public int IndicatorMarginWidth { get; set; }
        /// <summary>Raised after the document's text changed.</summary>
        public event DocumentModificationEventHandler DocumentTextChanged
        {
            add { Document.TextChanged += value; }
            remove { Document.TextChanged -= value; }
        }
    }
}
