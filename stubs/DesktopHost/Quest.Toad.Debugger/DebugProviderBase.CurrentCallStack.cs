// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public abstract partial class DebugProviderBase
    {
        /// <summary>The call stack of the stopped run.</summary>
        protected CallStack GetCurrentCallStack() { return GetCurrenCallStackImplementation(); }
    }
}
