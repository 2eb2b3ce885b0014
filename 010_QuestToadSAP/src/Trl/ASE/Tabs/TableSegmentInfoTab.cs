/*
 * Builds the Segment tab for a table: a grid listing the segments its data lives on. Each grid row
 * can open a segment object. CreateTrl passes the table as one "owner.table" string, for example
 * "dbo.orders" when the first parser extra value is "dbo". trl_QueryDone only renames the segment
 * column's caption.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    class TableSegmentInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {

            // CreateSegmentTrl is handed to the grid as the factory that turns a clicked row into
            // a segment object.
            BaseGridViewControl result = BaseGridViewControl.CheckControl(trl, oldControl, CreateSegmentTrl);

            result.Trl = trl;
            return result;
        }

        public static ITrl CreateSegmentTrl(ITrl parent, FastRow row)
        {
            string segment     = string.Empty;

            // A null first cell gives an empty segment name instead of an exception. The schema
            // and connection come from the parent query object.
            if (row[0] != null) {
                segment = row[0].ToString();
            }

            return new SegmentTrl(parent.Parser.Schema, segment, null, parent.Connection);
        }

        public static ITrl CreateTrl(Table.TableTrl tableTrl, IConnection conn)
        {
            ShowTrl trl = new ShowTrl(tableTrl.Location + "/SEGMENTINFO", conn, CreateControl);
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Segment");
            trl.Sql = Table.TableListTrl.TableSegmentInformation;
            trl.Parameters = new object[] { string.Format("{0}.{1}",tableTrl.Parser.Extra[0],tableTrl.Name) };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;

            // Casts trl.Data directly, so a non-FastTable result would throw here.
            FastTable data = (FastTable)trl.Data;

            FastUtil.RenameCaption(data, "Data_located_on_segment", Global.GetString("Segment name"));
        }
    }
}
