// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public partial class GlobalImageListManager
    {
        /// <summary>Gives a control the shared image list.</summary>
        public void SetGlobalImages(object control) { SetGlobalImages(control, null); }
    }
}
