// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public partial class GlobalImageListManager
    {
        /// <summary>Designer code brackets its settings; nothing to defer here.</summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
    }
}
