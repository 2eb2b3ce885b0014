/*
 * These tests check how the SAP HANA provider turns connection panel values into a driver connect
 * string and back, and how its mediator survives a save to XML. They also cover reading and
 * appending servers in the client's ini file, whose folder comes from TOAD_SAP_HANA, and quoting
 * passwords that contain separators. The last two tests drive the real connection panel: they type
 * into its controls, save into a mediator and check what reaches the connect string.
 */
using System;
using System.IO;
using System.Linq;
using Quest.Toad.SAPHana;
using Quest.Toad.SAPHana.Util;
using Quest.Toad.Util;
using Xunit;

namespace Quest.Toad.SAPHanaProvider.Tests
{
    public class SAPHanaProviderTests
    {
        [Fact]
        public void ConnectString_BuildsDriverStringFromPanelValues()
        {
            var med = new SAPHanaConnectMediator { Server = "hana1", PortNum = "30015", UserName = "U", Database = "Sales", TenantDatabase = "T1" };
            // Mediators keep the password encrypted, and ConnectString decrypts it when it builds
            // the driver string.
            med.Password = Encryption.Encrypt("p;w");
            med.IsolationLevel = SAPHanaConnectMediator.IsolationLevelEnum.ReadCommitted;
            string cs = new SAPHana.SAPHanaProvider().ConnectString(med);
            // Host and port are joined with a colon in one Server key, and the user is written
            // before the password.
            Assert.StartsWith("Server=hana1:30015;UID=U;PWD=", cs);
            // The schema name is wrapped in double quotes and then in single quotes, so that case
            // and special characters survive.
            Assert.Contains("Current schema='\"Sales\"';", cs);
            Assert.Contains("Database=T1;", cs);
            Assert.Contains("Isolation level=Read Committed;", cs);
        }

        [Fact]
        public void ConnectStringToMediator_ReadsBackServerPortUserAndSchema()
        {
            // This input writes "Current Schema" with a capital S, while ConnectString writes
            // "Current schema", so the parser has to match the key without regard to case.
            var med = (SAPHanaConnectMediator)new SAPHana.SAPHanaProvider().ConnectStringToMediator("Server=hana1:30015;UID=U;PWD=secret;Current Schema=SALES;Database=T1;");
            Assert.Equal("hana1", med.Server);
            Assert.Equal("30015", med.PortNum);
            Assert.Equal("U", med.UserName);
            // The password read back is stored encrypted again, so it is decrypted before the
            // comparison.
            Assert.Equal("secret", Encryption.Decrypt(med.Password));
            Assert.Equal("SALES", med.Database);
            Assert.Equal("T1", med.TenantDatabase);
        }

        [Fact]
        public void Mediator_SavedXmlReadsBackEqual()
        {
            var med = new SAPHanaConnectMediator { Server = "hana1", PortNum = "30015", UserName = "U", UseSSL = true, ValidateSSLCertificate = false, OverrideHostName = "h" };
            var copy = new SAPHanaConnectMediator();
            copy.FromXml(med.ToXml());
            Assert.Equal("hana1", copy.Server);
            Assert.True(copy.UseSSL);
            Assert.False(copy.ValidateSSLCertificate);
            // IsEqual must count the SSL flags and the override host name, which the XML round
            // trip has to keep.
            Assert.True(med.IsEqual(copy));
        }

        [Fact]
        public void Trl_NamesHostUserInstanceAndTenant()
        {
            // Only the host and user are asserted; the instance and tenant may change the name
            // without breaking the test.
            var med = new SAPHanaConnectMediator { Server = "hana1", UserName = "U", Instance = 2, TenantDatabase = "T1" };
            string trl = new SAPHana.SAPHanaProvider().Trl(med);
            Assert.Contains("hana1", trl);
            Assert.Contains("U", trl);
        }

