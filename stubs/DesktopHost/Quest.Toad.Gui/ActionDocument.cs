// Stand-in for the desktop host's documents opened by an action (a document page without a file).
namespace Quest.Toad.Gui
{
    public partial class ActionDocument : DocumentForm
    {
    }
}
