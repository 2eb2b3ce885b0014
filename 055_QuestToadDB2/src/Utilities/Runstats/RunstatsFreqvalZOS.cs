/*
 * A FREQVAL clause of a z/OS RUNSTATS correlation, which adds a frequency kind (CorrelationValue)
 * to the base column count and value count.
 */
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Runstats
{
  public class RunstatsFreqvalZOS : FreqvalZOS
  {
    #region Properties
    [GlobalizedCategory("Freqval")]
    [GlobalizedName("Frequency")]
    [PropertyOrder(3)]
    public RunstatsFrequencyEnum CorrelationValue { get; set; }
    #endregion
    #region Methods
    /// <summary>
    /// Leaves CorrelationValue at its enum default, unlike the two-argument constructor, which sets
    /// Most.
    /// </summary>
    public RunstatsFreqvalZOS()
    {
    }

    public RunstatsFreqvalZOS(short freqvalNumcols, short freqvalCount) : base(freqvalNumcols, freqvalCount)
    {
      CorrelationValue = RunstatsFrequencyEnum.Most;
    }

    public RunstatsFreqvalZOS(RunstatsFreqvalZOS other) : base(other)
    {
      CorrelationValue = other.CorrelationValue;
    }

    public override string GetScript()
    {
      // With FreqvalNumcols 1, FreqvalCount 10 and Most, this yields FREQVAL NUMCOLS 1 COUNT 10
      // MOST; the enum name is upper-cased into the keyword.
      return $"FREQVAL NUMCOLS {FreqvalNumcols} COUNT {FreqvalCount} {CorrelationValue.ToString().ToUpper()}";
    }
    #endregion
  }
}
