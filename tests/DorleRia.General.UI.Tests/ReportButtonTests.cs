using System;
using System.IO;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ReportButtonTests
    {
        private static ToolStripItem FindEntry(Control control, string name)
        {
            var strip = control as ToolStrip;
            if (strip != null)
                foreach (ToolStripItem entry in strip.Items)
                    if (entry.Name == name)
                        return entry;
            foreach (Control child in control.Controls)
            {
                ToolStripItem found = FindEntry(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The report page's "Generate report" button, shown once the page makes it visible, runs the
        /// document's ViewReportClick subscribers: here, as the wizard's handler does, saving the report.
        /// </summary>
        [Fact]
        public void ReportButton_ShownOnTheToolbar_RunsTheHandlerThatSavesTheReport()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);");
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".csv");

            using (var document = new WizardDocumentForm())
            {
                // As Report.SaveReport fills and exports it (that takes its version from the entry program).
                document.ViewReportClick += (s, e) =>
                {
                    var report = new CNSPrintReportSM();
                    report.FillReport(new CNSPrintEventArgs { RootManager = rm, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
                    report.CreateDocument();
                    report.PrintingSystem.ExportToCsv(file);
                };
                document.ViewReportVisible = true;
                document.Show();

                ToolStripItem button = FindEntry(document, "bbiGenerateReport");
                Assert.NotNull(button);
                Assert.True(button.Available);
                Assert.False(FindEntry(document, "bbiAdvOpts").Available);
                button.PerformClick();
            }

            Assert.Contains(",Table,1,0,1,0,2", File.ReadAllText(file));
        }

        /// <summary>
        /// The wizard's toolbar buttons are icons whose hints say what they do: a button reads its hint, not the name
        /// its designer gives it.
        /// </summary>
        [Fact]
        public void ReportButton_ReadsItsHint()
        {
            using (var document = new WizardDocumentForm())
            {
                document.ViewReportVisible = true;
                document.Show();

                Assert.Equal("Generate report", FindEntry(document, "bbiGenerateReport").Text);
            }
        }
    }
}
