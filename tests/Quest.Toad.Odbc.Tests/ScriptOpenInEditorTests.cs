using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>
    /// 059's script view: a right-click in its editor offers "Open in Editor" (the view adds it to the host editor's
    /// popup when the editor asks for its menu), which opens an SQL editor with the script. Needs TOAD_PG_* and DISPLAY
    /// as OdbcJobsTests.
    /// </summary>
    public sealed class ScriptOpenInEditorTests
    {
        /// <summary>The host's main window, keeping the documents it is asked to show.</summary>
        private sealed class MainForm : Quest.Toad.Gui.ToadMainForm
        {
            public Form Shown;
            public override void AddDocument(Form document) { Shown = document; }
        }

        [Fact]
        public void RightClickOnTheScriptOffersOpenInEditorWhichOpensTheScript()
        {
            OdbcJobsTests.Loader();
            var previous = Quest.Toad.Util.Global.MainForm;
            var main = new MainForm();
            Quest.Toad.Util.Global.MainForm = main;
            using (Connection conn = DesktopStart.Batch.Connect("PostgreSQL", null, new[]
            {
                "DataSourceName=" + Environment.GetEnvironmentVariable("TOAD_PG_DSN"), "UsesDataSourceName=true",
                "UserName=" + Environment.GetEnvironmentVariable("TOAD_PG_USER"),
                "Password=" + Quest.Toad.Util.Encryption.Encrypt(Environment.GetEnvironmentVariable("TOAD_PG_PASSWORD"))
            }))
            using (var form = new Form())
            {
                ITrl script = DesktopStart.Batch.Find(conn, "Schemas/sales/Tables/orders/Script");
                Control view = script is ITrlShowExtended ? ((ITrlShowExtended)script).Show(null) : ((ITrlShow)script).Show();
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();
                var editor = (EditorControl)((Quest.Toad.Odbc.Dov.BaseScriptControl)view).MainControl;

                // a right-click in the script's text
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(editor.Editor, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                editor.BarManager.CloseMenus();
                BarItem open = editor.PopupMenu.ItemLinks.FirstOrDefault(i => i.Caption == "Open in Editor");
                Assert.NotNull(open);

                open.PerformClick();
                var opened = Assert.IsType<EditorForm>(main.Shown);
                Assert.StartsWith("CREATE TABLE sales.orders(", opened.SQL);
                Assert.NotNull(opened.Connection);
                opened.Dispose();
            }
            Quest.Toad.Util.Global.MainForm = previous;
        }
    }
}
