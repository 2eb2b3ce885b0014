// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node shown in the browser's detail pane; the extended form reuses the control shown before.</summary>
    public partial interface ITrlShowExtended : ITrlShow
    {
    }
}
