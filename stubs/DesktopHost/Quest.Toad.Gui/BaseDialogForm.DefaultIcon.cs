// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    public partial class BaseDialogForm
    {
        /// <summary>Whether the dialog shows the application's icon.</summary>
        public bool UseDefaultIcon { get; set; } = true;
    }
}
