/*
 * Builds the Tables and Indexes tab for a segment as a grid. CreateTrl queries
 * SegmentTableIndexInformation at the segment's location plus /TABLEINDEXINFO. CreateControl gets
 * a grid through CheckControl and binds it to that Trl, and trl_QueryDone sets readable captions
 * on the table and index name columns.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Segment;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    class SegmentTableIndexInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctrl = BaseGridViewControl.CheckControl(trl, oldControl, null);
            ctrl.Trl = trl;
            return ctrl;
        }

        public static ITrl CreateTrl(SegmentTrl segmentTrl, Db.IConnection conn)
        {
            var st = new ShowTrl(segmentTrl.Location + '/' + "TABLEINDEXINFO", conn, CreateControl);
            st.QueryDone += trl_QueryDone;
            st.Name = Global.GetString("Tables and Indexes");
            st.Sql = SegmentListTrl.SegmentTableIndexInformation;
            // The segment name fills both parameter slots of SegmentTableIndexInformation.
            st.Parameters = new object[] { segmentTrl.Name, segmentTrl.Name };
            return st;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // Captions are applied to trl.Data cast to a FastTable once the query has finished.
            FastTable table = (FastTable)trl.Data;
            FastUtil.RenameCaption(table, "table_name", Global.GetString("Table name"));
            FastUtil.RenameCaption(table, "index_name", Global.GetString("Index name"));
        }

    }
}
