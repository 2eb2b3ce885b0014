// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    public partial struct WordWrapType
    {
        /// <summary>Wrapping at words (the same as Word).</summary>
        public static readonly WordWrapType WordWrap = new WordWrapType(3);
    }
}
