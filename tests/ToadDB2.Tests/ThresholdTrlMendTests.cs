/*
 * Answers every query on a simulated LUW 9.7 connection with the same single threshold catalog
 * row. It checks that the first TEXT row of the threshold's script node begins with a CREATE
 * THRESHOLD statement naming TH1 in double quotes.
 */
using System.Data;
using Quest.Toad.DB2.Trl.WLMAdmin.Threshold;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The script of a threshold.</summary>
    public class ThresholdTrlMendTests
    {
        [Fact]
        public void Script_NamesTheThreshold()
        {
            DB2AnsweringConnection.Start();
            // The script query's row for threshold TH1.
            var conn = DB2AnsweringConnection.Connect("DB2", "9.7.0", query => DB2AnsweringConnection.Rows(
                new[] { "THRESHOLDNAME", "COLLECTACTDATA", "COLLECTACTPARTITION", "DOMAIN", "ENABLED", "ENFORCEMENT", "EXECUTION", "MAXVALUE",
                    "ORIGIN", "QUEUESIZE", "QUEUING", "REMARKS", "THRESHOLDPREDICATE", "CREATE_TIME", "ALTER_TIME", "DN", "PN", "TEXT" },
                new object[] { "TH1", "N", "C", "DB", "Y", "D", "S", "3600", "U", "-1", "N", null, "ACTIVITYTOTALTIME", null, null, null, null, "" }));
            ITrl threshold = TrlScheme.CreateTrl(conn.TypeTrlPath + "THRESHOLD/QUEST_SCHEMA_PLACE_HOLDER/TH1", conn);

            // The script node is built directly from the threshold's location plus /SCRIPT and its
            // description, not found among the node's children.
            var script = (BaseSqlTrl)ThresholdTrl.CreateScriptTrl(threshold.Location + "/SCRIPT", conn, threshold.Description);
            script.ReadData();

            // The canned row's TEXT is an empty string, so the asserted statement is not just that
            // value echoed back.
            Assert.StartsWith("CREATE THRESHOLD \"TH1\"", (string)script.FastTable.Rows[0]["TEXT"]);
        }
    }
}
