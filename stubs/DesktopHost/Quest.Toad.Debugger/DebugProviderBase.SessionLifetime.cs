// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public abstract partial class DebugProviderBase
    {
        /// <summary>The thread that inspects the session (the one the provider is made and initialized on).</summary>
        protected System.Threading.Thread inspectingThread = System.Threading.Thread.CurrentThread;

        /// <summary>Frees the session's resources; disposing is true when called from Dispose().</summary>
        protected virtual void Dispose(bool disposing) { }

        /// <summary>Starts the server-side session manager and gives its host and port (none by default).</summary>
        protected virtual string StartDebugSessionMgr() { return string.Empty; }
    }
}
