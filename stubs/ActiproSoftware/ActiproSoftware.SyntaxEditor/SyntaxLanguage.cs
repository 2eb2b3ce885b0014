// Stand-in for ActiproSoftware SyntaxEditor (not served): a language an editor colours its text by.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxLanguage
    {
        public SyntaxLanguage() { }
        public SyntaxLanguage(string key, bool secure) { Key = key; }
        public string Key { get; set; }
    }
}
