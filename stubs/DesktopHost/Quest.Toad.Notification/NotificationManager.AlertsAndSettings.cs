// Stand-in for the desktop host's notifications: the shorter object-alert overloads.
using System;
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

        /// <summary>Raised when the options are saved.</summary>
        public static event EventHandler SettingsChangedEvent;

        /// <summary>Raised when changed options are reverted.</summary>
        public static event EventHandler RevertSettingsEvent;

        public static void SettingsChanged(object sender)
        {
            SettingsChangedEvent?.Invoke(sender, EventArgs.Empty);
        }

        public static void RevertSettings(object sender)
        {
            RevertSettingsEvent?.Invoke(sender, EventArgs.Empty);
        }
    }
}
