// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Exceptions
{
    /// <summary>Thrown to stop an operation without reporting anything.</summary>
    [Serializable]
    public partial class IgnoredException : Exception
    {
        public IgnoredException() : base("Operation cancelled.") { }
        public IgnoredException(string message) : base(message) { }
    }
}
