// Stand-in for ActiproSoftware SyntaxEditor (not served): a language defined by patterns.
namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public partial class DynamicSyntaxLanguage : MergableSyntaxLanguage
    {
        public DynamicSyntaxLanguage() { }
        public DynamicSyntaxLanguage(string key, bool secure) : base(key, secure) { }
    }
}
