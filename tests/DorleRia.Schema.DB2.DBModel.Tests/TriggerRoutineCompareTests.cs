/*
 * Compares two DDL scripts that share their tables and differ in one trigger, and checks the sync
 * script generated from them. In the first test only the trigger body differs; in the second the
 * trigger exists only in the first script.
 */
using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class TriggerRoutineCompareTests
    {
        /// <summary>A trigger whose body changed between two DDL scripts is dropped and created again with the source's body.</summary>
        [Fact]
        public void SyncScript_ChangedTriggerIsCreatedAgain()
        {
            const string tables = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50));\nCREATE TABLE APP.AUDIT (ID INTEGER);\n";
            const string trigger = "CREATE TRIGGER APP.CUST_INS AFTER INSERT ON APP.CUSTOMER REFERENCING NEW AS N FOR EACH ROW ";
            // The first script's body adds one to the id, which lets the assertion tell which
            // side's body was written.
            var rm = DdlCompareTests.Load(tables + trigger + "INSERT INTO APP.AUDIT VALUES (N.ID + 1);", tables + trigger + "INSERT INTO APP.AUDIT VALUES (N.ID);");
            string script = rm.ScriptGenerate(true, null).Text;

            Assert.Contains("DROP TRIGGER APP.CUST_INS", script);
            Assert.Contains("INSERT INTO APP.AUDIT VALUES (N.ID + 1)", script);
            // Checks that the trigger event is written only once in the recreated header.
            Assert.DoesNotContain("INSERT OR INSERT", script);
        }

        /// <summary>A trigger written without a SECURED clause is created not secured.</summary>
        [Fact]
        public void SyncScript_TriggerWithoutSecuredClauseIsNotSecured()
        {
            const string tables = "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50));\nCREATE TABLE APP.AUDIT (ID INTEGER);\n";
            var rm = DdlCompareTests.Load(tables + "CREATE TRIGGER APP.CUST_INS AFTER INSERT ON APP.CUSTOMER REFERENCING NEW AS N FOR EACH ROW INSERT INTO APP.AUDIT VALUES (N.ID);", tables);
            string script = rm.ScriptGenerate(true, null).Text;

            Assert.Contains("CREATE TRIGGER APP.CUST_INS", script);
            // The check covers the whole script, so SECURED may not appear anywhere, not just in
            // the trigger.
            Assert.DoesNotContain("SECURED", script);
        }
    }
}
