// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        /// <summary>Reports an error of a plug-in (as the application reports errors).</summary>
        public static void Exception(object sender, System.Exception exception) { Quest.Toad.Notification.NotificationManager.Exception(sender, exception); }
    }
}
