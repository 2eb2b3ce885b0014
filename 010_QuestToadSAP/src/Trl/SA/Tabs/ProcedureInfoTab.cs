/*
 * Supplies the Properties and Procedure Parameters tabs for procedures and functions. Both
 * CreateTrl overloads build a SybaseShowTrl with the same procedure-information SQL and the object
 * name as the only parameter, and they differ only in the location suffix. They share
 * CreateControl, which lays out a one-category property grid, and trl_QueryDone, which relabels
 * the result columns. The parameters tab is a plain grid bound to a separate query that also takes
 * Extra[0] from the procedure's parser.
 */
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.SAP.Trl.SA.Function;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class ProcedureInfoTab
    {
        #region Procedure
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Categories and fields are cleared before being added, so that a control handed back
            // by CheckControl does not gather duplicate entries on each call.
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);
            ctl.Categories.Clear();
            ctl.Fields.Clear();

            VerticalGridCategory catGeneral = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = catGeneral;
            ctl.Fields.Add("Name", catGeneral);
            ctl.Fields.Add("Owner", catGeneral);
            ctl.Fields.Add("Creation Date", catGeneral);
            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateTrl(ProcedureTrl procedureTrl, Toad.Db.IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(procedureTrl.Location + "/PROCEDUREINFO", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);

            trl.Name = Global.GetString("Properties");
            trl.Sql = Toad.SAP.SQL.InitSql.ProcedureInformationSql;
            trl.Parameters = new object[] { procedureTrl.Name };
            return trl;
        }
        #endregion

        #region Function
        /// <summary>
        /// FunctionTrl reuses ProcedureInformationSql, the same control and the same captions. Only
        /// the location differs: it ends in /FUNCTIONINFO.
        /// </summary>
        public static ITrl CreateTrl(FunctionTrl procedureTrl, Toad.Db.IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(procedureTrl.Location + "/FUNCTIONINFO", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);

            trl.Name = Global.GetString("Properties");
            trl.Sql = Toad.SAP.SQL.InitSql.ProcedureInformationSql;
            trl.Parameters = new object[] { procedureTrl.Name };
            return trl;
        }
        #endregion

        private static void trl_QueryDone(object sender, System.EventArgs e)
        {
            BaseSqlTrl trl = (BaseSqlTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Procedure name"));
            FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "crdate", Global.GetString("Creation Date"));
        }

        public static Control CreateParametersControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateParametersTrl(ProcedureTrl proceTrl, Toad.Db.IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(proceTrl.Location + "/PROCEDUREPARAMETER", conn, new ShowTrlCallback(CreateParametersControl));
            trl.Name = Global.GetString("Procedure Parameters");
            trl.Sql = Toad.SAP.SQL.GlobalSql.SqlListProcedureParameters;
            // The values are passed to SqlListProcedureParameters in this order, so swapping them
            // changes which value each placeholder receives.
            trl.Parameters = new object[] { proceTrl.Name, proceTrl.Parser.Extra[0] };
            return trl;
        }
    }
}
