// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        /// <summary>Sends a line to the output window with the picture of the given image index.</summary>
        public static void SendOutput(object sender, int imageIndex, OutputEventArgs.OutputCategory category, string message)
        {
            SendOutput(sender, category, message);
        }
    }
}
