/*
 * A password containing ';' and '=' is run through ConnectString and then ConnectStringToMediator
 * for each of the three Sybase family providers. The test checks that the value read back decrypts
 * to the same text, so every provider must quote the password when writing it and unquote it when
 * parsing. Otherwise the parser would split it at the ';' and read "x=1" as a separate key.
 */
using Quest.Toad.SAP;
using Quest.Toad.Util;
using Xunit;

namespace Quest.Toad.SAPProvider.Tests
{
    public class SybaseProviderMendTests
    {
        [Fact]
        public void PasswordWithSemicolon_ReachesTheDriverWhole()
        {
            var ase = new SybaseConnectMediator { Server = "ase1", Port = 5000, Database = "pubs2", UserName = "sa" };
            // The value combines both separators, so a parser that split the pair on the first '='
            // or at any ';' would return a shortened password.
            ase.Password = Encryption.Encrypt("pw;x=1");
            var aseProvider = new SybaseProvider();
            var aseBack = (SybaseConnectMediator)aseProvider.ConnectStringToMediator(aseProvider.ConnectString(ase));
            Assert.Equal("pw;x=1", Encryption.Decrypt(aseBack.Password));

            var sa = new SQLAnywhereConnectMediator { Engine = "demo", Server = "sa1", Port = 2638, UserName = "dba" };
            sa.Password = Encryption.Encrypt("pw;x=1");
            sa.BroadcastOption = SybaseConnectMediator.BroadcastOptions.None;
            var saProvider = new SQLAnywhereProvider();
            var saBack = (SybaseConnectMediator)saProvider.ConnectStringToMediator(saProvider.ConnectString(sa));
            Assert.Equal("pw;x=1", Encryption.Decrypt(saBack.Password));

            var iq = new IQConnectMediator { Engine = "iqdemo", Server = "iqhost", Port = 2638, UserName = "dba" };
            iq.Password = Encryption.Encrypt("pw;x=1");
            iq.BroadcastOption = IQConnectMediator.BroadcastOptions.None;
            var iqProvider = new IQProvider();
            var iqBack = (SybaseConnectMediator)iqProvider.ConnectStringToMediator(iqProvider.ConnectString(iq));
            // IQ uses its own BroadcastOptions enum, but its parsed mediator is still read back as
            // the shared SybaseConnectMediator type.
            Assert.Equal("pw;x=1", Encryption.Decrypt(iqBack.Password));
        }
    }
}
