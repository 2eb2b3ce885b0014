/*
 * Builds the "used by" tree for one Oracle object. Two hierarchical queries over PUBLIC_DEPENDENCY
 * collect every object that depends on the target, directly or through others: one returns
 * ID/PARENTID/LEVEL edges, the other the owner, type, name and status of those objects.
 * GetDepsUsedByData loads both into scratch tables, then moves edges level by level from the
 * pending levels table into a flat result, inserting each child right after its parent so the list
 * reads as an indented tree. The Find helpers locate pending edges, and PopulateRow merges an edge
 * with its descriptive row. Init must run before GetDepsUsedByData so both Sql entries have their
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Procedures {
  public sealed class DepsUsedByEngine {
    /// <summary>
    /// Each Sql entry holds one text per privilege variant; Init fills them and GetDepsUsedByData
    /// picks one through String(connection, false).
    /// </summary>
    private static readonly Sql listDepsUsedByLevel = new Sql(typeof(DepsUsedByEngine), "listDepsUsedByLevel", "Get object dependency level");
    private static readonly Sql listDepsUsedByDependencies = new Sql(typeof(DepsUsedByEngine), "listDepsUsedByDependencies", "Get object dependencies");

    /// <summary>
    /// Walks dependents downward: it starts at rows whose referenced object is the target (owner
    /// :f1, name :f2, type :f3) and follows each dependent's own dependents, so LEVEL 1 is a direct
    /// user. DISTINCT drops repeated edges, but the same object can still appear under several
    /// parents or at several levels. {0} becomes DBA or ALL.
    /// </summary>
    private static string depsUsedByLevel =
@"Select distinct object_id ""ID"", referenced_object_id ""PARENTID"", level ""LEVEL"" from public_dependency connect by prior object_id = referenced_object_id start with referenced_object_id = ( Select object_id from sys.{0}_OBJECTS where owner        = :f1 and   object_name  = :f2 and   object_type  = :f3 )";
    /// <summary>
    /// Returns one descriptive row per object in the same dependent tree; the target itself is
    /// absent because only object_id values below it are selected.
    /// </summary>
    private static string depsUsedByDependencies =
@"Select owner, object_type ""TYPE"", object_name ""NAME"", object_id ""ID"", status  from  sys.{0}_OBJECTS where object_id in ( Select object_id from public_dependency connect by prior object_id = referenced_object_id start with referenced_object_id = ( Select object_id from sys.{0}_OBJECTS where owner        = :f1 and   object_name  = :f2 and   object_type  = :f3 ))";

    /// <summary>
    /// Registers the DBA_OBJECTS text for DBA connections and the ALL_OBJECTS text for all others,
    /// both under Oracle 8.1.
    /// </summary>
    public static void Init() {
      listDepsUsedByLevel.Add(string.Format(depsUsedByLevel, "DBA"), "Oracle", "8.1", "DBA");
      listDepsUsedByLevel.Add(string.Format(depsUsedByLevel, "ALL"), "Oracle", "8.1", "NONDBA");

      listDepsUsedByDependencies.Add(string.Format(depsUsedByDependencies, "DBA"), "Oracle", "8.1", "DBA");
      listDepsUsedByDependencies.Add(string.Format(depsUsedByDependencies, "ALL"), "Oracle", "8.1", "NONDBA");
    }



    #region Helper Methods
    /// <summary>
    /// Returns the index of the first pending row at the given level. On a miss, rowPointer is left
    /// at the last index (-1 for an empty table), and callers go on using it after a failed search.
    /// </summary>
    private static bool FindLevel(decimal level, FastTable levelsTable, out int rowPointer) {
      rowPointer = levelsTable.Rows.Count - 1;
      foreach (FastRow row in levelsTable.Rows) {
        if ((decimal) row["LEVEL"] == level) {
          rowPointer = levelsTable.Rows.IndexOf(row);
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Looks for the pending row with this exact ID and LEVEL; on a miss it behaves like FindLevel.
    /// </summary>
    private static bool FindRow(decimal objectId, decimal targetLevel, FastTable levelsTable, out int rowPointer) {
      rowPointer = levelsTable.Rows.Count - 1;
      foreach (FastRow row in levelsTable.Rows) {
        if ((decimal) row["ID"] == objectId && (decimal) row["LEVEL"] == targetLevel) {
          rowPointer = levelsTable.Rows.IndexOf(row);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Finds a direct child of node objectId at targetLevel: the child's PARENTID is that node and
    /// its LEVEL is exactly one deeper, so the same object reached at another depth is not matched.
    /// </summary>
    private static bool FindParentRow(decimal objectId, decimal targetLevel, FastTable levelsTable, out int rowPointer) {
      rowPointer = levelsTable.Rows.Count - 1;
      foreach (FastRow row in levelsTable.Rows) {
        if ((decimal) row["PARENTID"] == objectId && (decimal) row["LEVEL"] - 1 == targetLevel) {
          rowPointer = levelsTable.Rows.IndexOf(row);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Merges the tree position from the levels row with the descriptive columns from the
    /// dependency row. A null idRow leaves the descriptive columns empty.
    /// </summary>
    private static object[] PopulateRow(FastTable table, FastRow levelsRow, FastRow idRow) {
      // Values are placed by column name rather than by position, so the result table's column
      // order can change without touching this method.
      object[] parameters = new object[table.Columns.Count];
      parameters[table.Columns.IndexOf("ID")] = (decimal)levelsRow["ID"];
      parameters[table.Columns.IndexOf("PARENTID")] = (decimal)levelsRow["PARENTID"];
      parameters[table.Columns.IndexOf("Owner")] = idRow == null ? null : (string)idRow["Owner"];
      parameters[table.Columns.IndexOf("Type")] = idRow == null ? null : (string)idRow["Type"];
      parameters[table.Columns.IndexOf("Name")] = idRow == null ? null : (string)idRow["Name"];
      parameters[table.Columns.IndexOf("Status")] = idRow == null ? null : (string)idRow["Status"];
      parameters[table.Columns.IndexOf("LEVEL")] = (decimal)levelsRow["LEVEL"];
      return parameters;
    }
    #endregion Helper Methods





    /// <summary>
    /// Returns null, not an empty table, when nothing depends on the object. Example: A references
    /// target T, B references A, and C references T, giving pending rows (A,T,1), (B,A,2), (C,T,1).
    /// If A is picked first, it goes to index 0 and B follows it. C is level 1 too, so it also goes
    /// to index 0, and the result is C, A, B.
    /// </summary>
    public static FastTable GetDepsUsedByData(ITrl trl, string procedureType) {

      // parentId holds the ID of the object most recently placed by the outer step; its children
      // are searched for with it.
      decimal parentId = 0, curLevel;
      int row;

      FastTable finalTable = new FastTable();
      using (FastTable levelsTable = new FastTable())
      using (FastTable depsTable = new FastTable()) {
        // levelsTable is the pending work list: rows are removed as they are placed, and the loops
        // end when no row of the current level remains.
        levelsTable.Columns.AddRange(new FastColumn[] {
          new FastColumn("ID", typeof(decimal)),
          new FastColumn("PARENTID", typeof(decimal)),
          new FastColumn("LEVEL", typeof(decimal)),
        });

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

        // Both queries take the same binds: schema, object name and the caller's object type, such
        // as FUNCTION.
        object[] parameters = new object[] { pars.Schema, pars.DatabaseObject, procedureType };
        IFastDataAdapter levelsAdapter = trl.Connection.Adapter(listDepsUsedByLevel.String(trl.Connection, false), parameters);
        IFastDataAdapter dependenciesAdapter = trl.Connection.Adapter(listDepsUsedByDependencies.String(trl.Connection, false), parameters);
        levelsAdapter.Fill(levelsTable);
        dependenciesAdapter.Fill(depsTable);


        //First Determine how many levels deep the deps are
        levelsTable.SortColumn = levelsTable.Columns["LEVEL"];
        // Nothing depends on the object, so the unused result table is disposed and null returned.
        if (levelsTable.Rows.Count == 0) {
          finalTable.Dispose();
          return null;
        }
        // Relies on the LEVEL sort set above: the last row carries the deepest level, so numLevels
        // bounds the outer loop.
        int numLevels = Decimal.ToInt32((decimal)levelsTable.Rows[levelsTable.Rows.Count - 1]["LEVEL"]);

        //Initialize the final result set
        for (decimal levelPointer = 1; levelPointer <= numLevels; levelPointer++) {
          //Cycle thru the pending rows until all objects of this level are in the final table
          while (FindLevel(levelPointer, levelsTable, out row)) {
            // Level-1 objects have no parent in the list and go to index 0, so each one placed
            // lands ahead of those placed before it.
            int insertPoint = 0;
            //Find the parent of the level object in the final list to insert after it
            if (levelPointer > 1) {
              // The parent is the listed row whose ID is this edge's PARENTID, one level up; if
              // none is listed yet, insertPoint stays 0.
              foreach (FastRow levelIterator in finalTable.Rows) {
                if ((decimal) levelsTable.Rows[row]["PARENTID"] == (decimal) levelIterator["ID"] && (decimal) levelsTable.Rows[row]["LEVEL"] - 1 == (decimal) levelIterator["LEVEL"]) {
                  insertPoint = finalTable.Rows.IndexOf(levelIterator) + 1;
                  break;
                }
              }
            }
            //Fill the first row
            object[] parameters1 = PopulateRow(finalTable, levelsTable.Rows[row], depsTable.FindFirstRow("ID", levelsTable.Rows[row]["ID"]));
            // The placed object's ID and LEVEL become the parent key for the child search below.
            // If FindFirstRow found no descriptive row, its text columns are null.
            parentId = (decimal) parameters1[finalTable.Columns.IndexOf("ID")];
            curLevel = (decimal) parameters1[finalTable.Columns.IndexOf("LEVEL")];
            // Inserting at insertPoint and then advancing it keeps the children added next
            // directly beneath this object, in the order they are found.
            finalTable.Rows.Insert(insertPoint++, parameters1);

            // Moves each pending direct child of the new object into the list right after it;
            // removing each child from pending is what ends this loop. When the search fails, row
            // is left at the last pending index, which the step below uses.
            while (FindParentRow(parentId, curLevel, levelsTable, out row)) {
              //Fill the next row
              object[] parameters2 = PopulateRow(finalTable, levelsTable.Rows[row], depsTable.FindFirstRow("ID", levelsTable.Rows[row]["ID"]));
              finalTable.Rows.Insert(insertPoint++, parameters2);

              //Done with adding the child to the final list, so remove it from the pending table
              levelsTable.Rows.RemoveAt(row);
            }

            //Find all children that need to go in after this
            int finalTableCount = finalTable.Rows.Count - 1;
            // Builds a view of listed rows whose ID and PARENTID equal the last pending row's
            // PARENTID and LEVEL; the backward scan runs only when that view has rows.
            FastView levelView = new FastView(finalTable, new int[] { (int)finalTable.Columns.IndexOf("ID"), (int)finalTable.Columns.IndexOf("PARENTID") }, new object[] { (decimal) levelsTable.Rows[row]["PARENTID"], (decimal)levelsTable.Rows[row]["LEVEL"] });
            if (levelView.Rows.Count > 0) {
              // Scans the list from the end down to index 1. Each time the last pending row's
              // parent is found (ID match, one level up), it places that row right after the
              // parent, drops it from pending and restarts from the end. row is pulled back so it
              // stays inside the shrunken pending table.
              while (finalTableCount > 0) {
                if ((decimal) levelsTable.Rows[row]["PARENTID"] == (decimal) finalTable.Rows[finalTableCount]["ID"] && (decimal) levelsTable.Rows[row]["LEVEL"] - 1 == (decimal) finalTable.Rows[finalTableCount]["LEVEL"]) {
                  parameters1 = PopulateRow(finalTable, levelsTable.Rows[row], depsTable.FindFirstRow("ID", levelsTable.Rows[row]["ID"]));
                  finalTable.Rows.Insert(finalTableCount + 1, parameters1);
                  levelsTable.Rows.RemoveAt(row);
                  finalTableCount = finalTable.Rows.Count - 1;
                  if (row > levelsTable.Rows.Count - 1) {
                    row = levelsTable.Rows.Count - 1;
                  }
                } else {
                  finalTableCount--;
                }
              }
            }

            //Get rid of the processed object from the pending table
            if (FindRow(parentId, levelPointer, levelsTable, out row)) {
              levelsTable.Rows.RemoveAt(row);
            }
            levelsTable.AcceptChanges();
          }
        }
      }
      finalTable.AcceptChanges();
      return finalTable;
    }
  }
}
