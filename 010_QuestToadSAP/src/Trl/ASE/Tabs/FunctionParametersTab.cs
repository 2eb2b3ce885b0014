/*
 * Shows a function's parameters in a plain grid. CreateTrl builds a SybaseShowTrl that runs the
 * parameter-list query for the function's name and the first Extra entry of its parser, with
 * CreateControl supplying the grid.
 */
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class FunctionParametersTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(FunctionTrl functionTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(functionTrl.Location + "/FUNCTIONPARAMETER", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Function Parameters");
            trl.Sql = GlobalSql.SqlListFunctionParameters;
            trl.Parameters = new object[] { functionTrl.Name, functionTrl.Parser.Extra[0] };
            return trl;
        }
        /// <summary>
        /// The handler is subscribed but empty, so the result columns keep the captions the query
        /// returns.
        /// </summary>
        private static void trl_QueryDone(object sender, EventArgs e)
        {
        }
    }
}
