// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class Document
    {
        /// <summary>A document made on its own (a designer's), before an editor takes it.</summary>
        public Document() : this(new System.Windows.Forms.TextBox { Multiline = true }) { }
        internal bool IsOver(System.Windows.Forms.TextBoxBase box) { return ReferenceEquals(_box, box); }
        public SyntaxLanguage Language { get; set; }
        public bool LineModificationMarkingEnabled { get; set; }
    }
}
