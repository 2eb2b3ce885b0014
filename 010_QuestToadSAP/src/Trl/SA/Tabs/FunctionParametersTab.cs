/*
 * Builds the Function Parameters tab. CreateTrl creates a SybaseShowTrl that runs the parameter
 * listing query with the function's name and the first Extra value of its parser. CreateControl
 * shows the result in a plain grid bound to that show object.
 */
using System;
using Quest.Toad.Db;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.Parsing;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Filters;
using Quest.Toad.Vse;
using Quest.Toad.Trl.SAP.Filters;
using Quest.Toad.SAP.Trl.SA.Function;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public static class FunctionParametersTab
    {
		public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = null;

            // Null is passed where the foreign key tab passes its row factory.
            control = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, null);
			control.Trl = trl;

            return control;
        }

        public static ITrl CreateTrl(Function.FunctionTrl functionTrl, IConnection conn)
        {
            // The location adds a "/FUNCTIONPARAMETER" suffix to the function's own location.
            SybaseShowTrl showTrl = new SybaseShowTrl(functionTrl.Location + "/FUNCTIONPARAMETER", conn, CreateControl);
            showTrl.QueryDone +=new EventHandler(trl_QueryDone);
            showTrl.Name = Global.GetString("Function Parameters");
            showTrl.Sql = GlobalSql.SqlListFunctionParameters;
            // Two parameters in this order: the function name, then the first Extra value of its
            // parser.
            showTrl.Parameters = new object[] { functionTrl.Name,functionTrl.Parser.Extra[0] };
            return showTrl;

        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
		}
	}
}
