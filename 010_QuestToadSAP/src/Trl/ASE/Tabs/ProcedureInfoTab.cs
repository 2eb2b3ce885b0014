/*
 * Builds two procedure tabs: a property view of name, owner, creation date and group number, and a
 * grid of parameters. The info trl runs ProcedureInformationSql with Parser.Extra[0], the name and
 * the group number, and its trl_QueryDone handler then gives the raw columns readable captions.
 * The parameter trl runs SqlListProcedureParameters with the name, Parser.Extra[0] and a group
 * number that defaults to 1.
 */
using System;
using System.Resources;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.ConnectionDialogs;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Parse;
using Quest.Toad.PgSqlSyntax;
using Quest.Toad.SqlSyntax;
using Quest.Toad.Log;
using Quest.Toad.Grid;
using Quest.Toad.Highlight;
using Quest.Toad.Parse.Page;
using Quest.FastData;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.ASE.Procedure;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ProcedureInfoTab
    {
        #region Procedure Info

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            Quest.Toad.Dov.BasePropertyViewControl ctl = Quest.Toad.Dov.BasePropertyViewControl.CheckControl(trl, oldControl);

            // Clearing first means the four fields below are the only ones, whatever the control
            // held before.
            ctl.Categories.Clear();
            ctl.Fields.Clear();

            VerticalGridCategory catGen = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = catGen;
            ctl.Fields.Add("Name", catGen);
            ctl.Fields.Add("Owner", catGen);
            ctl.Fields.Add("Creation Date", catGen);
            ctl.Fields.Add("Grouop number", catGen);

            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateTrl(ProcedureTrl procedureTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(procedureTrl.Location + "/PROCEDUREINFO", conn, CreateControl);
            // Captions are renamed when the query completes, before the property view reads the
            // result.
            trl.QueryDone += trl_QueryDone;
            trl.Name = Global.GetString("Properties");

            trl.Sql = SQL.InitSql.ProcedureInformationSql;
            // Parameter order is Parser.Extra[0], procedure name, then the trl's GroupNumber.
            trl.Parameters = new object[] { procedureTrl.Parser.Extra[0], procedureTrl.Name, procedureTrl.GroupNumber };

            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Procedure name"));
            FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "crdate", Global.GetString("Creation Date"));
            FastUtil.RenameCaption(trl.FastTable, "number", Global.GetString("Group number"));
        }
        #endregion

        #region Procedure Parameters

        public static Control CreateParametersControl(ShowTrl trl, Control oldControl)
        {
            Quest.Toad.Dov.BaseGridViewControl ctl = Quest.Toad.Dov.BaseGridViewControl.CheckControl(trl, oldControl, null);
            ctl.Trl = trl;
            return ctl;
        }



        public static ITrl CreateParametersTrl(ProcedureTrl proceTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(proceTrl.Location + "/PROCEDUREPARAMETER", conn, CreateParametersControl);
            trl.Name = Global.GetString("Procedure Parameters");

            trl.Sql = SQL.GlobalSql.SqlListProcedureParameters;
            // The number defaults to 1, and only a group number above 1 replaces it. A missing
            // ProcedureData, or a group number of 0 or 1, both query group 1.
            int number = 1;
            if (proceTrl.ProcedureData != null && proceTrl.ProcedureData.GroupNumber > 1)
            {
                number = proceTrl.ProcedureData.GroupNumber;
            }
            // Order here is name, Parser.Extra[0], number, which differs from the info query.
            trl.Parameters = new object[] { proceTrl.Name, proceTrl.Parser.Extra[0], number };

            return trl;
        }

        #endregion
    }
}
