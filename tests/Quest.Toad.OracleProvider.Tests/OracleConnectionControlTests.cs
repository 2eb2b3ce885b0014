/*
 * Tests the Oracle connection panel as a real WinForms control, finding its editors by name. Each
 * test gets a throwaway folder holding a client home with an oci.dll and a TNS_ADMIN folder with a
 * tnsnames.ora. The constructor points the process environment variables at them, and Dispose
 * restores the variables and deletes the folder. The tests fill a connect mediator into the panel,
 * change editors, and read back what SaveChanges writes. They cover the alias list, switching from
 * service name to SID, keeping a hidden password, and an imported direct connection loaded while
 * another tab is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Oracle;
using Xunit;

// These tests set ORACLE_HOME and TNS_ADMIN for the process; they don't run beside one another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quest.Toad.OracleProvider.Tests
{
    public class OracleConnectionControlTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test, since xUnit builds a new instance of the class for each test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "oractl-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body overwrites these variables, so the
        /// values from before the test are kept for Dispose to put back.
        /// </summary>
        private readonly string oldHome = Environment.GetEnvironmentVariable("ORACLE_HOME");
        private readonly string oldTnsAdmin = Environment.GetEnvironmentVariable("TNS_ADMIN");

        public OracleConnectionControlTests()
        {
            // A client home (its oci.dll a 64-bit PE image) and a TNS_ADMIN folder with the aliases.
            Directory.CreateDirectory(Path.Combine(dir, "home", "bin"));
            var oci = new byte[0x100];
            oci[0] = (byte)'M'; oci[1] = (byte)'Z'; oci[0x3C] = 0x80;
            oci[0x80] = (byte)'P'; oci[0x81] = (byte)'E'; oci[0x84] = 0x64; oci[0x85] = 0x86;
            File.WriteAllBytes(Path.Combine(dir, "home", "bin", "oci.dll"), oci);
            Directory.CreateDirectory(Path.Combine(dir, "admin"));
            // Two aliases in reverse alphabetical order, one dotted and one with only an address.
            File.WriteAllText(Path.Combine(dir, "admin", "tnsnames.ora"),
                "SALES_DB = (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = db1)(PORT = 1521))(CONNECT_DATA = (SERVICE_NAME = sales)))\n" +
                "HR.WORLD = (DESCRIPTION = (ADDRESS = (HOST = db2)(PORT = 1522)))\n");
            Environment.SetEnvironmentVariable("ORACLE_HOME", Path.Combine(dir, "home"));
            Environment.SetEnvironmentVariable("TNS_ADMIN", Path.Combine(dir, "admin"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ORACLE_HOME", oldHome);
            Environment.SetEnvironmentVariable("TNS_ADMIN", oldTnsAdmin);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Searches all nested controls and throws unless exactly one has the name.
        /// </summary>
        private static T Find<T>(Control panel, string name) where T : Control
        {
            return (T)panel.Controls.Find(name, true).Single();
        }

        [DisplayFact]
        public void TnsTabListsTheAliasesOfTnsnamesOraInTnsAdmin()
        {
            // Even with an empty mediator, the alias combo is filled from the tnsnames.ora under
            // TNS_ADMIN.
            using (var panel = (OracleConnectionControl)new Quest.Toad.Oracle.OracleProvider().CreateConnectionPanel(null))
            {
                panel.InitUI(new OracleConnectMediator(), ConnectionFormStyle.Normal);

                ComboBoxEdit servers = Find<ComboBoxEdit>(panel, "cmbServers");
                // The aliases are listed sorted, not in file order.
                Assert.Equal(new[] { "HR.WORLD", "SALES_DB" }, servers.Properties.Items.Cast<object>().Select(o => o.ToString()));
            }
        }

        [DisplayFact]
        public void DirectTabSwitchedFromServiceNameToSidWritesSid()
        {
            // Starts as a direct connection by service name, with the service name held in Sid.
            var m = new OracleConnectMediator { ConnectionType = OracleConnectionType.DirectServiceName, HostName = "dbhost", Sid = "hrsvc", Port = 1522, UserName = "HR" };
            using (var panel = (OracleConnectionControl)new Quest.Toad.Oracle.OracleProvider().CreateConnectionPanel(null))
            {
                panel.InitUI(m, ConnectionFormStyle.Normal);
                // Choosing the SID radio and typing a SID must make SaveChanges write a plain
                // Direct type.
                Find<CheckEdit>(panel, "radSid").Checked = true;
                Find<TextEdit>(panel, "editCtrlSid").Text = "orcl";

                panel.SaveChanges(m);
            }

            Assert.Equal(OracleConnectionType.Direct, m.ConnectionType);
            // The host is saved upper-cased, while the SID keeps its case and the port is
            // unchanged.
            Assert.Equal("DBHOST", m.HostName);
            Assert.Equal("orcl", m.Sid);
            Assert.Equal(1522, m.Port);
        }

        [DisplayFact]
        public void UnsavedPasswordHiddenOnTheFormIsKeptWhenTheUserSavesWithoutRetypingIt()
        {
            var m = new OracleConnectMediator { ConnectionType = OracleConnectionType.Direct, HostName = "dbhost", Sid = "orcl", Port = 1521, UserName = "HR", Password = "secret", SavePassword = false };
            using (var panel = (OracleConnectionControl)new Quest.Toad.Oracle.OracleProvider().CreateConnectionPanel(null))
            {
                panel.InitUI(m, ConnectionFormStyle.Normal);
                // A password that is not to be saved is shown as an empty field.
                Assert.Equal("", Find<TextEdit>(panel, "editCtrlPassword").Text);

                panel.SaveChanges(m);
            }

            // Saving with that field still empty keeps the mediator's password instead of clearing
            // it.
            Assert.Equal("secret", m.Password);
        }

        [DisplayFact]
        public void ImportedDirectConnectionLoadedOnTheTnsTabAfterServiceNameKeepsItsHostAndPort()
        {
            var imported = new OracleConnectMediator { ConnectionType = OracleConnectionType.Direct, HostName = "dbhost", Sid = "orcl", Port = 1522, UserName = "HR" };
            using (var form = new Form())
            using (var panel = (OracleConnectionControl)new Quest.Toad.Oracle.OracleProvider().CreateConnectionPanel(null))
            {
                form.Controls.Add(panel); // in a shown window, as the connection panel is: only then does the tab control change pages
                form.Show();
                // The panel is first set up empty, then the Direct tab is shown with service name
                // chosen, then the client tab, leaving that state behind before the imported
                // connection is loaded.
                panel.InitUI(new OracleConnectMediator(), ConnectionFormStyle.Normal);
                var tabs = Find<DevExpress.XtraTab.XtraTabControl>(panel, "xtraTabControlConnectionType");
                tabs.SelectedTabPage = Find<DevExpress.XtraTab.XtraTabPage>(panel, "xtraTabPageDirect");
                Find<CheckEdit>(panel, "radServiceName").Checked = true;
                tabs.SelectedTabPage = Find<DevExpress.XtraTab.XtraTabPage>(panel, "xtraTabPageOracleClient");

                // RefreshUI loads the imported connection into the panel already in that state;
                // its type, upper-cased host and port must survive the save.
                panel.RefreshUI(imported);
                panel.SaveChanges(imported);
            }

            Assert.Equal(OracleConnectionType.Direct, imported.ConnectionType);
            Assert.Equal("DBHOST", imported.HostName);
            Assert.Equal(1522, imported.Port);
        }
    }
}
