/*
 * Adds partition selection to z/OS index statistics and scripts the index's RUNSTATS clause,
 * either once for the whole index or once per selected partition. PartsSelected classifies the
 * selection, and GetScript uses it to choose between the two shapes, appending options from the
 * RunstatsCorrelationZOS the constructor installs.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Utilities.Common;

namespace Quest.Toad.DB2.Utilities.Runstats
{
  public class RunstatsIndexStatisticsZOS : IndexStatisticsZOS
  {
    public List<RunstatsPartZOS> Partitions { get; set; }
    public string IndexSpace { get; set; }
    #region Methods
    public RunstatsIndexStatisticsZOS(string indexSchema, string indexName, DatabaseVersion version) : base(indexSchema, indexName, version)
    {
      Correlation = new RunstatsCorrelationZOS(version);
    }

    //------------------------------------------------------------------------
    // parts selected - returns
    // -1: None of the parts are selected
    //  0: Some parts are selected
    //  1: All parts are selected
    //------------------------------------------------------------------------
    public int PartsSelected()
    {
      // Starting at -1 makes the count end at selected minus one. With 3 parts and 2 selected,
      // this gives 1, which differs from Count - 1 = 2, so the result is 0. With all 3 selected it
      // gives 2, so the result is 1.
      int ret = -1;

      if (Partitions != null && Partitions.Count > 0)
      {
        foreach (RunstatsPartZOS part in Partitions)
        {
          if (part.Selected) ret++;
        }

        if (ret == Partitions.Count - 1) ret = 1;
        else if (ret >= 0) ret = 0;
      }
      return ret;
    }

    public override string GetScript(string linePrefix = "")
    {
      // The single-argument form never splits the clause by partition.
      return GetScript(false, linePrefix);
    }

    public string GetScript(bool scriptPartitions, string linePrefix = "")
    {
      string result = string.Empty;

      if (CollectStatistics)
      {
        // Per-partition clauses are written only when some, but not all, parts are selected. With
        // all or none selected, one whole-index clause is written, and with statistics off the
        // result is empty.
        if (scriptPartitions && PartsSelected() == 0)
        {
          string delimiter = string.Empty;
          bool firstPart = true;

          foreach (RunstatsPartZOS part in Partitions)
          {
            if (part.Selected)
            {
              result += $"{delimiter}{linePrefix}{DB2TrlParser.DoubleQuote(Schema)}.{DB2TrlParser.DoubleQuote(Name)} PART {part.PartNumber} {Correlation.GetScript(linePrefix + "  ")}";
              
              // The delimiter is empty before the first selected part and a comma plus newline
              // afterward, so nothing leads or trails the joined clauses.
              if (firstPart)
              {
                firstPart = false;
                delimiter = ",\n";
              }
            }
          }
        }
        else
        {
          result = $"{linePrefix}{DB2TrlParser.DoubleQuote(Schema)}.{DB2TrlParser.DoubleQuote(Name)} {Correlation.GetScript(linePrefix + "  ")}";
        }
      }

      return result;
    }
    #endregion
  }
}
