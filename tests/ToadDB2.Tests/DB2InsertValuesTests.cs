/*
 * Checks the value list written for one grid row when exporting rows as INSERT statements,
 * including quoting a CLOB value.
 */
using System.Text;
using IBM.Data.DB2Types;
using Quest.FastData;
using Quest.Toad.DB2;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Export as INSERT statements: the value list written for a grid row.</summary>
    public class DB2InsertValuesTests
    {
        [Fact]
        public void ClobWithAQuote_IsWrittenAsOneLiteral()
        {
            // The connection is never opened; only value formatting is exercised.
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            FastTable ft = new FastTable();
            ft.Columns.Add("ID");
            ft.Columns.Add("NOTE");
            FastRow row = ft.AddRow(1, new DB2Clob("it's done"));
            StringBuilder values = new StringBuilder();

            Assert.True(conn.GenerateInsertValues(row, values, null));
            // Values are joined by commas with no spaces, and the single quote inside the CLOB
            // text is doubled: it's done becomes 'it''s done'.
            Assert.Equal("1,'it''s done'", values.ToString());
        }
    }
}
