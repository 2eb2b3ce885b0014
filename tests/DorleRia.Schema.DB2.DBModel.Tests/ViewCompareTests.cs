using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class ViewCompareTests
    {
        /// <summary>A view whose query changed between two DDL scripts is dropped and created again with the source's query.</summary>
        [Fact]
        public void SyncScript_ChangedViewIsCreatedAgain()
        {
            const string table = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50));\n";
            var rm = DdlCompareTests.Load(table + "CREATE VIEW APP.NAMES AS SELECT ID, NAME FROM APP.CUSTOMER;", table + "CREATE VIEW APP.NAMES AS SELECT ID FROM APP.CUSTOMER;");
            string script = rm.ScriptGenerate(true, null).Text;

            Assert.Contains("DROP VIEW APP.NAMES", script);
            Assert.Contains("SELECT ID, NAME FROM APP.CUSTOMER", script);
        }
    }
}
