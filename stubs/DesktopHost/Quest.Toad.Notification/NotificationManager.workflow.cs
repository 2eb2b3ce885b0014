// Stand-in for the desktop host's notifications: the shorter object-alert overloads.
using System.Xml;
using Quest.Toad.Trl;

namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        public static void DBObjectAlert(object sender, ITrl trl, ObjectActivity activity)
        {
            DBObjectAlert(sender, trl, activity, null, null, null);
        }

        public static void DBObjectAlert(object sender, ITrl trl, ObjectActivity activity, XmlElement data)
        {
            DBObjectAlert(sender, trl, activity, null, null, data);
        }

        public static void DBObjectAlert(object sender, ITrl trl, ObjectActivity activity, string createStatement, string alterStatement)
        {
            DBObjectAlert(sender, trl, activity, createStatement, alterStatement, null);
        }
    }
}
