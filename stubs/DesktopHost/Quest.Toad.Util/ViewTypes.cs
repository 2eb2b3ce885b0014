// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>The kinds of views the host makes for a node.</summary>
    public enum ViewTypes { TrlShow }
}
