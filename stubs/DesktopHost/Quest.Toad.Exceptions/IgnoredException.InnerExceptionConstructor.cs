// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Exceptions
{
    public partial class IgnoredException
    {
        public IgnoredException(string message, Exception innerException) : base(message, innerException) { }
    }
}
