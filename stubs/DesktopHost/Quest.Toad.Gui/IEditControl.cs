// Stand-in for the desktop host's editable documents.
namespace Quest.Toad.Gui
{
    public interface IEditControl
    {
        bool IsModified { get; }
    }
}
