/*
 * Adds a dimensional viewer step under the SQL step of a generated workbook, drives the viewer as
 * a user would, saves the workbook and checks the CSV that the batch run writes. The viewer's
 * window lives on the test thread, so waits go through PumpUntil to keep its messages flowing.
 * Private members of the viewer are reached by reflection, both to find the field tree and to drop
 * a field onto the grid.
 */
using System;
using System.Linq;
using System.Threading;
using Quest.WorkflowInterface;
using Xunit;

namespace Quest.WorkflowImplementation.Tests
{
    /// <summary>A workbook's dimensional step run in the desktop program's batch mode (see BatchRunTests).</summary>
    public partial class BatchRunTests
    {
        /// <summary>Pumps the test thread's window messages (the viewer's window is shown on it) until the condition holds.</summary>
        private static void PumpUntil(Func<bool> condition)
        {
            // Polls every 20 ms for up to 60 seconds; once the deadline passes, the assertion
            // fails the test.
            for (DateTime end = DateTime.Now.AddSeconds(60); !condition(); Thread.Sleep(20))
            {
                Assert.True(DateTime.Now < end, "timed out");
                System.Windows.Forms.Application.DoEvents();
            }
        }

        [Fact]
        public void ADimensionalStepSlicesTheQueryOutputInABatchRun()
        {
            string report = "wf_dim_" + Guid.NewGuid().ToString("N"), file;
            // MakeWorkbook changes process-wide state and recreates the shared table, so calls to
            // it are serialized on the class type.
            lock (typeof(BatchRunTests)) file = MakeWorkbook(report + "_sql");
            var engine = Open(file);
            var main = engine.Workflows[0].MainStep;
            var ran = new ManualResetEvent(false);
            main.StepDoneEvent += (o, e) => ran.Set();
            engine.Workflows[0].RunSelectedStep(main);
            Assert.True(ran.WaitOne(60000), "the query step did not finish");
            // the viewer of a new dimensional step under the query step, shown with the query's output; customer dropped on its canvas
            var dim = engine.Workflows[0].AddNewModule(main, ProjectTypeEnum.DimensionViewer);
            dim.CreateReport(ReportTypeEnum.Csv, report).ReportName = report;
            var viewer = (Quest.Toad.DimensionalBrowser.ToadDimensionalBrowser)dim.ModuleWorkflow.Module;
            try
            {
                viewer.Show();
                viewer.LoadTableData(main.SelectedOutput);
                var tree = (DevExpress.XtraTreeList.TreeList)typeof(Quest.Toad.DimensionalBrowser.ToadDimensionalBrowser).GetField("toadTreeList1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(viewer);
                // Waits until the tree shows the output's fields under its first node.
                PumpUntil(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0);
                var customer = tree.Nodes[0].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().First(n => Convert.ToString(n.GetValue(0)) == "customer");
                int completed = 0;
                // The completion event may arrive on another thread, so an interlocked counter is
                // used and read with Volatile.
                viewer.AfterEngineCompleted += (o, e) => Interlocked.Increment(ref completed);
                // The drop carries the customer node keyed by the TreeListNode type name, as a
                // drag from the tree would.
                typeof(Quest.Toad.DimensionalBrowser.ToadDimensionalBrowser).GetMethod("toadGridControl1_DragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(viewer, new object[] { viewer,
                    new System.Windows.Forms.DragEventArgs(new System.Windows.Forms.DataObject(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode).FullName, customer), 0, 0, 0, System.Windows.Forms.DragDropEffects.Move, System.Windows.Forms.DragDropEffects.Move) });
                PumpUntil(() => Volatile.Read(ref completed) > 0);
                engine.FileSaveAs(file);
                PumpUntil(() => !engine.IsFileSaving);
            }
            finally { viewer.CloseForce(); }
            RunInBatch(file);
            // Slicing on customer gives a one-column CSV: the header, then Ann and Bob.
            Assert.Equal(new[] { "customer", "Ann", "Bob" }, CsvReport(report));
        }
    }
}
