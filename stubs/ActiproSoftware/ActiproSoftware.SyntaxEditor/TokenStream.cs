// Stand-in for ActiproSoftware SyntaxEditor (not served): the tokens of a document, read one by one.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class TokenStream
    {
    }
}
