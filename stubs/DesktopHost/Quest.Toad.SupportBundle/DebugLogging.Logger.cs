// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.SupportBundle
{
    public static partial class DebugLogging
    {
        public static void Info(string module, string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(module + " INFO: " + Format(format, args));
        }

        public static void Warning(string module, string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(module + " WARNING: " + Format(format, args));
        }
    }
}
