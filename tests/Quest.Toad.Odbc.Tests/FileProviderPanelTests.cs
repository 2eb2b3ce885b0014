/*
 * Tests the file-based providers' connection panels and a Text/CSV connection end to end. Two
 * tests write a semicolon-delimited stock.csv into a fresh temp folder. They connect either
 * through the batch Connect with option strings or by filling in the main window's controls, then
 * check a query result or the tree's Tables folder; each deletes the folder in finally. The other
 * tests build mediators and panels directly: one passes a file path through InitUI and
 * SaveChanges, one compares mediators that differ only in delimiter, and a theory only checks that
 * the Access and Excel providers create a panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.TextCsv;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>
    /// The connection panels of 035's file providers (Access, Excel, Text/CSV), as the Connect box makes them (needs DISPLAY),
    /// and a Text/CSV connection, which needs the text driver registered with unixODBC (stubs/TextOdbcDriver/build-text-driver.sh).
    /// </summary>
    public sealed class FileProviderPanelTests
    {
        [Fact]
        public void TextCsvConnectionQueriesAFileOfTheChosenFolder()
        {
            // Fails at once with the registration hint when the driver manager does not list the
            // text driver, instead of failing later inside Connect with a less direct error.
            Assert.True(OdbcDriverManager.GetDriverList().Contains("Microsoft Text Driver (*.txt; *.csv)"),
                "register the text driver: bash stubs/TextOdbcDriver/build-text-driver.sh <dir>");
            // The GUID in "N" form (32 hex digits, no hyphens) makes the folder unique, so
            // separate runs never share a Schema.ini or a data file.
            string dir = Path.Combine(Path.GetTempPath(), "csvjob-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A header row names the columns sku and qty, followed by two data rows; the query
            // below expects B2 because only that row has qty 7.
            File.WriteAllText(Path.Combine(dir, "stock.csv"), "sku;qty\nA1;5\nB2;7\n");
            // Loads the plugins once so the TextCsv provider is registered before Connect looks it
            // up by name; the returned loader is not needed here.
            OdbcJobsTests.Loader();
            try
            {
                // the provider writes the folder's Schema.ini (Delimited(;), header row) before the driver reads the files
                using (Connection conn = DesktopStart.Batch.Connect("TextCsv", null, new[]
                {
                    "DataSourceName=" + Path.Combine(dir, "stock.csv"), "ColNameHeader=true", "Delimeter=Customer", "CustomerDelimeter=;"
                }))
                {
                    // The file stock.csv is addressed as the table stock#csv, with '#' in place of
                    // the dot, which is also the name the tree test expects the driver to list.
                    FastTable t = conn.QueryTable("select sku from [stock#csv] where qty = 7");
                    Assert.Equal("B2", Convert.ToString(t.Rows[0][0]));
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void TextCsvPanelShowsTheChosenFileAndSavesItsFolder()
        {
            // Only the file path is set; the Database value is left for the panel to derive when
            // it saves.
            var shown = new TextCsvConnectMediator { DataSourceName = "/data/csv/people.csv" };
            var saved = new TextCsvConnectMediator();
            // The panel is disposed before the asserts run, which is fine because the asserts read
            // only the mediator it saved into.
            using (BaseConnectionPropertiesPanel panel = new TextCsvProvider().CreateConnectionPanel(null))
            {
                panel.InitUI(shown, ConnectionFormStyle.Normal);
                panel.SaveChanges(saved);
            }
            Assert.Equal("/data/csv/people.csv", saved.DataSourceName);
            // Example: /data/csv/people.csv saves the Database /data/csv, its parent directory
            // with no trailing slash.
            Assert.Equal("/data/csv", saved.Database);
        }

        [Fact]
        public void TextCsvConnectionsWithOtherDelimitersDiffer()
        {
            var comma = new TextCsvConnectMediator { DataSourceName = "/data/csv/people.csv", Delimeter = CsvDelimiter.Comma };
            var tab = new TextCsvConnectMediator { DataSourceName = "/data/csv/people.csv", Delimeter = CsvDelimiter.Tab };
            // The two mediators differ only in Delimeter, so IsEqual must compare the delimiter;
            // otherwise two connections to one file with different delimiters would count as the
            // same.
            Assert.False(comma.IsEqual(tab));
        }

        [Fact]
        public void TextCsvPanelFilledInTheWindowConnectsAndListsTheFile()
        {
            Assert.True(OdbcDriverManager.GetDriverList().Contains("Microsoft Text Driver (*.txt; *.csv)"),
                "register the text driver: bash stubs/TextOdbcDriver/build-text-driver.sh <dir>");
            string dir = Path.Combine(Path.GetTempPath(), "csvpanel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "stock.csv"), "sku;qty\nA1;5\nB2;7\n");
            try
            {
                // Uses the shared loader, so the window sees the providers already registered by
                // the other tests.
                using (var main = new DesktopStart.MainWindow(OdbcJobsTests.Loader()))
                {
                    main.Show();
                    var providers = (ComboBox)main.Controls.Find("providerBox", true).Single();
                    // Picks the provider by its display text; IndexOf returns -1 when "CSV file"
                    // is missing, which clears the selection and makes the later Find calls throw.
                    providers.SelectedIndex = providers.Items.Cast<object>().Select(p => p.ToString()).ToList().IndexOf("CSV file");
                    main.Controls.Find("cmbDataSources", true).Single().Text = Path.Combine(dir, "stock.csv");
                    ((CheckEdit)main.Controls.Find("ceColNameHeader", true).Single()).Checked = true;
                    // Checking the "Other:" radio button is what enables the custom delimiter box
                    // that is waited on next.
                    main.Controls.Find("rgDelimiter", true).Single().Controls.OfType<RadioButton>().Single(r => r.Text == "Other:").Checked = true;
                    // Found by name anywhere under the window; Single throws if the panel does not
                    // contain exactly one such control.
                    Control delimiter = main.Controls.Find("teCustomDelimiter", true).Single();
                    while (!delimiter.Enabled) Application.DoEvents();
                    delimiter.Text = ";";

                    ((Button)main.Controls.Find("connectButton", true).Single()).PerformClick();

                    // The first root node is the connection, and its "Tables" child must occur
                    // exactly once, or Single throws.
                    TreeNode tables = ((TreeView)main.Controls.Find("tree", true).Single()).Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Tables");
                    // Expanding makes the folder list its children, which the assert then reads.
                    tables.Expand();
                    Assert.Contains(tables.Nodes.Cast<TreeNode>(), n => n.Text == "stock#csv");
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Theory]
        [InlineData(typeof(Quest.Toad.Access.AccessProvider))]
        [InlineData(typeof(Quest.Toad.Excel.ExcelProvider))]
        public void FileProviderOffersItsPanel(System.Type providerType)
        {
            // Each provider type needs a public parameterless constructor for
            // Activator.CreateInstance to build it.
            var provider = (Provider)System.Activator.CreateInstance(providerType);
            using (BaseConnectionPropertiesPanel panel = provider.CreateConnectionPanel(null))
                Assert.NotNull(panel);
        }
    }
}
