using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report, kinds: ReportTypeEnum.LocalStorage);
            string data = Path.Combine(Path.GetDirectoryName(file), "data");
            using (var maria = new OdbcConnection("DSN=" + Env("TOAD_MARIA_DSN") + ";UID=" + Env("TOAD_MARIA_USER") + ";PWD=" + Env("TOAD_MARIA_PASSWORD")))
            {
                maria.Open();
                object port = new OdbcCommand("select @@port", maria).ExecuteScalar();
                try
                {
                    // two runs: the second drops the table through the report's node and writes it again
                    for (int i = 0; i < 2; i++)
                    {
                        var start = new ProcessStartInfo("mono", "DesktopStart.exe -batch \"" + file + "\"") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false };
                        start.EnvironmentVariables["TOAD_LOCAL_STORAGE_ODBC"] = "Driver={MariaDB Unicode};Server=127.0.0.1;Port=" + port + ";User=" + Env("TOAD_MARIA_USER") + ";Password=" + Env("TOAD_MARIA_PASSWORD") + ";Option=3;";
                        start.EnvironmentVariables["TOAD_DATA_DIR"] = data;
                        var run = Process.Start(start);
                        Assert.True(run.WaitForExit(120000), "the batch run did not end");
                        Assert.Equal(0, run.ExitCode);
                    }
                    string log = File.ReadAllText(Path.Combine(data, "Workbook Logs", "totals.silent"));
                    Assert.DoesNotContain("ERROR", log);
                    Assert.Contains("Report '" + report + "' trl: " + report, log);
                    using (var reader = new OdbcCommand("select customer, total from `" + report + "`.`" + report + "` order by customer", maria).ExecuteReader())
                    {
                        var rows = Enumerable.Range(0, 3).TakeWhile(r => reader.Read()).Select(r => reader.GetString(0) + " " + Convert.ToDecimal(reader.GetValue(1)).ToString("0.00")).ToArray();
                        Assert.Equal(new[] { "Ann 15.75", "Bob 7.00" }, rows);
                    }
                }
                finally { new OdbcCommand("drop database if exists `" + report + "`", maria).ExecuteNonQuery(); }
            }
        }
    }
}
