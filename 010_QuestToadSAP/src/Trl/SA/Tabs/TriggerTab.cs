/*
 * Builds the trigger navigation nodes: a list of triggers for a table, a list for one trigger by
 * name, and a property view for one trigger. The list nodes are ShowListTrl instances that get
 * CreateTriggerTrl as their row callback, so each result row can become a child TriggerTrl
 * carrying a TriggerData record. CreateControl hands the same callback to the trigger view
 * control. QueryDone handlers rename result captions once the query has filled FastTable. All
 * members are static, so the class holds no state of its own.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.Trigger;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using Quest.FastData;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public sealed class TriggerTab
	{
		/// <summary>
		/// Lists the triggers on one table. The parameters are the table name and the parser's
		/// first extra value, in the order the SQL placeholders expect.
		/// </summary>
		public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
		{
			ShowListTrl trl = new ShowListTrl(tableTrl.Location + "/Triggers", conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateTriggerTrl));
			trl.QueryDone += new EventHandler(TriggersListTrl_QueryDone);
			trl.Name = Global.GetString("Triggers");
			trl.Sql = InitSql.ListTriggersForTable;
			trl.Parameters = new object[2]
			{
				tableTrl.Name,
				tableTrl.Parser.Extra[0]
			};
			return trl;
		}

		/// <summary>
		/// Uses the same list node type and row callback as the table overload. It filters by
		/// trigger name alone, so it passes a single parameter.
		/// </summary>
		public static ITrl CreateTrl(TriggerTrl triggerTrl, IConnection conn)
		{
			ShowListTrl trl = new ShowListTrl(triggerTrl.Location + "/Triggers", conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateTriggerTrl));
			trl.QueryDone += new EventHandler(ColumnListTrl_QueryDone);
			trl.Name = Global.GetString("Triggers");
			trl.Sql = InitSql.TriggerByName;
			trl.Parameters = new object[1]
			{
				triggerTrl.Name
			};
			return trl;
		}
		/// <summary>
		/// Has the same location suffix as the list nodes, but it is a SybaseShowTrl running the
		/// trigger info query, with no row callback.
		/// </summary>
		public static ITrl CreatePropertyTrl(TriggerTrl triggerTrl, IConnection conn)
		{
			SybaseShowTrl trl = new SybaseShowTrl(triggerTrl.Location + "/Triggers", conn, new ShowTrlCallback(CreateControl));
			trl.Name = Global.GetString("Properties");
			trl.Sql = TriggerTrl.SqlTriggerInfo;
			trl.Parameters = new object[1]
			{
				triggerTrl.Name
			};
			return trl;
		}
		/// <summary>
		/// Reads the row by position, so the query's select list must keep this order: 0 trigger
		/// ID, 1 table ID, 2 creator ID, 3 object ID, 4 name, 5 table name, 6 creator, 7 table
		/// type, 8 dialect, 9 event, 10 trigger time, 11 trigger order, 12 debugable, 13 remarks.
		/// </summary>
		public static ITrl CreateTriggerTrl(ITrl parent, FastRow row)
		{
			// A null or empty cell keeps the default of 0 or an empty string. A non-numeric cell
			// also ends at 0, because int.TryParse writes 0 when it fails: "12" gives 12 and "x"
			// gives 0. Every column below follows the same pattern.
			int triggerID = 0;
			if (row[0] != null && !string.IsNullOrEmpty(row[0].ToString()))
			{
				int.TryParse(row[0].ToString(), out triggerID);
			}
			int tableID = 0;
			if (row[1] != null && !string.IsNullOrEmpty(row[1].ToString()))
			{
				int.TryParse(row[1].ToString(), out tableID);
			}
			int creatorID = 0;
			if (row[2] != null && !string.IsNullOrEmpty(row[2].ToString()))
			{
				int.TryParse(row[2].ToString(), out creatorID);
			}
			int objectID = 0;
			if (row[3] != null && !string.IsNullOrEmpty(row[3].ToString()))
			{
				int.TryParse(row[3].ToString(), out objectID);
			}
			string name = string.Empty;
			if (row[4] != null && !string.IsNullOrEmpty(row[4].ToString()))
			{
				name = row[4].ToString();
			}
			string tableName = string.Empty;
			if (row[5] != null && !string.IsNullOrEmpty(row[5].ToString()))
			{
				tableName = row[5].ToString();
			}
			string creator = string.Empty;
			if (row[6] != null && !string.IsNullOrEmpty(row[6].ToString()))
			{
				creator = row[6].ToString();
			}
			int tableType = 0;
			if (row[7] != null && !string.IsNullOrEmpty(row[7].ToString()))
			{
				int.TryParse(row[7].ToString(), out tableType);
			}
			string dialect = string.Empty;
			if (row[8] != null && !string.IsNullOrEmpty(row[8].ToString()))
			{
				dialect = row[8].ToString();
			}
			string evt = string.Empty;
			if (row[9] != null && !string.IsNullOrEmpty(row[9].ToString()))
			{
				evt = row[9].ToString();
			}
			string triggerTime = string.Empty;
			if (row[10] != null && !string.IsNullOrEmpty(row[10].ToString()))
			{
				triggerTime = row[10].ToString();
			}
			int triggerOrder = 0;
			if (row[11] != null && !string.IsNullOrEmpty(row[11].ToString()))
			{
				int.TryParse(row[11].ToString(), out triggerOrder);
			}
			string debugable = string.Empty;
			if (row[12] != null && !string.IsNullOrEmpty(row[12].ToString()))
			{
				debugable = row[12].ToString();
			}
			string remarks = string.Empty;
			if (row[13] != null && !string.IsNullOrEmpty(row[13].ToString()))
			{
				remarks = row[13].ToString();
			}
			// Every field parsed above goes into the record, so a missing cell reaches TriggerData
			// as 0 or an empty string rather than null.
			TriggerData triggerData = new TriggerData() { Creator = creator, CreatorID = creatorID, Debugable = debugable, Dialect = dialect, Event = evt, ObjectID = objectID, Remarks = remarks, TableID = tableID, TableName = tableName, TableType = tableType, TriggerID = triggerID, TriggerOrder = triggerOrder, TriggerTime = triggerTime };
			// The new Trl takes its schema and connection from the parent list node. Name, creator
			// and table name are passed separately as well as inside triggerData.
			return new TriggerTrl(parent.Parser.Schema, name, creator, tableName, triggerData, parent.Connection);
		}
		/// <summary>
		/// Attached to the by-name list node, which is a ShowListTrl, so the cast holds. It renames
		/// the same captions as TriggersListTrl_QueryDone.
		/// </summary>
		private static void ColumnListTrl_QueryDone(object sender, EventArgs e)
		{
			ShowListTrl showTriggerTrl = (ShowListTrl)sender;
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "trigger_name", Global.GetString("Trigger Name"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "user_name", Global.GetString("Owner"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "create_date", Global.GetString("Create Date"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "table_name", Global.GetString("Table Name"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "delete_trigger", Global.GetString("On Delete"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "insert_trigger", Global.GetString("On Insert"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "update_trigger", Global.GetString("On Update"));
		}
		/// <summary>
		/// Attached to the per-table list node and casts only to ShowTrl, since it needs nothing
		/// beyond FastTable.
		/// </summary>
		private static void TriggersListTrl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl showTriggerTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "trigger_name", Global.GetString("Trigger Name"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "user_name", Global.GetString("Owner"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "create_date", Global.GetString("Create Date"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "table_name", Global.GetString("Table Name"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "delete_trigger", Global.GetString("On Delete"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "insert_trigger", Global.GetString("On Insert"));
			FastUtil.RenameCaption(showTriggerTrl.FastTable, "update_trigger", Global.GetString("On Update"));
		}

		/// <summary>
		/// Passes CreateTriggerTrl so the view control can build TriggerTrl nodes from its own
		/// rows.
		/// </summary>
		private static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BaseTriggerViewControl viGrid = BaseTriggerViewControl.CheckControl(trl, oldControl, new CreateTrlCallback(CreateTriggerTrl));
			viGrid.Trl = trl;
			return viGrid;
		}
	}
}
