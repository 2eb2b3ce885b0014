// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Plugin
{
    /// <summary>The host's services for plug-ins; members are added in partial files by the parts that call them.</summary>
    public static partial class Plugin
    {
    }
}
