/*
 * Lists the server's events and turns each row into an EventTrl that carries an EventData
 * snapshot. Init registers one list query and one single-event query, each with identical text for
 * IQ and SQL Anywhere. The constructor points Sql at the list query, EventPropertiesSQL exposes
 * the single-event query, and fetched data is wrapped in a DBObjectLiveCache.
 */
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.SA.Events
{
    public sealed class EventListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ISupportScheduleJob
    {
        public EventListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(EventListTrl), null, null, null, null, conn), conn)
        {
            Sql = _listEvents;
        }

        /// <summary>
        /// The name is read by position from column 0 and the rest by column name. The owner,
        /// running, location and next schedule columns are not read here.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            string name = string.Empty;
            bool enabled = false;
            string remarks = string.Empty;
            string systemEvent = string.Empty;
            string condition = string.Empty;

            if (row[0] != null) name = row[0].ToString();
            // Only the exact text "Y" counts as enabled; "N", a lower-case "y" or an empty value
            // all give false.
            if (row["enabled"] != null) enabled = (row["enabled"].ToString().Equals("Y") ? true : false);
            if (row["remarks"] != null) remarks = row["remarks"].ToString();
            if (row["system_event"] != null) systemEvent = row["system_event"].ToString();
            if (row["condition"] != null) condition = row["condition"].ToString();

            EventData eventData = new EventData { Enabled = enabled, Comment = remarks, SystemEvent = systemEvent, Condition = condition };
            // The event name goes in as EventTrl's second argument, which EventTrl keeps and
            // reuses when cloning.
            return new EventTrl(Connection, name, eventData);
        }

        public static Sql EventPropertiesSQL { get { return _listEventData; } }

        private static readonly Sql _listEvents = new Sql(typeof(EventListTrl), "Events", "List of Events");
        private static readonly Sql _listEventData = new Sql(typeof(EventListTrl), "Event Data", "List properties of an Event");

        public static void Init()
        {
            var sb = new StringBuilder();
            // The running column is 'Y' when any current connection reports this event name
            // through CONNECTION_PROPERTY. The LEFT OUTER JOIN keeps events that have no event
            // type, and their system_event is NULL.
            sb.Append(@"SELECT 
            se.event_name,
            su.user_name,
            IF EXISTS (SELECT Number FROM dbo.sa_conn_list() WHERE CONNECTION_PROPERTY ('EventName', Number) = se.event_name) THEN 'Y' ELSE 'N' ENDIF AS running,
            se.enabled, se.""location"", 
            CAST( DB_EXTENDED_PROPERTY( 'NextScheduleTime', se.event_name ) AS TIMESTAMP ) AS next_schedule_time, 
            ev.""name"" AS system_event, 
            se.condition, 
            se.remarks 
          FROM 
            SYS.SYSEVENT se JOIN SYS.SYSUSER su ON su.user_id = se.creator 
            LEFT OUTER JOIN SYS.SYSEVENTTYPE ev ON ev.event_type_id = se.event_type_id 
          ORDER BY se.event_name");
            // The same text is registered for both products, so an edit to the query applies to
            // both.
            _listEvents.Add(sb.ToString(), "IQ", "12.7.0");
            _listEvents.Add(sb.ToString(), "SQLAnywhere", "9.0.0");

            var sb2 = new StringBuilder();
            // Same columns as the list query, filtered to the event whose name is bound through
            // the {{StringQuote(?)}} placeholder.
            sb2.Append(@"SELECT 
            se.event_name,
            su.user_name,
            IF EXISTS (SELECT Number FROM dbo.sa_conn_list() WHERE CONNECTION_PROPERTY ('EventName', Number) = se.event_name) THEN 'Y' ELSE 'N' ENDIF AS running, se.enabled, se.""location"", 
            CAST( DB_EXTENDED_PROPERTY( 'NextScheduleTime', se.event_name ) AS TIMESTAMP ) AS next_schedule_time, 
            ev.""name"" AS system_event, 
            se.condition, 
            se.remarks 
          FROM 
            SYS.SYSEVENT se JOIN SYS.SYSUSER su ON su.user_id = se.creator 
            LEFT OUTER JOIN SYS.SYSEVENTTYPE ev ON ev.event_type_id = se.event_type_id 
          WHERE se.event_name = {{StringQuote(?)}}
          ORDER BY se.event_name");
            _listEventData.Add(sb2.ToString(), "IQ", "12.7.0");
            _listEventData.Add(sb2.ToString(), "SQLAnywhere", "9.0.0");
        }

        #region ITrl Members

        public bool InSchema { get { return false; } }
        public string ParentDescription { get { return null; } }
        public string SubFolder { get { return null; } }

        #endregion

        #region ITrlImages members

        public int ImageIndex { get { return 90; } }

        public int SelectedImageIndex { get { return ImageIndex; } }

        public int StateImageIndex { get { return -1; } }

        #endregion

        #region ITrlType members

        /// <summary>
        /// Description and Name are passed through Global.GetString, so the node shows the
        /// translated text when one exists.
        /// </summary>
        public override string Description { get { return global::Quest.Toad.Util.Global.GetString("List of Events"); } }

        public override string Name { get { return global::Quest.Toad.Util.Global.GetString("Events"); } }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion
        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
