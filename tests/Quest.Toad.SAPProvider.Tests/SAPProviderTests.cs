/*
 * These tests check the Sybase family providers: ASE, SQL Anywhere and IQ. At startup the SYBASE
 * folder is moved to TOADSYBASE, which points SqlInterface at the old folder's sql.ini. That file
 * is read in its Windows and Unix layouts, and appends are checked. Other tests cover connect
 * string building and parsing for each engine, and connection panels that fill host and port from
 * ini servers or broadcast settings. The last test covers the licence check that stops Connect.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Util;
using Quest.Toad.Util;
using Xunit;

namespace Quest.Toad.SAPProvider.Tests
{
    public class SAPProviderTests
    {
        [Fact]
        public void Start_MovesSybaseAndSqlIniIsReadFromTheOldFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sybase-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "ini")); // an installed client has its ini folder
            // EnvInit.Init changes the current directory, so it is saved here and restored in
            // finally even if Init throws.
            string cwd = Environment.CurrentDirectory;
            Environment.SetEnvironmentVariable("SYBASE", dir);
            try
            {
                EnvInit.Init();
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            // Init copies the original SYBASE folder into TOADSYBASE and points SYBASE at the
            // application directory.
            Assert.Equal(dir, Environment.GetEnvironmentVariable("TOADSYBASE"));
            Assert.Equal(Global.ApplicationDirectory, Environment.GetEnvironmentVariable("SYBASE"));

            // Windows layout, with a $ alias and an unknown driver that is skipped.
            File.WriteAllText(SqlInterface.FilePath, "$TLI=TCP,h1,5001\n[ASE1]\nmaster=TCP,h1,5001\nquery=$TLI\n[ASE2]\nquery=TCP,h2\n[X]\nquery=FOO,h3,1\n");
            var list = SqlInterface.GetInterfaceServerList();
            Assert.Equal(new[] { "ASE1", "ASE2" }, list.Select(e => e.ServerName).ToArray());
            Assert.Equal("5001", list[0].Port);
            // ASE2's missing port falls back to 5000.
            Assert.Equal("5000", list[1].Port);

            // Unix interfaces layout.
            File.WriteAllText(SqlInterface.FilePath, "ASE3\n\tmaster tcp ether h3 4100\nquery tcp ether h3 4100\n");
            var unix = SqlInterface.GetInterfaceServerListForUnix();
            Assert.Equal("ASE3", unix.Single().ServerName);
            Assert.Equal("h3", unix.Single().Host);
            Assert.Equal("4100", unix.Single().Port);

            // New servers are appended once.
            File.WriteAllText(SqlInterface.FilePath, "[ASE1]\nquery=TCP,h1,5001\n");
            SqlInterface.AddEntryToInterfaceFile("ASE9", "h9", "5009");
            // The second append of the same server is ignored, so the file holds ASE1 and ASE9.
            SqlInterface.AddEntryToInterfaceFile("ASE9", "h9", "5009");
            Assert.Equal(2, SqlInterface.GetInterfaceServerList().Count);
        }

        [Fact]
        public void AseConnectString_BuildsDriverStringAndReadsBack()
        {
            var med = new SybaseConnectMediator { Server = "ase1", Port = 5000, Database = "pubs2", UserName = "sa" };
            med.Password = Encryption.Encrypt("pw");
            med.BulkCopyEnabled = true;
            med.BulkCopyMethod = SybaseConnectMediator.BulkCopyMethods.BulkCopy;
            var provider = new SybaseProvider();
            string cs = provider.ConnectString(med);
            Assert.StartsWith("Data Source=ase1:5000;Initial Catalog=pubs2;User ID=sa;Password=pw;", cs);
            // The BulkCopy method is written as ENABLEBULKLOAD=2.
            Assert.Contains("ENABLEBULKLOAD=2;", cs);
            // No character set was chosen, so iso_1 is written by default.
            Assert.Contains("CharSet='iso_1';", cs);

            var back = (SybaseConnectMediator)provider.ConnectStringToMediator(cs);
            Assert.Equal("ase1", back.Server);
            // The port is split back out of "ase1:5000" and parsed as a number.
            Assert.Equal(5000, back.Port);
            Assert.Equal("pubs2", back.Database);
            Assert.Equal("pw", Encryption.Decrypt(back.Password));
        }

        [Fact]
        public void SqlAnywhereConnectString_FollowsBroadcastOption()
        {
            var med = new SQLAnywhereConnectMediator { Engine = "demo", Server = "sa1", Port = 2638, UserName = "dba" };
            med.Password = Encryption.Encrypt("sql");
            med.BroadcastOption = SybaseConnectMediator.BroadcastOptions.None;
            var provider = new SQLAnywhereProvider();
            string cs = provider.ConnectString(med);
            // With broadcast None, the LINKS part carries DOBROADCAST=NONE and the host and port
            // as HOST=sa1:2638.
            Assert.StartsWith("ENG=demo;LINKS=TCPIP(DOBROADCAST=NONE;HOST=sa1:2638;);UID=dba;PWD=sql;", cs);

            var back = (SybaseConnectMediator)provider.ConnectStringToMediator(cs);
            Assert.Equal("demo", back.Engine);
            Assert.Equal("sa1", back.Server);
            Assert.Equal(2638, back.Port);
            // The broadcast option has to be read back from the DOBROADCAST value inside LINKS.
            Assert.Equal(SybaseConnectMediator.BroadcastOptions.None, back.BroadcastOption);
        }

        [Fact]
        public void AsePanel_ListsSqlIniServersAndConnectsToThePickedOne()
        {
            // SqlInterface reads TOADSYBASE once; the start test above may already have set it.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TOADSYBASE")))
                Environment.SetEnvironmentVariable("TOADSYBASE", Path.Combine(Path.GetTempPath(), "sybase-" + Guid.NewGuid().ToString("N")));
            // The file's folder may not exist yet when TOADSYBASE points at a fresh temp path.
            Directory.CreateDirectory(Path.GetDirectoryName(SqlInterface.FilePath));
            File.WriteAllText(SqlInterface.FilePath, "[ASEPROD]\nquery=TCP,asehost1,5000\n[ASEDEV]\nquery=TCP,asehost2,5101\n");

            var provider = new SybaseProvider();
            var med = new SybaseConnectMediator();
            var panel = (SybaseConnectionControl)provider.CreateConnectionPanel(provider);
            panel.InitUI(med, ConnectionFormStyle.Normal);
            var servers = (ComboBox)panel.Controls.Find("cbeServers", true)[0];
            // Entry 0 is always "User Defined", and the ini servers follow in file order.
            Assert.Equal(new[] { "User Defined", "ASEPROD", "ASEDEV" }, servers.Items.Cast<object>().Select(o => o.ToString()).ToArray());

            // Picking an ini server fills the host from the file and disables the port box,
            // because the port comes from the ini entry.
            servers.SelectedIndex = 2;
            Assert.Equal("asehost2", panel.Controls.Find("teHost", true)[0].Text);
            Assert.False(panel.Controls.Find("tePort", true)[0].Enabled);
            panel.Controls.Find("editCtrlUser", true)[0].Text = "sa";
            panel.SaveChanges(med);
            Assert.Equal("ASEDEV", med.InterfaceServer);
            // The port 5101 comes from the ASEDEV entry in the ini file, not from the panel.
            Assert.StartsWith("Data Source=asehost2:5101;", provider.ConnectString(med));
        }

        [Fact]
        public void IqPanel_DirectBroadcastNamesEngineHostAndDatabase()
        {
            var provider = new IQProvider();
            var med = new IQConnectMediator();
            var panel = provider.CreateConnectionPanel(provider);
            panel.InitUI(med, ConnectionFormStyle.Normal);
            panel.Controls.Find("teEngine", true)[0].Text = "iqdemo";
            panel.Controls.Find("teServer", true)[0].Text = "iqhost";
            panel.Controls.Find("editCtrlUser", true)[0].Text = "dba";
            panel.Controls.Find("teDatabase", true)[0].Text = "iqdb";
            ((ComboBox)panel.Controls.Find("cbBroadcast", true)[0]).SelectedItem = "Direct";
            // Direct broadcast disables the port box, and HOST below is written without a port.
            Assert.False(panel.Controls.Find("tePort", true)[0].Enabled);
            panel.SaveChanges(med);
            string cs = provider.ConnectString(med);
            Assert.StartsWith("ENG=iqdemo;LINKS=TCPIP(DOBROADCAST=DIRECT;HOST=iqhost;);UID=dba;", cs);
            // The database name is written as a DBN key after the LINKS and UID parts.
            Assert.Contains("DBN=iqdb;", cs);
        }

        [Fact]
        public void IqAndSqlAnywhere_LicenceCheckRefusesWithoutKey()
        {
            Assert.False(new IQConnectMediator().IsLicensed);
            Assert.False(new SQLAnywhereConnectMediator().IsLicensed);
            // the host opens no connection its licence doesn't cover
            var med = new IQConnectMediator { Provider = new IQProvider(), Host = "iqhost" };
            // Provider.Connect refuses an unlicensed mediator with an InformationException before
            // it tries any network connection.
            Assert.Throws<Quest.Toad.Exceptions.InformationException>(() => Quest.Toad.Db.Provider.Connect(med));
        }
    }
}
