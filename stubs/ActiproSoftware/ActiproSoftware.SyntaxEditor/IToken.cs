// Stand-in for ActiproSoftware SyntaxEditor (not served): a token of a document.
namespace ActiproSoftware.SyntaxEditor
{
    public partial interface IToken
    {
        int StartOffset { get; }
        int Length { get; }
        bool IsWhitespace { get; }
        bool IsDocumentEnd { get; }
    }
}
