using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The compare report file: its summary counts each object type's pairs by status
        /// (different, equal, source only, target only, total).
        /// </summary>
        [Fact]
        public void SavedReport_SummaryCountsPairsByStatus()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL, CONSTRAINT PK_CUSTOMER PRIMARY KEY (ID));\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL, CONSTRAINT PK_CUSTOMER PRIMARY KEY (ID));");
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".csv");

            // As Report.SaveReport fills and exports it (that takes its version from the entry program).
            var report = new CNSPrintReportSM();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, AddCompareDetails = true, IgnoreEqualObjects = true, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
            report.CreateDocument();
            report.PrintingSystem.ExportToCsv(file);

            string text = File.ReadAllText(file);
            Assert.Contains(",SQLObject_DB2Table,1,0,1,0,2", text);
            Assert.Contains(",SQLObject_DB2_PRIMARY_KEY,0,1,0,0,1", text);
        }
    }
}
