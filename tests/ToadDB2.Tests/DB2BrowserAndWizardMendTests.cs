/*
 * Checks four DB2 plug-in behaviours, using connections that answer without a server and reaching
 * private wizard members by reflection. The create-script test makes its own thread the window
 * thread and starts the wizard's script generation on a background thread. While waiting, it pumps
 * messages so that work posted back to the window thread can run. Its editor records any read made
 * from another thread.
 */
using System;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.WLMAdmin.WorkActionSet;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Wizards.DatabaseLUW;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>
    /// The index count node, buffer pool locators on z/OS, work actions after their editor is gone, and the create
    /// database script built while the wizard waits.
    /// </summary>
    public class DB2BrowserAndWizardMendTests
    {
        /// <summary>
        /// Flags for the wizard's private instance fields and handler.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void IndexCountNode_HasNoChildForItsCount()
        {
            DB2AnsweringConnection.Start();
            // Every query gets one row with IXCOUNT 3, so the node has a count to show yet must
            // list no child for it.
            var conn = DB2AnsweringConnection.Connect("DB2", "11.5.0", query => DB2AnsweringConnection.Rows(new[] { "IXCOUNT" }, new object[] { "3" }));
            TableIndexesTrl.Init();

            var count = new TableIndexesTrl(conn.TypeTrlPath + "TABLE/APP/T1/INDEXES", conn);

            Assert.Empty(count.GetTrls());
        }

        [Fact]
        public void BufferPoolOnZos_AfterAnLuwLocator_TakesTheBufferType()
        {
            DB2AnsweringConnection.Start();
            var luw = DB2AnsweringConnection.Connect("DB2", "11.5.0", query => new DataTable());
            var zos = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => new DataTable());
            NodeId pool = NodeId.Create("BP0", SQLObject.BUFFERPOOL);
            // The same node id is first turned into a locator on an LUW connection; on z/OS it
            // must then still use BUFFER, not anything left from the LUW call.
            pool.ToTrl(luw);

            Assert.Equal(zos.TypeTrl + "BUFFER/QUEST_SCHEMA_PLACE_HOLDER/BP0", pool.ToTrl(zos).Location);
        }

        [Fact]
        public void DisposedWorkAction_KeepsItsTypeWhenAnActionSetChanges()
        {
            var action = new WorkActionProperties { ActionType = ActionTypeInd.When };
            // The action is disposed before an action set's name changes, and its type must
            // survive that change.
            action.Dispose();

            new WorkActionSetProperties().ObjectName = null;

            Assert.Equal(ActionTypeInd.When, action.ActionType);
        }

        [Fact]
        public void CreateScript_ReadsTheDatabaseNameOnTheWindowThread()
        {
            DB2AnsweringConnection.Start();
            var main = new ToadMainForm();
            // The main window's handle makes this thread the window thread that the wizard's work is posted to.
            IntPtr handle = main.Handle;
            // As in a run without a window, what the plug-ins left to show at start stays unshown.
            Global.BatchMode = true;
            // Set after the handle exists; the finally block restores both globals and disposes
            // the form so later tests start clean.
            Global.MainForm = main;
            try
            {
                using (var wizard = new DatabaseWizard())
                {
                    var name = new WindowThreadTextEdit { Text = "SAMPLE" };
                    typeof(DatabaseWizard).GetField("txtDBName", Private).SetValue(wizard, name);
                    typeof(DatabaseWizard).GetField("properties", Private).SetValue(wizard, new DatabaseProperties("DB2", "11.5.0", "SAMPLE"));

                    // Invoking the page's show handler directly, with no sender, starts the
                    // generation whose thread is read next.
                    typeof(DatabaseWizard).GetMethod("pageScript_ShowFromNext", Private).Invoke(wizard, new object[] { null, EventArgs.Empty });
                    var generation = (Thread)typeof(DatabaseWizard).GetField("AsyncThread", Private).GetValue(wizard);
                    // Pumps messages every 10 ms for up to 60 s; this is the window thread, so
                    // anything the generation posts to it runs only while DoEvents is called.
                    for (DateTime until = DateTime.Now.AddSeconds(60); generation.IsAlive && DateTime.Now < until; Thread.Sleep(10))
                        Application.DoEvents();

                    // The generation must end within the wait and must never have read the name
                    // off the window thread.
                    Assert.False(generation.IsAlive);
                    Assert.False(name.ReadElsewhere);
                }
            }
            finally
            {
                Global.MainForm = null;
                Global.BatchMode = false;
                main.Dispose();
            }
        }

        /// <summary>An editor that, like the window controls it stands for, may be read only on the thread that made it.</summary>
        private sealed class WindowThreadTextEdit : TextEdit
        {
            /// <summary>
            /// A field initializer runs in the constructor, so this is the thread that created the
            /// editor.
            /// </summary>
            private readonly Thread owner = Thread.CurrentThread;
            public bool ReadElsewhere;

            public override string Text
            {
                get
                {
                    if (Thread.CurrentThread != owner)
                    {
                        // Set before throwing, so the test sees the read even if the wizard
                        // catches the exception.
                        ReadElsewhere = true;
                        throw new InvalidOperationException("Cross-thread operation not valid.");
                    }
                    return base.Text;
                }
                set { base.Text = value; }
            }
        }
    }
}
