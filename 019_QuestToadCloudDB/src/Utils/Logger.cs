// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.CloudDB.Utils
{
    /// <summary>Debug trace of the hub client, written to the host's debug log.</summary>
    public static class Logger
    {
        private const string Module = "CloudDB";

        public static void DebugStart(string method, string message) { DebugLogging.Debug(Module, "Start {0} {1}", method, message); }
        public static void DebugEnd(string method, string message) { DebugLogging.Debug(Module, "End {0} {1}", method, message); }
        /// <summary>Notes in the debug log the connection the traced work runs on.</summary>
        public static void StartTrace(IConnection connection) { DebugLogging.Debug(Module, "Trace on {0}", connection == null ? "(none)" : connection.ToString()); }
    }
}
