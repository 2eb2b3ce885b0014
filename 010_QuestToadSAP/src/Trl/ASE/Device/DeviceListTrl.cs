/*
 * Lists the devices of a Sybase ASE server and turns each result row into a DeviceTrl. Init fills
 * two shared Sql objects with version-tagged query texts. DeviceListSql feeds this list and is
 * assigned in the constructor, while DeviceInformation is read by DeviceTrl.RecreateSource for one
 * named device. CreateTrl maps a FastRow column by column onto a DeviceTrl and converts its sizes
 * to a display unit. FindDevice reuses that mapping on rows already held in Data, and the
 * extra-column ids follow the column order of the list queries.
 */
using System;
using System.Linq;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Util;
using Global = Quest.Toad.Util.Global;
using System.Text;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Device
{
    public sealed class DeviceListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Holds the list query texts; it gets them only in Init and is reached from outside this
        /// class only through the Sql property set in the constructor.
        /// </summary>
        private static readonly Sql DeviceListSql = new Sql(typeof(DeviceListTrl), "DeviceList",
            "List of all devices on the server");

        /// <summary>
        /// Public so DeviceTrl can fetch the single-device query; each of its texts takes the
        /// device name through a {{StringQuote(?)}} placeholder.
        /// </summary>
        public static readonly Sql DeviceInformation = new Sql(typeof(DeviceListTrl), "DeviceInformation",
            "information about a given device");

        public DeviceListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DeviceListTrl), null, null, null, null, conn), conn)
        {
            // Points this list at the device list query set; CreateTrl expects the column names
            // those queries return.
            Sql = DeviceListSql;
        }

        /// <summary>
        /// Every field starts at a default and is overwritten only when its column is non-null;
        /// TryParse also leaves 0 or false when the text does not parse, so a missing or odd value
        /// never throws here.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            var name = string.Empty;
            var physicalDeviceName = string.Empty;
            var controlType = 0;
            var isDefaultDisk = false;
            double totalSize = 0;
            double freeSpace = 0;
            var deviceId = 0;
            var inMemory = false;
            var mirrorName = string.Empty;
            var directIO = false;
            var dSync = false;
            var isMirrored = false;
            var mirrorEnabled = false;

            if (row["name"] != null)
                name = row["name"].ToString();
            if (row["phyname"] != null)
                physicalDeviceName = row["phyname"].ToString();
            if (row["cntrltype"] != null)
                int.TryParse(row["cntrltype"].ToString(), out controlType);
            if (row["isdefaultdisk"] != null)
                bool.TryParse(row["isdefaultdisk"].ToString(), out isDefaultDisk);
            if (row["totalsize"] != null)
                double.TryParse(row["totalsize"].ToString(), out totalSize);
            if (row["freespace"] != null)
                double.TryParse(row["freespace"].ToString(), out freeSpace);
            if (row["vdevno"] != null)
                int.TryParse(row["vdevno"].ToString(), out deviceId);
            // bool.TryParse accepts only True or False text, so numeric text fails and stays
            // false; the 11.0.0 list query returns a literal 0 for IsInMemory, whose text "0" ends
            // up false this way.
            if (row["IsInMemory"] != null)
                bool.TryParse(row["IsInMemory"].ToString(), out inMemory);
            if (row["mirrorname"] != null)
                mirrorName = row["mirrorname"].ToString();
            if (row["directio"] != null)
                bool.TryParse(row["directio"].ToString(), out directIO);
            if (row["dsync"] != null)
                bool.TryParse(row["dsync"].ToString(), out dSync);
            // Both mirror flags are read only when both columns are non-null; if either is null,
            // both stay false.
            if (row["diskmirrored"] != null && row["mirrorenabled"] != null)
            {
                bool.TryParse(row["diskmirrored"].ToString(), out isMirrored);
                bool.TryParse(row["mirrorenabled"].ToString(), out mirrorEnabled);
            }

            // Sizes and mirror flags are set after construction because the sizes first need the
            // unit conversion below.
            var device = new DeviceTrl(Connection, name, null)
            {
                PhysicalDeviceName = physicalDeviceName,
                ControlType = controlType,
                IsDefaultDisk = isDefaultDisk,
                DeviceID = deviceId,
                IsInMemory = inMemory,
                MirrorName = mirrorName,
                DirectIO = directIO,
                DSync = dSync,
            };

            // Clamps free space so that a negative result, which the query's subtraction gives
            // when counted usage exceeds the computed total, shows as zero.
            if (freeSpace < 0)
                freeSpace = 0;

            // AutoConvertKB rescales the raw number and returns the unit it picked through the out
            // parameter; value and unit are stored as a pair, so total and free space can end up
            // in different units.
            HelperFunctions.FileSizeUoM totalSizeUom;
            device.TotalSize = HelperFunctions.AutoConvertKB(totalSize, out totalSizeUom);
            device.TotalSizeUoM = totalSizeUom;

            HelperFunctions.FileSizeUoM freeSizeUom;
            device.FreeSpace = HelperFunctions.AutoConvertKB(freeSpace, out freeSizeUom);
            device.FreeSpaceUoM = freeSizeUom;

            device.IsMirrored = isMirrored;
            device.MirroreEnabled = mirrorEnabled;

            return device;
        }

        /// <summary>
        /// Registers the SQL texts: three list variants tagged 15.0.0, 15.5.0 and 11.0.0, and two
        /// device-information variants tagged 15.0.0 and 11.0.0. It must run before any of these
        /// Sql objects is asked for text.
        /// </summary>
        public static void Init()
        {
            var tb = new StringBuilder();

            // isdefaultdisk is 0 only for a device that is not in-memory (the status2 & 8 bit also
            // returned as IsInMemory) and whose cntrltype is from 2 to 8, the range
            // DeviceTrl.SubFolder files as dump devices; cntrltype 0 yields 1. For cntrltype 0,
            // freespace subtracts the used pages, scaled by @@maxpagesize/1024, from the total.
            // For example, a high-low+1 of 1000 gives a total of 2000, and 100 used pages at a
            // page size of 2048 subtract 200, leaving 1800. With no sysusages rows the sum is null
            // and isnull falls back to the total.
            tb.AppendLine(@"select d.name, d.phyname, d.cntrltype, 
                       convert(bit,case when (convert(bit, isnull(status2, 0) & 8)<>1 and (cntrltype >1 and cntrltype<9)) then 0
                       else 1 end)
                       as isdefaultdisk,  
                        convert(decimal, (d.high - d.low + 1) * 2) as totalsize, 
                        case d.cntrltype when 0 then isnull((select((d.high - d.low + 1) * 2) - ((sum(u.size)*(@@maxpagesize/1024))) from master..sysusages u  where u.vdevno = d.vdevno),  
                        convert (decimal, (d.high - d.low + 1) * 2)) else 0 end as freespace, d.vdevno, 
                        convert(bit, d.status2 & 8 ) as IsInMemory,
                        mirrorname = d.mirrorname,
                        convert(bit,status&16384) dsync,
                        convert(bit,status2&1) directio,
                        convert(bit, isnull(status, 0) & 64) as diskmirrored, 
                        convert(bit, isnull(status, 0) & 512) as mirrorenabled
                        from master..sysdevices d group by d.name, d.phyname order by d.name asc");

            DeviceListSql.Add(tb.ToString(), "ASE", "15.0.0");


            var tb1 = new StringBuilder();

            // Uses the same columns and arithmetic as the 15.0.0 text, but converts freespace to
            // decimal and wraps the in-memory bit in isnull, so a null status2 gives 0.
            tb1.Append(@"select name, phyname, cntrltype, 
                       convert(bit,case when (convert(bit, isnull(status2, 0) & 8)<>1 and (cntrltype >1 and cntrltype<9)) then 0
                       else 1 end)
                       as isdefaultdisk,
                        convert(decimal, (high - low + 1) * 2) as totalsize,  
                        convert(decimal,case sdev.cntrltype when 0 then isnull((select ((sdev.high - sdev.low + 1) * 2)-((sum(u.size)*(@@maxpagesize/1024))) 
                        from master..sysusages u 
                        where u.vdevno = sdev.vdevno), convert (decimal, (sdev.high - sdev.low + 1) * 2)) else 0 end) as freespace,
                        sdev.vdevno, 
                        convert(bit, isnull(status2, 0) & 8 ) as IsInMemory ,
                        mirrorname = sdev.mirrorname,
                        convert(bit,status&16384) dsync,
                        convert(bit,status2&1) directio,
                        convert(bit, isnull(status, 0) & 64) as diskmirrored, 
                        convert(bit, isnull(status, 0) & 512) as mirrorenabled
                        FROM master.dbo.sysdevices sdev left join 
       (SELECT sum (convert(decimal, suages.[size]) * @@maxpagesize / 1024)
                  AS USED,
               suages.vdevno
          FROM master.dbo.sysusages suages
        GROUP BY suages.vdevno) su on sdev.vdevno = su.vdevno
order by name asc");

            DeviceListSql.Add(tb1.ToString(), "ASE", "15.5.0");

            var tb2 = new StringBuilder();
            // The 11.0.0 variant uses neither @@maxpagesize nor vdevno in sysusages. It reads a
            // value from spt_values in place of the page size and matches usage rows whose vstart
            // falls between low and high. It computes vdevno by dividing low by 16777216 and
            // adding 256 when the quotient is negative. IsInMemory and directio are fixed at 0.
            tb2.AppendLine(@"select d.name, d.phyname, d.cntrltype,
                       convert(bit,case when (cntrltype >1 and cntrltype<9) then 0
                       else 1 end)
                       as isdefaultdisk,
                          convert(decimal, (d.high - d.low + 1) * 2) as totalsize,   
                          case d.cntrltype when 0 then isnull((select((d.high - d.low + 1) * 2) -  
                          ((sum(u.size)*((select low from master..spt_values where number = 1 and type = 'E') / 1024)))   
                          from master..sysusages u where u.vstart between d.low and d.high), 
                          convert (decimal, (d.high - d.low + 1) * 2)) else 0 end as freespace, 
                          case when low/16777216 >= 0 then low/16777216 else low/16777216 + 256 end vdevno, 
                          0 as IsInMemory ,
                        mirrorname = d.mirrorname,
                        convert(bit,status&16384) dsync,
                        convert(bit,0&1) directio,
                        convert(bit, isnull(status, 0) & 64) as diskmirrored, 
                        convert(bit, isnull(status, 0) & 512) as mirrorenabled
                          from master..sysdevices d group by d.name, d.phyname ");

            DeviceListSql.Add(tb2.ToString(), "ASE", "11.0.0");

            var tbInfo15 = new StringBuilder();

            // Per-device detail for RecreateSource, with one bit column per status flag. dumptype
            // is 'Disk' for cntrltype 2 with high 0, 'Tape' for cntrltype above 2 or for 2 with a
            // non-zero high, and null otherwise. totalsize uses (high-low+1)*2 only for cntrltype
            // 0 and high/32*1024 for the others.
            tbInfo15.AppendLine(@"select
                      d.name, d.phyname, d.crdate, d.resizedate, 
                      convert(bit,case when (convert(bit, isnull(status2, 0) & 8)<>1 and (cntrltype >1 and cntrltype<9)) then 0
                      else 1 end)
                      as isdefaultdisk,
                      convert(bit, isnull(status, 0) & 2) as physicaldisk, 
                      convert(bit, isnull(status, 0) & 4) as logicaldisk, 
                      convert(bit, isnull(status, 0) & 8) as skipheader, 
                      convert(bit, isnull(status, 0) & 16) as dumpdevice, 
                      convert(bit, isnull(status, 0) & 32) as serialwrites, 
                      convert(bit, isnull(status, 0) & 64) as diskmirrored, 
                      convert(bit, isnull(status, 0) & 128) as readsmirrored, 
                      convert(bit, isnull(status, 0) & 256) as secondarymirrorsideonly, 
                      convert(bit, isnull(status, 0) & 512) as mirrorenabled, 
                      convert(bit, isnull(status, 0) & 1024) as masterdeviceismirrored, 
                      convert(bit, isnull(status, 0) & 16384) as unixdsync, 
                      case d.cntrltype when 0 then convert(decimal, (d.high - d.low + 1) * 2) else d.high/32*1024 end as totalsize, 
                      convert(decimal,case d.cntrltype when 0 then isnull((select ((d.high - d.low + 1) * 2)-((sum(u.size)*(@@maxpagesize/1024))) 
                      from master..sysusages u 
                      where u.vdevno = d.vdevno), convert (decimal, (d.high - d.low + 1) * 2)) else 0 end) as freespace, case when cntrltype = 2 and high = 0 THEN 'Disk' when cntrltype > 2 or cntrltype = 2 and high != 0 then 'Tape' end as dumptype from master..sysdevices d 
                      where d.name = {{StringQuote(?)}} 
                      group by d.name, d.phyname ");

            DeviceInformation.Add(tbInfo15.ToString(), "ASE", "15.0.0");

            var tbInfo12 = new StringBuilder();

            // Older variant of the detail query: crdate and resizedate come back as null,
            // isdefaultdisk ignores the in-memory bit, and free space is computed as in the 11.0.0
            // list query.
            tbInfo12.AppendLine(@"select 
                      d.name, d.phyname, null as crdate, null as resizedate, 
                      convert(bit,case when (cntrltype >1 and cntrltype<9) then 0
                      else 1 end)
                      as isdefaultdisk,
                      convert(bit, isnull(status, 0) & 2) as physicaldisk, 
                      convert(bit, isnull(status, 0) & 4) as logicaldisk, 
                      convert(bit, isnull(status, 0) & 8) as skipheader, 
                      convert(bit, isnull(status, 0) & 16) as dumpdevice, 
                      convert(bit, isnull(status, 0) & 32) as serialwrites, 
                      convert(bit, isnull(status, 0) & 64) as diskmirrored, 
                      convert(bit, isnull(status, 0) & 128) as readsmirrored, 
                      convert(bit, isnull(status, 0) & 256) as secondarymirrorsideonly, 
                      convert(bit, isnull(status, 0) & 512) as mirrorenabled, 
                      convert(bit, isnull(status, 0) & 1024) as masterdeviceismirrored, 
                      convert(bit, isnull(status, 0) & 16384) as unixdsync, 
                      case d.cntrltype when 0 then convert(decimal, (d.high - d.low + 1) * 2) else d.high/32*1024 end as totalsize, 
                      convert(decimal,case d.cntrltype when 0 then isnull((select((d.high - d.low + 1) * 2) - ((sum (u.size) * ((select low from master..spt_values where number = 1 and type = 'E') / 1024)))
                      from master..sysusages u 
                      where u.vstart between d.low and d.high), convert (decimal, (d.high - d.low + 1) * 2)) else 0 end) as freespace, case when cntrltype = 2 and high = 0 THEN 'Disk' when cntrltype > 2 or cntrltype = 2 and high != 0 then 'Tape' end as dumptype from master..sysdevices d 
                      where d.name = {{StringQuote(?)}} 
                      group by d.name, d.phyname ");

            DeviceInformation.Add(tbInfo12.ToString(), "ASE", "11.0.0");
        }

        #region Implementation of ITrlType

        /// <summary>
        /// This method finds the device
        /// </summary>
        /// <param name="device"></param>
        /// <returns>the found device</returns>
        public DeviceTrl FindDevice(string device)
        {
            // Data must hold a FastTable, or this cast throws.
            var table = (FastTable)Data;

            // Matches the name case-insensitively with the invariant culture and builds a fresh
            // DeviceTrl for the first match only, so each call returns a new object. It returns
            // null when nothing matches.
            return table.Rows.Cast<FastRow>()
                .Where(row => row["name"] != null && row["name"].ToString().Equals(device, StringComparison.InvariantCultureIgnoreCase))
                .Select(row => (DeviceTrl)CreateTrl(row)).FirstOrDefault();
        }

        public bool InSchema => false;

        public string ParentDescription => Global.GetString("Server Objects");

        public string SubFolder => null;

        #endregion

        #region ITrlImages

        public int ImageIndex => 628;

        public int SelectedImageIndex => 628;

        public int StateImageIndex => -1;

        #endregion

        #region Overrides of ConnectionTrl<IConnection,DataTable>

        public override string Description =>
            Global.GetString("List of devices");


        public override string Name =>
            Global.GetString("Devices");


        /// <summary>
        /// Wraps the fetched rows in a DBObjectLiveCache tied to this list rather than returning
        /// them as they are.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region Implementation of ITrlExtraColumnsAvailable

        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Each id equals the zero-based position of its column in the list queries:
                // phyname 1, cntrltype 2, isdefaultdisk 3, totalsize 4, freespace 5, vdevno 6. The
                // list is rebuilt on every read.
                System.Collections.Generic.List<TrlExtraColumn> extraCols = new System.Collections.Generic.List<TrlExtraColumn>
      {
        new SimpleExtraColumn(Global.GetString("Physical name"), "1", false),
        new SimpleExtraColumn(Global.GetString("Controller type"), "2", false),
        new SimpleExtraColumn(Global.GetString("Default disk"), "3", false),
        new SimpleExtraColumn(Global.GetString("Free"), "5", true),
        new SimpleExtraColumn(Global.GetString("Total"), "4", false)
      };
                // Device number is offered only from 15.0.0 up, so servers older than that get a
                // five-entry list.
                if (Connection.Version >= new DatabaseVersion("15.0.0"))
                {
                    extraCols.Add(new SimpleExtraColumn(Global.GetString("Device number"), "6", false));
                }

                return extraCols;
            }
        }

        #endregion
    }
}
