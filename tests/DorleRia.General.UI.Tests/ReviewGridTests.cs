using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ReviewGridTests
    {
        internal static DataGridView FindGrid(Control control)
        {
            if (control is DataGridView) return (DataGridView)control;
            return control.Controls.Cast<Control>().Select(FindGrid).FirstOrDefault(g => g != null);
        }

        /// <summary>The review page's grid lists the source script's objects by schema and name, each with its migrate box.</summary>
        [Fact]
        public void ReviewGrid_ShowsTheScriptsObjects()
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);");
            var rm = new CNS2RootManager();
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.RefreshList();

            using (var form = new Form())
            {
                var review = new MigrationReviewCtrl { Dock = DockStyle.Fill };
                form.Controls.Add(review);
                form.Show();
                review.DataSource = filter.GetIDsListPreview();

                DataGridView grid = FindGrid(review);
                DataGridViewColumn name = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Name" && c.Visible);
                DataGridViewColumn migrate = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "MigrateStructure" && c.Visible);
                var tables = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && Equals(r.Cells[migrate.Index].Value, true))
                    .Select(r => Convert.ToString(r.Cells[name.Index].FormattedValue));
                Assert.Equal("CUSTOMER,ORDERS", string.Join(",", tables.OrderBy(n => n)));
            }
        }
        /// <summary>
        /// The report page with every status filtered out has no rows left, so it blanks the diff pane rather than keep the
        /// script of the row it showed last.
        /// </summary>
        [Fact]
        public void ReportPage_AllStatusesFilteredOut_BlanksTheDiffPane()
        {
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.ManageModeSync;
            rm.SetServerFirst(CompareCommanderTests.Ddl("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);"));
            rm.SetServerSecond(CompareCommanderTests.Ddl("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);"));
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);
            filter.RefreshList();
            rm.SyncIdList = filter.GetCheckedIDsListSource(false);
            rm.LoadModel(null, true);

            using (var form = new Form())
            {
                var page = new MigrationReportCtrl(new CNSParameters()) { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                foreach (ReportItem item in Report.PrepareReportItems(rm))
                    page.Source.Add(item);
                var diff = Find<Quest.Toad.Diff.DiffControl>(page);
                Application.DoEvents();
                Assert.Contains("CUSTOMER", diff.StringA + diff.StringB);

                page.ShowEqual = false;
                page.ShowDiff = false;
                page.ShowSourceOnly = false;
                page.ShowTargetOnly = false;
                Assert.Equal("", diff.StringA + diff.StringB);
            }
        }

        private static T Find<T>(Control control) where T : Control
        {
            if (control is T) return (T)control;
            return control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }
    }
}
