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
    }
}
