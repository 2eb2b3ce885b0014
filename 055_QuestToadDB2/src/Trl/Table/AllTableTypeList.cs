/*
 * Gathers the table-like list nodes for every schema named by the requested items and returns them
 * as one sequence. MQTableListTrl and TableListTrl lists are always read. CGTTableListTrl lists
 * are read on LUW from V97 and on z/OS. AuxTableListTrl lists are read on z/OS, and
 * CloneTableListTrl lists on z/OS from major version 9.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.DB2.Trl.CloneTable;
using Quest.Toad.DB2.Trl.CGTTable;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.MQTable;

namespace Quest.Toad.DB2.Trl.Table
{
    public class AllTableTypeList
    {
        public static IEnumerable<ITrl> FindInAllTables(IEnumerable<ITrl> tablesToLoad)
        {
            var results = new List<ITrl>();
            // Grouping by schema lists each schema only once, however many requested items share
            // it.
            var tablesBySchema = tablesToLoad.GroupBy(ks => ks.Parser.Schema);
            foreach (var tablesInSchema in tablesBySchema)
            {
                // The first item's connection serves the whole group, so all items of one schema
                // are read through that one connection.
                var firstTable = tablesInSchema.First();
                var mqTables = new MQTableListTrl(firstTable.Connection, tablesInSchema.Key);
                var mqTrls = mqTables.GetTrls();
                results.AddRange(mqTrls);
                var tables = new TableListTrl(firstTable.Connection, tablesInSchema.Key);
                var trls = tables.GetTrls();
                results.AddRange(trls);
                // On LUW, CGT lists are read only from V97 onward; on z/OS they are read whatever
                // the version.
                if (firstTable.Connection.IsLuw() && firstTable.Connection.Version >= Constants.Versions.V97)
                {
                    var cgtTables = new CGTTableListTrl(firstTable.Connection, tablesInSchema.Key);
                    var cgtTrls = cgtTables.GetTrls();
                    results.AddRange(cgtTrls);
                }

                if (firstTable.Connection.IsZos())
                {
                    var cgtTables = new CGTTableListTrl(firstTable.Connection, tablesInSchema.Key);
                    var cgtTrls = cgtTables.GetTrls();
                    results.AddRange(cgtTrls);
                    var auxTables = new AuxTableListTrl(firstTable.Connection, tablesInSchema.Key);
                    var auxTrls = auxTables.GetTrls();
                    results.AddRange(auxTrls);
                    // A z/OS major version of 8 skips clone tables, while 9 or higher includes
                    // them.
                    if (firstTable.Connection.Version.Major >= 9)
                    {
                        var cloneTables = new CloneTableListTrl(firstTable.Connection, tablesInSchema.Key);
                        var cloneTrls = cloneTables.GetTrls();
                        results.AddRange(cloneTrls);
                    }
                }
            }

            // Distinct removes repeated nodes using the items' own equality, so a node returned by
            // more than one list appears once.
            return results.Distinct();
        }
    }
}
