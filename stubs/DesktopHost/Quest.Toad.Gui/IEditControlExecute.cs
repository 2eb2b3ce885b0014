// Stand-in for the desktop host's documents: marks a document that runs its content (the host's Execute command is offered for it).
namespace Quest.Toad.Gui
{
    public interface IEditControlExecute
    {
    }
}
