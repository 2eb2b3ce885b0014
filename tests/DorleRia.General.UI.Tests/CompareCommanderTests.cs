/*
 * Drives the schema compare engine directly with two DDL scripts, written to temporary files and
 * described as fake DB2 connections. Each test first sets the settings, both connections and the
 * filter, then creates the command manager and starts the commander. It then queues commands,
 * which run on the commander's worker thread. A CmdStop handler records results or the first error
 * and releases a ManualResetEvent, which the test thread waits on for up to a minute before it
 * asserts. Test parallelization is turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

// The tests make WinForms controls (the commander, the wizard's pages); Mono's WinForms takes them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorleRia.General.UI.Tests
{
    public class CompareCommanderTests
    {
        /// <summary>
        /// The source has ORDERS and NAME VARCHAR(50); the target lacks ORDERS and has NAME
        /// VARCHAR(80). A sync script towards the target should therefore create ORDERS and script
        /// NAME with the source's length.
        /// </summary>
        private const string Source = @"CREATE TABLE APP.CUSTOMER (
  ID INTEGER NOT NULL,
  NAME VARCHAR(50) NOT NULL,
  CONSTRAINT PK_CUSTOMER PRIMARY KEY (ID)
);
CREATE TABLE APP.ORDERS (
  ORDER_ID INTEGER NOT NULL,
  AMOUNT DECIMAL(10, 2)
);";

        private const string Target = @"CREATE TABLE APP.CUSTOMER (
  ID INTEGER NOT NULL,
  NAME VARCHAR(80) NOT NULL,
  CONSTRAINT PK_CUSTOMER PRIMARY KEY (ID)
);";

        /// <summary>
        /// A new GUID, in its 32-digit "N" form, gives each script its own temporary file, so
        /// scripts from different tests never share a path.
        /// </summary>
        internal static ConnectionOptions Ddl(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, text);
            return new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" };
        }

        /// <summary>
        /// The compare wizard's engine side: the commander (on its worker thread) takes two DDL scripts,
        /// fills the pair tree and hands back the sync script in its CmdStop event.
        /// </summary>
        [Fact]
        public void Commander_ComparesTwoDdlScriptsAndGivesSyncScript()
        {
            using (var commander = new CNSCommander())
            {
                string script = null;
                Exception error = null;
                var done = new ManualResetEvent(false);
                commander.CmdStop += (type, e, p) =>
                {
                    // Errors are checked first, so a failed command still releases the waiting
                    // thread, and Assert.Null then reports the error instead of a timeout.
                    if (e.ErrorException != null) { error = e.ErrorException; done.Set(); }
                    else if (type == typeof(CNSCmdGetTreeSyncScript)) { script = ((ICNSScript)p[1]).Text; done.Set(); }
                };
                commander.SetPLSettings(null, ManageModeInd.ManageModeSync, LogicalCommandArgs.Empty);
                // True marks the source side and false the target, as the asserts on VARCHAR(50)
                // and VARCHAR(80) bear out.
                commander.SetConnectParams(Ddl(Source), true, LogicalCommandArgs.Empty);
                commander.SetConnectParams(Ddl(Target), false, LogicalCommandArgs.Empty);
                var filter = (CNS2DDLFilterComponent)commander.RootManager.FilterComponent;
                filter.Init();
                filter.GetRoutinesOnSource(null);
                filter.RefreshList();
                // Loading, comparing and scripting run on the commander's worker thread.
                commander.CreateCmdManager(true);
                commander.Start();
                // Both commands are queued at once and run in order on the worker thread, so the
                // script is generated from the filled pair tree.
                commander.FillPairTree(LogicalCommandArgs.Empty);
                commander.GetTreeSyncScript(true, LogicalCommandArgs.Empty);

                // WaitOne returns false after 60 seconds, so a stalled engine fails the test
                // instead of hanging it.
                Assert.True(done.WaitOne(60000));
                Assert.Null(error);
                Assert.Contains("CREATE TABLE APP.ORDERS", script);
                // The generated script separates a column's name, type and nullability with tabs.
                Assert.Contains("NAME\tVARCHAR(50)\tNOT NULL", script);
                Assert.DoesNotContain("VARCHAR(80)", script);
            }
        }

        /// <summary>
        /// The compare wizard's start of a compare (FillPairTree2): loading and comparing end as the load-model
        /// command, whose end the wizard builds its report of differences from; the pair-tree command follows.
        /// </summary>
        [Fact]
        public void FillPairTree2_EndsAsLoadModelWithComparedPairs_ThenPairTree()
        {
            using (var commander = new CNSCommander())
            {
                // Every command end is recorded in order, because the test checks which commands
                // end last, not only that they end.
                var stops = new List<Type>();
                List<ReportItem> items = null;
                Exception error = null;
                var done = new ManualResetEvent(false);
                commander.CmdStop += (type, e, p) =>
                {
                    stops.Add(type);
                    if (e.ErrorException != null) { error = e.ErrorException; done.Set(); }
                    else if (type == typeof(CNSCmdLoadModel)) items = Report.PrepareReportItems(commander.RootManager);
                    else if (type == typeof(CNSCmdFillPairTree)) done.Set();
                };
                commander.SetPLSettings(null, ManageModeInd.ManageModeSync, LogicalCommandArgs.Empty);
                // Source T1 has an EMAIL column and NAME VARCHAR(40); target T1 has no EMAIL and
                // NAME VARCHAR(20), so T1 compares as Different.
                commander.SetConnectParams(Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40), EMAIL VARCHAR(100));"), true, LogicalCommandArgs.Empty);
                commander.SetConnectParams(Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));"), false, LogicalCommandArgs.Empty);
                var filter = (CNS2DDLFilterComponent)commander.RootManager.FilterComponent;
                filter.Init();
                filter.GetRoutinesOnSource(null);
                filter.RefreshList();
                commander.CreateCmdManager(true);
                commander.Start();
                commander.FillPairTree2(false);

                Assert.True(done.WaitOne(60000));
                Assert.Null(error);
                // Only the last two ends are compared, because other commands may end earlier.
                // With four recorded ends, Skip(2) keeps the third and fourth.
                Assert.Equal(new[] { typeof(CNSCmdLoadModel), typeof(CNSCmdFillPairTree) }, stops.Skip(stops.Count - 2).ToArray());
                // Single throws unless exactly one report item is a table, so an extra or missing
                // table item fails the test here.
                var table = items.Single(i => i.Type == SQLObject.Table.ToString());
                Assert.Equal(CompareStatus.Different.ToString(), table.Result);
                // ScriptFirst holds the source side's script and ScriptSecond the target's, so
                // only the first names EMAIL.
                Assert.Contains("EMAIL", table.ScriptFirst);
                Assert.DoesNotContain("EMAIL", table.ScriptSecond);
            }
        }
    }
}
