using System.Data;
using System.Linq;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>A histogram template opened from its path (not from the template list).</summary>
    public class HistogramTrlMendTests
    {
        [Fact]
        public void TemplateOpenedFromItsPath_ListsTheServiceClassesThatUseIt()
        {
            DB2AnsweringConnection.Start();
            // The catalog: template T1 (ID 7) is used by service class SC1; the usage query finds
            // rows only for a parameter that names the template by its ID or name.
            var conn = DB2AnsweringConnection.Connect("DB2", "9.7.0", query =>
                query.CommandText.Contains("HISTOGRAMTEMPLATEUSE")
                && query.Parameters.Cast<IDataParameter>().Any(p => "7".Equals(p.Value) || "T1".Equals(p.Value))
                    ? DB2AnsweringConnection.Rows(new[] { "HISTOGRAMTYPE", "SERVICECLASSNAME", "PARENTSERVICECLASSNAME", "WORKACTIONNAME", "WORKACTIONSETNAME", "WORKLOADNAME" },
                        new object[] { "R", "SC1", "SYSDEFAULTUSERCLASS", null, null, null })
                    : new DataTable());
            ITrl template = TrlScheme.CreateTrl(conn.TypeTrlPath + "HISTOGRAM/QUEST_SCHEMA_PLACE_HOLDER/T1", conn);

            var serviceClasses = (BaseSqlTrl)DesktopStart.Nodes.Children(template).First(c => c.Name == "Service Classes");
            serviceClasses.ReadData();

            Assert.Equal("SC1", serviceClasses.FastTable.Rows.Single()["SERVICECLASSNAME"]);
        }
    }
}
