/*
 * Provides two grid tabs for a table's constraints, both keyed on the table's numeric ID.
 * CreateTrl runs InitSql.ListConstraints under "/CONSTRAINTS" and relabels its columns in
 * trl_QueryDone. CreatePullCheckConstraintTrl runs InitSql.ListCheckConstraints under
 * "/CHECKCONSTRAINTS" with no handler. Both show results through CreateControl, a plain grid with
 * no row factory.
 */
using System;
using Quest.FastData;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Shared;
using Quest.Toad.Grid.Vertical;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ConstraintsTab
    {

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl, IConnection conn)
        {
            var trl = new SybaseShowTrl(tableTrl.Location + "/CONSTRAINTS", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Constraints");
            trl.Sql = Quest.Toad.SAP.SQL.InitSql.ListConstraints;
            trl.Parameters = new object[] { tableTrl.TableData.TableID };
            return trl;
        }

        /// <summary>
        /// Uses the same "/CHECKCONSTRAINTS" suffix as CheckConstraintsTab but is keyed on
        /// TableData.TableID instead of the table name. No QueryDone handler is attached, so
        /// columns keep their query names.
        /// </summary>
        public static ITrl CreatePullCheckConstraintTrl(Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl, IConnection conn)
        {
            var trl = new SybaseShowTrl(tableTrl.Location + "/CHECKCONSTRAINTS", conn, new ShowTrlCallback(CreateControl));
            trl.Name = Global.GetString("Check Constraints");
            trl.Sql = Quest.Toad.SAP.SQL.InitSql.ListCheckConstraints;
            trl.Parameters = new object[] { tableTrl.TableData.TableID };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;
            FastUtil.RenameCaption(trl.FastTable, "constraint_name", Global.GetString("Constraint name"));
            FastUtil.RenameCaption(trl.FastTable, "table_name", Global.GetString("Table name"));
            FastUtil.RenameCaption(trl.FastTable, "error", Global.GetString("Error code"));
            FastUtil.RenameCaption(trl.FastTable, "referential_constraint", Global.GetString("Referential constraint"));
            FastUtil.RenameCaption(trl.FastTable, "check_constraint", Global.GetString("Check constraint"));
        }
    }
}
