/*
 * Builds the check-constraints tab for a table node. CreateTrl makes a SybaseShowTrl whose path
 * extends the table's location and binds the constraint-listing SQL to the table's name and
 * Parser.Extra[0]. It also hooks trl_QueryDone, which gives the result columns readable captions
 * once the query has run, and CreateControl supplies the grid.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public static class CheckConstraintsTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl, null);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}
		public static ITrl CreateTrl(TableTrl tableTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new SybaseShowTrl(tableTrl.Location + "/CHECKCONSTRAINTS", conn, CreateControl);
			showTrl.QueryDone += trl_QueryDone;
			showTrl.Name = Global.GetString("Check Constraints");
			showTrl.Sql = InitSql.ListCheckConstraints;
			showTrl.Parameters = new object[]
			{
				tableTrl.Name,
				tableTrl.Parser.Extra[0]
			};
			return showTrl;
		}
		static void trl_QueryDone(object sender, System.EventArgs e)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			FastUtil.RenameCaption(showTrl.FastTable, "constraint_name", "Contraint Name");
			FastUtil.RenameCaption(showTrl.FastTable, "constraint_type", "Contraint Type");
			FastUtil.RenameCaption(showTrl.FastTable, "table_name", "Table Name");
			FastUtil.RenameCaption(showTrl.FastTable, "check_defn", "Expression");
		}
	}
}
