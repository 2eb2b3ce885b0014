using System.Collections.Generic;
using Quest.Toad.SAPHana;
using Quest.Toad.SAPHana.Doe.SAPHana.Trigger;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Xunit;

namespace Quest.Toad.SAPHana.Tests
{
    public class SAPHanaDdlTests
    {
        /// <summary>A HANA session object as the editors get it (never opened: the builders need no server).</summary>
        private static SAPHanaConnection NewConnection()
        {
            Quest.Toad.SAPHana.Loading.SAPHanaSchemeRegistration.Register();
            // The connection checks that the bundled driver assembly is loaded.
            System.Type driver = typeof(Sap.Data.Hana.HanaConnection);
            var med = new SAPHanaConnectMediator { Server = "hana1", PortNum = "30015", UserName = "SYSTEM" };
            var conn = new SAPHanaConnection(new SAPHana.SAPHanaProvider(), med);
            // The server version a connected session reports (read once when the session opens).
            typeof(Quest.Toad.Db.Connection).GetField("_version", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(conn, new Quest.Toad.Db.DatabaseVersion("2.00.040.00"));
            return conn;
        }

        [Fact]
        public void TriggerEditor_ScriptsCreateTriggerWithReferencingAndExcept()
        {
            var data = new TriggerEditData(null);
            data.LoadReferencing(new TriggerTransition(false, "newrow", "oldrow"));
            string referencing = data.TransitionCollection.GetReferencingSql(data.VariableType);
            Assert.Equal("NEW ROW newrow, OLD ROW oldrow", referencing);

            var builder = new SAPHanaSqlBuilder(NewConnection());
            builder.CreateTrigger("SALES", "TRG1", "SALES.ORDERS", "AFTER", "UPDATE", referencing, TriggerLevelCalling.ROW, "INSERT INTO LOG VALUES (1);", "COL1");
            string sql = builder.ToString();
            Assert.Contains("CREATE TRIGGER SALES.TRG1", sql);
            Assert.Contains("AFTER UPDATE EXCEPT OF COL1 ON SALES.ORDERS", sql);
            Assert.Contains("REFERENCING NEW ROW newrow, OLD ROW oldrow", sql);
            Assert.Contains("FOR EACH ROW", sql);
        }

        [Fact]
        public void TriggerEditor_DefaultLevelLeavesOutForEach()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            builder.CreateTrigger("S", "T1", "S.T", "BEFORE", "INSERT", string.Empty, TriggerLevelCalling.DEFAULT, "x;", null);
            Assert.DoesNotContain("FOR EACH", builder.ToString());
            Assert.DoesNotContain("REFERENCING", builder.ToString());
        }

        [Fact]
        public void VirtualTableEditor_ScriptsCreateVirtualTableAtRemoteObject()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            builder.CreateVirtualTable("SALES", "V_ORDERS", "REMOTE1", "<NULL>", "DBO", "ORDERS");
            string sql = builder.ToString();
            Assert.StartsWith("CREATE VIRTUAL TABLE ", sql);
            Assert.Contains(" AT ", sql);
            Assert.Contains("REMOTE1", sql);
            Assert.Contains("ORDERS", sql);
        }

        [Fact]
        public void RemoteSourceEditor_ScriptsConfigurationAndCredentials()
        {
            var builder = new SAPHanaSqlBuilder(NewConnection());
            var conn = new Dictionary<string, string> { { "server", "db1" }, { "port", "30015" } };
            var cred = new Dictionary<string, string> { { "user", "U" }, { "password", "P" } };
            builder.CreateRemoteSource("SRC1", "hanaodbc", conn, cred, false, false);
            string sql = builder.ToString();
            Assert.Contains("CREATE REMOTE SOURCE", sql);
            Assert.Contains("ServerNode=db1:30015;", sql);
            Assert.Contains("CREDENTIAL", sql);
        }
    }
}
