// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Module
{
    public partial interface IDocumentForm
    {
        /// <summary>The document's name.</summary>
        string Name { get; }
    }
}
