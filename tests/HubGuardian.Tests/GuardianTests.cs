using System.IO;
using CommandLine;
using HubGuardian.Model;
using MySql.Data.MySqlClient;
using Xunit;

namespace HubGuardian.Tests
{
    public class GuardianTests
    {
        private static readonly string[] Required = { "--data-dir", "d", "--conf-dir", "c", "--proxy-path", "p", "--mysql-path", "m" };

        [Fact]
        public void OptionsTakeTheCommandLineAndItsDefaults()
        {
            Options options = null;
            var args = new string[Required.Length + 3];
            Required.CopyTo(args, 0);
            args[Required.Length] = "--configure-hub";
            args[Required.Length + 1] = "-p";
            args[Required.Length + 2] = "secret";

            Parser.Default.ParseArguments<Options>(args).WithParsed(o => options = o);

            Assert.NotNull(options);
            Assert.Equal("d", options.DataDir);
            Assert.Equal("m", options.MysqlPath);
            Assert.True(options.ConfigureHub);
            Assert.Equal("secret", options.MysqlPassword);
            Assert.Equal("root", options.MysqlUser);
            Assert.Equal("128M", options.InnodbBufferPoolSize);
            Assert.Equal("../conf/hub_information_schema", options.SourceConfDir);
        }

        [Fact]
        public void OptionsWithoutARequiredOneDoNotParse()
        {
            var parsed = new Parser().ParseArguments<Options>(new[] { "--data-dir", "d", "--conf-dir", "c", "--proxy-path", "p" });

            Assert.Equal(ParserResultType.NotParsed, parsed.Tag);
        }

        [Fact]
        public void GuardianStartsMysqldBehindTheProxyAndStopsThemWithItsParent()
        {
            string lockFile;
            using (var guardian = new GuardianProcess())
            {
                lockFile = guardian.LockFile;
                Assert.True(File.Exists(lockFile));
                using (var conn = new MySqlConnection(string.Format("server=127.0.0.1;port={0};user=root;SslMode=None", guardian.ProxyPort)))
                {
                    conn.Open();
                    var port = new MySqlCommand("SELECT @@port", conn).ExecuteScalar();
                    Assert.Equal(guardian.MysqlPort, System.Convert.ToInt32(port));
                }
            }
            Assert.False(File.Exists(lockFile));
        }
    }
}
