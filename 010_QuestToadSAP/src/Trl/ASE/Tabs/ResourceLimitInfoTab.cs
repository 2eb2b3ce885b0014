/*
 * Sets up a properties view for one resource limit. CreateTrl builds a ResourceLimitInfoTrl that
 * runs the resource limit information SQL with the limit's name as its parameter. CreateControl
 * lays out one General category of fields in a property view. After the query, trl_QueryDone
 * renames the display columns and hides the raw value columns.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.ResourceLimit;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	public static class ResourceLimitInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			var grid = BasePropertyViewControl.CheckControl(trl, oldControl);
			// Clearing first means that if CheckControl returns a view set up earlier, its
			// categories and fields are not added a second time.
			grid.Categories.Clear();
			grid.Fields.Clear();

			var cat1 = grid.Categories.Add(Global.GetString("General"));
			// General is the only category, so it is also the default for any field given no
			// category.
			grid.DefaultCategory = cat1;
			grid.Fields.Add("User Name", cat1);
			grid.Fields.Add("Application Name", cat1);
			grid.Fields.Add("Time Range", cat1);
			grid.Fields.Add("Limit Type", cat1);
			grid.Fields.Add("Enforced", cat1);
			grid.Fields.Add("Action", cat1);
			grid.Fields.Add("scope", cat1);
			grid.Fields.Add("Limit Value", cat1);
			grid.Trl = trl;
			return grid;
		}

		public static ITrl CreateTrl(ResourceLimitTrl ResourceLimitTrl, IConnection conn)
		{
			var result = new ResourceLimitInfoTrl(ResourceLimitTrl.Location + "/RESOURCElIMITINFO", conn, CreateControl);
			// Cached results for this node are invalidated before the SQL and parameters are set.
			result.InvalidateCache();
			result.QueryDone += trl_QueryDone;
			result.Name = Global.GetString("Properties");
			result.Sql = ResourceLimitListTrl.ResourceLimitInformation;
			result.Parameters = new object[] { ResourceLimitTrl.Name };
			return result;
		}

		private static void trl_QueryDone(object sender, EventArgs e)
		{
			var trl = (ShowTrl)sender;
			FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("User name"));
			FastUtil.RenameCaption(trl.FastTable, "appname", Global.GetString("Application name"));
			FastUtil.RenameCaption(trl.FastTable, "TimeRange", Global.GetString("Time Range"));
			FastUtil.RenameCaption(trl.FastTable, "LimitType", Global.GetString("Limit Type"));
			FastUtil.RenameCaption(trl.FastTable, "enforced", Global.GetString("Enforced"));
			FastUtil.RenameCaption(trl.FastTable, "action", Global.GetString("Action"));
			FastUtil.RenameCaption(trl.FastTable, "scope", Global.GetString("Scope"));
			FastUtil.RenameCaption(trl.FastTable, "limitvalue", Global.GetString("Limit value"));
			// The raw columns, such as username and the Value-suffixed codes, stay in the table
			// but are hidden. Only the captioned display columns show in the view.
			FastUtil.HideColumn(trl.FastTable, "username");
			FastUtil.HideColumn(trl.FastTable, "applicationname");
			FastUtil.HideColumn(trl.FastTable, "enforcedValue");
			FastUtil.HideColumn(trl.FastTable, "actionValue");
			FastUtil.HideColumn(trl.FastTable, "scopeValue");
			FastUtil.HideColumn(trl.FastTable, "LimitName");
		}
	}
}
