// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The information row of a hub notification.</summary>
    public class CloudNotificationInfoTrl : SqlTrl
    {
        public CloudNotificationInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(CloudNotificationInfoTrl), "NotificationInfo", "Notification information",
                "SELECT notification_time, notification_event, notification_sender, notification_data, notification_acknowledged FROM hub_information_schema.hub_get_notifications WHERE notification_id = ?", "MySQL", "5.0.0");
            TrlParser p = new TrlParser(location);
            Parameters = new object[] { p.Extra != null && p.Extra.Length > 1 ? p.Extra[1] : p.DatabaseObject };
        }

        public override string Name { get { return Global.GetString("Information"); } }
    }
}
