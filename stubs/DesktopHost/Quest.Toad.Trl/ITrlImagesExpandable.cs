// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node with its own images for the collapsed state and a state image.</summary>
    public interface ITrlImagesExpandable
    {
        int StateImageIndex { get; }
        int CollapsedImageIndex { get; }
    }
}
