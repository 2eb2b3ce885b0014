// Stand-in for ActiproSoftware SyntaxEditor (not served): a pattern language that also folds blocks of text.
namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public partial class DynamicOutliningSyntaxLanguage : DynamicSyntaxLanguage
    {
        public DynamicOutliningSyntaxLanguage() { }
        public DynamicOutliningSyntaxLanguage(string key, bool secure) : base(key, secure) { }

        public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction) { }
    }
}
