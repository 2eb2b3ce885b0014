/*
 * Shows an event's properties in a vertical property grid with one General category. CreateTrl
 * accepts any ITrl for the event and builds a ShowTrl at its location plus "/EVENTINFO". That trl
 * runs EventListTrl.EventPropertiesSQL with the event name and has trl_QueryDone hooked to it.
 * CreateControl builds the grid rows when the trl asks for its control, and the handler relabels
 * the result columns after each query.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public sealed class EventInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(trl, oldControl);
			// Clearing first means a reused control ends up with just one General category and
			// these nine rows.
			basePropertyViewControl.Categories.Clear();
			basePropertyViewControl.Fields.Clear();
			VerticalGridCategory verticalGridCategory = basePropertyViewControl.Categories.Add(Global.GetString("General"));
			basePropertyViewControl.DefaultCategory = verticalGridCategory;
			// Each key here is also relabelled in trl_QueryDone, so a new column needs an entry in
			// both methods.
			basePropertyViewControl.Fields.Add("event_name", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("user_name", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("running", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("enabled", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("location", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("next_schedule_time", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("system_event", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("condition", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("remarks", verticalGridCategory, new string[0]);
			basePropertyViewControl.Trl = trl;
			return basePropertyViewControl;
		}

		/// <summary>
		/// The parameter is typed as ITrl, and only its Location and Name are read, so nothing
		/// event-specific is required of it.
		/// </summary>
		public static ITrl CreateTrl(ITrl eventTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new ShowTrl(eventTrl.Location + "/EVENTINFO", conn, CreateControl);
			showTrl.QueryDone += trl_QueryDone;
			showTrl.Name = Global.GetString("Properties");
			showTrl.Sql = EventListTrl.EventPropertiesSQL;
			showTrl.Parameters = new object[] { eventTrl.Name };
			return showTrl;
		}

		static void trl_QueryDone(object sender, System.EventArgs e)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			// user_name is captioned Owner here, while the external-login tab shows the same
			// column as User name.
			FastUtil.RenameCaption(showTrl.FastTable, "event_name", Global.GetString("Name"));
			FastUtil.RenameCaption(showTrl.FastTable, "user_name", Global.GetString("Owner"));
			FastUtil.RenameCaption(showTrl.FastTable, "running", Global.GetString("Running"));
			FastUtil.RenameCaption(showTrl.FastTable, "enabled", Global.GetString("Enabled"));
			FastUtil.RenameCaption(showTrl.FastTable, "location", Global.GetString("Location"));
			FastUtil.RenameCaption(showTrl.FastTable, "next_schedule_time", Global.GetString("Next schedule time"));
			FastUtil.RenameCaption(showTrl.FastTable, "system_event", Global.GetString("System event"));
			FastUtil.RenameCaption(showTrl.FastTable, "condition", Global.GetString("Condition"));
			FastUtil.RenameCaption(showTrl.FastTable, "remarks", Global.GetString("Remarks"));
		}
	}
}
