using System;
using System.IO;
using System.Threading;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class CompareCommanderTests
    {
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

        private static ConnectionOptions Ddl(string text)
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
                    if (e.ErrorException != null) { error = e.ErrorException; done.Set(); }
                    else if (type == typeof(CNSCmdGetTreeSyncScript)) { script = ((ICNSScript)p[1]).Text; done.Set(); }
                };
                commander.SetPLSettings(null, ManageModeInd.ManageModeSync, LogicalCommandArgs.Empty);
                commander.SetConnectParams(Ddl(Source), true, LogicalCommandArgs.Empty);
                commander.SetConnectParams(Ddl(Target), false, LogicalCommandArgs.Empty);
                var filter = (CNS2DDLFilterComponent)commander.RootManager.FilterComponent;
                filter.Init();
                filter.GetRoutinesOnSource(null);
                filter.RefreshList();
                // Loading, comparing and scripting run on the commander's worker thread.
                commander.CreateCmdManager(true);
                commander.Start();
                commander.FillPairTree(LogicalCommandArgs.Empty);
                commander.GetTreeSyncScript(true, LogicalCommandArgs.Empty);

                Assert.True(done.WaitOne(60000));
                Assert.Null(error);
                Assert.Contains("CREATE TABLE APP.ORDERS", script);
                Assert.Contains("NAME\tVARCHAR(50)\tNOT NULL", script);
                Assert.DoesNotContain("VARCHAR(80)", script);
            }
        }
    }
}
