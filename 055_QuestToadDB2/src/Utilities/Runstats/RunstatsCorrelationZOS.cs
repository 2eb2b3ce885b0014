/*
 * Extends z/OS correlation statistics with a list of frequent-value clauses and a histogram
 * switch. Each is scripted only while statistics are collected and its own switch is on. The
 * overrides answer the base class's section checks, emit each frequent value's clause, and copy
 * state through Assign and CloneDeep.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.GlobalizedProperties;


namespace Quest.Toad.DB2.Utilities.Runstats
{
  public class RunstatsCorrelationZOS : CorrelationZOS
  {
    public RunstatsCorrelationZOS(DatabaseVersion dbVersion) : base (dbVersion)
    {
      // Starts with one frequent-value entry of NUMCOLS 1 COUNT 10, which its constructor sets to
      // Most.
      Freqvals = new List<RunstatsFreqvalZOS>
		          {
			          new RunstatsFreqvalZOS(1, 10)
		          };
    }

    #region Properties
    [GlobalizedCategory("\t\t\t Correlation Statistics")]
    [GlobalizedName("Use frequent values")]
    [PropertyChange(true)]
    [PropertyOrder(3)]
    public bool UseFrequentValues { get; set; }

    [GlobalizedCategory("\t\t\t Correlation Statistics")]
    [GlobalizedName("Frequent values")]
    [PropertyOrder(4)]
    [Editor(typeof(FreqvalCollectionEditor<RunstatsFreqvalZOS>), typeof(UITypeEditor))]
    [TypeConverter(typeof(FreqvalCollectionConverter))]
    [ReadOnly(true)]
    public List<RunstatsFreqvalZOS> Freqvals { get; set; }

    [GlobalizedCategory("\t\t\t Correlation Statistics")]
    [GlobalizedName("Use histogram")]
    [PropertyChange(true)]
    [PropertyOrder(5)]
    public bool UseHistogram { get; set; }
    #endregion

    public override bool IsFreqvalSectionScripted()
    {
      return CollectStatistics && UseFrequentValues;
    }

    public override bool IsHistogramSectionScriped()
    {
      return CollectStatistics && UseHistogram;
    }

    #region Methods
    #region Protected
    /// <summary>
    /// DefaultValues and DefaultValuesV11 always fail here. The two switches pass only with
    /// CollectStatistics, and every other name falls through to the base filter.
    /// </summary>
    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      switch (oProp.Name)
      {
        case "DefaultValues":
        case "DefaultValuesV11":
          return false;
        case "UseFrequentValues":
        case "UseHistogram":
          return CollectStatistics;
      }
      return base.PropertyFilter(oProp);
    }

    protected override void ScriptFreqvals(List<string> options)
    {
      foreach (RunstatsFreqvalZOS freqval in Freqvals)
      {
        options.Add(freqval.GetScript());
      }
    }
    #endregion

    #region Public

    public override void Assign(CorrelationZOS other)
    {
      if (other == null) return;
      // Equals on the same instance is true, so self-assignment returns before Freqvals.Clear
      // could empty the very list it is about to copy from.
      if (Equals(other)) return;

      var otherRunstatsCorrelation = other as RunstatsCorrelationZOS;
      // A plain CorrelationZOS source copies only the base fields and leaves this object's
      // switches and frequent values unchanged.
      if (otherRunstatsCorrelation == null)
      {
        base.Assign(other);
        return;
      }

      base.Assign(other);
      UseFrequentValues = otherRunstatsCorrelation.UseFrequentValues;
      UseHistogram = otherRunstatsCorrelation.UseHistogram;

      Freqvals.Clear();
      // Each entry is copied through the copy constructor, so later edits to one object's frequent
      // values do not reach the other.
      otherRunstatsCorrelation.Freqvals.ForEach(f => Freqvals.Add(new RunstatsFreqvalZOS(f)));
    }

    public override CorrelationZOS CloneDeep()
    {
      // Assign clears the default entry the constructor added, so the clone ends with exactly the
      // source's frequent values.
      var clone = new RunstatsCorrelationZOS(DbVersion);
      clone.Assign(this);
      return clone;
    }
    #endregion
    #endregion
  }
}
