// The hub client's own code, missing from the sources; written from its callers.
using Newtonsoft.Json.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>
    /// The user's hub notifications, as the NOTIFICATION nodes read them: the object's database and name (from the
    /// notification's data: database_name, object_name, object_type, display_name), then its display name, the
    /// notification id, the object type, the event, the sender, the time and whether the user manages the object.
    /// </summary>
    public class CloudNotificationListTrl : SqlTrl
    {
        private static readonly Sql sql = new Sql(typeof(CloudNotificationListTrl), "NotificationList", "Hub notifications",
            @"SELECT notification_id, notification_event, notification_sender, notification_time, notification_data
FROM hub_information_schema.hub_get_notifications WHERE notification_recipient = hub_information_schema.hub_caller() ORDER BY notification_time DESC", "MySQL", "5.0.0");

        public CloudNotificationListTrl(string location, IConnection conn) : base(location, conn) { Sql = sql; }

        public override string Name { get { return Global.GetString("Notifications"); } }

        protected override ITrl CreateTrl(FastRow row)
        {
            JObject data;
            try { data = JObject.Parse(row[4] == null ? "{}" : row[4].ToString()); } catch (Newtonsoft.Json.JsonException) { data = new JObject(); }
            var parser = new TrlParser(this);
            parser.Type = "NOTIFICATION";
            parser.Schema = (string)data["database_name"] ?? string.Empty;
            parser.DatabaseObject = (string)data["object_name"] ?? string.Empty;
            object manages = parser.DatabaseObject.Length == 0 ? null
                : ((Connection)Connection).QueryScalar("SELECT hub_information_schema.hub_is_user_manager(?, ?, NULL, hub_information_schema.hub_caller())", parser.Schema, parser.DatabaseObject);
            parser.Extra = new[] { (string)data["display_name"] ?? parser.DatabaseObject, row[0].ToString(), (string)data["object_type"] ?? string.Empty, row[1].ToString(),
                row[2] == null ? string.Empty : row[2].ToString(), row[3] == null ? string.Empty : row[3].ToString(), (manages != null && System.Convert.ToBoolean(manages)).ToString() };
            return new CloudNotificationTrl(parser.Trl, Connection);
        }
    }
}
