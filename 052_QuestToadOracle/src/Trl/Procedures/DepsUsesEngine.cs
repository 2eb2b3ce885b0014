/*
 * Builds the "uses" list for one Oracle object. A hierarchical query over PUBLIC_DEPENDENCY walks
 * from the target to every object it references, directly or through others, and a second query
 * returns owner, type, name and status for each referenced object. GetDepsUsesData copies the
 * edges into a result table in query order, fills each row's text columns from the object named by
 * its PARENTID, and drops rows left without an owner. The ShowSystemObjects setting decides
 * whether SYS, SYSTEM and DUAL objects are excluded. Init must run first so the three Sql entries
 * have text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.Oracle.Trl.Procedures {
  public sealed class DepsUsesEngine {
    private static readonly Sql listDepsUsesLevel = new Sql(typeof(DepsUsesEngine), "listDepsUsesLevel", "Get object dependency level");
    private static readonly Sql listDepsUsesDependencies = new Sql(typeof(DepsUsesEngine), "listDepsUsesDependencies", "Get object dependencies");
    private static readonly Sql listDepsUsesDependenciesOmitSys = new Sql(typeof(DepsUsesEngine), "listDepsUsesDependenciesOmitSys", "Get object dependencies omitting SYS objects");
    /// <summary>
    /// Starts at the target (owner :f1, name :f2, type :f3) and follows each referenced object's
    /// own references. ID is the referencing object, PARENTID the referenced one, and LEVEL 1 rows
    /// are the target's direct references.
    /// </summary>
    private static string depsUsesLevel =
@"Select object_id ""ID"", referenced_object_id ""PARENTID"", level ""LEVEL"" FROM PUBLIC_DEPENDENCY start with object_id = (Select object_id from sys.{0}_OBJECTS WHERE owner = :f1 AND object_name = :f2 AND object_type = :f3) connect by prior referenced_object_id = object_id";
    /// <summary>
    /// Repeats the same walk as inline view c, where a is the referencing object and b the
    /// referenced one. Only b's columns are returned, one row per edge, so an object referenced
    /// twice appears twice.
    /// </summary>
    private static string depsUsesDependencies =
@"Select b.owner, b.object_type ""TYPE"", b.object_name ""NAME"", b.object_id ""ID"", b.status from  sys.{0}_OBJECTS a, sys.{0}_OBJECTS b, (Select object_id, referenced_object_id FROM PUBLIC_DEPENDENCY start with object_id = (Select object_id from sys.{0}_OBJECTS WHERE owner = :f1 AND object_name = :f2 AND object_type = :f3) connect by prior referenced_object_id = object_id) c where a.object_id = c.object_id and b.object_id = c.referenced_object_id";
    /// <summary>
    /// Appended after the last WHERE condition, so it filters both sides of each edge: if either
    /// object is owned by SYS or SYSTEM, or is named DUAL, the edge yields no descriptive row.
    /// </summary>
    private static string omitSysObjects = @" and a.owner not in ('SYS', 'SYSTEM') and b.owner not in ('SYS', 'SYSTEM') and a.object_name <> 'DUAL' and b.object_name <> 'DUAL'";
    /// <summary>
    /// Each of the three entries gets a DBA_OBJECTS text for DBA connections and an ALL_OBJECTS
    /// text for others, under Oracle 8.1.
    /// </summary>
    public static void Init() {
      listDepsUsesLevel.Add(string.Format(depsUsesLevel, "DBA"), "Oracle", "8.1", "DBA");
      listDepsUsesLevel.Add(string.Format(depsUsesLevel, "ALL"), "Oracle", "8.1", "NONDBA");

      listDepsUsesDependencies.Add(string.Format(depsUsesDependencies, "DBA"), "Oracle", "8.1", "DBA");
      listDepsUsesDependencies.Add(string.Format(depsUsesDependencies, "ALL"), "Oracle", "8.1", "NONDBA");
      listDepsUsesDependenciesOmitSys.Add(string.Format(depsUsesDependencies, "DBA") +omitSysObjects, "Oracle", "8.1", "DBA");
      listDepsUsesDependenciesOmitSys.Add(string.Format(depsUsesDependencies, "ALL") + omitSysObjects, "Oracle", "8.1", "NONDBA");
    }

    public static FastTable GetDepsUsesData(ITrl trl, string procedureType) {
      using (FastTable levelsTable = new FastTable()) {
        using (FastTable depsTable = new FastTable()) {
          FastTable finalTable = new FastTable();

          finalTable.Columns.AddRange(new FastColumn[] {
            new FastColumn("Owner", typeof(string)),
            new FastColumn("Type", typeof(string)),
            new FastColumn("Name", typeof(string)),
            new FastColumn("Status", typeof(string)),
            new FastColumn("ID", typeof(decimal)),
            new FastColumn("PARENTID", typeof(decimal)),
            new FastColumn("LEVEL", typeof(decimal)),
          });

          TrlParser pars = new TrlParser(trl);

          object[] parameters = new object[] { pars.Schema, pars.DatabaseObject, procedureType };
          // The filtered text is the default, and the full text replaces it only when system
          // objects are to be shown. The levels query itself is never filtered; the filter takes
          // effect through the owner check below.
          string sql = listDepsUsesDependenciesOmitSys.String(trl.Connection, false);
          if (OracleSettings.Instance.ShowSystemObjects) {
            sql = listDepsUsesDependencies.String(trl.Connection, false);
          }
          IFastDataAdapter levelsAdapter = trl.Connection.Adapter(listDepsUsesLevel.String(trl.Connection, false), parameters);
          IFastDataAdapter dependenciesAdapter = trl.Connection.Adapter(sql, parameters);
          levelsAdapter.Fill(levelsTable);
          dependenciesAdapter.Fill(depsTable);

          foreach (FastRow levelRow in levelsTable.Rows) {
            object[] tmp = new object[finalTable.Columns.Count];
            tmp[finalTable.Columns.IndexOf("ID")] = (decimal)levelRow["ID"];
            tmp[finalTable.Columns.IndexOf("PARENTID")] = (decimal)levelRow["PARENTID"];
            tmp[finalTable.Columns.IndexOf("LEVEL")] = (decimal)levelRow["LEVEL"];
            finalTable.AddRow(tmp);
          }

          // Matches on PARENTID, so each row describes the object being used, not the one that
          // uses it. Every matching descriptive row is copied and the last one wins; duplicate
          // rows carry the same values.
          foreach (FastRow finalRow in finalTable.Rows) {
            foreach (FastRow depsRow in depsTable.Rows) {
              if ((decimal)finalRow["PARENTID"] == (decimal)depsRow["ID"]) {
                finalRow["Owner"] = (string)depsRow["Owner"];
                finalRow["Type"] = (string)depsRow["Type"];
                finalRow["Name"] = (string)depsRow["Name"];
                finalRow["Status"] = (string)depsRow["Status"];
              }
            }
          }

          // Rows with no matching descriptive row, including edges dropped by the system-object
          // filter, keep an empty Owner and are removed here. The loop walks an IterIsolate over
          // the rows while rows are removed inside it.
          foreach (FastRow row in new IterIsolate(finalTable.Rows)) {
            if (string.IsNullOrEmpty(row["Owner"].ToString())) {
              finalTable.Rows.Remove(row);
            }
          }
          finalTable.AcceptChanges();
          // Unlike the used-by engine, this returns an empty table rather than null when no
          // references remain.
          return finalTable;
        }
      }
    }
  }
}
