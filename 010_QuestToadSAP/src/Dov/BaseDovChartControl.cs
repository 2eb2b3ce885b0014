/*
 * Builds a four-chart dashboard of space use for one database device from a series of SQL queries.
 * Assigning Trl runs the whole load. The device's total and free space go to the device chart.
 * Databases allocated on the device are summed per database. Each database's fragments are summed
 * per device with sp_helpdb, and each database's data, index, unused and free space comes from
 * sp_spaceused after switching into it with "Use". The connection's current database is captured
 * first and restored afterwards. All sizes are normalised to megabytes before binding, so the four
 * charts share one unit.
 */
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Device;
using System;
using System.Collections.Generic;
using DevExpress.XtraCharts;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using Quest.FastData;
using System.Globalization;
using Quest.Toad.Util;


namespace Quest.Toad.SAP.Dov
{
    /// <summary>
    /// User control holding the four charts in a two-by-two table; it does nothing until Trl is
    /// assigned after construction.
    /// </summary>
    public class BaseDovChartControl : BaseUserControl
    {
        /// <summary>
        /// Backing field for Connection; when non-null it takes precedence over the trl's own
        /// connection for the first two queries.
        /// </summary>
        private IConnection _connection;
        public IConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        /// <summary>
        /// Device whose space is charted; most queries after the status check go through this
        /// object's Connection rather than the Connection property.
        /// </summary>
        private DeviceTrl _deviceTrl;

        /// <summary>
        /// Designer component container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraCharts.ChartControl chartDevice;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraCharts.ChartControl chartDatabase;
        private DevExpress.XtraCharts.ChartControl chartDbInDivece;
        private DevExpress.XtraCharts.ChartControl chartAllocated;

