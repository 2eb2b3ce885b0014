/*
 * Shows a device's properties in a vertical property view. CreateTrl sets up the device query with
 * the device name and subscribes trl_QueryDone. When the query is done, that handler rescales the
 * total size and free space of the first row to a readable unit. It then gives every column a
 * localized caption, putting the chosen units into the size captions. CreateControl lays out the
 * fields under one General category, and its field names must match the query's column names.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Sybase.Data.AseClient;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Data;
using Quest.FastData;
using Quest.Toad.Grid;
using Quest.Toad.Grid.Vertical;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class DeviceInfoTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);
            // Categories and fields are cleared first because CheckControl may return the old
            // control, which would otherwise keep its previous layout.
            ctl.Categories.Clear();
            ctl.Fields.Clear();
            VerticalGridCategory generalCategory = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = generalCategory;

            ctl.Fields.Add("name", generalCategory);
            ctl.Fields.Add("phyname", generalCategory);
            ctl.Fields.Add("crdate", generalCategory);
            ctl.Fields.Add("resizedate", generalCategory);
            ctl.Fields.Add("defaultdisk", generalCategory);
            ctl.Fields.Add("physicaldisk", generalCategory);
            ctl.Fields.Add("logicaldisk", generalCategory);
            ctl.Fields.Add("skipheader", generalCategory);
            ctl.Fields.Add("dumpdevice", generalCategory);
            ctl.Fields.Add("serialwrites", generalCategory);
            ctl.Fields.Add("diskmirrored", generalCategory);
            ctl.Fields.Add("readsmirrored", generalCategory);
            ctl.Fields.Add("secondarymirrorsideonly", generalCategory);
            ctl.Fields.Add("mirrorenabled", generalCategory);
            ctl.Fields.Add("masterdeviceismirrored", generalCategory);
            ctl.Fields.Add("unixdsync", generalCategory);
            ctl.Fields.Add("totalsize", generalCategory);
            ctl.Fields.Add("freespace", generalCategory);
            ctl.Fields.Add("dumptype", generalCategory);
            ctl.Trl = trl;
            
            
            return ctl;
        }
        public static ITrl CreateTrl(SAP.Trl.ASE.Device.DeviceTrl deviceTrl, IConnection conn)
        {
            // A plain ShowTrl rather than a SybaseShowTrl; the post-processing lives in the
            // QueryDone handler attached here.
            ShowTrl trl = new ShowTrl(string.Format("{0}/{1}", deviceTrl.Location, "DEVICEINFO"), conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.Device.DeviceListTrl.DeviceInformation;
            trl.Parameters = new object[] { deviceTrl.Name };
            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // Units start at B, so the captions below still name a unit when no rows come back,
            // e.g. Total size in B.
            HelperFunctions.FileSizeUoM unitTotalSize = HelperFunctions.FileSizeUoM.B;
            HelperFunctions.FileSizeUoM unitFreeSpace = HelperFunctions.FileSizeUoM.B;
            FastTable result = (FastTable)trl.Data;
            // Only the first row is rescaled.
            if (result != null && result.Rows.Count > 0)
            {
                double freeSpace = 0;
                double totalSize = 0;
                // A missing or unparsable value leaves the size at 0, and a negative free space is
                // clamped to 0 before conversion.
                if (result.Rows[0]["totalsize"] != null)
                    double.TryParse(result.Rows[0]["totalSize"].ToString(), out totalSize);
                if (result.Rows[0]["freespace"] != null)
                    double.TryParse(result.Rows[0]["freespace"].ToString(), out freeSpace);
                if (freeSpace < 0)
                    freeSpace = 0;

                // AutoConvertKB returns the rescaled number and reports the unit it chose through
                // the out parameter, so total size and free space may end up in different units.
                totalSize = HelperFunctions.AutoConvertKB((double)totalSize, out unitTotalSize);
                freeSpace = HelperFunctions.AutoConvertKB((double)freeSpace, out unitFreeSpace);

                AseDecimal retValue;
                // Total size is always written back as an AseDecimal parsed from the converted
                // number's text.
                AseDecimal.TryParse(totalSize.ToString(), out retValue);

                result.Rows[0]["totalsize"] = retValue;
                // On servers at or below 12.5.4 whose freespace column is typed int, an int is
                // written back to match the column type; otherwise free space is stored as an
                // AseDecimal, like total size.
                if (trl.Connection.Version <= new DatabaseVersion(12, 5, 4) && result.Columns["freespace"].DataType == typeof(int))
                {
                    int freeSpaceValue = 0; int.TryParse(freeSpace.ToString(), out freeSpaceValue);

                    result.Rows[0]["freespace"] = freeSpaceValue;
                }
                else
                {
                    AseDecimal.TryParse(freeSpace.ToString(), out retValue);
                    result.Rows[0]["freespace"] = retValue;
                }
            }

            // Captions are renamed even when there were no rows; the two size captions take the
            // unit names found above.
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Device name"));
            FastUtil.RenameCaption(trl.FastTable, "phyname", Global.GetString("Physical name"));
            FastUtil.RenameCaption(trl.FastTable, "crdate", Global.GetString("Create date"));
            FastUtil.RenameCaption(trl.FastTable, "resizedate", Global.GetString("Resize date"));
            FastUtil.RenameCaption(trl.FastTable, "defaultdisk", Global.GetString("Default disk"));
            FastUtil.RenameCaption(trl.FastTable, "physicaldisk", Global.GetString("Physical disk"));
            FastUtil.RenameCaption(trl.FastTable, "logicaldisk", Global.GetString("Logical disk"));
            FastUtil.RenameCaption(trl.FastTable, "skipheader", Global.GetString("Skip header"));
            FastUtil.RenameCaption(trl.FastTable, "dumpdevice", Global.GetString("Dump device"));
            FastUtil.RenameCaption(trl.FastTable, "serialwrites", Global.GetString("Serial writes"));
            FastUtil.RenameCaption(trl.FastTable, "diskmirrored", Global.GetString("Disk mirrored"));
            FastUtil.RenameCaption(trl.FastTable, "readsmirrored", Global.GetString("Reads mirrored"));
            FastUtil.RenameCaption(trl.FastTable, "secondarymirrorsideonly", Global.GetString("Secondary mirror side only"));
            FastUtil.RenameCaption(trl.FastTable, "mirrorenabled", Global.GetString("Mirror enabled"));
            FastUtil.RenameCaption(trl.FastTable, "masterdeviceismirrored", Global.GetString("Master device mirrored"));
            FastUtil.RenameCaption(trl.FastTable, "unixdsync", Global.GetString("File device uses dsync setting"));
            FastUtil.RenameCaption(trl.FastTable, "totalsize", Global.GetString("Total size in {0}", System.Enum.GetName(typeof(HelperFunctions.FileSizeUoM), unitTotalSize)));
            FastUtil.RenameCaption(trl.FastTable, "freespace", Global.GetString("Space free in {0}", System.Enum.GetName(typeof(HelperFunctions.FileSizeUoM), unitFreeSpace)));
            FastUtil.RenameCaption(trl.FastTable, "dumptype", Global.GetString("Dump type"));
            FastUtil.RenameCaption(trl.FastTable, "isdefaultdisk", Global.GetString("Is default disk"));
        }
    }
}
