using System;
using DorleRia.Schema.Common.PlInterfaces;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class SyncScriptOptionsTests
    {
        private const string Source = "CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));";
        private const string Target = "CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));\nCREATE TABLE APP.OLD_LOG (ID INTEGER);";

        /// <summary>The migration review's "allow drop of target objects": a table only in the target is dropped.</summary>
        [Fact]
        public void AllowDropTarget_DropsTableOnlyInTarget()
        {
            var rm = DdlCompareTests.Load(Source, Target, r => r.PLSettings.SetOption(PlOptionIdx.AllowDropTarget, true));

            Assert.Contains("DROP TABLE APP.OLD_LOG;", rm.ScriptGenerate(true, null).Text);
            Assert.DoesNotContain("OLD_LOG", DdlCompareTests.Load(Source, Target).ScriptGenerate(true, null).Text);
        }

        /// <summary>Each statement of the sync script ends with the statement delimiter (";" unless set).</summary>
        [Fact]
        public void SyncScript_EndsStatementsWithDelimiter()
        {
            string script = DdlCompareTests.Load(Source, Target).ScriptGenerate(true, null).Text.Replace("\r\n", "\n");

            Assert.Contains("ALTER COLUMN NAME SET DATA TYPE VARCHAR(40);\n", script);
        }
    }
}
