/*
 * Builds two tabs for a join index: an information tab and a columns tab. Each CreateTrl method
 * makes a SybaseShowTrl with its own location suffix, query from JoinIndexTrl and control factory.
 * Both pass the join index name and the owner from its JoinIndexData as parameters. The
 * information tab uses a property view with a single General category, and the columns tab uses a
 * grid. Each tab has its own query-done handler that relabels the columns its query returns.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.SA.JoinIndex;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class JoinIndexTab
    {
        /// <summary>
        /// Information tab: pairs the SqlIndexInfo query with the property view from CreateControl
        /// and the trl_QueryDone captions.
        /// </summary>
        public static ITrl CreateTrl(JoinIndexTrl pTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(pTrl.Location + "/JOININDEXINFO", conn, CreateControl);
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            showTrl.Name = Global.GetString("Join Index Information");
            showTrl.Sql = JoinIndexTrl.SqlIndexInfo;
            showTrl.Parameters = new Object[] { pTrl.Name, pTrl.JoinIndexData.Owner };
            return showTrl;

        }

        /// <summary>
        /// Columns tab: pairs the SqlListJoinIndexColumns query with a grid from
        /// CreateBaseGridViewControl and the trl_ColumnsQueryDone captions.
        /// </summary>
        public static ITrl CreateColumnsTrl(JoinIndexTrl pTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(pTrl.Location + "/JOININDEXCOLUMNS", conn, CreateBaseGridViewControl);
            showTrl.QueryDone += new EventHandler(trl_ColumnsQueryDone);
            showTrl.Name = Global.GetString("Columns");
            showTrl.Sql = JoinIndexTrl.SqlListJoinIndexColumns;
            showTrl.Parameters = new Object[] { pTrl.Name, pTrl.JoinIndexData.Owner };
            return showTrl;

        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Categories and fields are cleared first, so a control passed back in does not keep
            // entries from an earlier build.
            BasePropertyViewControl control = (BasePropertyViewControl)BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Categories.Clear();
            control.Fields.Clear();

            // Only the General category is added and no fields are listed, unlike the function
            // properties tab.
            Quest.Toad.Grid.Vertical.VerticalGridCategory generalCategory = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = generalCategory;

            control.Trl = trl;

            return control;
        }

        public static Control CreateBaseGridViewControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = null;

            // No row factory is passed, so null goes where the foreign key tab passes one.
            control = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;

            return control;
        }

        /// <summary>
        /// Captions for the information query: joinindex_id is hidden, and user_name is shown as
        /// Owner and remarks as Comment.
        /// </summary>
        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;

            FastUtil.HideColumn(trl.FastTable, "joinindex_id");
            FastUtil.RenameCaption(trl.FastTable, "joinindex_name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "user_name", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "table_name", Global.GetString("Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "columns", Global.GetString("Columns"));
            FastUtil.RenameCaption(trl.FastTable, "create_time", Global.GetString("Create Time"));
            FastUtil.RenameCaption(trl.FastTable, "remarks", Global.GetString("Comment"));
        }

        /// <summary>
        /// Captions for the columns query: the lt and rt prefixes become Left Table and Right
        /// Table, and key_type is shown as Join Type.
        /// </summary>
        static void trl_ColumnsQueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;

            FastUtil.RenameCaption(trl.FastTable, "ltOwner", Global.GetString("Left Table Owner"));
            FastUtil.RenameCaption(trl.FastTable, "ltName", Global.GetString("Left Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "ltColumnName", Global.GetString("Left Table Column Name"));
            FastUtil.RenameCaption(trl.FastTable, "key_type", Global.GetString("Join Type"));
            FastUtil.RenameCaption(trl.FastTable, "rtOwner", Global.GetString("Right Table Owner"));
            FastUtil.RenameCaption(trl.FastTable, "rtName", Global.GetString("Right Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "rtColumnName", Global.GetString("Right Table Column Name"));
        }
    }
}
