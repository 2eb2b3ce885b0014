// Stand-in for the desktop application host framework (not in the repository): output with an image, as the schema-compare engine sends it.
using System.Drawing;

namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        public static void SendOutput(object sender, Image image, OutputCategory category, string message)
        {
            SendOutput(sender, new OutputEventArgs.OutputCategory(category == null ? null : category.Name, sender, null), message);
        }
    }
}
