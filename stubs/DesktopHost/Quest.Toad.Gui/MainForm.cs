// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    /// <summary>The application's main window as the editors' actions see it (the sender of their commands).</summary>
    public partial class MainForm : ToadMainForm
    {
    }
}