        /// <summary>
        /// Setting this property is the load step: every chart is refilled here, inside
        /// BeginInit/SuspendLayout brackets that ResumeCharts closes.
        /// </summary>
        public DeviceTrl Trl
        {
            get { return _deviceTrl; }
            set
            {
                chartDevice.BeginInit();
                chartAllocated.BeginInit();
                chartDbInDivece.BeginInit();
                chartDatabase.BeginInit();
                chartDevice.SuspendLayout();
                chartAllocated.SuspendLayout();
                chartDbInDivece.SuspendLayout();
                chartDatabase.SuspendLayout();
                this._deviceTrl = value;
                // Reads Trl, which is already the newly assigned value, so the trl's connection is
                // the fallback only when Connection is null.
                IConnection conn = this.Connection != null ? this.Connection : Trl.Connection;

                // With no connection available the method leaves before any query runs, and the
                // charts keep whatever they showed before.
                if (conn == null)
                {
                    return;
                }

                FastTable ft = new FastTable();

                // The device-information SQL is chosen for this connection's version and takes the
                // device name as a bound parameter; only the first returned row is read.
                conn.Adapter(DeviceListTrl.DeviceInformation.Version(conn, false).Sql.ToString(), this.Trl.Name).Fill(ft);

                List<DeviceSpace> deviceSpaceEntityList = new List<DeviceSpace>();
                if (ft != null && ft.Rows.Count > 0)
                {
                    // Both values start at 0, and TryParse also yields 0 when a cell is not
                    // numeric, so a bad cell charts as zero rather than throwing.
                    double deviceFree = 0, deviceTotalSize = 0;

                    if (ft.Rows[0]["totalsize"] != null)
                    {
                        double.TryParse(ft.Rows[0]["totalSize"].ToString(), out deviceTotalSize);
                    }
                    if (ft.Rows[0]["freespace"] != null)
                    {
                        double.TryParse(ft.Rows[0]["freespace"].ToString(), out deviceFree);
                    }
                    // A negative free value is clamped to 0 so that Allocated never exceeds the
                    // total.
                    if (deviceFree < 0)
                    {
                        deviceFree = 0;
                    }

                    // AutoConvertKB returns a scaled value plus its unit; the two switches below
                    // scale each value back to megabytes, so the bar is always in MB.
                    HelperFunctions.FileSizeUoM uomTotal1 = HelperFunctions.FileSizeUoM.B;
                    HelperFunctions.FileSizeUoM uomTotal2 = HelperFunctions.FileSizeUoM.B;
                    deviceTotalSize = HelperFunctions.AutoConvertKB(deviceTotalSize, out uomTotal2);
                    deviceFree = HelperFunctions.AutoConvertKB(deviceFree, out uomTotal1);
                    // Example: a value of 2 reported in GB becomes 2 * 1024 = 2048 MB. There is no
                    // MB case, so a value already in MB passes through unchanged.
                    switch (uomTotal2)
                    {
                        case HelperFunctions.FileSizeUoM.PB:
                            deviceTotalSize = deviceTotalSize * 1024 * 1024 * 1024;
                            break;
                        case HelperFunctions.FileSizeUoM.TB:
                            deviceTotalSize = deviceTotalSize * 1024 * 1024;
                            break;
                        case HelperFunctions.FileSizeUoM.GB:
                            deviceTotalSize = deviceTotalSize * 1024;
                            break;
                        case HelperFunctions.FileSizeUoM.KB:
                            deviceTotalSize = deviceTotalSize / 1024;
                            break;
                        case HelperFunctions.FileSizeUoM.B:
                            deviceTotalSize = deviceTotalSize / 1048576;
                            break;
                    }
                    switch (uomTotal1)
                    {
                        case HelperFunctions.FileSizeUoM.PB:
                            deviceFree = deviceFree * 1024 * 1024 * 1024;
                            break;
                        case HelperFunctions.FileSizeUoM.TB:
                            deviceFree = deviceFree * 1024 * 1024; break;
                        case HelperFunctions.FileSizeUoM.GB:
                            deviceFree = deviceFree * 1024; break;
                        case HelperFunctions.FileSizeUoM.KB:
                            deviceFree = deviceFree / 1024; break;
                        case HelperFunctions.FileSizeUoM.B:
                            deviceFree = deviceFree / 1048576; break;
                    }
                    // One DeviceSpace entry per device, with Allocated derived as total minus free
                    // in MB; for example, 2048 total and 512 free gives 1536 allocated.
                    deviceSpaceEntityList.Add(new DeviceSpace()
                    {
                        Name = _deviceTrl.Name,
                        UnAllocated = deviceFree,
                        Allocated = deviceTotalSize - deviceFree
                    });
                    var diagram = (XYDiagram)this.chartDevice.Diagram;
                    var diagram1 = (XYDiagram)this.chartAllocated.Diagram;
                    var diagram2 = (XYDiagram)this.chartDbInDivece.Diagram;
                    var diagram3 = (XYDiagram)this.chartDatabase.Diagram;

                }
                // BindDataForChart only appends points, so the device chart's two named series are
                // emptied first to avoid stacking a previous device's bars.
                chartDevice.Series["Allocated"].Points.Clear();
                chartDevice.Series["UnAllocated"].Points.Clear();
                BindDataForChart(deviceSpaceEntityList);

                FastTable ftstatus = new FastTable();
                // The device name is escaped and embedded in the query text to read the device's
                // row from master..sysdevices.
                conn.Adapter(string.Format("select * from master..sysdevices where name='{0}'", EscapeSqlLiteral(this.Trl.Name)), new object[] { }).Fill(ftstatus);

                if (ftstatus != null && ftstatus.Rows.Count > 0)
                {
                    string devicestatus = ftstatus.Rows[0]["status"].ToString().Trim();
                    // When the trimmed status is exactly "16", only the device chart gets its
                    // crosshair settings; the three per-database charts are left unfilled before
                    // the early return.
                    if (devicestatus == "16")
                    {
                        foreach (Series s in chartDevice.Series)
                        {
                            if (s.Label != null)
                                s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                            s.CrosshairLabelPattern = "{S}: {V}";
                        }
                        this.chartDevice.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
                        this.chartDevice.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.Default;
                        ResumeCharts();
                        return;


                    }
                }
                List<FastTable> templist = new List<FastTable>();
                List<DeviceSpaceAllocated> DBDeviceSpaceEntityList = new List<DeviceSpaceAllocated>();
	          	// One CommandResult is shared by every multi-result-set Fill below.
	          	CommandResult cr = new CommandResult(_deviceTrl.Connection);
	            string strDataBases = InitSql.ListAllocatedDBsForDevice.Version(_deviceTrl.Connection, false).Sql;
                // Fill returns one FastTable per result set; when more than one comes back, the
                // second is the one read, otherwise the first.
                templist = ((ToadDataAdapter)_deviceTrl.Connection.Adapter(string.Format(strDataBases, EscapeSqlLiteral(this.Trl.Name)), new object[] { })).Fill(cr);
                List<string> DataBaseList = new List<string>();
                int index = 0;
                if (templist.Count > 1)
                {
                    index = 1;
                }
                for (int i = 0; i < templist[index].Rows.Count; i++)
                {
                    FastRow Item = templist[index].Rows[i];
                    // Rows are aggregated by dbname. For example, two rows for one database sized
                    // "100.0 MB" and "1.0 GB" become a single entry of 100 + 1024 = 1124 MB.
                    // DataBaseList keeps the distinct names in first-seen order and drives the
                    // later loops.
                    if (!DataBaseList.Contains(Item["dbname"].ToString()))
                    {
                        DataBaseList.Add(Item["dbname"].ToString());
                        DBDeviceSpaceEntityList.Add(new DeviceSpaceAllocated()
                        {
                            Name = Item["dbname"].ToString(),
                            size = ConvertSizeToM(Item["size"].ToString().Trim())
                        });
                    }
                    else
                    {
                        for (int d = 0; d < DBDeviceSpaceEntityList.Count; d++)
                        {
                            if (DBDeviceSpaceEntityList[d].Name.Equals(Item["dbname"].ToString()))
                            {
                                DBDeviceSpaceEntityList[d].size += ConvertSizeToM(Item["size"].ToString().Trim());
                            }
                        }
                    }


                }

                // Feeds the chart of databases allocated on this device, with one series per
                // database.
                BindChartAllocatedDataSource(DBDeviceSpaceEntityList);

                //DataBases in Device Size
                List<FastTable> templist3 = new List<FastTable>();
                List<DataBaseInDevice> ListDatabasesInDevice = new List<DataBaseInDevice>();
                List<string> DevicesList = new List<string>();
                List<string> deviceList = new List<string>();
                // deviceList is reset for each database and only dedups that database's fragments,
                // while DevicesList collects distinct device names across all databases and
                // becomes the series list of the next chart.
                for (int i = 0; i < DataBaseList.Count; i++)
                {
                    deviceList.Clear();
                    templist3 = ((ToadDataAdapter)_deviceTrl.Connection.Adapter(string.Format("exec sp_helpdb '{0}'", EscapeSqlLiteral(DataBaseList[i])), new object[] { })).Fill(cr);
                    List<DbInDeviceSpace> ListDeviceSpace = new List<DbInDeviceSpace>();
                    int j = 0;
                    // sp_helpdb returns several result sets; the first one having a
                    // device_fragments column is used. If none has it, j stays 0 and the first set
                    // is read.
                    for (int x = 0; x < templist3.Count; x++)
                    {
                        if (templist3[x].Columns.Contains("device_fragments"))
                        {
                            j = x;
                            break;
                        }
                    }
                    for (int m = 0; m < templist3[j].Rows.Count; m++)
                    {
                        FastRow Item = templist3[j].Rows[m];
                        // Fragments on the same device within one database are summed, so each
                        // database holds one DbInDeviceSpace per device.
                        if (!deviceList.Contains(Item["device_fragments"].ToString().Trim()))
                        {
                            deviceList.Add(Item["device_fragments"].ToString().Trim());
                            ListDeviceSpace.Add(new DbInDeviceSpace()
                            {
                                DeviceName = Item["device_fragments"].ToString().Trim(),
                                Space = ConvertSizeToM(Item["size"].ToString().Trim())
                            });
                        }
                        else
                        {
                            for (int d = 0; d < ListDeviceSpace.Count; d++)
                            {
                                if (ListDeviceSpace[d].DeviceName.Equals(Item["device_fragments"].ToString().Trim()))
                                {
                                    ListDeviceSpace[d].Space += ConvertSizeToM(Item["size"].ToString().Trim());
                                }
                            }
                        }
                        if (!DevicesList.Contains(Item["device_fragments"].ToString().Trim()))
                        {
                            DevicesList.Add(Item["device_fragments"].ToString().Trim());
                        }
                    }
                    ListDatabasesInDevice.Add(new DataBaseInDevice()
                    {
                        Name = DataBaseList[i],
                        deviceSpace = ListDeviceSpace
                    });
                }
                // Builds the stacked chart of how each database's space splits across devices.
                SetChartDbInDevieceDataSource(ListDatabasesInDevice, DevicesList);
                // Remembered so the finally block can switch the connection back after the loop
                // below runs "Use" for each database.
                string currentDb = null;

                try
                {
                    FastTable templist4 = new FastTable();
                    FastTable ftCurrentDb = new FastTable();
                    // db_name() is read before any switch. If this query throws, currentDb stays
                    // null, the catch hides the chart, and no switch-back is attempted.
                    _deviceTrl.Connection.Adapter("select db_name() as dbname", new object[] { }).Fill(ftCurrentDb);
                    currentDb = ftCurrentDb.Rows[0]["dbname"].ToString().Trim();
                    List<FastTable> lists = new List<FastTable>();
                    List<entity> entityList = new List<entity>();

                    for (int i = 0; i < DataBaseList.Count; i++)
                    {
                        // The database name is quoted only when the connection's scheme reports
                        // that it needs quoting in SQL.
                        if (_deviceTrl.Connection.Scheme.NeedsQuoteInSql(_deviceTrl.Connection, DataBaseList[i]))
                            _deviceTrl.Connection.Execute("Use " + _deviceTrl.Connection.Scheme.Quote(_deviceTrl.Connection, DataBaseList[i], true));
                        else
                            _deviceTrl.Connection.Execute("Use " + DataBaseList[i]);
                        // sp_spaceused, run in the current database, returns two sets. The first
                        // row of the first set supplies database_name and database_size, and the
                        // first row of the second set supplies reserved, data, index_size and
                        // unused.
                        lists = ((ToadDataAdapter)_deviceTrl.Connection.Adapter(string.Format("exec sp_spaceused"), new object[] { })).Fill(cr);
                        FastRow ftr1 = lists[0].Rows[0];
                        FastRow ftr2 = lists[1].Rows[0];
                        // free is database size minus reserved. Example: "100.00 MB" and "60000
                        // KB" give 100 - 58.59 = 41.41 MB.
                        entityList.Add(new entity()
                        {
                            Name = ftr1["database_name"].ToString(),
                            data = ConvertSizeToMD(ftr2["data"].ToString()),
                            index = ConvertSizeToMD(ftr2["index_size"].ToString()),
                            unused = ConvertSizeToMD(ftr2["unused"].ToString()),
                            free = ConvertSizeToMD(ftr1["database_size"].ToString()) - ConvertSizeToMD(ftr2["reserved"].ToString())
                        });
                    }
                    this.BindChartDatabaseDataSource(entityList);

                }
                catch
                {
                    chartDatabase.Hide();
                }
                finally
                {
                    // Restores the database that was current before the loop, using the same
                    // quoting rule, so later users of the shared connection see the original
                    // context.
                    if (currentDb != null)
                    {
                        if (_deviceTrl.Connection.Scheme.NeedsQuoteInSql(_deviceTrl.Connection, currentDb))
                            _deviceTrl.Connection.Execute("Use " + _deviceTrl.Connection.Scheme.Quote(_deviceTrl.Connection, currentDb, true));
                        else
                            _deviceTrl.Connection.Execute("Use " + currentDb);
                    }
                }

                // The same presentation is applied to every chart: point labels are hidden and the
                // crosshair shows series name and value instead.
                foreach (Series s in chartDevice.Series)
                {
                    if (s.Label != null)
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    s.CrosshairLabelPattern = "{S}: {V}";
                }
                this.chartDevice.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
                this.chartDevice.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.Default;
                foreach (Series s in chartAllocated.Series)
                {
                    if (s.Label != null)
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    s.CrosshairLabelPattern = "{S}: {V}";
                }
                this.chartAllocated.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
                this.chartAllocated.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.Default;
                foreach (Series s in chartDbInDivece.Series)
                {
                    if (s.Label != null)
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    s.CrosshairLabelPattern = "{S}: {V}";
                }
                this.chartDbInDivece.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
                this.chartDbInDivece.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.Default;
                foreach (Series s in chartDatabase.Series)
                {
                    if (s.Label != null)
                        s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    s.CrosshairLabelPattern = "{S}: {V}";
                }
                this.chartDatabase.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
                this.chartDatabase.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.Default;
                ResumeCharts();
            }
        }

