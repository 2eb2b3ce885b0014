// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Help
{
    /// <summary>The application's help: no help files are installed here, so a topic is only traced.</summary>
    public static partial class HelpSystem
    {
        public static void ShowTopic(string topic)
        {
            System.Diagnostics.Trace.WriteLine("Help topic: " + topic);
        }
    }
}
