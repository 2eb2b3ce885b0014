using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Db;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>
    /// The window's Options: the ODBC page's wildcard, typed and OK'd, is what the next ODBC connection lists the server's
    /// databases by (MariaDB: its catalogs). Needs DISPLAY and the MariaDB DSN (see OdbcJobsTests).
    /// </summary>
    public sealed class OptionsWindowTests
    {
        [Fact]
        public void OdbcWildcardSetInOptionsListsTheNextConnectionsDatabases()
        {
            using (var main = new DesktopStart.MainWindow(OdbcJobsTests.Loader()))
            using (var dialogs = new Timer { Interval = 200 })
            {
                main.Show();
                dialogs.Tick += (s, e) =>
                {
                    var options = Application.OpenForms.OfType<DesktopStart.OptionsWindow>().FirstOrDefault();
                    if (options == null) return;
                    dialogs.Stop();
                    ((ListBox)options.Controls.Find("pageList", true).Single()).SelectedItem = "ODBC";
                    options.Controls.Find("tbWildCard", true).Single().Text = "toad%";
                    OdbcJobsTests.Press(options.Controls.Find("okButton", true).Single());
                };
                dialogs.Start();
                try
                {
                    OdbcJobsTests.Press(main.Controls.Find("optionsButton", true).Single());
                    using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_MARIA"))
                        Assert.Equal(new[] { "toadtest" }, DesktopStart.Nodes.Children(DesktopStart.Batch.Find(conn, "Databases")).Select(t => t.Name));
                }
                finally { Quest.Toad.Util.Global.Settings.NativeODBCWildCard = "%"; }
            }
        }

        /// <summary>
        /// The Oracle page chosen with a PostgreSQL connection current (so its type list is filled) shows the saved default
        /// column type, and OK keeps it. Needs DISPLAY and the PostgreSQL DSN (see OdbcJobsTests).
        /// </summary>
        [Fact]
        public void OracleColumnTypeShownWithAConnectionOpenIsKeptOnOk()
        {
            var settings = Quest.Toad.Oracle.OracleSettings.Instance;
            string saved = settings.DefaultColumnDataType, shown = null;
            settings.DefaultColumnDataType = "NUMBER";
            using (var main = new DesktopStart.MainWindow(OdbcJobsTests.Loader()))
            using (var dialogs = new Timer { Interval = 200 })
            using (Connection conn = OdbcJobsTests.Connect("PostgreSQL", "TOAD_PG"))
            {
                main.Show();
                dialogs.Tick += (s, e) =>
                {
                    var options = Application.OpenForms.OfType<DesktopStart.OptionsWindow>().FirstOrDefault();
                    if (options == null) return;
                    dialogs.Stop();
                    ((ListBox)options.Controls.Find("pageList", true).Single()).SelectedItem = "Oracle";
                    shown = options.Controls.Find("cmbColDataType", true).Single().Text;
                    OdbcJobsTests.Press(options.Controls.Find("okButton", true).Single());
                };
                dialogs.Start();
                try
                {
                    OdbcJobsTests.Press(main.Controls.Find("optionsButton", true).Single());
                    Assert.Equal("NUMBER", shown);
                    Assert.Equal("NUMBER", settings.DefaultColumnDataType);
                }
                finally { settings.DefaultColumnDataType = saved; }
            }
        }
    }
}
