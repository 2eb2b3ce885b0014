// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Exceptions
{
    /// <summary>Writes an exception to the application's trace log.</summary>
    public static class ExceptionLogger
    {
        public static void WriteException(Exception exception)
        {
            if (exception != null)
                System.Diagnostics.Trace.TraceError(exception.ToString());
        }
    }
}
