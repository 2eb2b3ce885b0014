// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorControl
    {
        /// <summary>Indexes of the editor's command images in the global image list.</summary>
        public enum ImageIndices
        {
            Document = 278
        }
    }
}
