/*
 * Builds the Devices tab for a segment. CreateTrl defines a query Trl at the segment's location
 * plus /DEVICEINFO and passes the segment name and the schema with square brackets removed, so
 * [db] becomes db. It also hooks trl_QueryDone to give the result columns readable captions.
 * CreateControl gets a grid from BaseGridViewControl.CheckControl and binds it to the Trl.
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
    class SegementDeviceInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctrl = BaseGridViewControl.CheckControl(trl, oldControl, null);
            ctrl.Trl = trl;
            return ctrl;
        }

        public static ITrl CreateTrl(SegmentTrl segmentTrl, Db.IConnection conn)
        {
            var st = new ShowTrl(segmentTrl.Location + '/' + "DEVICEINFO", conn, CreateControl);
            st.QueryDone += trl_QueryDone;
            st.Name = Global.GetString("Devices");
            st.Sql = SegmentListTrl.SegmentDeviceInformation;
            // The order must match the placeholders of SegmentDeviceInformation: name first, then
            // schema.
            st.Parameters = new object[] { segmentTrl.Name, segmentTrl.Parser.Schema.Replace("[", "").Replace("]", "") };
            return st;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastTable table = (FastTable)trl.Data;
            FastUtil.RenameCaption(table, "DeviceName", Global.GetString("Device name"));
            FastUtil.RenameCaption(table, "DeviceSize", Global.GetString("Device size"));
            FastUtil.RenameCaption(table, "FreePages", Global.GetString("Free pages"));
        }

    }
}
