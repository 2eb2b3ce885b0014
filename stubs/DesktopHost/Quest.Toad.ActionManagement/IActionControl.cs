// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    /// <summary>A toolbar item that an action puts up and keeps up to date.</summary>
    public partial interface IActionControl
    {
    }
}
