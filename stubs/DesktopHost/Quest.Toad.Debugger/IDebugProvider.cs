// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    /// <summary>Runs stored programs under a debugger.</summary>
    public partial interface IDebugProvider
    {
    }
}
