/*
 * Covers workbook files of the workflow engine: reading a settings file that has no version,
 * reopening after a cancelled open, and renaming a file report to its own name. The static
 * constructor installs a silent logger and initializes report names once for the class. NowTask
 * replaces background work, so every open and save finishes before the call returns and the tests
 * can check results without waiting.
 */
using System;
using System.IO;
using System.Linq;
using Quest.Toad.Processing;
using Quest.WorkflowEngine.Reports;
using Quest.WorkflowInterface;
using Xunit;

namespace Quest.WorkflowEngine.Tests
{
    public class WorkbookFileTests
    {
        private class NoLogger : IWorkflowLogger
        {
            public void AddEvent(string eventName) { }
            public void AddEventToReactiv(string eventName) { }
            public void AddEventToReactiv(string moduleName, string eventName) { }
            public void EnterFeature() { }
            public void ExitFeature() { }
            public bool Verbose => false;
            public string LogFile => null;
            public string SilentLogFile => null;
            public void Log(int icon, string message) { }
            public void StartLogging(string logName) { }
            public void SetLoggingValues(string logName) { }
        }

        /// <summary>Runs the engine's open and save at once on the calling thread; Cancel cancels the last one.</summary>
        private class NowTask : IToadTask, IRunningOperation
        {
            private EventHandler cancelInvoked;
            /// <summary>
            /// The handler is kept for Cancel, so Cancel must follow at least one run. The flag is
            /// cleared because each run starts uncancelled.
            /// </summary>
            public IRunningOperation RunBackgroundWithCancel(Action action, string description, EventHandler cancelInvoked)
            {
                this.cancelInvoked = cancelInvoked;
                IsCancellationRequested = false;
                action();
                return this;
            }
            public bool IsRunning => false;
            public bool IsTaskRunning => false;
            public bool IsCancellationRequested { get; private set; }
            public int Progress => 0;
            public string ProgressText => "";
            public void SetProgress(string text, int progress) { }
            public void Cancel() { IsCancellationRequested = true; cancelInvoked(this, EventArgs.Empty); }
            public void FinalizeProcess() { }
        }

        static WorkbookFileTests() { WorkflowLogging.SetLogger(new NoLogger()); StorageReportNames.Init(); }

        /// <summary>
        /// A GUID in N format keeps every path unique within the shared temp folder.
        /// </summary>
        private static string NewFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "wfengine-" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void AWorkbookSettingsFileWithoutAVersionIsReadAsTheCurrentVersion()
        {
            string file = NewFile(".xml");
            var engine = new WorkflowEngine((IModuleFactory)null);
            new XmlWorkflow().Serialize(file, engine);
            // Removing the Version attribute imitates a file written without one; Deserialize must
            // then report 1.2.
            File.WriteAllText(file, File.ReadAllText(file).Replace(" Version=\"1.2\"", ""));

            new XmlWorkflow().Deserialize(file, engine, engine, out var version);
            Assert.Equal(new Version(1, 2), version);
        }

        [Fact]
        public void AWorkbookOpensAgainAfterItsOpenIsCancelled()
        {
            string file = NewFile(".twf");
            var task = new NowTask();
            var engine = new WorkflowEngine(new XmlWorkflow(), task, null);
            engine.AddWorkflow("Orders");
            engine.FileSaveAs(file);
            engine.FileOpen(file);
            // The open has already finished inline, so this cancel arrives after it. The second
            // open must still complete and raise FileOpenCompleted, and the workbook must hold
            // Orders once, not twice.
            task.Cancel();

            bool opened = false;
            engine.FileOpenCompleted += (o, e) => opened = true;
            engine.FileOpen(file);
            Assert.True(opened, "the workbook did not open");
            Assert.Equal(new[] { "Orders" }, engine.Workflows.Select(w => w.Name));
        }

        [Fact]
        public void RenamingAFileReportToItsOwnNameKeepsTheFile()
        {
            string file = NewFile(".csv");
            File.WriteAllText(file, "region,total");
            var report = new ReportCsv(new BackgroundProcessFactory(), null, ReportTypeEnum.Csv, Guid.NewGuid()) { ReportPath = file };

            // Renaming to the current name must neither delete nor empty the file.
            report.RenameReport(Path.GetFileNameWithoutExtension(file));
            Assert.Equal("region,total", File.ReadAllText(file));
        }
    }
}
