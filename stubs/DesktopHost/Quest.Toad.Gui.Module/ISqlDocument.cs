// Stand-in for the desktop host's SQL documents: the database they run in.
namespace Quest.Toad.Gui.Module
{
    public interface ISqlDocument
    {
        string SelectedDatabase { get; }
    }
}
