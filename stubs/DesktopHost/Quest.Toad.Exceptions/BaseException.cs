// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Exceptions
{
    /// <summary>An error of the application itself.</summary>
    [Serializable]
    public partial class BaseException : Exception
    {
        public BaseException(string message) : base(message) { }
        public BaseException(string message, Exception innerException) : base(message, innerException) { }
    }
}
