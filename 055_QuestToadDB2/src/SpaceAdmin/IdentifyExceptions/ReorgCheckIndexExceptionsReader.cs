/*
 * Turns one row of the REORGCHK index-statistics result into an IndexExceptions and grades it.
 * AssingValuesFromReorgCheckCommand copies names and counters from the row, then calls
 * SetIndexRowIndicators. That method reads the current space-exception thresholds and writes the
 * worst severity it finds into Status. Both are extension methods, and ReorgCheckService calls
 * them on each new IndexExceptions it builds.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Settings.LUW;

using Quest.Toad.DB2.Trl;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
  public static class ReorgCheckIndexExceptionsReader
  {

    /// <summary>
    /// Text columns are trimmed of trailing blanks. Numeric columns go through ToString and
    /// Convert.ToInt64, so an empty or non-numeric cell throws FormatException and stops the row;
    /// only INDCARD is guarded against that.
    /// </summary>
    public static void AssingValuesFromReorgCheckCommand(this IndexExceptions indexException, FastRow row)
    {
      indexException.IndexSchema = row["INDEX_SCHEMA"].ToString().TrimEnd();
      indexException.IndexName = row["INDEX_NAME"].ToString().TrimEnd();
      indexException.TableSchema = row["TABLE_SCHEMA"].ToString().TrimEnd();
      indexException.TableName = row["TABLE_NAME"].ToString().TrimEnd();
      // An empty partition name is stored as "-" rather than as an empty string.
      if (string.IsNullOrEmpty(row["DATAPARTITIONNAME"].ToString()))
      {
        indexException.DataPartitionName = "-";
      }
      else
      {
        indexException.DataPartitionName = row["DATAPARTITIONNAME"].ToString().TrimEnd();
      }
      // INDCARD is read only when the result has that column and the cell is non-empty. Otherwise
      // Card keeps its default of 0, and every *KeyUniquePct then returns -1.
      bool hasINDCARD = row.Table.Columns.IndexOf("INDCARD") >= 0;
      if (hasINDCARD && !string.IsNullOrEmpty(row["INDCARD"].ToString()))
      {
        indexException.Card = Convert.ToInt64(row["INDCARD"].ToString());
      }
      indexException.NLeaf = Convert.ToInt64(row["NLEAF"].ToString());
      indexException.NumberEmptyLeafs = Convert.ToInt64(row["NUM_EMPTY_LEAFS"].ToString());
      indexException.NLevels = Convert.ToInt64(row["NLEVELS"].ToString());
      indexException.NumberDeletedRids = Convert.ToInt64(row["NUMRIDS_DELETED"].ToString());
      indexException.FullKeyCard = Convert.ToInt64(row["FULLKEYCARD"].ToString());
      indexException.F4 = Convert.ToInt64(row["F4"].ToString());
      indexException.F5 = Convert.ToInt64(row["F5"].ToString());
      indexException.F6 = Convert.ToInt64(row["F6"].ToString());
      indexException.F7 = Convert.ToInt64(row["F7"].ToString());
      indexException.F8 = Convert.ToInt64(row["F8"].ToString());
      indexException.Reorg = row["REORG"].ToString(); if(indexException.Reorg == null){indexException.Reorg = "-----";}
      // Grading must come after all the F values are assigned, because it reads them. This method
      // does not set StatsTime, so on a fresh object StatsCollected is false and negative values
      // such as -1 pass through the getters unchanged.
      indexException.SetIndexRowIndicators();

    }

    /// <summary>
    /// Runs the checks in a fixed order, F4 through F8. Each check after the first runs only while
    /// the status is not yet Severe, and each can only set Warning or Severe, so the result is the
    /// worst grade found. Example, with ClusterPct 80 and ClusterPctWarn 90: F4 = 85 gives Warning;
    /// if F7 then exceeds PseudoDeletedRidsPct, the status becomes Severe and F8 is skipped.
    /// </summary>
    public static void SetIndexRowIndicators(this IndexExceptions indexException)
    {
      // Thresholds are read from the settings singleton on every call, so changed settings take
      // effect at the next grading.
      SpaceExceptionsSettingsLUW settings = DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings;
      DB2ExceptionSeverity status = DB2ExceptionSeverity.None;

      // full index cluster ratio
      if (indexException.F4 > 0)
      {
        // Reached only when F4 is positive, so 0 or a -1 placeholder skips the cluster check. For
        // F4 and F5, lower values are worse.
        if (indexException.F4 < settings.ClusterPct)
        {
          status = DB2ExceptionSeverity.Severe;
        }
        else if (indexException.F4 < settings.ClusterPctWarn)
        {
          status = DB2ExceptionSeverity.Warning;
        }
      }

      // Used space in index pages
      if(status != DB2ExceptionSeverity.Severe && indexException.F5 > -1)
      {
        // Used space is graded only for indexes with more than one leaf page; a single-leaf index
        // skips this check even when F5 is low.
        if (indexException.NLeaf > 1)
        {
          if (indexException.F5 < settings.IXUsedSpacePct)
          {
            status = DB2ExceptionSeverity.Severe;
          }
          else if (indexException.F5 < settings.IXUsedSpacePctWarn)
          {
            status = DB2ExceptionSeverity.Warning;
          }
        }
      }

      // number of entries from number of leafs
      if(status != DB2ExceptionSeverity.Severe && indexException.F6 > -1)
      {
        // From F6 on the sense flips, and a value above a threshold is worse. The > -1 guards skip
        // any metric left at -1.
        if (indexException.F6 > settings.NumEntriesPct)
        {
          status = DB2ExceptionSeverity.Severe;
        }
        else if (indexException.F6 > settings.NumEntriesPctWarn)
        {
          status = DB2ExceptionSeverity.Warning;
        }
      }
      // pseudo deleted RIDs
      if (status != DB2ExceptionSeverity.Severe && indexException.F7 > -1)
      {
        if (indexException.F7 > settings.PseudoDeletedRidsPct)
        {
          status = DB2ExceptionSeverity.Severe;
        }
        else if (indexException.F7 > settings.PseudoDeletedRidsPctWarn)
        {
          status = DB2ExceptionSeverity.Warning;
        }
      }

      // empty leafs
      if (status != DB2ExceptionSeverity.Severe && indexException.F8 > -1)
      {
        if (indexException.F8 > settings.EmptyLeafPct)
        {
          status = DB2ExceptionSeverity.Severe;
        }
        else if (indexException.F8 > settings.EmptyLeafPctWarn)
        {
          status = DB2ExceptionSeverity.Warning;
        }
      }
      // Overwrites any previous Status. None means that no check fired or that every metric was
      // skipped.
      indexException.Status = status;
    }


  }
}
