// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    /// <summary>The kind of a line written to the output window.</summary>
    public enum OutputType { Info, InfoInternal, Warning, Error }
}
