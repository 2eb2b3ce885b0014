// Stand-in for ActiproSoftware SyntaxEditor (not served): a list of languages.
using System.Collections.ObjectModel;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class SyntaxLanguageCollection : Collection<SyntaxLanguage>
    {
    }
}
