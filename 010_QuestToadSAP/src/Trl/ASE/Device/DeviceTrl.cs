/*
 * Models one ASE device as a tree node. The list's CreateTrl or Clone fills its properties, and
 * the node builds its sub-tabs, folder, drop SQL and recreate SQL from them. RecreateSource mixes
 * those stored properties with a fresh detail query for the size and dump type.
 */
using System;
using System.Data;
using System.Globalization;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Util;
using Quest.FastData;
using Global = Quest.Toad.Util.Global;

namespace Quest.Toad.SAP.Trl.ASE.Device
{
    public sealed class DeviceTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Set once in the constructor; Name, Clone and the generated SQL all use it.
        /// </summary>
        private readonly string _name;

        public DeviceTrl(IConnection conn, string name, object deviceData)
            : base(TrlStrings.CreateNewStringTrl(typeof(DeviceTrl), name, null, null, deviceData, conn), conn)
        {
            _name = name;
        }

        public string DeviceName => _name;

        public string MirrorName { get; set; }

        public string PhysicalDeviceName { get; set; }

        public int ControlType { get; set; }

        public bool IsDefaultDisk { get; set; }

        public double TotalSize { get; set; }

        public double FreeSpace { get; set; }

        public int DeviceID { get; set; }

        public bool IsInMemory { get; set; }

        public bool DirectIO { get; set; }

        public bool DSync { get; set; }

        public HelperFunctions.FileSizeUoM TotalSizeUoM { get; set; }

        public HelperFunctions.FileSizeUoM FreeSpaceUoM { get; set; }

        #region Overrides of ObjectTrl

        public override string Name => DeviceName;

        public bool IsMirrored { get; set; }

        public bool MirroreEnabled { get; set; }

        /// <summary>
        /// The info and source tabs are always present; the stacked bar tab is added only for
        /// versions strictly above 12.5.0, so a 12.5.0 server gets two tabs.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            var subTrls = new TrlCollection
            {
                DeviceInfoTab.CreateTrl(this, Connection),
                SourceTab.CreateTrl(this, Connection)
            };

            if (Connection.Version > new DatabaseVersion("12.5.0"))
                subTrls.Add(StackedBarTab.CreateTrl(this, Connection));

            return subTrls;
        }

        #endregion

        #region Overrides of ObjectTrl

        public override bool InSchema => false;

        public override string ParentDescription => null;

        public override string SubFolder
        {
            get
            {
                // In-memory is checked first, so an in-memory device lands in that folder whatever
                // its ControlType; a ControlType of 1, or of 9 and up, gets no sub folder.
                if (IsInMemory)
                    return Global.GetString("In-Memory Devices");
                if (ControlType == 0)
                    return Global.GetString("Database Devices");
                if (ControlType > 1 && ControlType < 9)
                    return Global.GetString("Dump Devices");
                return null;
            }
        }

        public override int ImageIndex => 628;

        public override int SelectedImageIndex => 628;

        public override int StateImageIndex => -1;

        #endregion

        #region Implementation of ICloneable

        public object Clone()
        {
            // Device data is passed as null; every settable property is copied across, including
            // both size units and the mirror flags.
            var newDevice = new DeviceTrl(Connection, _name, null)
            {
                PhysicalDeviceName = PhysicalDeviceName,
                ControlType = ControlType,
                IsDefaultDisk = IsDefaultDisk,
                TotalSize = TotalSize,
                FreeSpace = FreeSpace,
                TotalSizeUoM = TotalSizeUoM,
                FreeSpaceUoM = FreeSpaceUoM,
                DeviceID = DeviceID,
                IsInMemory = IsInMemory,
                MirrorName = MirrorName,
                DirectIO = DirectIO,
                DSync = DSync,
                IsMirrored=IsMirrored,
                MirroreEnabled = MirroreEnabled
            };

            return newDevice;
        }


        #endregion

        #region Implementation of ITrlDrop

        public string GetDropSql(object options)
        {
            var sqlBuilder = new AseSqlBuilder(Connection) { Batch = false };
            // Drops by Name, which is the device name given at construction.
            sqlBuilder.DropDevice(Name);
            return sqlBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlSource

        /// <summary>
        /// Source and RecreateSource run the detail query on every read, so each access costs a
        /// round trip to the server.
        /// </summary>
        public string Source => RecreateSource;

        public string RecreateSource
        {
            get
            {
                // Picks the DeviceInformation text for this connection and passes Name for its
                // quoted-name placeholder.
                var adapter = Connection.Adapter(DeviceListTrl.DeviceInformation.Version(Connection, false).Sql.ToString(CultureInfo.InvariantCulture), Name);
                var ds = new FastTable();
                adapter.Fill(ds);

                string totalSizeChar = string.Empty;
                double totalSize = 0;
                HelperFunctions.FileSizeUoM conversionUom;
                var isDumpDevice = false;
                var dumpType = string.Empty;
                // With no row, the size stays 0, the unit suffix stays empty and the device is
                // treated as not being a dump device.
                if (ds != null && ds.Rows.Count > 0)
                {
                    double dbSize = 0;
                    
                    if (ds.Rows[0]["totalsize"] != null)
                        double.TryParse(ds.Rows[0]["totalSize"].ToString(), out dbSize);
                    if (ds.Rows[0]["dumpdevice"] != null)
                        bool.TryParse(ds.Rows[0]["dumpdevice"].ToString(), out isDumpDevice);
                    if (ds.Rows[0]["dumptype"] != null)
                        dumpType = ds.Rows[0]["dumptype"].ToString();
                    
                    totalSize = HelperFunctions.AutoConvertKB(dbSize, out conversionUom);
                    // The suffix is the first letter of the unit's enum member name; it is
                    // appended to the size for disk dump devices and for ordinary devices.
                    totalSizeChar = Enum.GetName(typeof(HelperFunctions.FileSizeUoM), conversionUom).Substring(0, 1);
                }

                // Physical name, in-memory flag, control type and device id come from this
                // object's properties, not from the query, so CreateTrl or Clone must have set
                // them for the output to be right.
                var sqlBuilder = new AseSqlBuilder(Connection) { Batch = false };
                //create the device
                if (isDumpDevice)
                {
                    // Only disk dump devices get the unit suffix; tape and other dump types pass
                    // the bare number, and in-memory devices also get no suffix.
                    if (dumpType.Equals("Disk", StringComparison.InvariantCultureIgnoreCase))
                    sqlBuilder.CreateDumpDevice(Name, PhysicalDeviceName, totalSize.ToString(CultureInfo.InvariantCulture) + totalSizeChar, dumpType);
                    else
                        sqlBuilder.CreateDumpDevice(Name, PhysicalDeviceName, totalSize.ToString(CultureInfo.InvariantCulture), dumpType);
                }
                else if (IsInMemory)
                    sqlBuilder.CreateInMemoryDevice(Name, PhysicalDeviceName, totalSize.ToString(CultureInfo.InvariantCulture));
                else
                    sqlBuilder.CreateDevice(Name, PhysicalDeviceName, totalSize.ToString(CultureInfo.InvariantCulture) + totalSizeChar, null, true, ControlType, DeviceID);

                return sqlBuilder.ToString();
            }
        }

        #endregion
    }
}
