// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Analyst
{
    public static partial class AnalystActionManager
    {
        /// <summary>Opens a tutorial (a toad:// link) when the program has one; none are installed here.</summary>
        public static void OpenTutorial(string link, string topic)
        {
            Quest.Toad.SupportBundle.DebugLogging.Debug("Analyst", "Tutorial {0} {1} is not installed.", link, topic);
        }
    }
}
