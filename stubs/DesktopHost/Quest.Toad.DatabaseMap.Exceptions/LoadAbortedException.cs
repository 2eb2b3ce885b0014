// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.DatabaseMap.Exceptions
{
    /// <summary>Thrown when the user stops the loading of a map.</summary>
    public class LoadAbortedException : Exception
    {
        public LoadAbortedException(string message) : base(message) { }
    }
}
