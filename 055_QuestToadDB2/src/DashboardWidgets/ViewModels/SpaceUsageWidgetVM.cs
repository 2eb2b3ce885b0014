/*
 * Turns DB2 tablespace page counts into a four-slice chart (free, used, reserved, SMS free) and
 * matching percentages for a dashboard widget. When the Trl delivers a table, OnAfterTrlUpdated
 * rebuilds Tablespaces through CreateTSObject. It then asks the DB2SpaceUsageController, which was
 * built with this object as its IDB2SpaceUsageControl, to load containers synchronously.
 * ContainerLoadComplete then calls SetDataSource, which sums the tablespaces, sets the Ts*
 * properties and OrderValue, and fills Palette and Points from the Resources dictionary. The Ts*
 * setters also raise notifications for the derived percentage properties, so bound views refresh
 * together.
 */
using DevExpress.Xpf.Charts;
using Quest.FastData;
using Quest.Toad.DashboardWPF;
using Quest.Toad.DB2;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2.SpaceAdmin;
using Quest.Toad.DB2.SpaceAdmin.SpaceUsage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
  /// <summary>
  /// Serves both as the widget's view model and as the control interface that the controller is
  /// given in the constructor.
  /// </summary>
  public class SpaceUsageWidgetVM : TrlWidgetVM, IDB2SpaceUsageControl, IResourceService
  {
    #region Fields

    /// <summary>
    /// Chart colours, created once and only when Resources is set; their order green, dark red,
    /// yellow, light green follows the point order Free, Used, Reserved, SMS Free.
    /// </summary>
    private CustomPalette palette;
    SeriesPointCollection points;
    /// <summary>
    /// Created lazily by Tablespaces, refilled on each delivered table and set to null on dispose,
    /// after which the getter would create an empty list again.
    /// </summary>
    List<SpaceAdminTablespace> m_tablespaces;
    /// <summary>
    /// Created in the constructor with this instance and cancelled in Dispose.
    /// </summary>
    private readonly DB2SpaceUsageController m_controller;

    private const int clickDelta = 200;

    #endregion Fields

    #region Properties

    public int TS_IDX { get; set; }

    long tsfree;
    /// <summary>
    /// Setting any of the four counts that feed the percentage sum re-raises every derived
    /// percentage, because each one depends on Tsfree + TsUsed + TsReserved + TsFreeSMS.
    /// </summary>
    public long Tsfree
    {
      get
      {
        return tsfree;
      }
      set
      {
        tsfree = value;
        NotifyPropertyChanged("TsFree");
        NotifyPropertyChanged("FreeSpacePercentage");

        NotifyPropertyChanged("TsFreePercent");
        NotifyPropertyChanged("TsUsedPercent");
        NotifyPropertyChanged("TsReservedPercent");
        NotifyPropertyChanged("TsFreeSMSPercent");
      }
    }

    /// <summary>
    /// Free share as a fraction of the four-part sum, rounded to two places: free 20 of a sum of
    /// 100 gives 20 / 1 / 100 = 0.2. The zero check returns 0 before dividing, which also covers an
    /// all-zero sum. This is the first boundary of a cumulative chain continued by TsUsedPercent,
    /// TsReservedPercent and TsFreeSMSPercent.
    /// </summary>
    public double TsFreePercent
    {
      get
      {
        double total = Tsfree + TsUsed + TsReserved + TsFreeSMS;
        if (Tsfree == 0)
          return Tsfree;
        else
          return Math.Round((Tsfree / (total / 100) / 100), 2);
      }
    }

    /// <summary>
    /// Same share as TsFreePercent but as a whole percent: 20 of 100 gives 20. TsTotal is not part
    /// of the sum. SetDataSource sets OrderValue to 100 minus this value.
    /// </summary>
    public double FreeSpacePercentage
    {
      get
      {
        double total = Tsfree + TsUsed + TsReserved + TsFreeSMS;
        if (Tsfree == 0)
          return Tsfree;
        else
          return Math.Round(Tsfree / (total / 100));
      }
    }

    /// <summary>
    /// Created on first read, so the Clear calls in SetDataSource, the preview and Dispose always
    /// have a collection.
    /// </summary>
    public SeriesPointCollection Points
    {
      get
      {
        if (points == null)
        {
          points = new SeriesPointCollection();
        }

        return points;
      }
      set
      {
        points = value;
        NotifyPropertyChanged("Points");
      }
    }


    /// <summary>
    /// Get the free space in MB in tablespaces of SMS type
    /// </summary>
    long tsfreesms;
    public long TsFreeSMS
    {
      get
      {
        return tsfreesms;
      }
      set
      {
        tsfreesms = value;
        NotifyPropertyChanged("TsFreeSMS");
        NotifyPropertyChanged("FreeSpacePercentage");

        NotifyPropertyChanged("TsFreePercent");
        NotifyPropertyChanged("TsUsedPercent");
        NotifyPropertyChanged("TsReservedPercent");

        NotifyPropertyChanged("TsFreeSMSPercent");
      }
    }

    /// <summary>
    /// End of the cumulative chain: TsReservedPercent plus the SMS-free fraction. With the preview
    /// values 20 free, 40 used, 10 reserved and 30 SMS free, the boundaries run 0.2, 0.6, 0.7, 1.0.
    /// Because each part is rounded separately, the final value can land slightly off 1.
    /// </summary>
    public double TsFreeSMSPercent
    {
      get
      {
        double total = Tsfree + TsUsed + TsReserved + TsFreeSMS;

        if (TsFreeSMS == 0)
        {
          return TsReservedPercent + TsFreeSMS;
        }
        else
        {
          return TsReservedPercent + Math.Round((TsFreeSMS / (total / 100.0)) / 100, 2);
        }
      }
    }

    /// <summary>
    /// Get the reserved space in MB in Database (and PURESCALE for PDB10 and later versions)
    /// </summary>
    long tsreserved;
    public long TsReserved
    {
      get
      {
        return tsreserved;
      }
      set
      {
        tsreserved = value;
        NotifyPropertyChanged("TsReserved");
        NotifyPropertyChanged("FreeSpacePercentage");

        NotifyPropertyChanged("TsFreePercent");
        NotifyPropertyChanged("TsUsedPercent");
        NotifyPropertyChanged("TsReservedPercent");
        NotifyPropertyChanged("TsFreeSMSPercent");
      }
    }

    /// <summary>
    /// TsUsedPercent plus the reserved fraction, e.g. 0.6 + 10/100 = 0.7; with no reserved pages it
    /// equals TsUsedPercent.
    /// </summary>
    public double TsReservedPercent
    {
      get
      {
        double total = Tsfree + TsUsed + TsReserved + TsFreeSMS;

        if (TsReserved == 0)
        {
          return TsUsedPercent + TsReserved;
        }
        else
        {
          return TsUsedPercent + (Math.Round((TsReserved / (total / 100.0)) / 100, 2));
        }
      }
    }

    /// <summary>
    /// Get the total space in MB for one/all Database
    /// </summary>
    long tstotal;
    /// <summary>
    /// Set from the aggregated total but left out of every percentage sum, so its setter only
    /// notifies TsTotal and FreeSpacePercentage.
    /// </summary>
    public long TsTotal
    {
      get
      {
        return tstotal;
      }
      set
      {
        tstotal = value;
        NotifyPropertyChanged("TsTotal");
        NotifyPropertyChanged("FreeSpacePercentage");

      }
    }

    /// <summary>
    /// Get the used space for one/all Database
    /// </summary>
    long tsused;
    public long TsUsed
    {
      get
      {
        return tsused;
      }
      set
      {
        tsused = value;
        NotifyPropertyChanged("TsUsed");
        NotifyPropertyChanged("FreeSpacePercentage");

        NotifyPropertyChanged("TsFreePercent");
        NotifyPropertyChanged("TsUsedPercent");
        NotifyPropertyChanged("TsReservedPercent");
        NotifyPropertyChanged("TsFreeSMSPercent");
      }
    }

    /// <summary>
    /// TsFreePercent plus the used fraction, e.g. 0.2 + 40/100 = 0.6; with no used pages it equals
    /// TsFreePercent.
    /// </summary>
    public double TsUsedPercent
    {
      get
      {
        double total = Tsfree + TsUsed + TsReserved + TsFreeSMS;
        if (TsUsed == 0)
        {
          return TsFreePercent + TsUsed;
        }
        else
        {
          return TsFreePercent + (Math.Round((TsUsed / (total / 100.0)) / 100, 2));
        }


      }
    }

    /// <summary>
    /// Get the usable space in MB in tablespaces
    /// </summary>
    long tsusable;
    public long TsUsable
    {
      get
      {
        return tsusable;
      }
      set
      {
        tsusable = value;
        NotifyPropertyChanged("TsUsable");
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Applies external TRL.
    /// </summary>
    protected override void RefreshDataWidgetSpecific()
    {
      // Replaces the Trl with a space-usage Trl at the same location and invalidates its cache.
      // The cast requires that Trl to derive from CachedTrl.
      Trl = new DatabaseSpaceUsageTrl(Trl.Location, Connection);
      ((CachedTrl)Trl).InvalidateCache();
    }

    /// <summary>
    /// Passing this instance lets the controller reach Connection and ContainerLoadComplete through
    /// IDB2SpaceUsageControl.
    /// </summary>
    public SpaceUsageWidgetVM()
    {
      m_controller = new DB2SpaceUsageController(this);
    }

    public IList<SpaceAdminTablespace> Tablespaces
    {
      get
      {
        if (m_tablespaces == null)
          m_tablespaces = new List<SpaceAdminTablespace>();

        return m_tablespaces;
      }
    }

    #endregion

    #region IResourceService Members

    public ResourceDictionary Resources { get; set; }

    #endregion

    public CustomPalette Palette
    {
      get
      {
        return palette;
      }
      set
      {
        palette = value;
        NotifyPropertyChanged("Palette");
      }
    }

    #region Overrides

    /// <summary>
    /// Does nothing while the Trl still reports Processing. Otherwise it unhooks InternalTrlUpdated
    /// while the list is rebuilt and hooks it again at the end; removing before adding keeps
    /// repeated calls from stacking subscriptions.
    /// </summary>
    protected override void OnAfterTrlUpdated(object data)
    {
      ITrlUpdate databaseTrl = Trl as ITrlUpdate;
      if (databaseTrl != null)
      {
        if (databaseTrl.Processing)
          return;
        databaseTrl.Updated -= InternalTrlUpdated;
      }

      FastTable ft = data as FastTable;
      if (ft != null && ft.Rows.Count > 0)
      {

        // Cleared first so each delivery replaces the tablespaces rather than appending to them.
        Tablespaces.Clear();

        var isPartitioned = Connection.IsDPF();
        // PureScale or partitioned connections make CreateTSObject keep one entry per row instead
        // of merging adjacent rows with the same name.
        if (Connection is DB2ToadConnection && ((DB2ToadConnection)Connection).IsPureScale())
        {
          CreateTSObject(ft, this.Tablespaces, true, isPartitioned);
        }
        else
        {
          CreateTSObject(ft, this.Tablespaces, false, isPartitioned);
        }
        TS_IDX = 0;
        // The chart values are not set here; they are set when ContainerLoadComplete runs
        // SetDataSource.
        m_controller.LoadContainersSync(ContainerLoadType.Database);
      }
      else
      {
        // ClearDisplay returns at once, so an empty or missing table leaves the previous values
        // shown.
        ClearDisplay(Trl.Processing);
      }

      if (databaseTrl != null)
        databaseTrl.Updated += InternalTrlUpdated;

    }

    #region SetDataSource

    /// <summary>
    /// Aggregates the page counts across Tablespaces, publishes them through the Ts* properties and
    /// rebuilds the chart points. The six counters start at zero and are filled by reference.
    /// </summary>
    private void SetDataSource()
    {
      long free_pages = 0;
      long freesms_pages = 0;
      long reserved_pages = 0;
      long total_pages = 0;
      long used_pages = 0;
      long usable_pages = 0;

      DB2SpaceUsageControl.CalculateDatabaseUsage(Tablespaces, ref free_pages, ref freesms_pages, ref reserved_pages, ref total_pages, ref used_pages, ref usable_pages);

      double freeValue = Convert.ToDouble(free_pages);
      double usedValue = Convert.ToDouble(used_pages);
      double reserveValue = Convert.ToDouble(reserved_pages);

      this.Tsfree = free_pages;
      this.TsFreeSMS = freesms_pages;
      this.TsReserved = reserved_pages;
      this.TsTotal = total_pages;
      this.TsUsed = used_pages;
      this.TsUsable = usable_pages;
      // More usage gives a higher order value: 20 percent free gives OrderValue 80.
      OrderValue = 100 - this.FreeSpacePercentage;

      try
      {
        // Built only on the first call that has Resources; later calls keep the existing palette.
        if (Palette == null && Resources != null)
        {
          Palette = new CustomPalette();

          Palette.Colors.Add((Color)Resources["cGreen"]);
          Palette.Colors.Add((Color)Resources["cDarkRed"]);
          Palette.Colors.Add((Color)Resources["cYellow"]);
          Palette.Colors.Add((Color)Resources["cLightGreen"]);
        }

        // Cleared even when Resources is null, which leaves the chart empty in that case.
        this.Points.Clear();

        if (this.Resources != null)
        {

          Points.Add(new SeriesPoint("Free", freeValue)
          {
            Tag = free_pages.ToString(),
            Brush = this.Resources["brushGreen"] as SolidColorBrush
          });

          Points.Add(new SeriesPoint("Used", usedValue)
          {
            Tag = used_pages.ToString(),
            Brush = this.Resources["brushDarkRed"] as SolidColorBrush
          });

          Points.Add(new SeriesPoint("Reserved", reserveValue)
          {
            Tag = reserved_pages.ToString(),
            Brush = this.Resources["brushYellow"] as SolidColorBrush
          });

          Points.Add(new SeriesPoint("SMS Free", freesms_pages)
          {
            Tag = freesms_pages.ToString(),
            Brush = this.Resources["brushLightGreen"] as SolidColorBrush
          });
        }
      }
      catch (System.Exception e)
      {
        // If we got NaN as data point - unable to draw chart
        string msg = Global.GetString("Unable to draw chart.{0}{1}{0}(Series 1:  {2}, Series 2:  {3}, Series 3:  {4}){0}{5}",
          Environment.NewLine, e.Message, freeValue.ToString(), usedValue.ToString(), reserveValue.ToString(), e.StackTrace);

        // Any exception while building the chart is shown to the user, together with the three
        // series values and the stack trace, instead of propagating.
        ConfirmationForm.Show(Confirmations.OK, ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle, msg);
      }
    } 
    #endregion

    public void ClearDisplay(bool processing)
    {
      return;
    }

    #endregion

    #region IDB2SpaceUsageControl

    Db.IConnection IDB2SpaceUsageControl.Connection
    {
      get
      {
        return base.Connection;
      }
    }

    /// <summary>
    /// Skips all work after disposal, so a late callback does not touch cleared resources. tsIndex
    /// and type are ignored; the chart always reflects the whole Tablespaces list.
    /// </summary>
    public void ContainerLoadComplete(int tsIndex, ContainerLoadType type)
    {
      if (disposedValue)
        return;

      SetDataSource();
      ResumeCustomDrawRowIndicatorContainers();
      SuppressCustomDrawRowIndicatorContainers();

    }

    public void SuppressCustomDrawRowIndicatorContainers()
    {
    }

    public void ResumeCustomDrawRowIndicatorContainers()
    {
    }

    #endregion

    #region Preview

    /// <summary>
    /// Fixed sample values summing to 100 for the widget preview. TsUsable is reassigned its own
    /// current field value, which only re-raises its notification.
    /// </summary>
    public override void SetPreviewViewModel()
    {
      long spaceFreeValue = 20;
      long spaceSMSFreeValue = 30;
      long spaceReservedValue = 10;
      long spaceUsedValue = 40;

      double freeValue = Convert.ToDouble(spaceFreeValue);
      double usedValue = Convert.ToDouble(spaceUsedValue);
      double reserveValue = Convert.ToDouble(spaceReservedValue);

      TsTotal = 100;
      this.Tsfree = spaceFreeValue;
      this.TsFreeSMS = spaceSMSFreeValue;
      this.TsReserved = spaceReservedValue;
      this.TsUsed = spaceUsedValue;
      this.TsUsable = tsusable;

      if (Palette == null && this.Resources != null)
      {
        Palette = new CustomPalette();

        Palette.Colors.Add((Color)Resources["cGreen"]);
        Palette.Colors.Add((Color)Resources["cDarkRed"]);
        Palette.Colors.Add((Color)Resources["cYellow"]);
        Palette.Colors.Add((Color)Resources["cLightGreen"]);
      }

      this.Points.Clear();

      if (this.Resources != null)
      {

        Points.Add(new SeriesPoint("Free", freeValue)
        {
          Tag = spaceFreeValue.ToString(),
          Brush = this.Resources["cGreen"] as SolidColorBrush
        });

        Points.Add(new SeriesPoint("Used", usedValue)
        {
          Tag = spaceUsedValue.ToString(),
          Brush = this.Resources["cDarkRed"] as SolidColorBrush
        });

        Points.Add(new SeriesPoint("Reserved", reserveValue)
        {
          Tag = spaceReservedValue.ToString(),
          Brush = this.Resources["cYellow"] as SolidColorBrush
        });

        Points.Add(new SeriesPoint("SMS Free", spaceSMSFreeValue)
        {
          Tag = spaceSMSFreeValue.ToString(),
          Brush = this.Resources["brushLightGreen"] as SolidColorBrush
        });

      }
    } 
    #endregion

    /// <summary>
    /// Guarded by disposedValue so cleanup runs once. It cancels the controller, drops the
    /// tablespace list, resources and palette, and clears Points; the Points getter ensures there
    /// is a collection to clear.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          if (m_controller != null)
          {
            m_controller.Cancel();
            m_tablespaces = null;
          }
        }

        this.Resources = null;
        this.Palette = null;
        this.Points.Clear();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Fills a collection of tablespaces with a fast table received from TRL.
    /// Fasttable must contain specific fields as defined in Trl\TableSpaceTrl.trl
    /// </summary>
    /// <param name="ft">fast table from TRL to parse</param>
    /// <param name="tablespacesToFill">Tablespace collection to receive parsed data</param>
    /// <param name="isPureScale">Merges logical tablespaces if true</param>
    private static void CreateTSObject(FastTable ft, IList<SpaceAdminTablespace> tablespacesToFill, bool isPureScale, bool isPartitioned)
    {

      // Adjacent rows are merged only when they share a TSNAME and the connection is neither
      // pureScale nor partitioned. For example, rows USERSPACE1 (total 100, used 40) and
      // USERSPACE1 (total 50, used 10) give one tablespace with total 150 and used 50. A name that
      // reappears after a different name starts a new entry.
      if (ft != null)
      {
        string tsname = string.Empty;
        SpaceAdminTablespace ts = null;
        bool addNew = false;

        foreach (FastRow row in ft.Rows)
        {
          var tsnameCurrent = row["TSNAME"].ToString();
          if (tsnameCurrent == tsname && !isPureScale && !isPartitioned)
          {
            addNew = false;
          }
          else
          {
            addNew = true;
          }

          if (addNew)
          {
            ts = new SpaceAdminTablespace();
            ts.Name = tsnameCurrent;
            ts.ID = Convert.ToInt16(row["TSID"]);
            ts.ExtentSize = Convert.ToInt64(row["EXTENT_SIZE"]);
            ts.Status = ObjectStatusEnum.Existing;
            ts.Schema = row["TSNAME"].ToString();
            ts.PageSize += Convert.ToInt64(row["PAGE_SIZE"]);
            ts.TSType = row["TYPE"].ToString();
            //collection is being filled up here
            tablespacesToFill.Add(ts);
          }

          if (ts != null)
          {
            // Page counts are added, so merged rows accumulate; the Original* counters keep the
            // same running sums.
            ts.TotalPages += Convert.ToInt64(row["TOTAL_PAGES"]);
            ts.UsedPages += Convert.ToInt64(row["USED_PAGES"]);

            ts.OriginalTotalPages += Convert.ToInt64(row["TOTAL_PAGES"]);
            ts.OriginalUsedPages += Convert.ToInt64(row["USED_PAGES"]);

            // For SMS tablespaces free pages come from total minus used. Because the totals are
            // running sums, the free pages are set from the summed totals rather than added.
            if (ts.SMS)
            {
              ts.FreePages = ts.TotalPages - ts.UsedPages;
            }
            else
            {
              // Non-SMS tablespaces add each row's FREE_PAGES to the running free count.
              ts.FreePages += Convert.ToInt64(row["FREE_PAGES"]);

            }
          }

          // Keeps this row's name for the adjacency test on the next row.
          tsname = tsnameCurrent;
        }
      }
    }

  }
}
