// Stand-in for the desktop host's editable documents: one that opens files.
namespace Quest.Toad.Gui
{
    public interface IEditControlOpen
    {
        void DoFileOpen(string file);
    }
}
