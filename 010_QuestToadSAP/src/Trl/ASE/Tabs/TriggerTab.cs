/*
 * Builds the Triggers tab, used both under a table and under a single trigger. Both CreateTrl
 * overloads share the same control, row factory and caption handler, and differ only in SQL and
 * parameters. For each row, CreateTriggerTrl builds a TriggerTrl and reads its DML events (delete,
 * insert, update) by parsing the trigger's source text. It then writes those flags back into the
 * row at positions 5 to 7 so the grid shows them. ColumnListTrl_QueryDone sets captions, shows the
 * order column only on major version 16 or later, and always hides the status column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Text.RegularExpressions;

namespace Quest.Toad.SAP.Trl.ASE.Tabs {
  public sealed class TriggerTab {

    /// <summary>
    /// Table variant: lists every trigger for the table, queried by table name only.
    /// </summary>
    public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn) {
      ShowListTrl trl = new ShowListTrl(tableTrl.Location + "/Triggers", conn, CreateControl, CreateTriggerTrl);
      trl.QueryDone += new EventHandler(ColumnListTrl_QueryDone);
      trl.Name = Global.GetString("Triggers");
      trl.Sql = InitSql.ListTriggersForTable;
      trl.Parameters = new object[] { tableTrl.Name };
      return trl;
    }

    /// <summary>
    /// Single-trigger variant: the parameters are the third parser extra value, the trigger name
    /// and the owner, in that order.
    /// </summary>
    public static ITrl CreateTrl(TriggerTrl triggerTrl, IConnection conn) {
      ShowListTrl trl = new ShowListTrl(triggerTrl.Location + "/Triggers", conn, CreateControl, CreateTriggerTrl);
      trl.QueryDone += new EventHandler(ColumnListTrl_QueryDone);
      trl.Name = Global.GetString("Triggers");
      trl.Sql = InitSql.TriggerByName;
      trl.Parameters = new object[] { triggerTrl.Parser.Extra[2], triggerTrl.Name, triggerTrl.Owner };
      return trl;
    }

    /// <summary>
    /// Derives OnDelete, OnInsert and OnUpdate from the lowercased source. If reading Source throws
    /// or yields empty text, it returns early and the three flags keep whatever values the
    /// TriggerTrl already had.
    /// </summary>
    private static void InitTriggerByNameSql(TriggerTrl triggerTrl) {
        string fullTextSql = string.Empty;

        try {
            fullTextSql = triggerTrl.Source.ToLowerInvariant();
        } catch {
            fullTextSql = string.Empty;
        }

        if (String.IsNullOrEmpty(fullTextSql)) {
            return;
        }

        //  Parse the types of DML operations that this trigger fires on:
        //  The trigger definition always includes "for insert" and/or "for update" and/or "for delete", after which 
        //  either of two (2) different options for the text can follow.
        //  Either "as" follows: this is the default main execution trigger point.
        //  Or "order\s+\d+" follows: the trigger will be executed in some execution order.
        Regex triggerHandlesRegex = new Regex(@"\b(?:for|instead\s+of)\b\W+(?<types>(?:\binsert\b\W+|\bupdate\b\W+|\bdelete\b\W+)+)(\W*order\W*\d+\W*){0,1}(?<as_statement>\bas\b[^$]*)[^$]*");

        // Example: "create trigger t on x for insert, update as ..." gives the types group
        // "insert, update " (it stops before the optional "order n" and the "as" body). Trimmed,
        // split on commas and trimmed again, this gives "insert" and "update", so OnInsert and
        // OnUpdate are true and OnDelete is false.
        MatchCollection tmatches = triggerHandlesRegex.Matches(fullTextSql);

        //  Iterate on all matches and prepare the operations list for validation
        string types = string.Empty;
        // When the source matches more than once, only the last match's types group is kept.
        foreach (Match tmatch in tmatches) {
            types = tmatch.Groups["types"].ToString().Trim();
        }

        // With no match, types stays empty and splitting gives one empty entry, so all three flags
        // become false.
        List<string> ops = new List<string>();
        foreach (string op in types.Split(',')) {
            ops.Add(op.Trim());
        }

        triggerTrl.OnDelete = ops.Contains("delete");
        triggerTrl.OnInsert = ops.Contains("insert");
        triggerTrl.OnUpdate = ops.Contains("update");
    }

    public static ITrl CreateTriggerTrl(ITrl parent, FastRow row) {
      TriggerData data = new TriggerData();
      string tablename = string.Empty;
      
      // Row layout assumed by position: 0 trigger name, 1 table name, 2 create date, 3 a value
      // passed on as dbId, 4 owner, 5 to 7 event flags, and 9 the order when the row has ten
      // columns.
      if (row[1] != null && !String.IsNullOrEmpty(row[1].ToString())) {
        tablename = row[1].ToString();
      }

      string dbId = string.Empty;

      if (row[3] != null && !String.IsNullOrEmpty(row[3].ToString())) {
        dbId = row[3].ToString();
      }

      string owner = string.Empty;
      if (row[4] != null && !String.IsNullOrEmpty(row[4].ToString())) {
        owner = row[4].ToString();
      }

      bool status = false;
      // trig_status is read by column name although that column is hidden in the grid; it becomes
      // result.Status below.
      status = Convert.ToBoolean(row["trig_status"]);

      data.TableName = dbId;
      data.TableOwner = owner;

      int order= 0;
      // Only ten-column rows carry an order value. Shorter rows, or text that does not parse as an
      // integer, leave the order at 0.
      if (row.ItemArray.Length == 10) {
          int.TryParse(row[9].ToString(), out order);
      }

      TriggerTrl result = new TriggerTrl(parent.Parser.Schema, row[0].ToString(), tablename, dbId, data, order, parent.Connection);

      // Must run after the TriggerTrl exists, because it parses result.Source; the flags it sets
      // are copied into the row next.
      InitTriggerByNameSql(result);

      row[5] = result.OnDelete;
      row[6] = result.OnInsert;
      row[7] = result.OnUpdate;

      result.Status = status;
      if (row[2] != null && !String.IsNullOrEmpty(row[2].ToString())) {
        // DateTime.Parse uses the current culture and throws on text it cannot read; an empty or
        // null cell leaves CreateDate unset.
        result.CreateDate = DateTime.Parse(row[2].ToString());
      }

      return result;
    }

    private static void ColumnListTrl_QueryDone(object sender, EventArgs e) {
      ShowListTrl trl = sender as ShowListTrl;
      FastUtil.RenameCaption(trl.FastTable, "trigger_name", Global.GetString("Trigger Name"));
      FastUtil.RenameCaption(trl.FastTable, "user_name", Global.GetString("Owner"));
      FastUtil.RenameCaption(trl.FastTable, "create_date", Global.GetString("Create Date"));
      FastUtil.RenameCaption(trl.FastTable, "table_name", Global.GetString("Table Name"));
      FastUtil.RenameCaption(trl.FastTable, "delete_trigger", Global.GetString("On Delete"));
      FastUtil.RenameCaption(trl.FastTable, "insert_trigger", Global.GetString("On Insert"));
      FastUtil.RenameCaption(trl.FastTable, "update_trigger", Global.GetString("On Update"));
      // Order captions and hiding follow the server major version: 16 or later shows the order
      // column, earlier versions hide it.
      if (trl.Connection.Version.Major >= 16) {
        FastUtil.RenameCaption(trl.FastTable, "order", Global.GetString("Order"));
      } else {
        FastUtil.HideColumn(trl.FastTable, "order");
      }
      
      FastUtil.HideColumn(trl.FastTable, "trig_status");
    }

    private static Control CreateControl(ShowTrl trl, Control oldControl) {
      // Null is passed as the row factory here; CreateTriggerTrl is supplied to the list through
      // the ShowListTrl constructor instead.
      BaseTriggerViewControl result = BaseTriggerViewControl.CheckControl(trl, oldControl, null);
      result.Trl = trl;
      return result;
    }
  }
}
