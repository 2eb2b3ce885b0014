/*
 * Builds the Properties tab for a function. CreateTrl sets up a SybaseShowTrl that runs the
 * procedure information query with the function's name. CreateControl shows the result in a
 * property view with a General category. The query-done handler renames the name, owner and crdate
 * columns to readable captions.
 */
using System;
using Quest.Toad.Db;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.SAP.Trl.SA.Function;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class FunctionInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Categories and fields are cleared before they are added again, so a control passed
            // back in does not collect duplicate General entries.
            BasePropertyViewControl control = (BasePropertyViewControl)BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Categories.Clear();
            control.Fields.Clear();

            Quest.Toad.Grid.Vertical.VerticalGridCategory generalCategory = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = generalCategory;
            // Three fields are placed in the General category, which is also set as the default
            // category.
            control.Fields.Add("Name", generalCategory);
            control.Fields.Add("Owner", generalCategory);
            control.Fields.Add("Creation Date", generalCategory);

            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(Function.FunctionTrl functionTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(functionTrl.Location + "/FUNCTIONINFO", conn, CreateControl);
			showTrl.QueryDone += new EventHandler(trl_QueryDone);
			showTrl.Name = Global.GetString("Properties");
			// Functions reuse the procedure information query, with the function name as its
			// single parameter.
			showTrl.Sql = InitSql.ProcedureInformationSql;
			showTrl.Parameters = new object[] { functionTrl.Name };
			return showTrl;

		}

		/// <summary>
		/// Renames the result columns after the query finishes; the sender is the show object that
		/// ran it.
		/// </summary>
		private static void trl_QueryDone(object sender, EventArgs e)
		{
			ShowTrl trl = (ShowTrl)sender;

			FastUtil.RenameCaption(trl.FastTable, "name",Global.GetString("Function name"));
			FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
			FastUtil.RenameCaption(trl.FastTable, "crdate", Global.GetString("Creation Date"));
		
		}
	}
}
