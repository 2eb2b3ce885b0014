// Stand-in for ActiproSoftware SyntaxEditor (not served): the language of plain text.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxLanguage
    {
        private static readonly SyntaxLanguage s_plainText = new SyntaxLanguage("PlainText", false);

        public static SyntaxLanguage PlainText { get { return s_plainText; } }
    }
}
