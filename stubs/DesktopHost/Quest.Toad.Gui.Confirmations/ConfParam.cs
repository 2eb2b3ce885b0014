// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>One setting of a confirmation dialog (buttons, icon, caption, extra content).</summary>
    public abstract class ConfParam
    {
    }
}
