// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Help
{
    public static partial class HelpSystem
    {
        /// <summary>A topic of the application's help (or of a plug-in's help file when one is named); only traced here.</summary>
        public static void ShowTopic(string topic, bool showIndexOnError) { ShowTopic(topic); }
        public static void ShowTopic(string topic, string helpFile, bool showIndexOnError) { ShowTopic(string.IsNullOrEmpty(helpFile) ? topic : helpFile + "::" + topic); }
    }
}