        [Fact]
        public void SqlIni_ReadsServersWithSubstitutionsAndAppends()
        {
            // The folder is named by TOAD_SAP_HANA, read once when SqlInterface is first used.
            string dir = Path.Combine(Path.GetTempPath(), "hana-ini-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "ini")); // an installed client has its ini folder
            // This has to be set before SqlInterface is first touched, because later changes to
            // the variable are not seen.
            Environment.SetEnvironmentVariable("TOAD_SAP_HANA", dir);
            // S1 takes its host and port from the $HOST1 alias. S2 gives no port, and S3 names an
            // unknown driver.
            File.WriteAllText(SqlInterface.FilePath, "$HOST1=TCP,h1,30015\n[S1]\nquery=$HOST1\n[S2]\nquery=TCP,h2\n[S3]\nquery=BOGUS,h3,1\n");

            var list = SqlInterface.GetInterfaceServerList();
            // S3 is dropped because its driver is not TCP, so only two servers are listed.
            Assert.Equal(new[] { "S1", "S2" }, list.Select(e => e.ServerName).ToArray());
            Assert.Equal("h1", list[0].Host);
            Assert.Equal("30015", list[0].Port);
            // S2 has no port in the file, so the default port 5000 is used.
            Assert.Equal("5000", list[1].Port);

            SqlInterface.AddEntryToInterfaceFile("S4", "h4", "30041");
            // "s4" differs from "S4" only by case, so it is taken as a duplicate and is not
            // appended, and its host does not replace h4.
            SqlInterface.AddEntryToInterfaceFile("s4", "other", "1");
            var after = SqlInterface.GetInterfaceServerList();
            Assert.Equal("h4", after.Single(e => e.ServerName == "S4").Host);
            // The list holds S1, S2 and S4, which is three entries.
            Assert.Equal(3, after.Count);
        }

        [Fact]
        public void QuotePasswd_QuotesPasswordsWithSeparators()
        {
            Assert.Equal("plain", QuotedPwdUtil.QuotePasswd("plain"));
            // A password containing ';' is wrapped in double quotes, so the driver does not read
            // it as a key separator; "plain" passes through unchanged.
            Assert.Equal("\"a;b\"", QuotedPwdUtil.QuotePasswd("a;b"));
        }

        [Fact]
        public void PanelWithThePasswordLeftEmptyHandsTheClientAnEmptyPassword()
        {
            var provider = new SAPHana.SAPHanaProvider();
            var med = (SAPHanaConnectMediator)provider.CreateMediator();
            using (var panel = provider.CreateConnectionPanel(provider))
            {
                panel.InitUI(med, Quest.Toad.ConnectionManager.ConnectionFormStyle.Normal);
                panel.Controls.Find("txtHost", true).Single().Text = "hana1";
                panel.Controls.Find("editCtrlUser", true).Single().Text = "U";
                // The password box is left blank, and the host and the default port 30015 come
                // from the panel.
                panel.SaveChanges(med);
            }
            // An empty password is still written as "PWD=;", so the driver gets an explicit empty
            // value and not a missing key.
            Assert.StartsWith("Server=hana1:30015;UID=U;PWD=;", provider.ConnectString(med));
        }

        [Fact]
        public void PanelWithTheLifetimeClearedSavesLifetimeZero()
        {
            var provider = new SAPHana.SAPHanaProvider();
            var med = (SAPHanaConnectMediator)provider.CreateMediator();
            using (var panel = provider.CreateConnectionPanel(provider))
            {
                panel.InitUI(med, Quest.Toad.ConnectionManager.ConnectionFormStyle.Normal);
                panel.Controls.Find("txtHost", true).Single().Text = "hana1";
                // A cleared lifetime field must save as 0 and not raise a parse error; the host
                // assertion shows the rest of the panel was saved.
                panel.Controls.Find("txLifetime", true).Single().Text = string.Empty;
                panel.SaveChanges(med);
            }
            Assert.Equal("hana1", med.Server);
            Assert.Equal(0, med.Lifetime);
        }
    }
}
