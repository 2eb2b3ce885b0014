/*
 * Runs the SAP ASE Execute action on a function that has no parameters, with no server, and checks
 * the SQL it puts into a new editor. KeepingMainForm is installed as the global main window so
 * that the editor the action opens is captured and its run is cancelled. The earlier main window
 * is restored afterwards, even when the assertion fails.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Actions;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class FunctionActionMendTests
    {
        /// <summary>A main window that keeps the editor it is given and stops its run (there is no server).</summary>
        private sealed class KeepingMainForm : ToadMainForm
        {
            public EditorForm Editor;
            public override void AddDocument(Form document)
            {
                Editor = (EditorForm)document;
                // Cancels every run of the editor, since there is no server to execute against.
                Editor.BeforeEngineExecute += (s, e) => ((CancelEventArgs)e).Cancel = true;
            }
        }

        [Fact]
        public void ExecuteFunction_WithoutParametersClosesTheHeaderComment()
        {
            SybaseSchemeRegistration.Register();
            var conn = new SybaseConnection(new SybaseProvider(), new SybaseConnectMediator { HostName = "ase1", UserName = "sa" });
            // A fixed 15.7.0 version is set in the private field so that nothing has to query the
            // server for it.
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("15.7.0"));
            // A session never opened: the parameter list of the function comes back empty.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new Sybase.Data.AseClient.AseConnection());
            var function = new FunctionTrl("db1", "f1", "dbo", null, conn);
            // The clicked item carries the action entry, whose invocation point holds the
            // connection and the selected function node.
            var item = new BarButtonItem { Tag = new UIActionEntry("Execute", new UIInvocationPoint(conn, new ITrl[] { function })) };

            var old = Global.MainForm;
            var main = new KeepingMainForm();
            Global.MainForm = main;
            try
            {
                FunctionAction.ExecuteFunction(null, new ItemClickEventArgs(item, null));
                // The header comment closes on its own line, followed by a use of db1 and a call
                // with empty brackets.
                Assert.Equal("/*Executing function f1\n*/\n \nuse db1\ngo\n\nselect dbo.f1()\ngo\n",
                    main.Editor.EditorControl.Text.Replace("\r\n", "\n"));
            }
            finally
            {
                // Restores the earlier main window so that later tests do not see this one.
                Global.MainForm = old;
                main.Dispose();
            }
        }
    }
}
