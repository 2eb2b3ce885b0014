// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        /// <summary>An output message for one group of the output window (the stand-in keeps one output list for all groups).</summary>
        public static void SendOutput(object sender, OutputGroup group, OutputEventArgs.OutputCategory category, string message) { SendOutput(sender, category, message); }
    }
}
