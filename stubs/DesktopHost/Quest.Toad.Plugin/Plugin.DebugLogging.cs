// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        /// <summary>The host's debug log as plug-ins reach it through Plugin.</summary>
        public static class DebugLogging
        {
            public static void Debug(string module, string format, params object[] args) => Quest.Toad.SupportBundle.DebugLogging.Debug(module, format, args);
            public static void Info(string module, string format, params object[] args) => Quest.Toad.SupportBundle.DebugLogging.Info(module, format, args);
            public static void Warning(string module, string format, params object[] args) => Quest.Toad.SupportBundle.DebugLogging.Warning(module, format, args);
            public static void Error(string module, string format, params object[] args) => Quest.Toad.SupportBundle.DebugLogging.Error(module, format, args);
        }
    }
}
