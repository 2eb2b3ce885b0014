// Own code: the SQL languages the compare tool's editors colour by.
namespace DorleRia.General.UI
{
    public class SyntaxLanguageCollectionAdv : BaseSyntaxLanguageCollection
    {
    }
}
