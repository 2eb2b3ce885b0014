/*
 * Represents one schedule of an event as a tree node and produces its DDL. The schedule name comes
 * back through Parser.DatabaseObject and the database through Parser.Schema, while ScheduleData
 * carries the event name and the timing fields. Source renders those fields as the SCHEDULE clause
 * of an event definition, and GetDropSql removes the schedule from its event with ALTER EVENT.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Schedule
{
    /// <summary>
    /// Node for one schedule of an event. The string TRL keeps the database, the schedule name
    /// and the event name (Extra[2]), with the schedule data as its extra data.
    /// </summary>
    public sealed class ScheduleTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlSource
    {
        public ScheduleTrl(string database, string scheduleName, string eventName, object scheduleData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ScheduleTrl), database, scheduleName, null, eventName, null, scheduleData, conn), conn)
        {
            // Data that is not a ScheduleData is replaced by an empty one holding only the event
            // name, so ScheduleData is never null.
            ScheduleData = scheduleData as ScheduleData ?? new ScheduleData { EventName = eventName };
        }

        public ScheduleData ScheduleData { get; private set; }

        public override string Description { get { return Global.GetString("Schedule - ") + Parser.DatabaseObject; } }

        public override bool InSchema { get { return false; } }

        public override string ParentDescription { get { return null; } }

        public override string SubFolder { get { return null; } }

        public override int ImageIndex { get { return 90; } }

        public override int SelectedImageIndex { get { return ImageIndex; } }

        public override int StateImageIndex { get { return -1; } }

        public object Clone()
        {
            // Rebuilds the node from the parser's database and schedule name and passes the same
            // ScheduleData instance rather than a copy.
            return new ScheduleTrl(Parser.Schema, Parser.DatabaseObject, ScheduleData.EventName, ScheduleData, Connection);
        }

        #region ITrlSource Members

        /// <summary>
        /// The schedule's clause of its event's CREATE EVENT statement:
        /// SCHEDULE "name" [START TIME | BETWEEN ... AND ...] [EVERY n units] [ON (...)] [START DATE].
        /// </summary>
        public string Source
        {
            get
            {
                var d = ScheduleData;
                var sb = new System.Text.StringBuilder();
                // Embedded double quotes are doubled so the name stays one quoted identifier; for
                // example, a"b becomes "a""b".
                sb.AppendFormat("SCHEDULE \"{0}\"", Parser.DatabaseObject.Replace("\"", "\"\""));
                // With both times set the clause is a range, for example BETWEEN '08:00' AND
                // '17:30'. With only a start it is START TIME, and with no start no time clause is
                // written.
                if (d.StartTime != DateTime.MinValue && d.StopTime != DateTime.MinValue)
                    sb.AppendFormat(" BETWEEN '{0:HH:mm}' AND '{1:HH:mm}'", d.StartTime, d.StopTime);
                else if (d.StartTime != DateTime.MinValue)
                    sb.AppendFormat(" START TIME '{0:HH:mm}'", d.StartTime);
                // EVERY is written only when both the amount and the units are set, for example 15
                // and MINUTES give EVERY 15 MINUTES.
                if (d.IntervalAmt != 0 && !string.IsNullOrEmpty(d.IntervalUnits))
                    sb.AppendFormat(" EVERY {0} {1}", (int)d.IntervalAmt, d.IntervalUnits);
                // Days of the week take precedence; days of the month are written only when no
                // weekdays are set.
                if (!string.IsNullOrEmpty(d.DaysOfWeek))
                    sb.AppendFormat(" ON ({0})", d.DaysOfWeek);
                else if (!string.IsNullOrEmpty(d.DaysOfMonth))
                    sb.AppendFormat(" ON ({0})", d.DaysOfMonth);
                if (d.StartDate != DateTime.MinValue)
                    sb.AppendFormat(" START DATE '{0:yyyy-MM-dd}'", d.StartDate);
                // The clause ends with a line break.
                sb.AppendLine();
                return sb.ToString();
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // Batch is switched off on the builder before the ALTER EVENT line is added.
            var builder = new AseSqlBuilder(Connection) { Batch = false };
            // Both identifiers get their quotes doubled, the same way Source does for the schedule
            // name.
            builder.AppendLine(string.Format("ALTER EVENT \"{0}\" DELETE SCHEDULE \"{1}\";",
                ScheduleData.EventName.Replace("\"", "\"\""), Parser.DatabaseObject.Replace("\"", "\"\"")));
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Dropping a schedule involves no other objects.
            return null;
        }

        #endregion
    }
}
