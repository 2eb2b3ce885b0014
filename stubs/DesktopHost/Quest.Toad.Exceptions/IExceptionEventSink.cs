// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Exceptions
{
    /// <summary>Rewrites or handles errors before the user sees them.</summary>
    public partial interface IExceptionEventSink
    {
        void HandleException(object sender, ExceptionEventArgs args);
    }
}
