/*
 * Shows the schedules attached to an event and opens each one as a ScheduleTrl. CreateTrl queries
 * ListSchedulesByEvent with the event name. When the rows arrive, trl_QueryDone relabels the
 * columns and trims trailing commas from the day lists. CreateControl shows the rows in a grid and
 * gives it CreateScheduleTrl, which turns a row into a child trl by copying the row's fields into
 * a ScheduleData.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs {
	public static class ScheduleTab {
		public static Control CreateControl(ShowTrl trl, Control oldControl) {
			BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl,
				oldControl, CreateScheduleTrl);
			ctl.Trl = trl;
			return ctl;
		}

		/// <summary>
		/// Each column is read only when the row value is not null. Otherwise the field keeps its
		/// starting value: an empty string, DateTime.MinValue, false or 0.
		/// </summary>
		public static ITrl CreateScheduleTrl(ITrl parent, FastRow row) {
			string scheduleName = string.Empty;
			string eventName = string.Empty;
			DateTime startTime = DateTime.MinValue;
			DateTime stopTime = DateTime.MinValue;
			bool isRecurring = false;
			DateTime startDate = DateTime.MinValue;
			string daysOfWeek = string.Empty;
			string daysOfMonth = string.Empty;
			float intervalAmt = 0;
			string intervalUnits = string.Empty;

			if (row["sched_name"] != null) {
				scheduleName = row["sched_name"].ToString();
			}

			if (row["event_name"] != null) {
				eventName = row["event_name"].ToString();
			}

			if (row["start_time"] != null) {
				// TryParse writes DateTime.MinValue when it fails, so an unparsable time gives the
				// same result as a missing one.
				DateTime.TryParse(row["start_time"].ToString(), out startTime);
			}

			if (row["stop_time"] != null) {
				DateTime.TryParse(row["stop_time"].ToString(), out stopTime);
			}

			if (row["recurring"] != null) {
				// Boolean.TryParse accepts only "true" or "false" text, in any case. Any other
				// text, such as 1 or Y, leaves isRecurring false.
				Boolean.TryParse(row["recurring"].ToString(), out isRecurring);
			}

			if (row["start_date"] != null) {
				DateTime.TryParse(row["start_date"].ToString(), out startDate);
			}

			if (row["days_of_week"] != null) {
				daysOfWeek = row["days_of_week"].ToString();
			}

			if (row["days_of_month"] != null) {
				daysOfMonth = row["days_of_month"].ToString();
			}

			if (row["interval_amt"] != null) {
				float.TryParse(row["interval_amt"].ToString(), out intervalAmt);
			}

			if (row["interval_units"] != null) {
				intervalUnits = row["interval_units"].ToString();
			}

			ScheduleData data = new ScheduleData
			{
				EventName = eventName,
				StartTime = startTime,
				StopTime = stopTime,
				IsRecurring = isRecurring,
				StartDate = startDate,
				DaysOfWeek = daysOfWeek,
				DaysOfMonth = daysOfMonth,
				IntervalAmt = intervalAmt,
				IntervalUnits = intervalUnits
			};

			// The schedule is built in the parent's schema and on the parent's connection.
			// scheduleName is passed separately because it is not set on ScheduleData.
			ScheduleTrl trl = new ScheduleTrl(parent.Parser.Schema, scheduleName, eventName, data, parent.Connection);

			return trl;
		}

		public static ITrl CreateTrl(ITrl trl, Toad.Db.IConnection conn) {
			SybaseShowTrl showTrl = new SybaseShowTrl(trl.Location + "/SCHEDULES", conn, new ShowTrlCallback(CreateControl));
			showTrl.InvalidateCache();
			showTrl.QueryDone += new System.EventHandler(trl_QueryDone);
			showTrl.Name = Global.GetString("Schedules");
			showTrl.Sql = ScheduleListTrl.ListSchedulesByEvent;
			showTrl.Parameters = new object[] { trl.Name };
			return showTrl;
		}

		private static void trl_QueryDone(object sender, System.EventArgs e) {
			BaseSqlTrl trl = (BaseSqlTrl)sender;
			FastUtil.RenameCaption(trl.FastTable, "sched_name", Global.GetString("Name"));
			FastUtil.RenameCaption(trl.FastTable, "start_date", Global.GetString("Start Date"));
			FastUtil.RenameCaption(trl.FastTable, "start_time", Global.GetString("Start Time"));
			FastUtil.RenameCaption(trl.FastTable, "interval_amt", Global.GetString("Recurrence"));

			foreach (FastRow row in trl.FastTable.Rows) {
				// Only one trailing comma is removed; for example, "1,3,5," becomes "1,3,5".
				if (row["days_of_week"].ToString().EndsWith(",")) {
					row["days_of_week"] = row["days_of_week"].ToString().Substring(0, row["days_of_week"].ToString().Length - 1);
				}
				if (row["days_of_month"].ToString().EndsWith(",")) {
					row["days_of_month"] = row["days_of_month"].ToString().Substring(0, row["days_of_month"].ToString().Length - 1);
				}
			}
		}
	}
}
