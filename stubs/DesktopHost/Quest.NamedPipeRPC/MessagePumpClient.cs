// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Diagnostics;
using System.Reflection;

namespace Quest.NamedPipeRPC
{
    /// <summary>
    /// Passes calls to a helper process. The helper (a 64-bit twin of the host) is not here, and this
    /// process already runs 64-bit, so each call runs in this process on the caller's thread.
    /// </summary>
    public abstract class MessagePumpClient
    {
        protected MessagePumpClient(string executable, MessagePumpTransport transport, bool enableLogging)
        {
            Executable = executable;
            Transport = transport;
            EnableLogging = enableLogging;
        }

        public string Executable { get; }

        public MessagePumpTransport Transport { get; }

        public bool EnableLogging { get; }

        /// <summary>How the helper would be started; kept for callers that override it.</summary>
        protected virtual ProcessStartInfo CreateProcessStart(string executable, string namedPipeName)
        {
            return new ProcessStartInfo(executable, namedPipeName) { UseShellExecute = false };
        }

        /// <summary>Runs the call and returns its result; an exception of the call is rethrown as is.</summary>
        public object Invoke(Delegate method, object[] args = null)
        {
            try
            {
                return method.DynamicInvoke(args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw ex.InnerException;
            }
        }
    }
}
