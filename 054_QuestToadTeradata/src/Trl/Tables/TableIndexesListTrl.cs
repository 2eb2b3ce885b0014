/*
 * Shows a table's indexes from HELP INDEX output in a grid. After the query, six display columns
 * are inserted at the front of the table. The raw columns are hidden, using one of two naming
 * schemes chosen by the connection's IsOldColumnNames flag. Each row's codes are then translated
 * into the display columns. The three instance fields hold the raw column names currently in use,
 * and every setter reads through them. SetValue can switch these fields to the old naming scheme
 * in the middle of a load.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl.Tables
{
  [InitStep(InitPriority.Low1)]
  public class TableIndexesListTrl : TdShowListTrl
  {
    private static Sql tableIndexesSql = new Sql(typeof(TableIndexesListTrl), "TableIndexes",
        "Get information about indexes for a table");

    /// <summary>
    /// HELP INDEX column names come in two forms, one with a trailing question mark and one
    /// without. The second set of three is used when IsOldColumnNames is false.
    /// </summary>
    private static string primaryOrSecondary = "Primary//or//Secondary?";
    private static string orderedOrPartitioned = "Ordered//or//Partitioned?";
    private static string unique = "Unique?";
    private static string primaryOrSecondary14 = "Primary//or//Secondary";
    private static string orderedOrPartitioned14 = "Ordered//or//Partitioned";
    private static string unique14 = "Unique";

    /// <summary>
    /// These are the raw columns hidden behind the inserted display columns, one list per naming
    /// scheme.
    /// </summary>
    private static readonly string[] columnToHide = { unique, primaryOrSecondary, "Approximate Count",
      orderedOrPartitioned, "Column Names", "Index Id", "Index Name" };
    private static readonly string[] columnToHideTeradata14_1 = { unique14, primaryOrSecondary14, "Approximate Count",
      orderedOrPartitioned14, "Column Names", "Index Id", "Index Name" };

    /// <summary>
    /// These fields are set by SetColumnNameForCurrentVersion and must be set before any set*
    /// method reads a row.
    /// </summary>
    private string primaryOrSecondaryCurrent;
    private string orderedOrPartitionedCurrent;
    private string uniqueCurrent;

    public TableIndexesListTrl(string location, IConnection connection)
      : base(location, connection, CreateControl, CreateChildTrl)
    {
      Sql = tableIndexesSql;

      // Parameters supply the schema and then the object name for the two placeholders in the HELP
      // INDEX statement.
      this.Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
      Name = Global.GetString("Indexes");
    }

    public static void Init()
    {
      tableIndexesSql.Add("HELP INDEX {{Quote(?)}}.{{Quote(?)}}", "Teradata", "6.0");
    }

    protected override void OnQueryDone(object sender)
    {
      FastTable table = FastTable;
      table.BeginLoadData();
      try
      {
        // An empty result with no columns is left unchanged. The finally block still accepts the
        // changes and ends loading.
        if (table.Columns.Count == 0) return;
        // Columns 0 to 5 are inserted in order, so the display columns come before all raw HELP
        // INDEX columns.
        FastColumn column = new FastColumn("Id", typeof(string));
        table.Columns.Insert(0, column);

        column = new FastColumn("Name", typeof(string));
        table.Columns.Insert(1, column);

        column = new FastColumn("Primary or Secondary", typeof(string));
        table.Columns.Insert(2, column);

        column = new FastColumn("Unique2", typeof(string), "Unique");
        table.Columns.Insert(3, column);

        column = new FastColumn("Column Names2", typeof(string), "Column Name");
        table.Columns.Insert(4, column);

        column = new FastColumn("Ordered or Partitioned", typeof(string));
        table.Columns.Insert(5, column);

        // The connection's flag picks the naming scheme before any row is read, so the current*
        // fields are valid for setValueForNewColumns.
        bool isColumnOld = ((TeradataConnection)Connection).IsOldColumnNames;

        SetColumnNameForCurrentVersion(table, isColumnOld);

        setValueForNewColumns(table);
      }
      finally
      {
        table.AcceptChanges();
        table.EndLoadData();
      }
    }

    /// <summary>
    /// Hides the raw columns of the chosen scheme and points the three current* fields at that
    /// scheme's names. For the newer names it also relabels the caption of "Index Dictionary Nam"
    /// when that column exists.
    /// </summary>
    private void SetColumnNameForCurrentVersion(FastTable table, bool isOldName)
    {
      if (isOldName)
      {
        CommonUtils.HideColumns(table, columnToHide);
        primaryOrSecondaryCurrent = primaryOrSecondary;
        orderedOrPartitionedCurrent = orderedOrPartitioned;
        uniqueCurrent = unique;
      }
      else
      {
        CommonUtils.HideColumns(table, columnToHideTeradata14_1);
        primaryOrSecondaryCurrent = primaryOrSecondary14;
        orderedOrPartitionedCurrent = orderedOrPartitioned14;
        uniqueCurrent = unique14;
        if (table.Columns.Contains("Index Dictionary Nam"))
        {
          table.Columns["Index Dictionary Nam"].Caption = "Index Dictionary Name";
        }
      }
    }

    /// <summary>
    /// Fills the display columns row by row. A null Index Name or Index Id is replaced by an empty
    /// string and leaves Name or Id unset. Otherwise the value is copied into Name or Id.
    /// </summary>
    private void setValueForNewColumns(FastTable table)
    {
      foreach (FastRow row in table.Rows)
      {
        SetValue(table, row);

        if (row["Index Name"] is DBNull)
        {
          row["Index Name"] = string.Empty;
        }
        else
        {
          row["Name"] = row["Index Name"];
        }

        if (row["Index Id"] is DBNull)
        {
          row["Index Id"] = string.Empty;
        }
        else
        {
          row["Id"] = row["Index Id"];
        }
      }
    }

    /// <summary>
    /// Runs the four setters. If one of them throws IndexOutOfRangeException, which happens when a
    /// current* name is not a column, and the connection uses the newer names, the code switches to
    /// the old names and runs all four setters again. The retry is not caught, and the switch stays
    /// in effect for the remaining rows.
    /// </summary>
    private void SetValue(FastTable table, FastRow row)
    {
      bool isException = false;
      try
      {
        setPrimaryOrSecondary(row);
        setUnique(row);
        setOrderedOrPartitioned(row);
        setColumnNames(row);
      }
      catch (IndexOutOfRangeException)
      {
        isException = true;
      }

      // DR14358207 => FSC36891: get some columns exception at Teradata 14.1 
      if (isException)
      {
        bool isColumnOld = ((TeradataConnection)Connection).IsOldColumnNames;
        if (!isColumnOld)
        {
          // Switching also hides the old-name columns and rewrites the current* fields, so later
          // rows read the old names directly.
          SetColumnNameForCurrentVersion(table, true);

          setPrimaryOrSecondary(row);
          setUnique(row);
          setOrderedOrPartitioned(row);
          setColumnNames(row);
        }
      }
    }


    private void setColumnNames(FastRow row)
    {
      row["Column Names2"] = (row["Column Names"] is DBNull) ? string.Empty : row["Column Names"];
    }

    private void setOrderedOrPartitioned(FastRow row)
    {
      // The code is trimmed before matching. H, P and V map to hash-ordered, partitioned and
      // value-ordered; any other code X gives "Unknow type - X".
      string type = row[orderedOrPartitionedCurrent].ToString().Trim();
      switch (type)
      {
        case "H":
          row["Ordered or Partitioned"] = "Hash-ordered";
          break;
        case "P":
          row["Ordered or Partitioned"] = "Partitioned";
          break;
        case "V":
          row["Ordered or Partitioned"] = "Value-ordered";
          break;
        default:
          row["Ordered or Partitioned"] = string.Format("Unknow type - {0}", row[orderedOrPartitionedCurrent].ToString().Trim());
          break;
      }
    }

    private void setUnique(FastRow row)
    {
      // Y stores true and N stores false. Anything else, including blank, stores null.
      string index_kind = row[uniqueCurrent].ToString().Trim();
      switch (index_kind)
      {
        case "Y":
          row["Unique2"] = true;
          break;
        case "N":
          row["Unique2"] = false;
          break;
        default:
          row["Unique2"] = null;
          break;
      }
    }

    private void setPrimaryOrSecondary(FastRow row)
    {
      // P maps to Primary and S maps to Secondary. Any other trimmed code X becomes "Unknown - X".
      string primaryOrSecondaryString = row[primaryOrSecondaryCurrent].ToString().Trim();
      string primaryOrSecondaryValue;
      switch (primaryOrSecondaryString)
      {
        case "P":
          primaryOrSecondaryValue = "Primary";
          break;
        case "S":
          primaryOrSecondaryValue = "Secondary";
          break;
        default:
          primaryOrSecondaryValue = string.Format("Unknown - {0}", row[primaryOrSecondaryCurrent].ToString().Trim());
          break;
      }
      row["Primary or Secondary"] = primaryOrSecondaryValue;
    }

    /// <summary>
    /// The grid control is obtained through CheckControl with CreateChildTrl. That child factory
    /// returns null, so index rows open no child nodes.
    /// </summary>
    public static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      var control = BaseGridViewControl.CheckControl(trl, oldControl, CreateChildTrl);
      control.Trl = trl;
      return control;
    }

    private static ITrl CreateChildTrl(ITrl parent, FastRow row)
    {
      return null;
    }
  }
}
