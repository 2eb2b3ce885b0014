// Stand-in for ActiproSoftware SyntaxEditor (not served): languages found by key.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxLanguageCollection
    {
        public bool Contains(string key)
        {
            return this[key] != null;
        }

        public SyntaxLanguage this[string key]
        {
            get
            {
                foreach (SyntaxLanguage language in this)
                    if (language.Key == key)
                        return language;
                return null;
            }
        }
    }
}
