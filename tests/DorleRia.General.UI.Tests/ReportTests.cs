using System;
using System.IO;
using System.Linq;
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
            Assert.Contains(",Table,1,0,1,0,2", text);
            Assert.Contains(",Primary Key,0,1,0,0,1", text);
        }

        /// <summary>
        /// The compare report names the object types of its summary, its lists and its rules list in words (Table, View,
        /// Schema), whichever of a type's names the runtime gives it.
        /// </summary>
        [Fact]
        public void SavedReport_TypesReadAsWords()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE VIEW APP.V_CUSTOMER AS SELECT ID FROM APP.CUSTOMER;\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE VIEW APP.V_CUSTOMER AS SELECT ID FROM APP.CUSTOMER;");
            NodeId schema = rm.SyncIdList.Cast<NodeId>().First().Parent;
            rm.Mapper.Add(schema, schema);
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".html");

            var report = new CNSPrintReportSM();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
            report.CreateDocument();
            report.PrintingSystem.ExportToHtml(file);

            string html = File.ReadAllText(file);
            Assert.Contains("<tr><td></td><td>Schema</td><td>Any of</td><td>APP</td>", html);
            Assert.Contains("<tr><td></td><td>Table</td><td>0</td><td>1</td><td>1</td><td>0</td><td>2</td></tr>", html);
            Assert.Contains("<tr><td></td><td>View</td><td>0</td><td>1</td><td>0</td><td>0</td><td>1</td></tr>", html);
            Assert.Contains("<tr><td></td><td>Table</td><td>APP.ORDERS</td></tr>", html);
        }

        /// <summary>
        /// The compare report without compare details prints neither that section nor a list without objects (here the
        /// target-only one), and no blank rows (under the summary's header, after the equal objects).
        /// </summary>
        [Fact]
        public void SavedReport_UntickedAndEmptySectionsDoNotPrint()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);");
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".html");

            // As Report.SaveReport fills and exports it (that takes its version from the entry program).
            var report = new CNSPrintReportSM();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, AddCompareDetails = false, IgnoreEqualObjects = true, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
            report.CreateDocument();
            report.PrintingSystem.ExportToHtml(file);

            string html = File.ReadAllText(file);
            Assert.Contains("<tr><td>Objects only in the source</td></tr>", html);
            Assert.DoesNotContain("6. Compare details", html);
            Assert.DoesNotContain("Objects only in the target", html);
            Assert.DoesNotMatch("<tr>(<td></td>)+</tr>", html);
        }

        /// <summary>
        /// The compare report lists the wizard's options in words (its defaults and what its entry sets, such as quoting),
        /// and not the objects the wizard keeps in its settings for its project.
        /// </summary>
        [Fact]
        public void SavedReport_OptionsReadAsWords()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);", "CREATE TABLE APP.CUSTOMER (ID INTEGER);");
            new CNS2OptionsMigration().LoadDefaults(rm.PLSettings);
            // As the compare entry and the wizard's project defaults set them.
            rm.PLSettings.SetOption(PlOptionIdx.QuoteIdentifier, QuotingTypeInd.Never);
            rm.PLSettings.SetOption(PlOptionIdx.Migration_MigratedIDCollection, rm.SyncIdList.Cast<NodeId>().ToList());
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".html");

            var report = new CNSPrintReportSM();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, Version = "1.0", ReportItems = Report.PrepareReportItems(rm) });
            report.CreateDocument();
            report.PrintingSystem.ExportToHtml(file);

            string html = File.ReadAllText(file);
            Assert.Contains("<td>Ignore table OBID</td>", html);
            Assert.Contains("<td>Ignore ROW MOVEMENT</td>", html);
            Assert.Contains("<td>Include tablespaces missing in the target</td>", html);
            Assert.Contains("<td>Quote identifiers - Never</td>", html);
            Assert.DoesNotContain("Migration_MigratedIDCollection", html);
        }

        /// <summary>
        /// The migration report, made in the migration wizard's mode (as the wizard gives it to the engine and the report),
        /// lists the objects selected for migration under their headings in "3. Object details"; one left out stays out.
        /// </summary>
        [Fact]
        public void MigrationReport_ListsTheSelectedObjectsUnderTheirHeadings()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40));\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);\nCREATE TABLE APP.ITEM (ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20));", r => r.ManageMode = ManageModeInd.Full);
            // As the review page's Migrate box unticked.
            rm.FilterComponent.GetIDsListPreview().Single(i => i.Name == "ITEM").MigrateStructure = false;
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".html");

            // As Report.SaveReport fills and exports it in the wizard's mode (that takes its version from the entry program).
            var report = new CNSPrintReportSM2();
            report.FillReport(new CNSPrintEventArgs { RootManager = rm, Version = "1.0", ReportItems = Report.PrepareReportItems(rm, true) });
            report.CreateDocument();
            report.PrintingSystem.ExportToHtml(file);

            string html = File.ReadAllText(file);
            Assert.Contains("<tr><td>Different objects</td></tr><tr><td></td><td>Object type</td><td>Object name</td></tr><tr><td></td><td>Table</td><td>APP.CUSTOMER</td></tr>", html);
            Assert.Contains("<tr><td>Objects only in the source</td></tr><tr><td></td><td>Object type</td><td>Object name</td></tr><tr><td></td><td>Table</td><td>APP.ORDERS</td></tr>", html);
            Assert.DoesNotContain("APP.ITEM", html);
        }

        /// <summary>
        /// The migration report in the wizard's mode, with missing differences shown, is still made when the target has an
        /// object the source lacks; the source's objects are listed under their migrated names.
        /// </summary>
        [Fact]
        public void MigrationReportWithMissingDifferences_TargetOnlyObjectDoesNotStopIt()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE TABLE APP.OLD_ITEM (ID INTEGER NOT NULL);", r =>
                {
                    r.PLSettings.SetOption(PlOptionIdx.AllowDropTarget, true);
                    r.PLSettings.SetOption(PlOptionIdx.Gen_ShowMissingDifferences, true);
                });

            var items = Report.PrepareReportItems(rm, true);

            Assert.Equal(2, items.Count);
            Assert.Contains(items, i => i.SourceName == "CUSTOMER" && i.TargetName == "CUSTOMER");
        }
    }
}
