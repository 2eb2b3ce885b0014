// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        public static void SendOutput(object sender, OutputType type, OutputEventArgs.OutputCategory category, string message) { SendOutput(sender, category, message); }
        /// <summary>A line with an icon, its details and a link (shown as the message here).</summary>
        public static void SendOutput(object sender, System.Drawing.Image image, OutputEventArgs.OutputCategory category, string message, string details, object link, object tag) { SendOutput(sender, category, string.IsNullOrEmpty(details) ? message : message + System.Environment.NewLine + details); }
        /// <summary>Reports a change of a database object with the change's data.</summary>
        public static void DBObjectAlert(object sender, Quest.Toad.Trl.ITrl trl, ObjectActivity activity, object data) { DBObjectAlert(sender, trl, activity, data as System.Xml.XmlElement); }
    }
}
