// Stand-in for the desktop host's drag-and-drop contract: an item that can be dragged within its list.
namespace Quest.Toad.Interfaces
{
    public interface IDraggable
    {
        bool IsDragEnabled { get; }
        void RefreshEditMode();
        bool IsSibling(object sibling);
    }
}
