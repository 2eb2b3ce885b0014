/*
 * Turns one row of the REORGCHK table-statistics result into a TableExceptions and grades it.
 * AssingValuesFromReorgCheckCommand copies names, page counts and the F1 to F3 formula values,
 * then calls SetTableRowIndicators. That method compares those values with the current
 * space-exception thresholds and stores the worst severity in Status.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
  public static class ReorgCheckTableExceptionsReader
  {
    /// <summary>
    /// Unlike the index reader, this one reads CARD unconditionally. Every numeric cell goes
    /// through Convert.ToInt64, so an empty or non-numeric value throws FormatException. Empty
    /// partition names are stored as "-".
    /// </summary>
    public static void AssingValuesFromReorgCheckCommand(this TableExceptions tableException, FastRow row)
    {
      tableException.TableSchema = row["TABLE_SCHEMA"].ToString().TrimEnd();
      tableException.TableName = row["TABLE_NAME"].ToString().TrimEnd();
      if (string.IsNullOrEmpty(row["DATAPARTITIONNAME"].ToString()))
      {
        tableException.DataPartitionName = "-";
      }
      else
      {
        tableException.DataPartitionName = row["DATAPARTITIONNAME"].ToString().TrimEnd();
      }
      tableException.Card = Convert.ToInt64(row["CARD"].ToString());
      tableException.Overflow = Convert.ToInt64(row["OVERFLOW"].ToString());
      tableException.UsedPages = Convert.ToInt64(row["NPAGES"].ToString());
      tableException.TotalPages = Convert.ToInt64(row["FPAGES"].ToString());
      tableException.ActiveBlocks = Convert.ToInt64(row["ACTIVE_BLOCKS"].ToString());
      tableException.TSize = Convert.ToInt64(row["TSIZE"].ToString());
      tableException.F1 = Convert.ToInt64(row["F1"].ToString());
      tableException.F2 = Convert.ToInt64(row["F2"].ToString());
      tableException.F3 = Convert.ToInt64(row["F3"].ToString());
      tableException.Reorg = row["REORG"].ToString(); if(tableException.Reorg == null){tableException.Reorg = "---";}
      tableException.SetTableRowIndicators();

    }
    
    /// <summary>
    /// Grading is skipped entirely when Card is 0 or less, so a table with no counted rows keeps
    /// None. Otherwise F1 is worse when high, and F2 and F3 are worse when low. Each is checked
    /// only when positive, and later checks run only until one reaches Severe. Example, with
    /// UsedSpacePct 70 and UsedSpacePctWarn 80: F1 below its warning threshold and F2 = 75 give
    /// Warning, and F3 under UsedPagePct would then raise it to Severe.
    /// </summary>
    public static void SetTableRowIndicators(this TableExceptions tableException)
    {
      SpaceExceptionsSettingsLUW settings = DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings;
      DB2ExceptionSeverity status = DB2ExceptionSeverity.None;
      if (tableException.Card > 0)
      {
        // Percentage of rows physically stored in an overflow 
        if (tableException.F1 > 0)
        {
          if (tableException.F1 > settings.OverflowPct)
          {
            status = DB2ExceptionSeverity.Severe;
          }
          else if (tableException.F1 > settings.OverflowPctWarn)
          {
            status = DB2ExceptionSeverity.Warning;
          }
        }

        // Avarage record length * Number of records / used space density 
        if (status != DB2ExceptionSeverity.Severe && tableException.F2 > 0)
        {
          if (tableException.F2 < settings.UsedSpacePct)
          {
            status = DB2ExceptionSeverity.Severe;
          }
          else if (tableException.F2 < settings.UsedSpacePctWarn)
          {
            status = DB2ExceptionSeverity.Warning;
          }
        }

        // Percentage of pages containing data
        if (status != DB2ExceptionSeverity.Severe && tableException.F3 > 0)
        {
          if (tableException.F3 < settings.UsedPagePct)
          {
            status = DB2ExceptionSeverity.Severe;
          }
          else if (tableException.F3 < settings.UsedPagePctWarn)
          {
            status = DB2ExceptionSeverity.Warning;
          }
        }
      }

      tableException.Status = status;
    }
  }
}
