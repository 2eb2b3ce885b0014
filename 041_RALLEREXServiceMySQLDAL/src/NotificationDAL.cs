/*
 * Reads and writes notification rows. The existence and listing queries run SQL against
 * hub_get_notifications through DBHelper, while acknowledging and creating notifications call
 * stored procedures. Each method builds its own parameter dictionary, so the methods share no
 * state and can be called in any order. Before returning, the listing methods rewrite each row's
 * Timestamp and Acknowledged strings as UTC text in the form yyyy-MM-ddTHH:mm:ssZ.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Notification;
using RALLEREXService.Common.Enums;
using RALLEREXService.Common.Helper;
using RALLEREXService.IDAL;
using RALLEREXService.DBConnector;
using RALLEREXService.DBEntity;
using System.Linq;
using DBEntity;

namespace RALLEREXService.MySQLDAL
{
    public class NotificationDAL : BaseDAL, INotificationDAL
    {
        /// <summary>
        /// Returns true when a notification with this ID is addressed to userName. When userName is
        /// 'root' the recipient test always passes, so any existing ID matches: ID 5 sent to 'bob'
        /// is found for 'bob' and for 'root', but not for 'alice'.
        /// </summary>
        public bool NotificationExists(string ID, string userName)
        {
            string sql = "SELECT EXISTS (SELECT notification_id FROM hub_get_notifications  where notification_id = @id and (notification_recipient = @userName or 'root' = @userName))";
            var dict = new Dictionary<string, object>();
            dict.Add("@id", ID);
            dict.Add("@userName", userName);
            return DBHelper.ExecuteScalar<bool>(sql, dict);
        }

        public void AcknowledgeNotification(string ID)
        {
            var paramDict = new Dictionary<string, object>();
            // Stored-procedure parameter names have no '@' prefix, unlike the parameters of the ad
            // hoc queries in this class.
            paramDict.Add("id", ID);
            DBHelper.CallStoredProcedure("hub_notification_acknowledge", paramDict);
        }

        public void CreateNotificationForRoles(string eventType, string data, string recipient, string sender)
        {
            var paramDict = new Dictionary<string, object>();
            paramDict.Add("event", eventType);
            paramDict.Add("json", data);
            // The role name is uppercased first, so 'admin' and 'Admin' address the same role; a
            // null recipient throws here before the procedure runs.
            paramDict.Add("role", recipient.ToUpper());
            paramDict.Add("sender", sender);
            DBHelper.CallStoredProcedure("hub_notification_create_for_role", paramDict);
        }

        public void CreateNotificationForUser(List<string> recipientsList, string eventType, string data, string sender)
        {
            // Makes one stored-procedure call per list entry: an empty list creates nothing, and a
            // repeated name creates a repeated notification. id is always passed as null.
            foreach (var item in recipientsList)
            {
                var paramDict = new Dictionary<string, object>();
                paramDict.Add("id", null);
                paramDict.Add("event", eventType);
                paramDict.Add("json", data);
                paramDict.Add("recipient", item);
                paramDict.Add("sender", sender);
                DBHelper.CallStoredProcedure("hub_notification_create", paramDict);
            }
        }

        public List<NotificationEntity> GetNotifications(bool acknowledged, string recipient)
        {
            var filter = new List<string>();
            var dict = new Dictionary<string, object>();
            // The acknowledgement filter is always added, so the WHERE block below is always
            // emitted. A null or blank recipient drops the recipient filter, so rows for every
            // recipient are listed.
            if (acknowledged) filter.Add("notification_acknowledged is not null");
            else filter.Add("notification_acknowledged is null");
            if (!string.IsNullOrWhiteSpace(recipient))
            {
                filter.Add("notification_recipient = @recipient");
                dict.Add("@recipient", recipient);
            }
            StringBuilder where = new StringBuilder();
            if (filter.Count > 0)
            {
                where.Append(" WHERE ");
                foreach (var item in filter)
                {
                    where.Append(item).Append(" AND ");
                }
                where.Remove(where.Length - 5, 5);
            }

            string sql = $@"SELECT notification_id as id,
                                notification_time as timestamp,
                                notification_event as EventType,
                                notification_sender as sender,
                                notification_data as data,
                                notification_acknowledged as Acknowledged,
                                notification_recipient as Recipient FROM hub_get_notifications o {where.ToString()} order by notification_time desc";
            var notifications = DBHelper.Query<NotificationEntity>(sql, dict);
            foreach (var item in notifications)
            {
                // DateTime.Parse gives an unspecified kind for text without an offset, and
                // ToUniversalTime treats that as local time. A null or empty Acknowledged stays
                // null.
                item.Timestamp = DateTime.Parse(item.Timestamp).ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
                item.Acknowledged = string.IsNullOrEmpty(item.Acknowledged) ? null : DateTime.Parse(item.Acknowledged).ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
            }
            return notifications;
        }

        public List<NotificationEntity> GetRolesNotification(int days)
        {
            // The window is given in hours and spliced in as an integer, so days=7 gives INTERVAL
            // 168 HOUR. Only ROLE rows newer than that are returned, grouped by recipient with the
            // newest first.
            int hourToDays = 24 * days;
            string sql = $@"SELECT notification_id as id,
                                notification_time as timestamp,
                                notification_event as EventType,
                                notification_sender as sender,
                                notification_data as data,
                                notification_acknowledged as Acknowledged,
                                notification_recipient as Recipient FROM hub_get_notifications  WHERE notification_time > DATE_SUB(NOW(), INTERVAL {hourToDays} HOUR)  and recipient_type='ROLE' ORDER BY notification_recipient, notification_time desc";

            var notifications = DBHelper.Query<NotificationEntity>(sql);
            foreach (var item in notifications)
            {
                // Timestamp goes through the ToDate/ToUTCString extensions here, rather than the
                // DateTime.Parse formatting used for Acknowledged.
                item.Timestamp = item.Timestamp.ToDate(true).ToUTCString();
                item.Acknowledged = string.IsNullOrEmpty(item.Acknowledged) ? null : DateTime.Parse(item.Acknowledged).ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
            }
            return notifications;
        }

        public List<NotificationEntity> GetUsersNotification()
        {
            // Uses a fixed 24-hour window over USER rows. The id and notification_acknowledged
            // columns aren't selected, so this query does not read those values.
            string sql = @"SELECT notification_recipient as Recipient, notification_time as Timestamp, notification_event as EventType, notification_sender as Sender, notification_data as Data  FROM hub_get_notifications  WHERE notification_time > DATE_SUB(NOW(), INTERVAL 24 HOUR)  and recipient_type='USER' ORDER BY notification_recipient, notification_time desc";

            var notifications = DBHelper.Query<NotificationEntity>(sql);
            foreach (var item in notifications)
            {
                item.Timestamp = DateTime.Parse(item.Timestamp).ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
                item.Acknowledged = string.IsNullOrEmpty(item.Acknowledged) ? null : DateTime.Parse(item.Acknowledged).ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
            }
            return notifications;
        }
    }
}
