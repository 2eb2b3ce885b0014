/*
 * Tests SyncpointGenerator.RewriteScript, which inserts a numbered #SYNC marker after each
 * statement of a script split on the given delimiter, counting in steps of 10. Positions are
 * checked by index, so whitespace the rewrite adds does not matter.
 */
using System;
using Quest.QP5;
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    public class SyncpointTests
    {
        [Fact]
        public void RewriteScript_PutsANumberedSyncpointAfterEachStatement()
        {
            string script = "CREATE TABLE A (X INT);\nDROP TABLE B;\n";

            string result = SyncpointGenerator.RewriteScript(script, Language.DB2, ";");

            // Two statements give exactly #SYNC 10 and #SYNC 20; the missing 30 shows that the
            // trailing newline after the last delimiter is not counted as a statement.
            int first = result.IndexOf("#SYNC 10;", StringComparison.Ordinal);
            int second = result.IndexOf("#SYNC 20;", StringComparison.Ordinal);
            Assert.True(first > result.IndexOf("CREATE TABLE A", StringComparison.Ordinal), result);
            Assert.True(first < result.IndexOf("DROP TABLE B", StringComparison.Ordinal), result);
            Assert.True(second > result.IndexOf("DROP TABLE B", StringComparison.Ordinal), result);
            Assert.DoesNotContain("#SYNC 30", result);
        }

        [Fact]
        public void RewriteScript_LeavesAnEmptyScriptAlone()
        {
            // An empty script comes back empty, with no marker added.
            Assert.Equal("", SyncpointGenerator.RewriteScript("", Language.DB2, ";"));
        }
    }
}
