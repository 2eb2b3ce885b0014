/*
 * Feeds three rows of the LUW 9 utility monitor to the utilities view through its private
 * PopulateUtilityInfoV9 and inspects its private state. The grid must hold one row per utility ID.
 * The phases of a utility are gathered into their own FastTable, kept in the utilityProgress
 * hashtable.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Grid;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Database utilities view: utilities and their progress phases as the server lists them.</summary>
    public class UtilitiesViewControlTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void V9PhaseRowsOfOneUtility_AreMergedIntoItsProgress()
        {
            var rows = new FastTable();
            foreach (string c in new[] { "UTILITY_DBNAME", "DBPARTITIONNUM", "UTILITY_ID", "UTILITY_TYPE", "UTILITY_PRIORITY", "UTILITY_DESCRIPTION",
                "UTILITY_STATE", "UTILITY_START_TIME", "UTILITY_INVOKER_TYPE", "PROGRESS_LIST_ATTR", "PROGRESS_LIST_CUR_SEQ_NUM", "PROGRESS_SEQ_NUM",
                "PROGRESS_UTILITY_STATE", "PROGRESS_DESCRIPTION", "PROGRESS_START_TIME", "PROGRESS_WORK_METRIC", "PROGRESS_TOTAL_UNITS", "PROGRESS_COMPLETED_UNITS" })
                rows.Columns.Add(c);
            // Utility 7 appears on two rows, one per phase: sequence 1 finished ANALYZE and
            // sequence 2 executing LOAD. Its utility columns repeat on both.
            rows.AddRowAccepted("SAMPLE", (short)0, 7, "LOAD", 50, "LOAD T1", "EXECUTE", "2024-01-02", "USER", "SERIAL", 2, 1, "FINISHED", "ANALYZE", "2024-01-02", "ROWS", 100L, 100L);
            rows.AddRowAccepted("SAMPLE", (short)0, 7, "LOAD", 50, "LOAD T1", "EXECUTE", "2024-01-02", "USER", "SERIAL", 2, 2, "EXECUTING", "LOAD", "2024-01-02", "ROWS", 100L, 40L);
            // Utility 8 has a single phase row.
            rows.AddRowAccepted("SAMPLE", (short)0, 8, "BACKUP", 0, "OFFLINE DB", "EXECUTE", "2024-01-02", "USER", "SERIAL", 1, 1, "EXECUTING", "BACKUP", "2024-01-02", "BYTES", 10L, 5L);

            using (var control = new UtilitiesViewControl())
            {
                // Only the lists are looked at: the row focus handler (it shows the focused utility's phases) is left out.
                var grid = (ToadGridControl)typeof(UtilitiesViewControl).GetField("utilitiesGrid", Private).GetValue(control);
                // Removing the handler keeps focus changes during population from running it. The
                // delegate is built for the same instance and method, so -= matches the one
                // subscribed.
                grid.GridView.FocusedRowChanged -= (FocusedRowChangedEventHandler)Delegate.CreateDelegate(typeof(FocusedRowChangedEventHandler), control, "utilitiesGrid_FocusedRowChanged");
                typeof(UtilitiesViewControl).GetMethod("PopulateUtilityInfoV9", Private).Invoke(control, new object[] { rows });

                var utilities = (FastTable)grid.DataSource;
                var progress = (Hashtable)typeof(UtilitiesViewControl).GetField("utilityProgress", Private).GetValue(control);
                // The two rows of utility 7 become one grid row, and the utilities keep the order
                // in which they first appear.
                Assert.Equal(new object[] { 7, 8 }, utilities.Rows.Select(r => r["UTILITY_ID"]));
                // The entry under key 1 holds utility 7's phases in sequence order.
                Assert.Equal(new object[] { "ANALYZE", "LOAD" }, ((FastTable)progress[1]).Rows.Select(r => r["PROGRESS_DESCRIPTION"]));
            }
        }
    }
}
