using System;
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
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

        /// <summary>The review page on the shown form, listing the objects of a DDL script as the wizard's source.</summary>
        internal static MigrationReviewCtrl ShowReview(Form form, string ddl)
        {
            var rm = new CNS2RootManager();
            rm.SetServerFirst(CompareCommanderTests.Ddl(ddl));
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.RefreshList();
            var review = new MigrationReviewCtrl { Dock = DockStyle.Fill };
            form.Controls.Add(review);
            form.Show();
            review.DataSource = filter.GetIDsListPreview();
            return review;
        }

        /// <summary>The report page on the shown form, listing the compare's pairs.</summary>
        internal static MigrationReportCtrl ShowReport(Form form, CNS2RootManager rm)
        {
            var page = new MigrationReportCtrl(new CNSParameters()) { Dock = DockStyle.Fill };
            form.Controls.Add(page);
            form.Show();
            foreach (ReportItem item in Report.PrepareReportItems(rm))
                page.Source.Add(item);
            return page;
        }

        /// <summary>The review page's grid lists the source script's objects by schema and name, each with its migrate box.</summary>
        [Fact]
        public void ReviewGrid_ShowsTheScriptsObjects()
        {
            using (var form = new Form())
            {
                var review = ReviewGridTests.ShowReview(form, "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);");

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
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);");

            using (var form = new Form())
            {
                var page = ReviewGridTests.ShowReport(form, rm);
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
