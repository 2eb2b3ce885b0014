using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Migration.Wrapper;
using Xunit;

namespace DorleRia.Schema.DB2.Migration.Wrapper.Tests
{
    public class CompareEngineTests
    {
        private static string Temp(string ext, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N") + ext);
            if (text != null) File.WriteAllText(path, text);
            return path;
        }

        /// <summary>A compare of two DDL scripts (every source object selected) saved as a project.</summary>
        private static string SaveDdlProject(string sourceDdl, string targetDdl)
        {
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.ManageModeSync;
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, IsFake = true, DbType = "DB2/LINUXX8664",
                Path = Temp(".sql", sourceDdl) });
            rm.SetServerSecond(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, IsFake = true, DbType = "DB2/LINUXX8664",
                Path = Temp(".sql", targetDdl) });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.GetRoutinesOnSource(null);
            filter.RefreshList();
            rm.SyncIdList = filter.GetCheckedIDsListSource(false);
            string project = Temp(".prj", null);
            rm.SaveProject(project, new CNSProjectOptions { NoSnapshots = true, IncludeFilter = true, IncludeMapping = true, IncludePLSettings = true });
            return project;
        }

        /// <summary>
        /// The wrapper's project job: a compare of two DDL scripts saved as a project runs headless
        /// (load project, load models, fill, script) and gives the sync script.
        /// </summary>
        [Fact]
        public void SavedDdlProject_RunsAndGivesSyncScript()
        {
            string project = SaveDdlProject("CREATE TABLE APP.ITEMS (ID INTEGER NOT NULL, LABEL VARCHAR(40));\nCREATE TABLE APP.STOCK (ITEM_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.ITEMS (ID INTEGER NOT NULL, LABEL VARCHAR(40));");

            using (var activity = new CompareActivityInterface(project))
            {
                activity.LoadProjectAndExecute();
                string script = activity.GetSyncScript();

                Assert.Contains("CREATE TABLE APP.STOCK", script);
                Assert.DoesNotContain("APP.ITEMS", script);
            }
        }

        /// <summary>The wrapper's project job with a project file that is not there fails instead of giving a script.</summary>
        [Fact]
        public void MissingProject_FailsTheRun()
        {
            using (var activity = new CompareActivityInterface(Temp(".prj", null)))
            {
                Assert.Throws<FileNotFoundException>(() => activity.LoadProjectAndExecute());
            }
        }

        /// <summary>
        /// The wrapper's report job: the report of a DDL compare holds, per object, its compare
        /// details (type, name and both sides' scripts).
        /// </summary>
        [Fact]
        public void DdlCompare_ReportShowsCompareDetails()
        {
            string project = SaveDdlProject("CREATE TABLE APP.ORDERS (ID INTEGER NOT NULL, NOTE VARCHAR(80));", "CREATE TABLE APP.ORDERS (ID INTEGER NOT NULL, NOTE VARCHAR(20));");

            using (var activity = new CompareActivityInterface(project))
            {
                activity.LoadProjectAndExecute();
                string report = Temp(".html", null);
                activity.GenerateReport(report);
                string html = File.ReadAllText(report);

                // The object's header row (type, name), then the source's and the target's script.
                Assert.Matches("<td>APP\\.ORDERS</td></tr><tr><td>CREATE TABLE APP\\.ORDERS[^<]*NOTE\\s+VARCHAR\\(80\\)[^<]*</td></tr><tr><td>CREATE TABLE APP\\.ORDERS[^<]*NOTE\\s+VARCHAR\\(20\\)", html);
            }
        }

        /// <summary>
        /// The PDF export prints what the preview shows: an object only in the source comes under its own
        /// heading (not the heading before it), and its compare details give its script.
        /// </summary>
        [Fact]
        public void DdlCompare_PdfReportListsAnObjectUnderItsStatus()
        {
            string project = SaveDdlProject("CREATE TABLE APP.ORDERS (ID INTEGER NOT NULL);\nCREATE TABLE APP.ITEMS (ID INTEGER NOT NULL);", "CREATE TABLE APP.ORDERS (ID INTEGER NOT NULL);");

            using (var activity = new CompareActivityInterface(project))
            {
                activity.LoadProjectAndExecute();
                string report = Temp(".pdf", null);
                activity.GenerateReport(report);
                string pdf = File.ReadAllText(report);

                int heading = pdf.IndexOf("(Objects only in the source)", StringComparison.Ordinal);
                Assert.InRange(heading, 0, pdf.IndexOf("(APP.ITEMS)", StringComparison.Ordinal));
                Assert.Contains("(CREATE TABLE APP.ITEMS \\(", pdf);
            }
        }

        /// <summary>
        /// The report names its sections, labels each connection value and heads its lists' columns, in every export;
        /// the PDF carries a long cell text on to further lines instead of cutting it at the cell's edge.
        /// </summary>
        [Fact]
        public void DdlCompare_ReportHasHeadingsLabelsAndWholeCellTexts()
        {
            string project = SaveDdlProject("CREATE TABLE APP.ORDERS (ID INTEGER, AMOUNT INTEGER);\nCREATE VIEW APP.BIG AS SELECT ID, AMOUNT FROM APP.ORDERS WHERE AMOUNT > 1000;",
                "CREATE TABLE APP.ORDERS (ID INTEGER, AMOUNT INTEGER);\nCREATE VIEW APP.BIG AS SELECT ID, AMOUNT FROM APP.ORDERS WHERE AMOUNT > 500;");

            using (var activity = new CompareActivityInterface(project))
            {
                activity.LoadProjectAndExecute();
                string html = Temp(".html", null), pdf = Temp(".pdf", null);
                activity.GenerateReport(html);
                activity.GenerateReport(pdf);
                string htmlText = File.ReadAllText(html), pdfText = File.ReadAllText(pdf);

                Assert.Matches("<tr><td>1. Connect Information</td></tr><tr><td></td><td>Source</td><td>Target</td></tr>", htmlText);
                Assert.Matches("<tr><td>Database</td><td>[^<]+</td><td>[^<]+</td></tr>", htmlText);
                Assert.Contains("<tr><td>2. Transformation Rules</td></tr><tr><td></td><td>Object type</td><td>Owner</td>", htmlText);
                Assert.Contains("<tr><td>5. Object details</td></tr><tr><td>Different objects</td></tr><tr><td></td><td></td><td>Object / property</td><td>Source</td>", htmlText);
                Assert.Contains("(6. Compare details)", pdfText);
                Assert.Contains("(AMOUNT > 1000)", pdfText);
                Assert.Contains("(AMOUNT > 500)", pdfText);
            }
        }

        /// <summary>
        /// The migration report (made in the migration wizard's mode) names its sections, labels each connection value and
        /// heads its lists' columns, in HTML and PDF; a list without objects (here the target-only one) does not print.
        /// </summary>
        [Fact]
        public void DdlMigration_ReportHasHeadingsLabelsAndColumnHeaders()
        {
            var engine = new ObjectCompareEngine.Engine(SaveDdlProject("CREATE TABLE APP.ORDERS (ID INTEGER, AMOUNT INTEGER); CREATE TABLE APP.ITEMS (ID INTEGER);",
                "CREATE TABLE APP.ORDERS (ID INTEGER, AMOUNT DECIMAL(9,2));"));
            engine.Run();
            var report = new DorleRia.General.UI.Report(engine.RootManager) { ManageMode = ManageModeInd.Migration };
            string html = Temp(".html", null), pdf = Temp(".pdf", null);
            report.SaveReport(html);
            report.SaveReport(pdf);
            string htmlText = File.ReadAllText(html), pdfText = File.ReadAllText(pdf);

            Assert.Matches("<tr><td>1. Connect Information</td></tr><tr><td></td><td>Source</td><td>Target</td></tr>", htmlText);
            Assert.Matches("<tr><td>Database</td><td>[^<]+</td><td>[^<]+</td></tr>", htmlText);
            Assert.Contains("<tr><td>Host</td><td>Host Local</td><td>Host Local</td></tr>", htmlText);
            Assert.Contains("<tr><td>2. Transformation Rules</td></tr><tr><td></td><td>Object type</td><td>Owner</td><td>Source name</td><td>Rule</td><td>Target name</td></tr>", htmlText);
            Assert.Matches("<tr><td>Different objects</td></tr><tr><td></td><td>Object type</td><td>Object name</td></tr><tr><td></td><td>[^<]+</td><td>APP\\.ORDERS</td></tr>", htmlText);
            Assert.Matches("<tr><td>Objects only in the source</td></tr><tr><td></td><td>Object type</td><td>Object name</td></tr><tr><td></td><td>[^<]+</td><td>APP\\.ITEMS</td></tr>", htmlText);
            Assert.DoesNotContain("Objects only in the target", htmlText);
            Assert.Contains("(3. Object details)", pdfText);
            Assert.Contains("(Host)", pdfText);
            Assert.Contains("(Target name)", pdfText);
        }
    }
}
