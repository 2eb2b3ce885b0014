// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        /// <summary>Writes a message to the output window under a category (the image marks the entry).</summary>
        public static void SendOutput(object sender, System.Drawing.Image image, OutputEventArgs.OutputCategory category, string message)
        {
            SendOutput(sender, category, message);
        }
    }
}
