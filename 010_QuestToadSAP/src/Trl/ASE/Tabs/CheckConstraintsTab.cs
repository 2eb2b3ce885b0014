/*
 * Provides the check-constraints tab of a table. CreateCheckConstraintTrl builds a SybaseShowTrl
 * under the table's location that runs TableTrl's check-constraint query, and trl_QueryDone
 * relabels its columns afterwards. CreateControl shows the rows in a grid and hands
 * CreateConstraintTrl to it as the way to turn a row into a ConstraintTrl.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Shared;
using System.Windows.Forms;
using Quest.Toad.Grid.Vertical;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public class CheckConstraintsTab
    {
        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // CreateConstraintTrl is passed to CheckControl as the factory for a row's own object.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateConstraintTrl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Owner and table come from the parent's parser, and only the constraint name comes from
        /// the row. A null cell gives an empty name.
        /// </summary>
        private static ITrl CreateConstraintTrl(Quest.Toad.Trl.ITrl parent, FastRow row)
        {
            string owner = parent.Parser.Schema;
            string name = row["constraint_name"] != null ? row["constraint_name"].ToString() : string.Empty;
            string table = parent.Parser.DatabaseObject;

            return new Quest.Toad.SAP.Trl.ASE.Constraints.ConstraintTrl(owner, name, table, parent.Connection);
        }

        public static ITrl CreateCheckConstraintTrl(Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl, IConnection conn)
        {
            var trl = new SybaseShowTrl(tableTrl.Location + "/CHECKCONSTRAINTS", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Check Constraints");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.Table.TableTrl.SqlListCheckConstraints;
            // Parameters are the table name and Parser.Extra[0], so Extra must hold at least one
            // entry or indexing throws.
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;
            FastUtil.RenameCaption(trl.FastTable, "constraint_name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "table_name", Global.GetString("Table"));
            FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Table Owner"));
            FastUtil.RenameCaption(trl.FastTable, "text", Global.GetString("Expresssion"));
        }
    }
}
