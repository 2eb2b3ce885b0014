// Stand-in for ActiproSoftware SyntaxEditor (not served): a language that can be merged with others.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class MergableSyntaxLanguage : SyntaxLanguage
    {
        public MergableSyntaxLanguage() { }
        public MergableSyntaxLanguage(string key, bool secure) : base(key, secure) { }
    }
}
