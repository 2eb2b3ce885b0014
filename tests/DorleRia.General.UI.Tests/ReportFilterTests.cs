using System;
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ReportFilterTests
    {
        /// <summary>
        /// The report page's filter buttons: with "equal" or "source only" off, the compare's identical or
        /// dropped objects leave the grid; on again, they come back.
        /// </summary>
        [Fact]
        public void FilterButtons_HideAndShowTheRowsOfTheirStatus()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);");

            using (var form = new Form())
            {
                var page = ReviewGridTests.ShowReport(form, rm);
                DataGridView grid = ReviewGridTests.FindGrid(page);
                Func<string> shown = () => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
                    .Select(r => ((ReportItem)r.DataBoundItem).SourceName).OrderBy(n => n));

                page.ShowEqual = false;
                Assert.Equal("CUSTOMER,ORDERS", shown());

                page.ShowSourceOnly = false;
                Assert.Equal("CUSTOMER", shown());

                page.ShowEqual = true;
                page.ShowSourceOnly = true;
                Assert.Equal("CUSTOMER,ITEM,ORDERS", shown());
            }
        }

        /// <summary>
        /// The report page's grid, its lists set up as the wizard does, reads each row's type and status in words, a status the
        /// same way on every row as its filter button names it (the migration wizard's source objects too).
        /// </summary>
        [Fact]
        public void ReportGrid_TypesAndStatusesReadAsWords()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);");

            using (var form = new Form())
            {
                var page = ReviewGridTests.ShowReport(form, rm);
                var options = new CNSOptions { FilterObjectTypes = new[] { SQLObject.Table, SQLObject.View }, InstanceType = new WhoUseIt(ApplicationInd.TOAD, ManageModeInd.COMPARE, DBTypeInd.DB2) };
                page.InitImageList(ImageListsColl.GetDBObjectTypeList(options, DBInd.DB2LUW, PLHelper.ResHelper));
                DataGridView grid = ReviewGridTests.FindGrid(page);
                Func<string, string> cell = field => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).OrderBy(r => ((ReportItem)r.DataBoundItem).SourceName)
                    .Select(r => Convert.ToString(r.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == field).Index].FormattedValue)));

                Assert.Equal("Table,Table,Table", cell("Type"));
                Assert.Equal("Different,Equal,Source only", cell("Result"));

                // The migration wizard's items: each source object is one to create, shown and read as such.
                page.Source.Clear();
                foreach (ReportItem item in Report.PrepareReportItems(rm, true))
                    page.Source.Add(item);
                Assert.Equal("Source only,Source only,Source only", cell("Result"));
            }
        }
    }
}
