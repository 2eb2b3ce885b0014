/*
 * Builds the Indexes tab for a table. CreateTrl creates a SybaseShowTrl that runs the index
 * listing query with the table's name and Comment value. CreateControl shows the result in a grid
 * bound to that show object. The query-done handler hides the table name column and relabels the
 * index columns.
 */
using System;
using Quest.Toad.Db;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public class IndexTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = null;

            // No row factory is passed, so null goes where the foreign key tab passes
            // CreateForeignKeyTrl.
            control = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;

            return control;
        }
        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(tableTrl.Location + "/INDEXES", conn, CreateControl);
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            showTrl.Name = Global.GetString("Indexes");
            showTrl.Sql = InitSql.ListIndexesForTableSA;
            // The second parameter is the table's Comment value, not the parser Extra value that
            // other table tabs pass.
            showTrl.Parameters = new Object[] { tableTrl.Name, tableTrl.Comment };
            return showTrl;

        }
        /// <summary>
        /// Hides tname and renames the index name, physical id, type and column list columns once
        /// the query has filled FastTable.
        /// </summary>
        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.HideColumn(trl.FastTable, "tname");
            FastUtil.RenameCaption(trl.FastTable, "INDEX_NAME", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "phys_index_id", Global.GetString("Phys.ID"));
            FastUtil.RenameCaption(trl.FastTable, "indextype", Global.GetString("Index Type"));
            FastUtil.RenameCaption(trl.FastTable, "colnames", Global.GetString("Colnames"));

        }
    }
}
