using System;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// The migration wizard with a target typed for the source schema: a migrated view selects from the mapped schema's
        /// table; a schema that is not mapped stays as written.
        /// </summary>
        [Fact]
        public void MigrationScript_ViewSelectsFromTheMappedSchema()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE T211.ACCOUNTS (ID INTEGER NOT NULL, BALANCE DECIMAL(12, 2));\n" +
                "CREATE VIEW T211.RICH_ACCOUNTS AS SELECT A.ID FROM T211.ACCOUNTS A, OTHER.CODES C WHERE A.BALANCE > 1000;",
                "CREATE TABLE T211.SAME_CODES (CODE INTEGER);");
            // As the mapping page hands the schema's row to the engine (ApplyMapping).
            rm.Mapper.Add(NodeId.Create("T211", SQLObject.Schema), NodeId.Create("T211M", SQLObject.Schema), null, MappingItemTypeInd.Rule);
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();

            Assert.Contains("CREATE VIEW T211M.RICH_ACCOUNTS\nAS\nSELECT A.ID FROM T211M.ACCOUNTS A, OTHER.CODES C", rm.ScriptGenerate2(true).Text.Replace("\r\n", "\n"));
        }

        /// <summary>With the source's schema mapped to the target's, a view and a trigger equal after the mapping compare equal.</summary>
        [Fact]
        public void Compare_MappedSchema_EqualViewAndTriggerAreIdentical()
        {
            const string ddl = "CREATE TABLE T221.ACCOUNTS (ID INTEGER NOT NULL, OWNER_NAME VARCHAR(40), CODE CHAR(4), BALANCE INTEGER);\n" +
                "CREATE TABLE T221.SAME_CODES (CODE CHAR(4) NOT NULL, LABEL VARCHAR(30));\n" +
                "CREATE VIEW T221.RICH_ACCOUNTS AS SELECT A.ID, A.OWNER_NAME, C.LABEL FROM T221.ACCOUNTS A, OTHER.CODES C WHERE A.CODE = C.CODE AND A.BALANCE > 1000;\n" +
                "CREATE TRIGGER T221.ACC_AUDIT AFTER INSERT ON T221.ACCOUNTS REFERENCING NEW AS N FOR EACH ROW INSERT INTO T221.SAME_CODES (CODE, LABEL) VALUES (N.CODE, 'added');";
            var rm = DdlCompareTests.Load(ddl, ddl.Replace("T221.", "T221M."));
            rm.Mapper.Add(NodeId.Create("T221", SQLObject.Schema), NodeId.Create("T221M", SQLObject.Schema), null, MappingItemTypeInd.Rule);
            rm.LoadModel(null, true);
            rm.GetRootPair().Fill();

            var pairs = rm.GetFullPairList().Where(p => p.ItemType == SQLObject.View || p.ItemType == SQLObject.Trigger);
            Assert.Equal(new[] { CompareStatus.Identical, CompareStatus.Identical }, pairs.Select(p => p.GetCompareStatus()).ToArray());
        }
    }
}
