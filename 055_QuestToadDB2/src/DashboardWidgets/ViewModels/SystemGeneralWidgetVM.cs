/*
 * Shows general host and DB2 instance facts in a dashboard widget: OS, host name, CPUs, memory,
 * instance, release and fix-pack levels, and the last backup. The data comes through a
 * DBSysInfoTrl. RefreshDataWidgetSpecific builds its location from the connection and reads its
 * data, while OnAfterTrlUpdated rebuilds the Trl at its current location and takes the delivered
 * table. Both hand the table to FillData, whose assignments go through setters that raise one
 * change notification each.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
  public class SystemGeneralWidgetVM : TrlWidgetVM
  {
    #region Fields

    private string m_OSName;
    private string m_OSVersion;
    private string m_OSRelease;
    private string m_HostName;
    private int m_TotalCPU;
    private int m_ConfiguredCPU;
    private int m_TotalMemory;
    private string m_InstanceName;
    private string m_Partitionable;
    private int m_PartitionCount;
    private int m_InstanceBitType;
    private string m_ReleaseNumber;
    private string m_ServiceLevel;
    private string m_BuildLevel;
    private string m_PTFLevel;
    private int m_FixPackNumber;
    private string m_LastBackup;

    #endregion

    #region Methods
    /// <summary>
    /// Sample values for the widget preview. The empty LastBackup turns into the placeholder text
    /// through its setter, and the numeric OSVersion and OSRelease make VersionsSeparator return a
    /// dot.
    /// </summary>
    public override void SetPreviewViewModel()
    {
      OSName = "Linux";
      OSVersion = "6";
      OSRelease = "2";
      HostName = "dbhost01.example";
      TotalCPU = 4;
      ConfiguredCPU = 4;
      TotalMemory = 3921;
      InstanceName = "db2inst1";
      Partitionable = "No";
      PartitionCount = 1;
      InstanceBitType = 64;
      ReleaseNumber = "0604010E";
      ServiceLevel = "DB2 v10.5.0.3";
      BuildLevel = "s140203";
      PTFLevel = "IP23551";
      FixPackNumber = 3;
      LastBackup = "";
    }

    /// <summary>
    /// Rebuilds the Trl at its current location and invalidates its cache, then fills from the
    /// delivered data. A result that is empty or not a FastTable leaves the existing values
    /// unchanged.
    /// </summary>
    protected override void OnAfterTrlUpdated(object data)
    {
      this.Trl = new DBSysInfoTrl(Trl.Location, Connection);
      ((CachedTrl)Trl).InvalidateCache();

      FastTable ft1 = data as FastTable;
      if (ft1 != null && ft1.Rows.Count > 0)
      {
        FillData(ft1);
      }
    }

    protected override void RefreshDataWidgetSpecific()
    {
      // Without a connection, its TypeTrl or its connect options the location cannot be built, so
      // the widget keeps its current values.
      if (Connection == null || Connection.TypeTrl == null || Connection.ConnectOptions == null)
        return;

      string locStr = Connection.IsLuw() ? "LUWDATABASE" : "ZOSDATABASE";
      // An LUW connection to database SAMPLE gives TypeTrl.Location followed by
      // "LUWDATABASE/SAMPLE/INFO/DBSYSINFO"; any non-LUW connection uses ZOSDATABASE instead.
      string loc = Connection.TypeTrl.Location + locStr + "/" + Connection.ConnectOptions.Database + "/INFO/DBSYSINFO";
      this.Trl = new DBSysInfoTrl(loc, Connection);
      ((CachedTrl)Trl).InvalidateCache();

      // Reads the new Trl's Data right after invalidating its cache and fills only when it is a
      // non-empty FastTable.
      FastTable ft = ((CachedTrl)Trl).Data as FastTable;
      if (ft != null && ft.Rows.Count > 0)
      {
        FillData(ft);
      }
    }

    /// <summary>
    /// Copies columns into properties row by row, so with several rows the values of the last row
    /// remain.
    /// </summary>
    private void FillData(FastTable data)
    {

      foreach (FastRow row in data.Rows)
      {
        OSName = row["OS_NAME"].ToString();
        OSVersion = row["OS_VERSION"].ToString();
        OSRelease = row["OS_RELEASE"].ToString();
        HostName = row["HOST_NAME"].ToString();
        TotalCPU = Convert.ToInt32(row["TOTAL_CPUS"]);
        ConfiguredCPU = Convert.ToInt32(row["CONFIGURED_CPUS"]);
        TotalMemory = Convert.ToInt32(row["TOTAL_MEMORY"]);
        InstanceName = row["INST_NAME"].ToString();
        Partitionable = row["IS_INST_PARTITIONABLE"].ToString();
        PartitionCount = Convert.ToInt32(row["NUM_DBPARTITIONS"]);
        InstanceBitType = Convert.ToInt32(row["INST_PTR_SIZE"]);
        ReleaseNumber = row["RELEASE_NUM"].ToString();
        ServiceLevel = row["SERVICE_LEVEL"].ToString();
        BuildLevel = row["BLD_LEVEL"].ToString();
        PTFLevel = row["PTF"].ToString();
        FixPackNumber = Convert.ToInt32(row["FIXPACK_NUM"]);
        LastBackup = row["LAST_BACKUP"].ToString();
      }
    }

    #endregion

    public string OSName 
    {
      get
      {
        return m_OSName;
      }
      set
      {
        m_OSName = value;
        NotifyPropertyChanged("OSName");
      }
    }
    public string OSVersion 
    {
      get
      {
        return m_OSVersion;
      }
      set
      {
        m_OSVersion = value;
        NotifyPropertyChanged("OSVersion");
      }
    }
    public string OSRelease 
    {
      get
      {
        return m_OSRelease;
      }
      set
      {
        m_OSRelease = value;
        NotifyPropertyChanged("OSRelease");
      }
    }
    public string HostName 
    {
      get
      {
        return m_HostName;
      }
      set
      {
        m_HostName = value;
        NotifyPropertyChanged("HostName");
      }
    }
    public int TotalCPU 
    {
      get
      {
        return m_TotalCPU;
      }
      set
      {
        m_TotalCPU = value;
        NotifyPropertyChanged("TotalCPU");
      }
    }
    public int ConfiguredCPU 
    {
      get
      {
        return m_ConfiguredCPU;
      }
      set
      {
        m_ConfiguredCPU = value;
        NotifyPropertyChanged("ConfiguredCPU");
      }
    }
    public int TotalMemory 
    {
      get
      {
        return m_TotalMemory;
      }
      set
      {
        m_TotalMemory = value;
        NotifyPropertyChanged("TotalMemory");
      }
    }
    public string InstanceName 
    {
      get
      {
        return m_InstanceName;
      }
      set
      {
        m_InstanceName = value;
        NotifyPropertyChanged("InstanceName");
      }
    }
    public string Partitionable 
    {
      get
      {
        return m_Partitionable;
      }
      set
      {
        m_Partitionable = value;
        NotifyPropertyChanged("Partitionable");
      }
    }
    public int PartitionCount 
    {
      get
      {
        return m_PartitionCount;
      }
      set
      {
        m_PartitionCount = value;
        NotifyPropertyChanged("PartitionCount");
      }
    }
    public int InstanceBitType 
    {
      get
      {
        return m_InstanceBitType;
      }
      set
      {
        m_InstanceBitType = value;
        NotifyPropertyChanged("InstanceBitType");
      }
    }
    public string ReleaseNumber 
    {
      get
      {
        return m_ReleaseNumber;
      }
      set
      {
        m_ReleaseNumber = value;
        NotifyPropertyChanged("ReleaseNumber");
      }
    }
    public string ServiceLevel 
    {
      get
      {
        return m_ServiceLevel;
      }
      set
      {
        m_ServiceLevel = value;
        NotifyPropertyChanged("ServiceLevel");
      }
    }
    public string BuildLevel 
    {
      get
      {
        return m_BuildLevel;
      }
      set
      {
        m_BuildLevel = value;
        NotifyPropertyChanged("BuildLevel");
      }
    }
    public string PTFLevel 
    {
      get
      {
        return m_PTFLevel;
      }
      set
      {
        m_PTFLevel = value;
        NotifyPropertyChanged("PTFLevel");
      }
    }
    public int FixPackNumber 
    {
      get
      {
        return m_FixPackNumber;
      }
      set
      {
        m_FixPackNumber = value;
        NotifyPropertyChanged("FixPackNumber");
      }
    }
    public string LastBackup 
    {
      get
      {
        return m_LastBackup;
      }
      set
      {
        // A null or empty value becomes the text "Backup not used.", so after any assignment the
        // getter returns that text rather than an empty value.
        if (string.IsNullOrEmpty(value))
        {
          m_LastBackup = "Backup not used.";
        }
        else
        {
          m_LastBackup = value;
        }
        NotifyPropertyChanged("LastBackup");
      }
    }

    /// <summary>
    /// Returns character to use to display version numbers
    /// </summary>
    public string VersionsSeparator
    {
      // Returns "." only when both OSRelease and OSVersion parse as integers, e.g. "2" and "6";
      // otherwise it returns a space. The parsed numbers are discarded, and only the success of
      // each parse matters.
      get
      {
        int releaseNumber = 0;
        var isNumeric = int.TryParse(this.OSRelease, out releaseNumber);

        var isReleaseNumeric = int.TryParse(this.OSVersion, out releaseNumber);

        if (isNumeric & isReleaseNumeric)
        {
          return ".";
        }
        else
        {
          return " ";
        }
      }
    }
  }
}
