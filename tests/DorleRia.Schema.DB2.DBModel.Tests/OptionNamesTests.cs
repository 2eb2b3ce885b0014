using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class OptionNamesTests
    {
        /// <summary>
        /// The migration review's "replace existing data" (set under the review's name): the recreated table's
        /// preserved rows are imported with REPLACE INTO instead of INSERT INTO.
        /// </summary>
        [Fact]
        public void ReplaceExistingData_ImportReplacesRows()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50) NOT NULL, CITY VARCHAR(30));",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(80) NOT NULL);", r =>
                {
                    r.PLSettings.SetOption(PlOptionIdx.UseDataPreservation, true);
                    r.PLSettings.SetOption(PlOptionIdx.AlwaysGenerateDmlCommands, true);
                    r.PLSettings.SetOption(PlOptionIdx.IsEmtyTableTarget, true);
                });
            string script = rm.ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            Assert.Contains("COMMITCOUNT 0\n  REPLACE INTO APP.CUSTOMER", script);
        }
    }
}
