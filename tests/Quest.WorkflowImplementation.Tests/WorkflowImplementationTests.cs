/*
 * Exercises the workflow implementation in batch mode. A static constructor turns batch mode on
 * and installs the logger once for every test. SaveWorkbook builds an engine with two workflows
 * and writes them either as a normal save or as a recovery file. Open loads a file on a new engine
 * and blocks on its events until loading ends. The other tests check the module factory, the step
 * data viewer's caption and the lines the logger writes to its file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Quest.FastData;
using Quest.Toad.Editor;
using Quest.Toad.Util;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Xunit;

namespace Quest.WorkflowImplementation.Tests
{
    public class WorkflowImplementationTests
    {
        /// <summary>
        /// Runs once before any test in the class, so every engine and logger created below already
        /// sees batch mode and the shared logger.
        /// </summary>
        static WorkflowImplementationTests()
        {
            Global.BatchMode = true;
            WorkflowLogging.SetLogger(new WorkflowLogger());
        }

        /// <summary>
        /// Each call makes a new, uniquely named folder under the temp path, so no two tests ever
        /// write to the same workbook file.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wfimpl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A workbook with two workflows (a step needs a database connection, see the README's batch run), saved to the file.</summary>
        private static void SaveWorkbook(string file, bool recovery)
        {
            var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
            engine.AddWorkflow("Orders");
            engine.AddWorkflow("Returns");
            if (recovery) engine.SaveRecoveryFile(file); else engine.FileSaveAs(file);
            // Saving can go on in the background: this polls IsFileSaving every 100 ms for at most
            // 100 rounds, about ten seconds, before checking that the file exists.
            for (int i = 0; i < 100 && engine.IsFileSaving; i++) Thread.Sleep(100);
            Assert.True(File.Exists(file), "the workbook was not saved");
        }

        private static Quest.WorkflowEngine.WorkflowEngine Open(string file)
        {
            var engine = new Quest.WorkflowEngine.WorkflowEngine(new ModuleFactory());
            var done = new ManualResetEvent(false);
            engine.FileOpenCompleted += (o, e) => done.Set();
            // Either a completed open or a cancelled load releases the wait, so a cancelled load
            // does not keep the test waiting for the full 30 seconds.
            engine.FileLoadingCompleted += (o, e) => { if (e.Cancel) done.Set(); };
            engine.FileOpen(file);
            Assert.True(done.WaitOne(30000), "the workbook did not open");
            Assert.Equal(0, Global.ExitCode);
            return engine;
        }

        [Fact]
        public void TheModuleFactoryMakesTheEditorForAWorkflowStepAndRefusesOtherModules()
        {
            var editor = Assert.IsType<EditorForm>(new ModuleFactory().GetModule(ModuleEnum.SqlEditor));
            Assert.False(editor.IsPublishingMenuItemVisible);
            // Any enum value without a matching case, such as 99, must throw
            // NotImplementedException instead of returning a module.
            Assert.Throws<NotImplementedException>(() => new ModuleFactory().GetModule((ModuleEnum)99));
        }

        [Fact]
        public void AWorkbookSavedToATwfFileOpensWithItsWorkflows()
        {
            string dir = NewFolder(), file = Path.Combine(dir, "orders.twf");
            SaveWorkbook(file, false);
            // The names must come back in the same order the workflows were added: Orders first,
            // then Returns.
            Assert.Equal(new[] { "Orders", "Returns" }, Open(file).Workflows.Select(w => w.Name));
        }

        [Fact]
        public void AnAutoRecoveryFileOpensAsTheWorkbook()
        {
            string dir = NewFolder(), file = Path.Combine(dir, "recovery.twf");
            SaveWorkbook(file, true);
            Assert.Equal(new[] { "Orders", "Returns" }, Open(file).Workflows.Select(w => w.Name));
        }

        [Fact]
        public void TheStepDataViewerShowsTheOutputUnderItsCaption()
        {
            var table = new FastTable();
            table.Columns.Add("customer", typeof(string));
            table.Rows.Add(new object[] { "Ann" });
            using (var viewer = new SimpleDataViewerForm())
            {
                viewer.UpdateSource(table, "Orders output");
                Assert.Equal("Orders output", viewer.Caption);
            }
        }

        [Fact]
        public void TheWorkflowLoggerWritesNumberedLinesToTheWorkbookLog()
        {
            var logger = new WorkflowLogger();
            logger.StartLogging("wfimpl-test");
            logger.Log(331, "step finished");
            // The log file is named after the text given to StartLogging, with the .silent
            // extension. Each line has '#' and the writing thread's managed id before the message,
            // and the numeric code passed to Log is not part of the matched text.
            Assert.EndsWith("wfimpl-test.silent", logger.LogFile);
            Assert.Contains("#" + Thread.CurrentThread.ManagedThreadId + " step finished", File.ReadAllText(logger.LogFile));
        }
    }
}