        // Ends the layout suspension and initialisation begun on the four charts when the trl is set.
        private void ResumeCharts()
        {
            chartDevice.ResumeLayout(true);
            chartAllocated.ResumeLayout(true);
            chartDbInDivece.ResumeLayout(true);
            chartDatabase.ResumeLayout(true);
            chartDevice.EndInit();
            chartAllocated.EndInit();
            chartDbInDivece.EndInit();
            chartDatabase.EndInit();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b; null is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        //Convert the allsize into MB
        private double ConvertSizeToM(string size)
        {
            double returnSize = 0;
            if (size.IndexOf("TB") > -1)
            {
                returnSize = Convert.ToDouble(size.Replace("TB", ""), CultureInfo.InvariantCulture) * 1024 * 1024;
                return returnSize;
            }
            else if (size.IndexOf("GB") > -1)
            {
                returnSize = Convert.ToDouble(size.Replace("GB", ""), CultureInfo.InvariantCulture) * 1024;
                return returnSize;
            }
            else if (size.IndexOf("MB") > -1)
            {
                returnSize = Convert.ToDouble(size.Replace("MB", ""), CultureInfo.InvariantCulture);
                return returnSize;
            }
            else if (size.IndexOf("KB") > -1)
            {
                returnSize = Convert.ToDouble(size.Replace("KB", ""), CultureInfo.InvariantCulture) / 1024;
                return returnSize;
            }
            else if (size.IndexOf("B") > -1)
            {
                returnSize = Convert.ToDouble(size.Replace("B", ""), CultureInfo.InvariantCulture) / 1048576;
                return returnSize;
            }
            return returnSize;
        }

        private decimal ConvertSizeToMD(string size)
        {
            // Decimal counterpart of ConvertSizeToM with the same suffix order, rounded to two
            // places with Math.Round's default banker's rounding. Example: "1536 KB" becomes 1.5.
            decimal returnSize = 0;
            if (size.IndexOf("TB") > -1)
            {
                returnSize = Math.Round(Convert.ToDecimal(size.Replace("TB", ""), CultureInfo.InvariantCulture) * 1024 * 1024, 2);
                return returnSize;
            }
            else if (size.IndexOf("GB") > -1)
            {
                returnSize = Math.Round(Convert.ToDecimal(size.Replace("GB", ""), CultureInfo.InvariantCulture) * 1024, 2);
                return returnSize;
            }
            else if (size.IndexOf("MB") > -1)
            {
                returnSize = Math.Round(Convert.ToDecimal(size.Replace("MB", ""), CultureInfo.InvariantCulture), 2);
                return returnSize;
            }
            else if (size.IndexOf("KB") > -1)
            {
                returnSize = Math.Round(Convert.ToDecimal(size.Replace("KB", ""), CultureInfo.InvariantCulture) / 1024, 2);
                return returnSize;
            }
            else if (size.IndexOf("B") > -1)
            {
                returnSize = Math.Round(Convert.ToDecimal(size.Replace("B", ""), CultureInfo.InvariantCulture) / 1048576, 2);
                return returnSize;
            }
            return returnSize;
        }

        /// <summary>
        /// Creates the charts and the designer series; Trl must be set afterwards because its
        /// setter works on these charts.
        /// </summary>
        public BaseDovChartControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One stacked bar of the device chart; both values are in MB.
        /// </summary>
        public class DeviceSpace
        {
            public string Name { get; set; }
            public double Allocated { get; set; }
            public double UnAllocated { get; set; }
        }

        /// <summary>
        /// Property names Name and size are bound as strings in BindChartAllocatedDataSource, so
        /// renaming them breaks the chart binding.
        /// </summary>
        class DeviceSpaceAllocated
        {
            public string Name { get; set; }
            public double size { get; set; }
        }

        /// <summary>
        /// One database with its space split per device, consumed by SetChartDbInDevieceDataSource.
        /// </summary>
        private class DataBaseInDevice
        {
            public string Name { get; set; }
            public List<DbInDeviceSpace> deviceSpace { get; set; }
        }
        private class DbInDeviceSpace
        {
            public string DeviceName { get; set; }
            public double Space { get; set; }
        }

        /// <summary>
        /// Per-database space figures in MB; data, index, unused and free are referenced by name as
        /// value members, and Name as the argument.
        /// </summary>
        private class entity
        {
            public string Name { get; set; }
            public decimal data { get; set; }
            public decimal index { get; set; }
            public decimal unused { get; set; }
            public decimal free { get; set; }
        }

        /// <summary>
        /// Appends one Allocated and one UnAllocated point per device, with the device name as
        /// argument. Both named series must already exist on chartDevice, and the caller clears
        /// them first.
        /// </summary>
        public void BindDataForChart(List<DeviceSpace> devicelist)
        {
            foreach (DeviceSpace Item in devicelist)
            {
                chartDevice.Series["Allocated"].Points.Add(new SeriesPoint(Item.Name, new double[] { Item.Allocated }));
                chartDevice.Series["UnAllocated"].Points.Add(new SeriesPoint(Item.Name, new double[] { Item.UnAllocated }));

            }
        }

        private void BindChartAllocatedDataSource(List<DeviceSpaceAllocated> deviceSpaceAllocatedEntityList)
        {
            // Clearing drops the designer series. Each database then gets its own series bound to
            // its single entry, so each becomes a separate legend entry and colour.
            chartAllocated.Series.Clear();
            for (int i = 0; i < deviceSpaceAllocatedEntityList.Count; i++)
            {
                DevExpress.XtraCharts.Series allocatedSerie = new DevExpress.XtraCharts.Series(deviceSpaceAllocatedEntityList[i].Name, DevExpress.XtraCharts.ViewType.StackedBar);
                chartAllocated.Series.Add(allocatedSerie);
                allocatedSerie.DataSource = deviceSpaceAllocatedEntityList[i];
                allocatedSerie.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
                allocatedSerie.ArgumentDataMember = "Name";
                allocatedSerie.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
                allocatedSerie.ValueDataMembers.AddRange(new string[] { "size" });
            }

        }

        private void SetChartDbInDevieceDataSource(List<DataBaseInDevice> databaseInDeviceEntityList, List<string> deviceList)
        {
            // Creates one series per distinct device after clearing. Then, for every device
            // series, all databases are scanned and a point (database name, MB on that device) is
            // added where the fragment's device matches. Stacking therefore shows each database's
            // bar split by device, and a database absent from a device contributes no point.
            chartDbInDivece.Series.Clear();
            for (int i = 0; i < deviceList.Count; i++)
            {
                DevExpress.XtraCharts.Series dbInDevieceSerie = new DevExpress.XtraCharts.Series(deviceList[i], DevExpress.XtraCharts.ViewType.StackedBar);
                chartDbInDivece.Series.Add(dbInDevieceSerie);
            }
            foreach (Series s in chartDbInDivece.Series)
            {
                for (int j = 0; j < databaseInDeviceEntityList.Count; j++)
                {
                    for (int k = 0; k < databaseInDeviceEntityList[j].deviceSpace.Count; k++)
                    {
                        if (chartDbInDivece.Series[s.Name].Name == databaseInDeviceEntityList[j].deviceSpace[k].DeviceName)
                        {
                            chartDbInDivece.Series[s.Name].Points.Add(new SeriesPoint(databaseInDeviceEntityList[j].Name, new double[] { (databaseInDeviceEntityList[j].deviceSpace[k].Space) }));
                        }
                    }
                }
            }

        }

        /// <summary>  
        /// Bind the entityList to the chart for the databases
        /// </summary>  
        private void BindChartDatabaseDataSource(List<entity> entityList)
        {
            // The four series share entityList and differ only in value member, so each database
            // bar stacks data, index, unused and free.
            chartDatabase.Series.Clear();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series("Data", DevExpress.XtraCharts.ViewType.StackedBar);
            chartDatabase.Series.Add(series1);
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series("Index", DevExpress.XtraCharts.ViewType.StackedBar);
            chartDatabase.Series.Add(series2);
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series("Unused", DevExpress.XtraCharts.ViewType.StackedBar);
            chartDatabase.Series.Add(series3);
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series("Free", DevExpress.XtraCharts.ViewType.StackedBar);
            chartDatabase.Series.Add(series4);
            series1.DataSource = entityList;
            series2.DataSource = entityList;
            series3.DataSource = entityList;
            series4.DataSource = entityList;
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series1.ArgumentDataMember = "Name";
            series1.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series1.ValueDataMembers.AddRange(new string[] { "data" });
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series2.ArgumentDataMember = "Name";
            series2.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series2.ValueDataMembers.AddRange(new string[] { "index" });
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series3.ArgumentDataMember = "Name";
            series3.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series3.ValueDataMembers.AddRange(new string[] { "unused" });
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series4.ArgumentDataMember = "Name";
            series4.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series4.ValueDataMembers.AddRange(new string[] { "free" });
            chartDatabase.Series[0].Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
            chartDatabase.Series[1].Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
            chartDatabase.Series[2].Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
            chartDatabase.Series[3].Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;

        }

		/// <summary>
		/// Releases designer components before the base control disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Designer layout: the table places chartDevice at column 0 row 0, chartAllocated at
        /// column 1 row 0, chartDbInDivece at column 0 row 1, and chartDatabase at column 1 row 1.
        /// Texts and series settings come from resources. The Trl setter replaces the designer
        /// series of the three lower charts but keeps and looks up chartDevice's series by name.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDovChartControl));
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView1 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView2 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView3 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView4 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView5 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView6 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram3 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView7 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView8 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView9 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle3 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram4 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView10 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView11 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView12 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle4 = new DevExpress.XtraCharts.ChartTitle();
            this.chartDevice = new DevExpress.XtraCharts.ChartControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chartDatabase = new DevExpress.XtraCharts.ChartControl();
            this.chartDbInDivece = new DevExpress.XtraCharts.ChartControl();
            this.chartAllocated = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.chartDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView3)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDbInDivece)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartAllocated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView12)).BeginInit();
            this.SuspendLayout();
            // 
            // chartDevice
            // 
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            this.chartDevice.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartDevice, "chartDevice");
            this.helpTopicProvider.SetHelpFile(this.chartDevice, "");
            this.helpTopicProvider.SetHelpTopic(this.chartDevice, "");
            this.chartDevice.Legend.Border.Color = System.Drawing.Color.White;
            this.chartDevice.Name = "chartDevice";
            resources.ApplyResources(series1, "series1");
            series1.View = stackedBarSeriesView1;
            resources.ApplyResources(series2, "series2");
            series2.View = stackedBarSeriesView2;
            this.chartDevice.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
            this.chartDevice.SeriesTemplate.View = stackedBarSeriesView3;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartDevice.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.chartDatabase, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.chartDbInDivece, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chartAllocated, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.chartDevice, 0, 0);
            this.helpTopicProvider.SetHelpFile(this.tableLayoutPanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.tableLayoutPanel1, "");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // chartDatabase
            // 
            xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram2.AxisY.Title.Text = resources.GetString("resource.Text1");
            xyDiagram2.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisY.WholeRange.AutoSideMargins = true;
            this.chartDatabase.Diagram = xyDiagram2;
            resources.ApplyResources(this.chartDatabase, "chartDatabase");
            this.helpTopicProvider.SetHelpFile(this.chartDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.chartDatabase, "");
            this.chartDatabase.Legend.Border.Color = System.Drawing.Color.White;
            this.chartDatabase.Name = "chartDatabase";
            resources.ApplyResources(series3, "series3");
            series3.View = stackedBarSeriesView4;
            resources.ApplyResources(series4, "series4");
            series4.View = stackedBarSeriesView5;
            this.chartDatabase.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series3,
        series4};
            this.chartDatabase.SeriesTemplate.View = stackedBarSeriesView6;
            resources.ApplyResources(chartTitle2, "chartTitle2");
            this.chartDatabase.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle2});
            // 
            // chartDbInDivece
            // 
            xyDiagram3.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram3.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram3.AxisY.Title.Text = resources.GetString("resource.Text2");
            xyDiagram3.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram3.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram3.AxisY.WholeRange.AutoSideMargins = true;
            this.chartDbInDivece.Diagram = xyDiagram3;
            resources.ApplyResources(this.chartDbInDivece, "chartDbInDivece");
            this.helpTopicProvider.SetHelpFile(this.chartDbInDivece, "");
            this.helpTopicProvider.SetHelpTopic(this.chartDbInDivece, "");
            this.chartDbInDivece.Legend.Border.Color = System.Drawing.Color.White;
            this.chartDbInDivece.Name = "chartDbInDivece";
            resources.ApplyResources(series5, "series5");
            series5.View = stackedBarSeriesView7;
            resources.ApplyResources(series6, "series6");
            series6.View = stackedBarSeriesView8;
            this.chartDbInDivece.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series5,
        series6};
            this.chartDbInDivece.SeriesTemplate.View = stackedBarSeriesView9;
            resources.ApplyResources(chartTitle3, "chartTitle3");
            this.chartDbInDivece.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle3});
            // 
            // chartAllocated
            // 
            xyDiagram4.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram4.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram4.AxisY.Title.Text = resources.GetString("resource.Text3");
            xyDiagram4.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram4.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram4.AxisY.WholeRange.AutoSideMargins = true;
            this.chartAllocated.Diagram = xyDiagram4;
            resources.ApplyResources(this.chartAllocated, "chartAllocated");
            this.helpTopicProvider.SetHelpFile(this.chartAllocated, "");
            this.helpTopicProvider.SetHelpTopic(this.chartAllocated, "");
            this.chartAllocated.Legend.Border.Color = System.Drawing.Color.White;
            this.chartAllocated.Name = "chartAllocated";
            resources.ApplyResources(series7, "series7");
            series7.View = stackedBarSeriesView10;
            resources.ApplyResources(series8, "series8");
            series8.View = stackedBarSeriesView11;
            this.chartAllocated.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series7,
        series8};
            this.chartAllocated.SeriesTemplate.View = stackedBarSeriesView12;
            resources.ApplyResources(chartTitle4, "chartTitle4");
            this.chartAllocated.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle4});
            // 
            // BaseDovChartControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BaseDovChartControl";
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDevice)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDbInDivece)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartAllocated)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
