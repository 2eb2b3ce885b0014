// Stand-in for the desktop host's document-form interface (an editor/viewer window in the main window).
namespace Quest.Toad.Gui.Module
{
    public partial interface IDocumentForm
    {
    }
}
