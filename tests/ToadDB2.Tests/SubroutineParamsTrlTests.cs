/*
 * Feeds a canned two-row parameter table to the parameters node of an LUW 11.5 method and checks
 * the parameter nodes made from it. Only the parameters query gets rows, so the names, types,
 * lengths and scales come from that table alone.
 */
using System.Data;
using System.Linq;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The parameters node of a routine: one node per parameter, read from the catalog.</summary>
    public class SubroutineParamsTrlTests
    {
        [Fact]
        public void LuwMethodParameters_AreListedWithTheirTypes()
        {
            DB2AnsweringConnection.Start();
            // The method parameters query has no SOURCENAME column (it reads no distinct-type source).
            var table = new DataTable();
            // Columns added without a type hold strings, so ORDINAL and CODEPAGE arrive as text;
            // LENGTH and SCALE get numeric types below.
            foreach (string c in new[] { "PARMNAME", "ROWTYPE", "ORDINAL", "TYPESCHEMA", "TYPENAME", "LOCATOR", "CODEPAGE", "REMARKS" })
                table.Columns.Add(c);
            table.Columns.Add("LENGTH", typeof(int));
            table.Columns.Add("SCALE", typeof(short));
            table.Rows.Add("AMOUNT", "P", "1", "SYSIBM", "DECIMAL", "N", "0", null, 9, (short)2);
            table.Rows.Add("NOTE", "P", "2", "SYSIBM", "VARCHAR", "N", "1208", null, 40, (short)0);
            // Only a command whose text contains "Ordinal - 1" gets the two rows, and every other
            // query gets an empty table.
            var conn = DB2AnsweringConnection.Connect("DB2", "11.5.0", query => query.CommandText.Contains("Ordinal - 1") ? table : new DataTable());
            ITrl method = TrlScheme.CreateTrl(conn.TypeTrlPath + "METHOD/APP/ADD_AMOUNT", conn);

            var parameters = DesktopStart.Nodes.Children(DesktopStart.Nodes.Children(method).Single(t => t.Location.EndsWith("/PARAMS")))
                .Cast<SubroutineParameterTrl>();

            // The expected order follows the rows. NOTE keeps length 40 and scale 0 from its row,
            // giving NOTE VARCHAR(40, 0).
            Assert.Equal(new[] { "AMOUNT DECIMAL(9, 2)", "NOTE VARCHAR(40, 0)" }, parameters.Select(p => p.Name + " " + p.DTName + "(" + p.Length + ", " + p.Scale + ")"));
        }
    }
}
