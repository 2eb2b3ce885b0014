/*
 * These tests check the DB2 model's dataset templates, column sync warnings, package bind scripts
 * and z/OS table alters. Each test loads a small compare of DDL text through DdlCompareTests.Load
 * to get a root manager. It then builds nodes and pairs on its servers with NodeActivator and
 * checks the generated text or messages. Reflection reaches the template type by name and calls a
 * non-public formatting method.
 */
using System;
using System.Linq;
using System.Reflection;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    /// <summary>Utility templates, column warnings, package binds and z/OS table alters of the DB2 model.</summary>
    public class SyncOptionsMendTests
    {
        /// <summary>A disk template with percentage space options gives its number of secondary extents as NBRSECND.</summary>
        [Fact]
        public void DiskTemplate_NbrSecndIsTheNumberOfSecondaryExtents()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            // The template type is fetched by its full name from CNS2Database's assembly, so the
            // options below are set by property name.
            var type = typeof(CNS2Database).Assembly.GetType("DorleRia.Schema.DB2.DBModel.CNS2DatasetsTemplates");
            var template = NodeActivator.CreateNode(type, "UNLD", rm.ServerFirst);
            // Each "Name=Value" entry is split at '=': "NBRSECONDARY=7" sets property NBRSECONDARY
            // to the string "7".
            foreach (var option in new[] { "DatasetTemplateName=UNLD", "UNITTYPE=D", "PQTY=0", "PCTPRIMARY=0", "PCTSECONDARY=0", "MAXPRIMARY=50", "NBRSECONDARY=7" })
                type.GetProperty(option.Split('=')[0]).SetValue(template, option.Split('=')[1]);
            ((CNS2Database)rm.ServerFirst).DatasetsTemplates.Add(template);

            // FormatSpace is given only the template name, so the template must be added to the
            // first server's DatasetsTemplates before this call.
            var space = (string)typeof(LightTemplate).GetMethod("FormatSpace", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new LightTemplate(rm), new object[] { "UNLD" });

            Assert.Contains("MAXPRIME 50", space);
            Assert.Contains("NBRSECND 7", space);
        }

        /// <summary>A nullable column made NOT NULL without a default warns of it; with a default it does not.</summary>
        [Fact]
        public void NullableToNotNullWithoutDefault_Warns()
        {
            // The source keeps NAME nullable. Single requires exactly one table pair and one NAME
            // column pair, and the warning is looked for among that column's sync messages.
            Func<string, bool> warns = target =>
                DdlCompareTests.Load("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));", target)
                    .GetFullPairList().OfType<CNS2PairTable>().Single().Columns.Cast<CNS2PairColumn>().Single(p => p.FullID.Name == "NAME")
                    .GetSyncMessages(true).OfType<CNS2SyncMessage>().Any(m => m.MsgID == DB2SyncMsgId.NonNullColumnWithoutDefault);

            Assert.True(warns("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);"));
            Assert.False(warns("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL DEFAULT 'X');"));
        }

        /// <summary>A LUW package bound with the EUR date-time format keeps it in its bind; the default format adds no clause.</summary>
        [Fact]
        public void PackageBind_WritesEurDatetimeAndSkipsDefault()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            Func<CNS2Package_UDB.PkgDatetimeFormat, string> bind = format =>
            {
                var package = (CNS2Package_UDB)NodeActivator.CreateNode(typeof(CNS2Package_UDB), "PKG1", rm.ServerFirst);
                package.Datetime = format;
                string first, second;
                // The pair has the package only on its first side, with null for the second, so
                // creation scripts are produced; only the first output is checked.
                NodeActivator.CreatePair(typeof(CNS2PairPackage), package, null, (ICNSPair)rm.GetRootPair()).GetCreationScripts(out first, out second);
                return first;
            };

            // EUR must appear as its own line, indented by two spaces and ended by CRLF.
            Assert.Contains("  DATETIME EUR\r\n", bind(CNS2Package_UDB.PkgDatetimeFormat.EUR));
            Assert.DoesNotContain("DATETIME", bind(CNS2Package_UDB.PkgDatetimeFormat.DEF));
        }

        /// <summary>A z/OS table with a validation procedure whose auditing changed gets an AUDIT alter.</summary>
        [Fact]
        public void ZosTableWithValidProc_AuditChangeIsAltered()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            Func<ICNSNode, CNS2Table_ZOS.AuditingInd, CNS2Table_ZOS> table = (db, auditing) =>
            {
                // Each side's table is created under the APP schema of that side's database, with
                // the schema created if absent.
                var node = (CNS2Table_ZOS)NodeActivator.CreateNode(typeof(CNS2Table_ZOS), "T1", ((CNS2Database)db).GetOrCreateSchema("APP"));
                node.ValidProc = "VALID1";
                node.Auditing = auditing;
                return node;
            };
            // The first side audits ALL and the second NONE, with both having ValidProc set, so
            // the alter must carry the first side's AUDIT ALL.
            var pair = NodeActivator.CreatePair(typeof(CNS2PairTable_ZOS), table(rm.ServerFirst, CNS2Table_ZOS.AuditingInd.ALL),
                table(rm.ServerSecond, CNS2Table_ZOS.AuditingInd.NONE), (ICNSPair)rm.GetRootPair());

            Assert.Contains("AUDIT ALL", pair.ScriptAlter(new ScriptBuilder(false)));
        }
    }
}
