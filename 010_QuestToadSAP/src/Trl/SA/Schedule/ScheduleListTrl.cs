/*
 * Lists the event schedules of a SQL Anywhere or IQ database as tree nodes, either for every event
 * or for the one event named in the constructor. Init registers both query texts, which share one
 * SELECT joining SYSSCHEDULE to SYSEVENT, for each server kind. The constructor chooses between
 * them. CreateTrl hands each row to ScheduleTab.CreateScheduleTrl, so the selected column names
 * must match what that method reads.
 */
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Schedule
{
    /// <summary>
    /// Lists event schedules (all of them, or those of one event) with the columns
    /// ScheduleTab.CreateScheduleTrl reads.
    /// </summary>
    public sealed class ScheduleListTrl : BaseSybaseSqlTrl
    {
        /// <summary>Filled by Init; takes the event name as its parameter.</summary>
        public static readonly Sql ListSchedulesByEvent = new Sql(typeof(ScheduleListTrl), "ListSchedulesByEvent", "List the schedules of an event");
        /// <summary>
        /// Filled by Init; takes no parameters.
        /// </summary>
        public static readonly Sql ListSchedules = new Sql(typeof(ScheduleListTrl), "ListSchedules", "List the schedules of all events");

        public ScheduleListTrl(string database, string eventName, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ScheduleListTrl), database, null, null, null, conn), conn)
        {
            // A null event name selects every schedule and sets no parameters; any other value,
            // even an empty one, filters on it.
            if (eventName == null)
            {
                Sql = ListSchedules;
            }
            else
            {
                Sql = ListSchedulesByEvent;
                Parameters = new object[] { eventName };
            }
        }

        public override string Name
        {
            get { return Global.GetString("Schedules"); }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return ScheduleTab.CreateScheduleTrl(this, row);
        }

        public static void Init()
        {
            // The IF ... ENDIF expression returns recurring as the text 'True' or 'False' rather
            // than a number.
            const string select = @"SELECT s.sched_name, e.event_name,
                IF s.recurring = 1 THEN 'True' ELSE 'False' ENDIF AS recurring,
                s.start_time, s.stop_time, s.start_date, s.days_of_week, s.days_of_month, s.interval_units, s.interval_amt
              FROM SYS.SYSSCHEDULE s JOIN SYS.SYSEVENT e ON e.event_id = s.event_id";
            // The per-event text puts its WHERE before the ORDER BY and sorts by schedule name;
            // the full list below sorts by event and then schedule.
            var byEvent = new StringBuilder(select);
            byEvent.Append(" WHERE e.event_name = ? ORDER BY s.sched_name");
            // The same text is registered for IQ from 12.7.0 and SQL Anywhere from 9.0.0.
            ListSchedulesByEvent.Add(byEvent.ToString(), "IQ", "12.7.0");
            ListSchedulesByEvent.Add(byEvent.ToString(), "SQLAnywhere", "9.0.0");
            var all = new StringBuilder(select);
            all.Append(" ORDER BY e.event_name, s.sched_name");
            ListSchedules.Add(all.ToString(), "IQ", "12.7.0");
            ListSchedules.Add(all.ToString(), "SQLAnywhere", "9.0.0");
        }
    }
}
