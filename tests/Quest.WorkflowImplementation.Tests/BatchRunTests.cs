/*
 * Builds workbooks against a PostgreSQL table, runs them the way the desktop program does, and
 * checks what each run leaves behind. That covers CSV, Excel and PDF reports, a sent mail, a
 * scheduler task, step output, saved variables and the effect of cancelling. MakeWorkbook is the
 * common set-up: it loads plug-ins once, puts the process in batch mode, recreates
 * public.wf_orders with fixed rows and saves a one-step workbook. Because it rewrites the shared
 * table and global state, every test calls it under a lock on the class type before handing the
 * saved file to RunInBatch or Open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Xunit;

namespace Quest.WorkflowImplementation.Tests
{
    /// <summary>
    /// A workbook run in the desktop program's batch mode (-batch x.twf), which its edition check refuses in this edition: the runs
    /// below go on behind the check (Program.RunWorkbook, in this process). A SQL-editor step on PostgreSQL
    /// (TOAD_PG_DSN, TOAD_PG_USER, TOAD_PG_PASSWORD; ODBCINI when the DSN is not in the default odbc.ini) with a CSV report.
    /// Needs an X display (DISPLAY).
    /// </summary>
    public partial class BatchRunTests
    {
        /// <summary>
        /// A missing variable fails the test with the variable's name instead of a null further on.
        /// </summary>
        private static string Env(string name) { return Environment.GetEnvironmentVariable(name) ?? throw new InvalidOperationException(name + " is not set"); }

        /// <summary>
        /// Plug-ins are loaded once per process and reused by every MakeWorkbook and RunInBatch
        /// call. The field is assigned only inside MakeWorkbook, so RunInBatch needs a MakeWorkbook
        /// call before it.
        /// </summary>
        private static DesktopStart.PluginLoader loader;

        /// <summary>A workbook file whose one workflow has a SQL-editor step summing public.wf_orders by customer, and a CSV report named report.</summary>
        private static string MakeWorkbook(string report, string sql = "select customer, sum(amount) as total from public.wf_orders group by customer order by customer", params ReportTypeEnum[] kinds)
        {
            if (loader == null)
            {
                loader = new DesktopStart.PluginLoader();
                loader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt"));
            }
            Quest.Toad.Util.Global.BatchMode = true;
            // The host's main form (not shown in batch mode), as the desktop program's batch run has it.
            if (Quest.Toad.Util.Global.MainForm == null || Quest.Toad.Util.Global.MainForm.IsDisposed) Quest.Toad.Util.Global.MainForm = new DesktopStart.MainWindow(loader);
            WorkflowLogging.SetLogger(new WorkflowLogger());
            // Each workbook gets its own directory, so one test's SQL file and totals.twf never
            // overwrite another's.
            string dir = Path.Combine(Path.GetTempPath(), "wfbatch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "totals.sql"), sql);
            // The password is passed encrypted, like the mediators' passwords in the other tests.
            var conn = DesktopStart.Batch.Connect("PostgreSQL", null, new[] { "DataSourceName=" + Env("TOAD_PG_DSN"), "UsesDataSourceName=true",
                "UserName=" + Env("TOAD_PG_USER"), "Password=" + Quest.Toad.Util.Encryption.Encrypt(Env("TOAD_PG_PASSWORD")) });
            // The table is dropped and recreated on every call, so each test starts from the same
            // three rows: Ann 12.50 and 3.25, Bob 7.00. The default query groups these to Ann
            // 15.75 and Bob 7.00.
            conn.Execute("drop table if exists public.wf_orders");
            conn.Execute("create table public.wf_orders(id int primary key, customer varchar(40), amount numeric(10,2))");
            conn.Execute("insert into public.wf_orders values (10,'Ann',12.50),(11,'Bob',7.00),(12,'Ann',3.25)");

            var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
            // A Process step runs the query saved in totals.sql on the new connection.
            var step = engine.AddWorkflow("Totals").AddModule(null, ProjectTypeEnum.Process, Path.Combine(dir, "totals.sql"));
            step.SetConnection(conn);
            // Each kind in kinds becomes a report with the same name; when none is given, a single
            // CSV report is made.
            foreach (var kind in kinds.Length == 0 ? new[] { ReportTypeEnum.Csv } : kinds)
                step.CreateReport(kind, report).ReportName = report;
            engine.FileSaveAs(Path.Combine(dir, "totals.twf"));
            // Saving goes on in the background. The loop polls IsFileSaving for at most 100 × 100
            // ms, ten seconds, before the path is returned.
            for (int i = 0; i < 100 && engine.IsFileSaving; i++) Thread.Sleep(100);
            return Path.Combine(dir, "totals.twf");
        }

        [Fact]
        public void ABatchRunOfAWorkbookRunsItsQueryStepAndWritesItsCsvReport()
        {
            string report = "wf_totals_" + Guid.NewGuid().ToString("N"), file;
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report);
            RunInBatch(file);
            // Batch reports land in the export folder under the report's name. Blank lines are
            // ignored, and the file is removed afterwards.
            string csv = Path.Combine(Quest.Toad.ImportExport.ImportExportSettings.Instance.DefaultExportFolder, report + ".csv");
            Assert.Equal(new[] { "customer,total", "Ann,15.75", "Bob,7.00" }, File.ReadAllLines(csv).Where(l => l.Length > 0));
            File.Delete(csv);
        }

        [Fact]
        public void ABatchRunWritesTheWorkbooksExcelAndPdfReports()
        {
            string report = "wf_xp_" + Guid.NewGuid().ToString("N"), file;
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report, kinds: new[] { ReportTypeEnum.Excel, ReportTypeEnum.Pdf });
            RunInBatch(file);
            string folder = Quest.Toad.ImportExport.ImportExportSettings.Instance.DefaultExportFolder;
            // An .xlsx file is a zip archive. Its first sheet must hold Ann as an inline string
            // followed by 15.75 as a number.
            using (var xlsx = System.IO.Compression.ZipFile.OpenRead(Path.Combine(folder, report + ".xlsx")))
            using (var sheet = new StreamReader(xlsx.GetEntry("xl/worksheets/sheet1.xml").Open()))
                Assert.Contains("<t>Ann</t></is></c><c><v>15.75</v>", sheet.ReadToEnd());
            string pdf = File.ReadAllText(Path.Combine(folder, report + ".pdf"));
            // A PDF file begins with %PDF, and the customer name Bob must appear in its text.
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("Bob", pdf);
        }

        [Fact]
        public void ASecondBatchRunWritesTheExcelReportAgain()
        {
            string report = "wf_again_" + Guid.NewGuid().ToString("N"), file;
            // The default query is written out again because the report kind follows it
            // positionally.
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report, "select customer, sum(amount) as total from public.wf_orders group by customer order by customer", ReportTypeEnum.Excel);
            string xlsxPath = Path.Combine(Quest.Toad.ImportExport.ImportExportSettings.Instance.DefaultExportFolder, report + ".xlsx");
            for (int i = 0; i < 2; i++)
            {
                // Before the second run the report is replaced by plain text, which is not a zip.
                // The check below can pass only if that run wrote the workbook again.
                if (i == 1) File.WriteAllText(xlsxPath, "the first run's report");
                RunInBatch(file);
            }
            using (var xlsx = System.IO.Compression.ZipFile.OpenRead(xlsxPath))
            using (var sheet = new StreamReader(xlsx.GetEntry("xl/worksheets/sheet1.xml").Open()))
                Assert.Contains("<t>Ann</t></is></c><c><v>15.75</v>", sheet.ReadToEnd());
            File.Delete(xlsxPath);
        }

        [Fact]
        public void ARunSendsTheWorkbooksShareEmailWithItsReportToTheMailServer()
        {
            string file, dir = Path.Combine(Path.GetTempPath(), "wfmail-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            lock (typeof(BatchRunTests)) file = MakeWorkbook("wf_mail_" + Guid.NewGuid().ToString("N"));
            // Listening on port 0 lets the system pick a free port, which is released at once and
            // handed to the mail server.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start(); int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port; free.Stop();
            // a mail server on this machine that keeps each message it receives as a file in dir
            var smtp = Process.Start(new ProcessStartInfo("python3", "-W ignore -c \"import smtpd,asyncore,uuid\n" +
                "class S(smtpd.SMTPServer):\n  def process_message(self,p,f,t,d,**k): open('" + dir + "/'+uuid.uuid4().hex+'.eml','wb').write(d)\n" +
                "S(('127.0.0.1'," + port + "),None,decode_data=False); asyncore.loop()\"") { UseShellExecute = false });
            try
            {
                var setting = (WorkflowSetting)WorkflowSetting.Instance;
                // Autodetection is turned off so the run uses exactly this server and port.
                setting.EmailUseAutodetect = false; setting.EmailServer = "127.0.0.1"; setting.EmailPort = port;
                var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
                var opened = new ManualResetEvent(false);
                engine.FileOpenCompleted += (o, e) => opened.Set();
                engine.FileOpen(file);
                Assert.True(opened.WaitOne(30000), "the workbook did not open");
                // %workbookname% expands to the file name without its extension, so the subject
                // becomes Totals of totals.
                var email = engine.ShareItem.CreateNewEmail("Totals of %workbookname%", "See the report.");
                email.SendTo = "boss@example.com"; email.SendFrom = "toad@example.com";
                // The main step's first report is attached by its GUID.
                email.ReportsGuid.Add(engine.Workflows[0].MainStep.Reports[0].Guid);
                engine.ShareItem.AddToEmailList(email);
                var finished = new ManualResetEvent(false);
                engine.RunAllWorkflowsFinished += (o, e) => finished.Set();
                Thread.Sleep(500);
                engine.RunAllWorkflows();
                Assert.True(finished.WaitOne(60000), "the run did not end");
                // Single requires that exactly one message arrived.
                string mail = File.ReadAllText(Directory.GetFiles(dir, "*.eml").Single());
                Assert.Contains("Subject: Totals of totals", mail);
                Assert.Contains("boss@example.com", mail);
                Assert.Contains("wf_mail_", mail); // the CSV report attached
            }
            finally
            {
                // The server process is killed even when an assertion has failed.
                smtp.Kill();
                // the mail server as it was, so the settings this process keeps name no server of this test
                var setting = (WorkflowSetting)WorkflowSetting.Instance;
                setting.EmailUseAutodetect = true; setting.EmailServer = null; setting.EmailPort = 25;
            }
        }

        [Fact]
        public void AScheduledWorkbookIsListedAndItsTaskRunsTheDesktopProgramInBatchModeWhichRefusesItInThisEdition()
        {
            string report = "wf_sched_" + Guid.NewGuid().ToString("N"), file;
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report);
            // the desktop program under the name the scheduler starts it by (as its build leaves it)
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Passing true overwrites any copy left by an earlier run.
            File.Copy(Path.Combine(dir, "DesktopStart.exe"), Path.Combine(dir, "Toad.exe"), true);
            File.Copy(Path.Combine(dir, "DesktopStart.exe.config"), Path.Combine(dir, "Toad.exe.config"), true);
            // A start time a year ahead keeps the task from firing on its own; StartTask runs it
            // on demand below.
            var setting = new ScheduleSetting { ScheduleName = report, FileName = file, Frequency = global::Windows.TSA.Interfaces.Frequency.Once, StartAt = DateTime.Now.AddYears(1) };
            WorkflowScheduler.Schedule(setting);
            try
            {
                Assert.Equal(report, WorkflowScheduler.GetTasks(file).Single().Name);
                // The task hands the program -batch=true and the quoted workbook path.
                Assert.Equal("-batch=true \"" + file + "\"", WorkflowScheduler.GetTaskInfo(report).Parameters);
                var ended = new ManualResetEvent(false);
                // Each scheduler update checks whether the task has a last run yet, and the
                // handler is removed once it has.
                EventHandler onUpdate = (o, e) => { if (((global::Windows.TSA.Scheduling.WindowsTask)WorkflowScheduler.GetTask(report)).LastRun != null) ended.Set(); };
                WorkflowScheduler.JobsUpdated += onUpdate;
                WorkflowScheduler.StartTask(report);
                Assert.True(ended.WaitOne(120000), "the task's run did not end");
                WorkflowScheduler.JobsUpdated -= onUpdate;
                // Result 1 and no CSV mean the program refused the workbook, with the same exit
                // code the refusal test expects.
                Assert.Equal(1, WorkflowScheduler.GetTask(report).LastResult);
                Assert.False(File.Exists(Path.Combine(Quest.Toad.ImportExport.ImportExportSettings.Instance.DefaultExportFolder, report + ".csv")));
            }
            finally { WorkflowScheduler.DeleteTask(report); }
        }

        [Fact]
        public void RunningOneStepOfAnOpenedWorkbookGivesItsQueryOutput()
        {
            string file;
            lock (typeof(BatchRunTests)) file = MakeWorkbook("wf_step_" + Guid.NewGuid().ToString("N"));
            var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
            var opened = new ManualResetEvent(false);
            engine.FileOpenCompleted += (o, e) => opened.Set();
            engine.FileOpen(file);
            Assert.True(opened.WaitOne(30000), "the workbook did not open");

            var workflow = engine.Workflows.Single();
            var done = new ManualResetEvent(false);
            workflow.MainStep.StepDoneEvent += (o, e) => done.Set();
            // Only the main step runs, and its output rows come back in customer order: Ann, then
            // Bob.
            workflow.RunSelectedStep(workflow.MainStep);
            Assert.True(done.WaitOne(60000), "the step did not finish");
            Assert.False(((IWorkflowElement)workflow.MainStep).RunFailed);
            Assert.Equal(new[] { "Ann", "Bob" }, workflow.MainStep.SelectedOutput.Rows.Cast<Quest.FastData.FastRow>().Select(r => Convert.ToString(r[0])));
        }

        /// <summary>Opens the workbook file in a new engine.</summary>
        private static Quest.WorkflowEngine.WorkflowEngine Open(string file)
        {
            var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
            var opened = new ManualResetEvent(false);
            engine.FileOpenCompleted += (o, e) => opened.Set();
            engine.FileOpen(file);
            // Opening is asynchronous, and the wait gives up after 30 seconds.
            Assert.True(opened.WaitOne(30000), "the workbook did not open");
            return engine;
        }

        /// <summary>Runs the workbook as the desktop program's batch mode does behind its edition check.</summary>
        private static void RunInBatch(string file)
        {
            // ExitCode is process-wide, so a value left by an earlier run would otherwise carry
            // into this one; RunWorkbook must return 0.
            Quest.Toad.Util.Global.ExitCode = 0; // as a new run of the program starts
            Assert.Equal(0, DesktopStart.Program.RunWorkbook(loader, file));
        }

        [Fact]
        public void TheDesktopProgramRefusesAWorkbookInBatchModeInThisEdition()
        {
            string report = "wf_refused_" + Guid.NewGuid().ToString("N"), file;
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report);
            // Unlike RunInBatch, this starts the real program under mono with -batch, where the
            // edition check applies.
            var run = Process.Start(new ProcessStartInfo("mono", "DesktopStart.exe -batch \"" + file + "\"")
                { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before waiting for exit, so a full error pipe
            // cannot block the child while the test waits.
            string error = run.StandardError.ReadToEnd();
            Assert.True(run.WaitForExit(120000), "the batch run did not end");
            Assert.Equal(1, run.ExitCode);
            Assert.Contains("Professional License Required", error);
            // The refusal also means that no CSV report was written.
            Assert.False(File.Exists(Path.Combine(Quest.Toad.ImportExport.ImportExportSettings.Instance.DefaultExportFolder, report + ".csv")));
        }

        /// <summary>Saves the engine's workbook to its file and runs it in the desktop program's batch mode.</summary>
        private static void SaveAndRunInBatch(Quest.WorkflowEngine.WorkflowEngine engine, string file)
        {
            // As in MakeWorkbook, the save is awaited for at most ten seconds before the batch
            // run.
            engine.FileSaveAs(file);
            for (int i = 0; i < 100 && engine.IsFileSaving; i++) Thread.Sleep(100);
            RunInBatch(file);
        }

        private static string[] CsvReport(string report)
        {
            // Blank lines are dropped, so the array holds only the header and data rows.
            return File.ReadAllLines(Path.Combine(Quest.Toad.ImportExport.ImportExportSettings.Instance.DefaultExportFolder, report + ".csv")).Where(l => l.Length > 0).ToArray();
        }

        [Fact]
        public void AQueryBuilderStepRunsItsQueryInABatchRun()
        {
            string report = "wf_qb_" + Guid.NewGuid().ToString("N"), file;
            // The SQL step's own report takes the _sql name, leaving the plain name for the
            // query-builder step.
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report + "_sql");
            var engine = Open(file);
            // A second workflow holds a query-builder step on the first step's connection. amount
            // > 5 keeps 12.50 and 7.00 and drops Ann's 3.25, and ordering by id puts Ann (10)
            // before Bob (11).
            var step = engine.AddWorkflow("Built").AddNewModule(null, ProjectTypeEnum.Query);
            step.SetConnection(engine.Workflows[0].MainStep.StepConnection);
            ((Quest.Toad.QueryBuilder.QueryBuilder)step.ModuleWorkflow.Module).Sql = "select customer, amount from public.wf_orders where amount > 5 order by id";
            step.CreateReport(ReportTypeEnum.Csv, report).ReportName = report;
            SaveAndRunInBatch(engine, file);
            Assert.Equal(new[] { "customer,amount", "Ann,12.50", "Bob,7.00" }, CsvReport(report));
        }

        [Fact]
        public void PivotAndTransformStepsTakeTheQueryOutputInABatchRun()
        {
            string report = "wf_steps_" + Guid.NewGuid().ToString("N"), file;
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report + "_sql");
            var engine = Open(file);
            var main = engine.Workflows[0].MainStep;
            // Both steps hang under the main step and take its output; the pivot's report repeats
            // the totals unchanged.
            var pivot = engine.Workflows[0].AddNewModule(main, ProjectTypeEnum.PivotTable);
            pivot.CreateReport(ReportTypeEnum.Csv, report + "_pivot").ReportName = report + "_pivot";
            var transform = engine.Workflows[0].AddNewModule(main, ProjectTypeEnum.ETL);
            ((Quest.Toad.ETL.ETLTransformCleanse.ETLForm)transform.ModuleWorkflow.Module).SetSteps(new Quest.FastETL.IETLStep[] { new Quest.FastETL.Steps.CalculateColumnStep { ColumnName = "twice", Expression = "[total] * 2" } });
            // The calculated column doubles each total: 15.75 becomes 31.50, and 7.00 becomes
            // 14.00.
            transform.CreateReport(ReportTypeEnum.Csv, report + "_tc").ReportName = report + "_tc";
            SaveAndRunInBatch(engine, file);
            Assert.Equal(new[] { "customer,total", "Ann,15.75", "Bob,7.00" }, CsvReport(report + "_pivot"));
            Assert.Equal(new[] { "customer,total,twice", "Ann,15.75,31.50", "Bob,7.00,14.00" }, CsvReport(report + "_tc"));
        }

        [Fact]
        public void TheBindVariablesOfAStepAreKeptAsTheWorkbooksVariables()
        {
            string file;
            // The query has one bind variable, :cust, which the opened step lists as its only
            // parameter.
            lock (typeof(BatchRunTests)) file = MakeWorkbook("wf_vars_" + Guid.NewGuid().ToString("N"), "select customer, amount from public.wf_orders where customer = :cust");
            var engine = Open(file);
            var parameters = ((IModuleWithConnection)engine.Workflows[0].MainStep.ModuleWorkflow).Parameters;
            Assert.Equal("cust", parameters.Single().ParameterName);
            parameters[0].Value = "Ann"; parameters[0].Description = "the customer";
            // the workbook window hands its variables to the engine when it saves
            Quest.Toad.Util.Global.WorkflowMode = true;
            // The engine reads the variables from GetVariablesMethod while saving. The hook is
            // cleared in finally so later saves do not pick up these parameters.
            Quest.Toad.Util.Global.GetVariablesMethod = () => parameters;
            try
            {
                engine.FileSaveAs(file);
                for (int i = 0; i < 100 && engine.IsFileSaving; i++) Thread.Sleep(100);
            }
            finally { Quest.Toad.Util.Global.GetVariablesMethod = null; }
            // A fresh open of the saved file must return the variable with both its value and its
            // description.
            var variable = Open(file).WorkbookVariablesItem.GetVariable("cust");
            Assert.Equal("Ann", variable.Value);
            Assert.Equal("the customer", variable.Description);
        }

        [Fact]
        public void CancellingARunningWorkbookStartsNoFurtherWorkflow()
        {
            string file;
            // pg_sleep(3) keeps the first workflow running long enough to be cancelled mid-run.
            lock (typeof(BatchRunTests)) file = MakeWorkbook("wf_cancel_" + Guid.NewGuid().ToString("N"), "select pg_sleep(3), 1 as x");
            var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
            var opened = new ManualResetEvent(false);
            engine.FileOpenCompleted += (o, e) => opened.Set();
            engine.FileOpen(file);
            Assert.True(opened.WaitOne(30000), "the workbook did not open");
            // A second workflow reuses the same SQL file and the first workflow's connection.
            var second = engine.AddWorkflow("Second").AddModule(null, ProjectTypeEnum.Process, Path.Combine(Path.GetDirectoryName(file), "totals.sql"));
            second.SetConnection(engine.Workflows[0].MainStep.StepConnection);

            var finished = new ManualResetEvent(false);
            engine.RunAllWorkflowsFinished += (o, e) => finished.Set();
            engine.RunAllWorkflows();
            // Polls for up to 50 × 100 ms for the first workflow to start before cancelling.
            for (int i = 0; i < 50 && !engine.Workflows[0].IsRunning; i++) Thread.Sleep(100);
            engine.CancelRun();
            Assert.True(finished.WaitOne(60000), "the run did not end");
            // After the cancel the run ends, and the second workflow never produced output.
            Assert.False(second.IsOutputPrepared);
        }
    }
}
