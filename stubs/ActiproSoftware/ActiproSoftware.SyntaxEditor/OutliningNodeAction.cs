// Stand-in for ActiproSoftware SyntaxEditor (not served): what a token does to the folding of text.
namespace ActiproSoftware.SyntaxEditor
{
    public enum OutliningNodeAction
    {
        None,
        Start,
        End
    }
}
