/*
 * Checks the CREATE SERVICE CLASS text that a service class's script node builds from one catalog
 * row.
 */
using System.Data;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The script of a service class.</summary>
    public class ServiceClassTrlMendTests
    {
        [Fact]
        public void Script_CreatesTheServiceClassUnderItsParent()
        {
            DB2AnsweringConnection.Start();
            // The script query's row for SC1 under P1, a disabled class with no histogram template.
            var conn = DB2AnsweringConnection.Connect("DB2", "9.7.0", query => DB2AnsweringConnection.Rows(
                new[] { "SERVICECLASSNAME", "PARENTSERVICECLASSNAME", "ENABLED", "AGENTPRIOR_STR", "PREFETCHPRIORITY", "OUTBOUNDCORRELATOR",
                    "COLLECTAGGACTDATA", "COLLECTAGGREQDATA", "COLLECTACTDATA", "COLLECTACTPARTITION", "CREATE_TIME", "ALTER_TIME",
                    "TEMPLATENAME", "HISTOGRAMTYPE", "REMARKS", "TEXT" },
                new object[] { "SC1", "P1", "N", "DEFAULT", "D", null, "N", "N", "N", "C", null, null, null, null, null, "" }));
            // The location carries SERVICECLASS, QUEST_SCHEMA_PLACE_HOLDER, the class SC1 and its
            // parent P1.
            var serviceClass = (ServiceClassTrl)TrlScheme.CreateTrl(conn.TypeTrlPath + "SERVICECLASS/QUEST_SCHEMA_PLACE_HOLDER/SC1/P1", conn);

            // The script node lives at the class location plus /SCRIPT and is a BaseSqlTrl, so
            // ReadData fills its FastTable.
            var script = (BaseSqlTrl)serviceClass.CreateScriptTrl(serviceClass.Location + "/SCRIPT", conn, serviceClass.Description);
            script.ReadData();

            // ENABLED set to N gives DISABLE, and the parent gives UNDER "P1". The statement ends
            // with the configured statement terminator, not a fixed character.
            Assert.Equal("CREATE SERVICE CLASS \"SC1\" UNDER \"P1\" DISABLE" + DB2Settings.Instance.StatementTerminator, script.FastTable.Rows[0]["TEXT"]);
        }
    }
}
