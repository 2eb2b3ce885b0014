/*
 * Generates z/OS TEMPLATE statements from a canned template repository on a simulated connection.
 * A count query reports the LIMIT columns present, and every other query returns one disk template
 * row. A LIMIT target given in lower case must appear upper case both in the LIMIT clause and as
 * the name of the TEMPLATE statement it switches to.
 */
using System;
using System.Data;
using Quest.Toad.DB2.Utilities.Templates;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The z/OS utility TEMPLATE statements built from the dataset template repository.</summary>
    public class UtilTemplateGenZOSMendTests
    {
        /// <summary>A disk template that switches to the template LIMITNEW above 100 cylinders.</summary>
        private static DataTable Template()
        {
            var table = new DataTable();
            foreach (string c in "DSNMASK UNITTYPE DISPSTATUS DISPNORMAL DISPABNORMAL DEVICETYPE MODELDCB".Split(' ')) table.Columns.Add(c);
            table.Columns.Add("BUFNO", typeof(short));
            table.Columns.Add("VOLCOUNT", typeof(short));
            foreach (string c in "DATACLAS MGMTCLAS STORCLAS DSVOLSER".Split(' ')) table.Columns.Add(c);
            table.Columns.Add("GDGLIMIT", typeof(short));
            table.Columns.Add("EXPDL");
            table.Columns.Add("RETPD");
            table.Columns.Add("PQTY", typeof(int));
            table.Columns.Add("SQTY", typeof(int));
            table.Columns.Add("SPACEUNIT");
            table.Columns.Add("PCTPRIMARY", typeof(short));
            table.Columns.Add("PCTSECONDARY", typeof(short));
            table.Columns.Add("MAXPRIMARY", typeof(int));
            table.Columns.Add("NBRSECONDARY", typeof(short));
            foreach (string c in "UNITCOUNT STACK JES3DD TRTCH".Split(' ')) table.Columns.Add(c);
            table.Columns.Add("LIMITMAX", typeof(int));
            table.Columns.Add("LIMITUNIT");
            table.Columns.Add("LIMITNEW");
            // The values follow the column order above. They include PQTY 10 and SQTY 5 in CYL
            // units, and end with LIMITMAX 100, unit CYL and LIMITNEW as the template to switch
            // to.
            table.Rows.Add("&USERID..&DB..&TS..COPY", "D", "", "", "", "SYSDA", "", (short)0, (short)0, "", "", "", "", (short)0, "", "0",
                10, 5, "CYL", (short)0, (short)0, 0, (short)0, "", "N", "", "", 100, "CYL", "LIMITNEW");
            return table;
        }

        [Fact]
        public void LimitDDNameInLowerCase_NamesTheSameTemplateItSwitchesTo()
        {
            DB2AnsweringConnection.Start();
            // The repository has the three LIMIT columns.
            var limitColumns = new DataTable();
            limitColumns.Columns.Add("COUNT", typeof(int));
            limitColumns.Rows.Add(3);
            // Only a command containing COUNT(*) gets the count of 3. Every other query, including
            // the template lookups, gets a freshly built Template() table.
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => query.CommandText.Contains("COUNT(*)") ? limitColumns : Template());
            var generator = new UtilTemplateGenZOS(conn);

            // DDNameLimit is given in lower case and names a template other than COPYT. The second
            // argument is null.
            string script = generator.GenerateDSStatement(new[] { new UtilDSTemplateZOS { Name = "COPYT", DDName = "SYSCOPY", LimitSupported = true, DDNameLimit = "copybig" } }, null);

            // LIMITMAX 100 and LIMITUNIT CYL from the row, with the target upper-cased, give LIMIT
            // (100 CYL, COPYBIG).
            Assert.Contains("LIMIT (100 CYL, COPYBIG)", script);
            // The leading newline checks that COPYBIG opens a TEMPLATE statement on its own line,
            // not just text inside another statement.
            Assert.Contains(Environment.NewLine + "TEMPLATE COPYBIG", script);
        }
    }
}
