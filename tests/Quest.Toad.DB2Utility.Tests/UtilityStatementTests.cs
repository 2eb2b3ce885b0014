/*
 * Tests the LUW RUNSTATS text UtilGenerator writes for one selected table, with and without a
 * statistics profile stored on the table. Generate wraps the table in an unselected tablespace
 * inside a mocked objects container, runs the generator with z/OS off and normalises line endings
 * to \n, so the expected strings do not depend on the platform.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using Moq;
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    /// <summary>LUW RUNSTATS statements the utility generator writes for a table chosen in the editor.</summary>
    public class UtilityStatementTests
    {
        /// <summary>
        /// Statistics_Profile holds a saved RUNSTATS statement; null means the table has none.
        /// </summary>
        private static ITableParms Parms(string schema, string name, string profile)
        {
            var p = new Mock<ITableParms>();
            p.SetupGet(x => x.SchemaName).Returns(schema);
            p.SetupGet(x => x.Name).Returns(name);
            p.SetupGet(x => x.Statistics_Profile).Returns(profile);
            return p.Object;
        }

        private static string Generate(ITableParms oldTable, ITableParms newTable)
        {
            var table = new Mock<ITableState>();
            table.SetupGet(x => x.ToBeProcessed).Returns(true);
            table.SetupGet(x => x.Old).Returns(oldTable);
            table.SetupGet(x => x.New).Returns(newTable);
            table.SetupGet(x => x.Columns).Returns(new List<IColumnState>());
            var space = new Mock<ITablespaceState>();
            space.SetupGet(x => x.ToBeProcessed).Returns(false);
            space.SetupGet(x => x.Tables).Returns(new List<ITableState> { table.Object });
            var objects = new Mock<IObjectsContainer>();
            objects.Setup(x => x.GetSpaceList()).Returns(new List<ITablespaceState> { space.Object });
            objects.Setup(x => x.GetIndexList()).Returns(new List<IIndexState>());
            var parms = new Mock<IDB2UtilityParams>();
            parms.SetupGet(x => x.Utility).Returns(UtilityInd.RunStats);
            parms.SetupGet(x => x.ZOS).Returns(false);
            parms.SetupGet(x => x.Objects).Returns(objects.Object);
            parms.SetupGet(x => x.StatementDelimiter).Returns(";");
            parms.SetupGet(x => x.Quotation).Returns(QuotingTypeInd.DoubleQuote);

            // The generator is disposable, so the using block disposes it after its single call.
            using (var generator = new UtilGenerator(null))
                return generator.UtilGenStmt(parms.Object).Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void Runstats_ReappliesTheStoredProfile()
        {
            string profile = "RUNSTATS ON TABLE \"APP\".\"ORDERS\" WITH DISTRIBUTION";

            // The profile is read from the old table; the new side carries none.
            string sql = Generate(Parms("APP", "ORDERS", profile), Parms("APP", "ORDERS", null));

            // The default statement with AND INDEXES ALL and ALLOW READ ACCESS comes first, then
            // the stored profile repeated with SET PROFILE ONLY, which stores the profile again
            // without collecting statistics.
            Assert.Equal("RUNSTATS ON TABLE \"APP\".\"ORDERS\"\n  AND INDEXES ALL\n  ALLOW READ ACCESS;\n" + profile + "\n  SET PROFILE ONLY;", sql);
        }

        [Fact]
        public void Runstats_RenamedTable_RewritesTheProfileAndWarns()
        {
            // Only the name changes, from ORDERS to ORDERS2, while the stored profile text still
            // names ORDERS.
            string sql = Generate(Parms("APP", "ORDERS", "RUNSTATS ON TABLE \"APP\".\"ORDERS\" WITH DISTRIBUTION"), Parms("APP", "ORDERS2", null));

            Assert.Contains("WARNING: you might need to alter the following RUNSTATS statement as the table name has changed", sql);
            // The table name inside the profile is rewritten to ORDERS2, and the warning precedes
            // it because the rest of the stored text is copied as it was.
            Assert.Contains("RUNSTATS ON TABLE \"APP\".\"ORDERS2\" WITH DISTRIBUTION\n  SET PROFILE ONLY;", sql);
        }

        [Fact]
        public void Runstats_WithoutProfile_UsesTheOptions()
        {
            // A null old table means there is no stored profile, so only the statement built from
            // the options is written, ending with the delimiter.
            string sql = Generate(null, Parms("APP", "ORDERS", null));

            Assert.StartsWith("RUNSTATS ON TABLE \"APP\".\"ORDERS\"", sql);
            Assert.EndsWith(";", sql);
        }
    }
}
