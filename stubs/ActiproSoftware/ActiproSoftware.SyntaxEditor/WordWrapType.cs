// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>How lines wrap: none, at characters, at tokens, or at words (any wrap turns the text box's wrapping on).</summary>
    public partial struct WordWrapType
    {
        private readonly int kind;
        private WordWrapType(int kind) { this.kind = kind; }
        public static readonly WordWrapType None = new WordWrapType(0);
        public static readonly WordWrapType Character = new WordWrapType(1);
        public static readonly WordWrapType Token = new WordWrapType(2);
        public static readonly WordWrapType Word = new WordWrapType(3);
        public static implicit operator bool(WordWrapType t) { return t.kind != 0; }
    }
}
