// Stand-in for ActiproSoftware SyntaxEditor (not served): how an editor's view can be split.
namespace ActiproSoftware.SyntaxEditor
{
    public enum SyntaxEditorSplitType { None, DualHorizontal, DualVertical, Four }
}
