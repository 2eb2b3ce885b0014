// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Processing
{
    public static partial class Lock
    {
        /// <summary>Tries to take the lock within the time (milliseconds); true when taken.</summary>
        public static bool Acquire(object syncObject, int millisecondsTimeout) { return System.Threading.Monitor.TryEnter(syncObject, millisecondsTimeout); }
    }
}
