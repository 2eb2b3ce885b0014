using System;
using System.IO;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class DataMovementTests
    {
        /// <summary>
        /// A table the sync must drop and create again (a column narrowed), with the wizard's "use data preservation"
        /// and "always generate data manipulation commands/utilities" options on: its rows are exported from the
        /// target's table before the drop and imported into the new table, by the columns both tables have.
        /// </summary>
        [Fact]
        public void SyncScript_RecreatedTableExportsAndImportsItsData()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50) NOT NULL, CITY VARCHAR(30));",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(80) NOT NULL);", r =>
                {
                    r.PLSettings.SetOption(PlOptionIdx.UseDataPreservation, true);
                    r.PLSettings.SetOption(PlOptionIdx.AlwaysGenerateDmlCommands, true);
                });
            string script = rm.ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            Match export = Regex.Match(script, @"EXPORT TO '(%DATA_PATH%\\APP_CUSTOMER_\d+\.ixf)'\n\tOF IXF\n\tSELECT ID, NAME FROM ""APP"".""CUSTOMER""");
            Assert.True(export.Success, script);
            string import = "IMPORT FROM '" + export.Groups[1].Value + "'\n\tOF IXF\n\tMETHOD N \n\t(ID,\n\tNAME)\n\tCOMMITCOUNT 0\n  INSERT INTO APP.CUSTOMER\n\t(ID,\n\tNAME)";
            Assert.Contains(import, script);
            Assert.True(export.Index < script.IndexOf("DROP TABLE APP.CUSTOMER", StringComparison.Ordinal));
            Assert.True(script.IndexOf("CREATE TABLE APP.CUSTOMER", StringComparison.Ordinal) < script.IndexOf(import, StringComparison.Ordinal));
        }
    }
}
