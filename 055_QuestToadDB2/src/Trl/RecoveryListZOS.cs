/*
 * Shows the SYSIBM.SYSCOPY history for one z/OS database and table space, newest first, either
 * every entry or only the image copy types P, F and I. Once loading is done, Done rewrites each
 * row: the timestamp becomes a DB2TimeStamp, and the code columns ICTYPE, ICBACKUP and SHRLEVEL
 * are turned into readable text. TYPE and BACKUP come back from the query as empty columns and are
 * filled in at that stage. Init must run before any instance is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Trg;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Grd;
using Quest.Toad.DB2.DB;

using Quest.Toad.Util2;

using Quest.FastData;
using Quest.Toad.Cache;
namespace Quest.Toad.DB2.Trl
{
  public class RecoveryListZOS : SqlTrl
  {
    // sql
    private static string strCopyAll = 
      " Select DBNAME, TSNAME, DSNUM, ICTYPE, '' as TYPE, HEX(START_RBA) as STARTRBA, FILESEQNO, DSNAME,  " +
      "SHRLEVEL, DSVOLSER, TIMESTAMP, ICBACKUP, '' as BACKUP, GROUP_MEMBER " +
      " from SYSIBM.SYSCOPY " + 
      " where (DBNAME = ? and " + 
      "TSNAME = ?) " +
      " order by TIMESTAMP desc " +
      "for fetch only with UR";
 
    private static string strCopyDS = 
      " Select DBNAME, TSNAME, DSNUM, ICTYPE, '' as TYPE, HEX(START_RBA) as STARTRBA, FILESEQNO, DSNAME,  " +
      "SHRLEVEL, DSVOLSER, TIMESTAMP, ICBACKUP, '' as BACKUP, GROUP_MEMBER " +
      " from SYSIBM.SYSCOPY " + 
      " where (DBNAME = ? and " + 
      "TSNAME = ?) " +
      // we filter here because we decided it would be useless to list the non-dataset copies
      " and ICTYPE in ('P', 'F', 'I') " +
      " order by TIMESTAMP desc " +
      "for fetch only with UR";
 
    private static Sql sqlCopyAll;
    private static Sql sqlCopyDS;



    /// <summary>
    /// Builds both query variants once; the constructor only chooses which one to use.
    /// </summary>
    public static void Init() 
    {
      RecoveryListZOS.sqlCopyAll = new Sql (typeof(TSPartsZOS), "CopyListAll", "Copy List All", RecoveryListZOS.strCopyAll, "DB2ZOS", "8.1");
      RecoveryListZOS.sqlCopyDS = new Sql (typeof(TSPartsZOS), "CopyListDataset", "Copy List Dataset", RecoveryListZOS.strCopyDS, "DB2ZOS", "8.1");
    }


    public RecoveryListZOS(string trl, IConnection conn, bool bDatasets): base(trl, conn)
    {
      if (bDatasets)
      {
        sql = RecoveryListZOS.sqlCopyDS;
      }
      else
      {
        sql = RecoveryListZOS.sqlCopyAll;
      }
      TrlParser p = new TrlParser(trl);
      // The schema part is bound to DBNAME and the object part to TSNAME, in the order of the '?'
      // markers.
      this.Parameters = new object[] {p.Schema, p.DatabaseObject};
    }

    protected override void Done(object sender, EventArgs args)
    {
      // Rows are rewritten before base.Done runs, so anything base.Done triggers already sees the
      // readable values.
      this.ReplaceRowValue(this.FastTable);
      base.Done (sender, args);
    }



    protected void ReplaceRowValue(FastTable table)
    {
      if (table == null) return;
      foreach (FastRow row in table.Rows)
      {
        // first turn the timestamp into a DB2TimeStamp object
        IBM.Data.DB2Types.DB2TimeStamp timestamp=IBM.Data.DB2Types.DB2TimeStamp.Null;
        // If the text does not parse, the exception is swallowed and the column keeps its original
        // value.
        try
        {
          timestamp = IBM.Data.DB2Types.DB2TimeStamp.Parse(row["TIMESTAMP"].ToString());
          row["TIMESTAMP"] = timestamp;
        }
        catch
        {

        }

        // replace ictype values

        string sValue;	

        sValue = string.Empty;

        // A code not listed here leaves TYPE empty; for example ICTYPE "F" gives "Copy Full".
        switch (row["ICTYPE"].ToString())
        {
          case "A": 
            sValue = "Alter";
            break;
          case "B": 
            sValue = "Rebuild Index";
            break;
          case "C": 
            sValue = "Create";
            break;
          case "D": 
            sValue = "Check Data";
            break;
          case "E": 
            sValue = "Recover Current";
            break;
          case "F": 
            sValue = "Copy Full";
            break;
          case "I": 
            sValue = "Copy";
            break;
          case "M": 
            sValue = "Modify Recover";
            break;
          case "P": 
            sValue = "Recover Partial";
            break;
          case "Q": 
            sValue = "Quiesce";
            break;
          case "R": 
            sValue = "Load Replace Log";
            break;
          case "S": 
            sValue = "Load Replace";
            break;
          case "T": 
            sValue = "Term Utility";
            break;
          case "V": 
            sValue = "Repair Versions";
            break;
          case "W": 
            sValue = "Reorg";
            break;
          case "X": 
            sValue = "Reorg Log";
            break;
          case "Y": 
            sValue = "Load with Log";
            break;
          case "Z": 
            sValue = "Load";
            break;
        }
        row["TYPE"] = sValue;
        sValue = string.Empty;

        // Any value other than LB, RP or RB, blank included, counts as the local primary copy.
        switch (row["ICBACKUP"].ToString())
        {
          case "LB": 
            sValue = "Localsite Backup";
            break;
          case "RP": 
            sValue = "Recoverysite Primary";
            break;
          case "RB": 
            sValue = "Recoverysite Backup";
            break;
          default: 
            sValue = "Localsite Primary";
            break;
        }
        row["BACKUP"] = sValue;
        sValue = string.Empty;

        // SHRLEVEL is overwritten in place, and codes other than C or R become empty.
        switch (row["SHRLEVEL"].ToString())
        {
          case "C": 
            sValue = "Change";
            break;
          case "R": 
            sValue = "Reference";
            break;
        }
        row["SHRLEVEL"] = sValue;
      }
    }
  }
}
