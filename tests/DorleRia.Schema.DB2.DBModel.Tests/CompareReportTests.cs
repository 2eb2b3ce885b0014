using System;
using System.IO;
using DorleRia.General.UI;
using DorleRia.Schema.Common.PlInterfaces;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class CompareReportTests
    {
        /// <summary>
        /// The HTML compare report (as Report.SaveReport fills and exports it): its summary has column headers, a
        /// different table is named with its differences, and a table only in the target is listed when target
        /// objects may be dropped.
        /// </summary>
        [Fact]
        public void HtmlReport_HasHeadersAndNamesDifferentAndTargetOnlyObjects()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40), EMAIL VARCHAR(80));",
                "CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));\nCREATE TABLE APP.OLD_LOG (ID INTEGER);",
                r => r.PLSettings.SetOption(PlOptionIdx.AllowDropTarget, true));
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".html");
            var report = new CNSPrintReportSM();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, AddCompareDetails = true, IgnoreEqualObjects = true, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
            report.CreateDocument();
            report.PrintingSystem.ExportToHtml(file);

            string text = File.ReadAllText(file);
            Assert.Contains(">Object type<", text);
            Assert.Contains(">APP.T1<", text);
            Assert.Contains(">EMAIL<", text);
            Assert.Contains(">APP.OLD_LOG<", text);
        }

        /// <summary>
        /// The HTML compare report (as the wizard saves it, without compare details) names a table whose column changed
        /// its type, with the column and both types, and a view whose query changed, with both queries.
        /// </summary>
        [Fact]
        public void HtmlReport_NamesChangedColumnTypeAndChangedViewText()
        {
            const string customer = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50));\n";
            var rm = DdlCompareTests.Load(customer + "CREATE TABLE APP.ACCOUNT (ID INTEGER, AMOUNT DECIMAL(12,2));\nCREATE VIEW APP.NAMES AS SELECT ID, NAME FROM APP.CUSTOMER WHERE ID > 10;",
                customer + "CREATE TABLE APP.ACCOUNT (ID INTEGER, AMOUNT DECIMAL(10,2));\nCREATE VIEW APP.NAMES AS SELECT ID, NAME FROM APP.CUSTOMER;");
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".html");
            var report = new CNSPrintReportSM();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, AddCompareDetails = false, IgnoreEqualObjects = true, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
            report.CreateDocument();
            report.PrintingSystem.ExportToHtml(file);

            string text = File.ReadAllText(file);
            Assert.Contains(">APP.ACCOUNT<", text);
            Assert.Contains(">AMOUNT<", text);
            Assert.Contains(">DECIMAL(12, 2)<", text);
            Assert.Contains(">DECIMAL(10, 2)<", text);
            Assert.Contains(">APP.NAMES<", text);
            Assert.Contains(">SELECT ID, NAME FROM APP.CUSTOMER WHERE ID &gt; 10<", text);
        }
    }
}
