// Stand-in for ActiproSoftware SyntaxEditor (not served): the line kinds for underline and strike-out.
namespace ActiproSoftware.SyntaxEditor
{
    public enum HighlightingStyleLineStyle
    {
        None,
        Solid,
        Dot,
        Dash,
        Wave
    }
}
