/*
 * Holds the correlation-statistics and histogram options for one index, edited in a property grid,
 * and a filter that hides options that don't apply to the current settings. Numcols, Count and
 * CorrelationValue appear only when DefaultValues is off. The histogram column and quantile
 * options need HistStats on and a connection whose Version is at least V9. Connection is kept out
 * of XML serialization and the grid, and in this class only the filter reads it.
 */
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using Cci = Quest.Toad;

namespace Quest.Toad.DB2.Utilities.Repair
{
  [Serializable()]
  public sealed class RepairCorrelation : GlobalizedObject
  {
    RepairFrequencyEnum m_corrvalue;
    /// <summary>
    /// Starts true, so Numcols, Count and CorrelationValue stay hidden until the user clears
    /// DefaultValues.
    /// </summary>
    bool m_default = true;
    short m_numcols = 1, m_count = 10;

    /// <summary>
    /// Sets the histogram values to match their DefaultValue attributes, since auto-properties
    /// would otherwise start at zero.
    /// </summary>
    public RepairCorrelation()
    {
      HistNumCols = (short)1;
      HistNumQuantiles = (short)100;
    }
    public RepairCorrelation(Quest.Toad.Db.IConnection _conn): this()
    {
      Connection = _conn;
    }

    #region Properties

    [XmlIgnore()]
    [Browsable(false)]
    public Quest.Toad.Db.IConnection Connection { get; set; }

    [GlobalizedCategory("Correlation Statistics Specification")]
    [GlobalizedName("Keycard")]
    [PropertyOrder(1)]
    public bool KeyCard {get; set;}

    [GlobalizedCategory("Correlation Statistics Specification")]
    [GlobalizedName("Use default values")]
    [PropertyChange(true)]
    [PropertyOrder(2)]
    public bool DefaultValues
    {
      get
      {
        return m_default;
      }
      set
      {
        m_default = value;
      }
    }

    [GlobalizedCategory("Correlation Statistics Specification")]
    [GlobalizedName("Number of index columns")]
    [PropertyOrder(3)]
    public short Numcols
    {
      get
      {
        return m_numcols;
      }
      set
      {
        m_numcols = value;
      }
    }

    [GlobalizedCategory("Correlation Statistics Specification")]
    [GlobalizedName("Count")]
    [PropertyOrder(4)]
    public short Count
    {
      get
      {
        return m_count;
      }
      set
      {
        m_count = value;
      }
    }

    [GlobalizedCategory("Correlation Statistics Specification")]
    [GlobalizedName("Frequency")]
    [PropertyOrder(4)]
    public RepairFrequencyEnum CorrelationValue
    {
      get
      {
        return m_corrvalue;
      }
      set
      {
        m_corrvalue = value;
      }
    }


    [GlobalizedCategory("Histogram")]
    [GlobalizedName("Gather histogram statistics")]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    public bool HistStats{get; set;}

    [GlobalizedCategory("Histogram")]
    [GlobalizedName("Number of index columns")]
    [DefaultValue(1)]
    [PropertyOrder(2)]
    public short HistNumCols {get; set;}

    [GlobalizedCategory("Histogram")]
    [GlobalizedName("Number of quantiles")]
    [DefaultValue(100)]
    [PropertyOrder(3)]
    public short HistNumQuantiles {get; set;}

    #endregion

    #region Property Filter

    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      return PropertyFilter(oProp.Name);
    }

    private bool PropertyFilter(string name)
    {
      switch (name)
      {
        case "Numcols":
        case "Count":
        case "CorrelationValue":
          return !DefaultValues;
        case "HistNumCols":
        case "HistNumQuantiles":
          // Without a connection the version can't be checked, so these stay hidden; for example,
          // HistStats on with Connection null returns false.
          if (HistStats == false)
            return false;
          if (Connection != null)
            return Connection.Version >= Cci.DB2.Constants.Versions.V9;
          return false;
      }

      // Names with no case here, such as KeyCard, DefaultValues and HistStats, are always shown.
      return true;
    }

    #endregion
  }
}
