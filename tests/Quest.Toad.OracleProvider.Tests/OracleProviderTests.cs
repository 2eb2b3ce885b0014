/*
 * Checks Oracle provider pieces that run without a server or against one that cannot be reached.
 * They are the private tnsnames.ora alias parser, reached by reflection, and the importer of
 * connection lists found through the current user's registry. They also include the LDAP alias
 * lookup steered by sqlnet.ora and ldap.ora, a proxied connection failing to open, and Oracle
 * values passed through the proxy's parameter serialization. Each test works in its own temporary
 * folder, created in the constructor and deleted with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Devart.Data.Oracle;
using Microsoft.Win32;
using Quest.Toad.Db.ConnectionProxy;
using Quest.Toad.Oracle;
using Quest.Toad.Oracle.Proxy;
using Xunit;

namespace Quest.Toad.OracleProvider.Tests
{
    public class OracleProviderTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "oraprov-" + Guid.NewGuid().ToString("N"));

        public OracleProviderTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TnsNamesAliasesIncludeIfileEntries()
        {
            string extra = Path.Combine(dir, "extra.ora");
            File.WriteAllText(extra, "SALES =\n  (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = s1)(PORT = 1521))(CONNECT_DATA = (SERVICE_NAME = sales)))\n");
            string tns = Path.Combine(dir, "tnsnames.ora");
            // The main file has a comment line, a dotted alias, an IFILE line naming the extra
            // file, and a hyphenated alias.
            File.WriteAllText(tns, "# local\nORCL.WORLD =\n  (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = db1)(PORT = 1521))\n    (CONNECT_DATA = (SID = orcl)))\nIFILE = " + extra + "\nHR-DB = (DESCRIPTION = (ADDRESS = (HOST = db2)(PORT = 1522)))\n");

            // The parser is a private static method of the control, so it is called through
            // reflection with the file's path.
            MethodInfo parse = typeof(OracleConnectionControl).GetMethod("ParseTNSNames", BindingFlags.NonPublic | BindingFlags.Static);
            var aliases = (List<string>)parse.Invoke(null, new object[] { tns });

            // The included file's aliases come first, then the main file's in file order; the
            // comment is skipped and dots and hyphens stay in names.
            Assert.Equal(new[] { "SALES", "ORCL.WORLD", "HR-DB" }, aliases);
        }

        [Fact]
        public void ConnectionsIniIsImportedAsOracleConnections()
        {
            // A client home whose network/admin folder holds the aliases that imported server
            // names are matched against.
            string home = Path.Combine(dir, "home");
            Directory.CreateDirectory(Path.Combine(home, "network", "admin"));
            File.WriteAllText(Path.Combine(home, "network", "admin", "tnsnames.ora"), "ORCL = (DESCRIPTION = (ADDRESS = (HOST = db1)(PORT = 1521)))\nSALES.WORLD = (DESCRIPTION = (ADDRESS = (HOST = db3)(PORT = 1521)))\n");
            string appData = Path.Combine(dir, "appdata");
            Directory.CreateDirectory(Path.Combine(appData, "User Files"));
            // Three login sections and a SETTINGS section; only the logins come back as mediators.
            File.WriteAllText(Path.Combine(appData, "User Files", "CONNECTIONS.INI"),
                "[LOGIN1]\r\nSERVER=orcl\r\nUSER=SCOTT\r\nCONNECTAS=SYSDBA\r\nMETHOD=0\r\nLASTCONNECT=20240102030405\r\n" +
                "[LOGIN2]\r\nUSER=HR\r\nMETHOD=1\r\nHOST=dbhost\r\nPORT=1522\r\nSERVICENAME=pdb1\r\n" +
                "[LOGIN3]\r\nSERVER=sales\r\nUSER=OE\r\nMETHOD=0\r\n" +
                "[SETTINGS]\r\nX=1\r\n");

            // Kept so the finally block can restore it.
            string oldHome = Environment.GetEnvironmentVariable("ORACLE_HOME");
            Environment.SetEnvironmentVariable("ORACLE_HOME", home);
            // A numbered version and data folder pair is written under this key, pointing the
            // importer at the appdata folder made above.
            const string keyPath = @"Software\LorleFen\Toad for Oracle\Installations";
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                {
                    key.SetValue("Version1", "12.1");
                    key.SetValue("AppData1", appData);
                }

                var importer = new OracleConnectionImporter(new OracleConnectMediator());
                importer.Read();

                Assert.Equal(3, importer.FoundMediators.Count);
                // METHOD=0 gives a client connection whose server is upper-cased into HostName;
                // CONNECTAS sets SYSDBA mode and LASTCONNECT is read as a year-to-second stamp.
                var tns = (OracleConnectMediator)importer.FoundMediators[0];
                Assert.Equal("SCOTT", tns.UserName);
                Assert.Equal("ORCL", tns.HostName);
                Assert.Equal(OracleConnectionMode.SysDba, tns.ConnectionMode);
                Assert.Equal(OracleConnectionType.Client, tns.ConnectionType);
                Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), tns.LastConnectionDate);
                // METHOD=1 gives a direct connection, with its host, port and service name, the
                // last stored in Sid.
                var direct = (OracleConnectMediator)importer.FoundMediators[1];
                Assert.Equal(OracleConnectionType.Direct, direct.ConnectionType);
                Assert.Equal("dbhost", direct.HostName);
                Assert.Equal(1522, direct.Port);
                Assert.Equal("pdb1", direct.Sid);
                // A server that is not itself an alias is matched to the alias that starts with it.
                Assert.Equal("SALES.WORLD", ((OracleConnectMediator)importer.FoundMediators[2]).HostName);
            }
            finally
            {
                // Removes the whole tree created above without throwing if it is gone, and
                // restores ORACLE_HOME even when an assertion fails.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\LorleFen\Toad for Oracle", false);
                Environment.SetEnvironmentVariable("ORACLE_HOME", oldHome);
            }
        }

        [Fact]
        public void LdapIsNotAskedWhenSqlnetNamesNoDirectory()
        {
            string sqlnet = Path.Combine(dir, "sqlnet.ora");
            File.WriteAllText(sqlnet, "NAMES.DIRECTORY_PATH = (TNSNAMES, EZCONNECT)\n");
            string ldap = Path.Combine(dir, "ldap.ora");
            File.WriteAllText(ldap, "DIRECTORY_SERVERS = (127.0.0.1:1:2)\nDEFAULT_ADMIN_CONTEXT = \"dc=example,dc=com\"\n");

            // With no LDAP in the directory path, the lookup returns null.
            Assert.Null(OraLdap.Instance.GetLDAPAliasList(dir + "/a", sqlnet, ldap));

            File.WriteAllText(sqlnet, "NAMES.DIRECTORY_PATH = (LDAP, TNSNAMES)\n");
            // The directory server named in ldap.ora is asked; none answers here, so no alias comes back.
            Assert.Empty(OraLdap.Instance.GetLDAPAliasList(dir + "/b", sqlnet, ldap));

            // Parameter names are read without regard to case.
            File.WriteAllText(sqlnet, "names.directory_path = (ldap, tnsnames)\n");
            File.WriteAllText(ldap, "Directory_Servers = (127.0.0.1:1:2)\n");
            // Mixed-case names in both files still lead to the directory server being asked.
            Assert.Empty(OraLdap.Instance.GetLDAPAliasList(dir + "/c", sqlnet, ldap));
        }

        [Fact]
        public void ProxiedConnectionFailsAsAClientWithoutAServer()
        {
            // No listener answers on port 1 of the local host, so opening fails.
            using (var conn = new OracleProxyConnection("User Id=scott;Password=tiger;Server=127.0.0.1;Port=1;Direct=true;Sid=orcl"))
            {
                var ex = Assert.Throws<OracleException>(() => conn.Open());
                // The proxy raises the client's own OracleException with the expected code, and
                // the connection is left closed.
                Assert.Equal(12541, ex.Code);
                Assert.Equal(System.Data.ConnectionState.Closed, conn.State);
            }
        }

        [Fact]
        public void OracleValuesCrossTheProxyUnchanged()
        {
            // Init runs before any Oracle value is serialized, here and in the next test.
            OracleProxyConnection.Init();
            // A time-zone timestamp with sub-second digits, so the value, zone and timestamp type
            // are each checked after the round trip.
            var ts = new OracleTimeStamp(2024, 2, 29, 13, 14, 15, 123456700, "+02:00", OracleDbType.TimeStampTZ);
            var back = (OracleTimeStamp)new FastSerializedParameterValue(ts).GetValue();
            Assert.Equal(ts.Value, back.Value);
            Assert.Equal("+02:00", back.TimeZone);
            Assert.Equal(OracleDbType.TimeStampTZ, back.TimeStampType);

            // A negative decimal number and a year-month interval must also keep their values.
            var num = (OracleNumber)new FastSerializedParameterValue(new OracleNumber(-12345.678m)).GetValue();
            Assert.Equal(-12345.678m, num.Value);
            var ym = (OracleIntervalYM)new FastSerializedParameterValue(new OracleIntervalYM(3, 5)).GetValue();
            Assert.Equal(3, ym.Years);
            Assert.Equal(5, ym.Months);
        }

        [Fact]
        public void NegativeDayToSecondIntervalCrossesTheProxyUnchanged()
        {
            OracleProxyConnection.Init();
            // Every part of this day-to-second interval is negative, and the round trip must keep
            // the whole value.
            var ds = new OracleIntervalDS(new TimeSpan(-1, -2, -3, -4));
            var back = (OracleIntervalDS)new FastSerializedParameterValue(ds).GetValue();
            Assert.Equal(ds.Value, back.Value);
        }
    }
}
