/*
 * Builds the Properties tab for a segment as a property grid with five fields under one General
 * category. CreateTrl runs SegmentSizeInformation with the schema and the segment name.
 * trl_QueryDone then rescales the first row's size, used and free values with
 * HelperFunctions.AutoConvertKB and puts each chosen unit's name into that column's caption.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Util;
using Quest.Toad.SAP.Types;
using System.Globalization;
using Quest.Toad.SAP.Trl.ASE.Segment;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class SegmentInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl ctrl = BasePropertyViewControl.CheckControl(trl, oldControl);
            // Clearing first means a control handed back by CheckControl ends up with only the
            // five fields below.
            ctrl.Categories.Clear();
            ctrl.Fields.Clear();

            VerticalGridCategory gen = ctrl.Categories.Add(Global.GetString("General"));
            ctrl.DefaultCategory = gen;
            ctrl.Fields.Add("name", gen);
            ctrl.Fields.Add("hasaction", gen);
            ctrl.Fields.Add("size", gen);
            ctrl.Fields.Add("used", gen);
            ctrl.Fields.Add("free", gen);

            ctrl.Trl = trl;
            return ctrl;
        }

        public static ITrl CreateTrl(SegmentTrl segmentTrl, Db.IConnection conn)
        {
            var st = new ShowTrl(segmentTrl.Location + '/' + "SEGMENTINFO", conn, CreateControl);
            st.QueryDone += trl_QueryDone;
            st.Name = Global.GetString("Properties");
            st.Sql = SegmentListTrl.SegmentSizeInformation;
            st.Parameters = new object[] { segmentTrl.Parser.Schema, segmentTrl.Name };
            return st;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // Units default to KB, so captions read KB when there are no rows or a value is not an
            // ASEToadDecimal.
            var sFUoMs = HelperFunctions.FileSizeUoM.KB;
            var uUoMs = HelperFunctions.FileSizeUoM.KB;
            var fUoMs = HelperFunctions.FileSizeUoM.KB;

            FastTable table = (FastTable)trl.Data;
            if (table != null && table.Rows.Count > 0)
            {
                double used = 0;
                double size = 0;
                double free = 0;
                // When a value cannot be parsed, TryParse with the invariant culture leaves 0 in
                // its place.
                if ((table.Rows[0]["size"]) != null) { double.TryParse((table.Rows[0]["size"]).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out size); }
                if ((table.Rows[0]["used"]) != null) { double.TryParse((table.Rows[0]["used"]).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out used); }
                // Free is derived from the unconverted values, so size 2048 and used 512 give
                // 1536; it replaces the free column only when that cell holds an ASEToadDecimal.
                free = size - used;
                if (table.Rows[0]["size"] is ASEToadDecimal)
                {
                    // Each value is converted on its own, so size, used and free may end up in
                    // different units, each named in its own caption.
                    size = HelperFunctions.AutoConvertKB(size, out sFUoMs);
                    table.Rows[0]["size"] = new ASEToadDecimal((decimal)size);
                }
                if (table.Rows[0]["used"] is ASEToadDecimal)
                {
                    used = HelperFunctions.AutoConvertKB(used, out uUoMs);
                    table.Rows[0]["used"] = new ASEToadDecimal((decimal)used);
                }
                if (table.Rows[0]["free"] is ASEToadDecimal)
                {
                    free = HelperFunctions.AutoConvertKB(free, out fUoMs);
                    table.Rows[0]["free"] = new ASEToadDecimal((decimal)free);
                }
            }

            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Segment name"));
            FastUtil.RenameCaption(trl.FastTable, "hasaction", Global.GetString("Has threshold action"));
            // Enum.GetName turns the unit into its name, such as KB, which fills the {0}
            // placeholder.
            FastUtil.RenameCaption(trl.FastTable, "size", Global.GetString("Total size in {0}", Enum.GetName(typeof(HelperFunctions.FileSizeUoM), sFUoMs)));
            FastUtil.RenameCaption(trl.FastTable, "used", Global.GetString("Space used in {0}", Enum.GetName(typeof(HelperFunctions.FileSizeUoM), uUoMs)));
            FastUtil.RenameCaption(trl.FastTable, "free", Global.GetString("Space free in {0}", Enum.GetName(typeof(HelperFunctions.FileSizeUoM), fUoMs)));
        }

    }
}
