using System;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Xunit;

namespace Quest.WorkflowImplementation.Tests
{
    /// <summary>
    /// A workbook's Local Storage report in the desktop program's batch mode (see BatchRunTests): its table is written
    /// into the Local Storage, here the MariaDB of TOAD_MARIA_DSN (TOAD_MARIA_USER, TOAD_MARIA_PASSWORD; on 127.0.0.1).
    /// </summary>
    public partial class BatchRunTests
    {
        [Fact]
        public void ABatchRunWritesTheLocalStorageReportsTableAndFindsItsNode()
        {
            string report = "wf_ls_" + Guid.NewGuid().ToString("N"), file;
            using (var maria = new OdbcConnection("DSN=" + Env("TOAD_MARIA_DSN") + ";UID=" + Env("TOAD_MARIA_USER") + ";PWD=" + Env("TOAD_MARIA_PASSWORD")))
            {
                maria.Open();
                object port = new OdbcCommand("select @@port", maria).ExecuteScalar();
                Quest.Toad.LocalStorage.LocalStorage.OdbcConnectionString = "Driver={MariaDB Unicode};Server=127.0.0.1;Port=" + port + ";User=" + Env("TOAD_MARIA_USER") + ";Password=" + Env("TOAD_MARIA_PASSWORD") + ";Option=3;";
                lock (typeof(BatchRunTests)) file = MakeWorkbook(report, kinds: ReportTypeEnum.LocalStorage);
                // the Local Storage connection, registered as a start with this server's setting registers it (not the one of an earlier test's start)
                var storage = Quest.Toad.Db.Provider.Instance("Local Storage");
                foreach (var m in Quest.Toad.Util.Global.ConnHierarchy.Items.Where(storage.ConnectMediatorType.IsInstanceOfType).ToList()) Quest.Toad.Util.Global.ConnHierarchy.Items.Remove(m);
                storage.ConnectToBundledDatabase(false);
                string data = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(file), "data")).FullName;
                string logs = WorkflowSetting.Instance.LogFileDir;
                WorkflowSetting.Instance.LogFileDir = data; // the workbook log folder setting: this test's own folder
                try
                {
                    // two runs: the second drops the table through the report's node and writes it again
                    for (int i = 0; i < 2; i++) RunInBatch(file);
                    string log = File.ReadAllText(Path.Combine(data, "totals.silent"));
                    Assert.DoesNotContain("ERROR", log);
                    Assert.Contains("Report '" + report + "' trl: " + report, log);
                    using (var reader = new OdbcCommand("select customer, total from `" + report + "`.`" + report + "` order by customer", maria).ExecuteReader())
                    {
                        var rows = Enumerable.Range(0, 3).TakeWhile(r => reader.Read()).Select(r => reader.GetString(0) + " " + Convert.ToDecimal(reader.GetValue(1)).ToString("0.00")).ToArray();
                        Assert.Equal(new[] { "Ann 15.75", "Bob 7.00" }, rows);
                    }
                }
                finally { WorkflowSetting.Instance.LogFileDir = logs; new OdbcCommand("drop database if exists `" + report + "`", maria).ExecuteNonQuery(); }
            }
        }
    }
}
