/*
 * Sets up the properties tab of an extended stored procedure. CreateTrl makes a SybaseShowTrl
 * whose query takes the procedure's ProcedureID and whose control comes from CreateControl, a
 * vertical property view with one General category. After the query is done, the handler relabels
 * five result columns. CreateParametersControl offers a separate plain grid view whose trl is set
 * the same way.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public class ExtendedStoredProcedureIntoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);

            // Clearing first leaves the view with just the General category and the three fields
            // added below.
            control.Categories.Clear();
            control.Fields.Clear();

            VerticalGridCategory category = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = category;

            control.Fields.Add("Name", category);
            control.Fields.Add("Owner", category);
            control.Fields.Add("Creation Date", category);

            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ExtendedStoredProcedureTrl procedureTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(procedureTrl.Location + "/ESPINFO", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = InitSql.ExtendedStoredProcedureInformationSql;
            // The procedure is looked up by its ProcedureID. Most other tabs in this folder pass a
            // name instead.
            trl.Parameters = new object[] { procedureTrl.ProcedureID };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "oid", Global.GetString("ESP ID"));
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("ESP Name"));
            FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "dll_name", Global.GetString("File Name"));
            FastUtil.RenameCaption(trl.FastTable, "creationdate", Global.GetString("Creation Date"));
        }

        public static Control CreateParametersControl(ShowTrl trl, Control oldControl)
        {
            // Null is passed where the foreign key and index tabs give a factory that turns a grid
            // row into a child trl.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }
    }
}
