/*
 * Checks how a Teradata connect mediator becomes a driver connection string, clamps its buffer
 * size, survives an XML round trip and names a location. The connection string is parsed back with
 * the driver's own builder, so the assertions read typed values instead of matching text.
 */
using Quest.Toad.Teradata;
using Quest.Toad.Util;
using Xunit;

namespace Quest.Toad.TeradataProvider.Tests
{
    public class TeradataProviderTests
    {
        private static TeradataConnectMediator Mediator()
        {
            var m = new TeradataConnectMediator();
            m.HostName = "tdprod";
            m.UserName = "dbc";
            // The password is stored encrypted; the connection string test expects it decrypted
            // back to secret.
            m.Password = Encryption.Encrypt("secret");
            m.Database = "sales";
            return m;
        }

        [Fact]
        public void ConnectStringCarriesTheDialogsFields()
        {
            string cs = new Quest.Toad.Teradata.TeradataProvider().ConnectString(Mediator());

            var b = new global::Teradata.Client.Provider.TdConnectionStringBuilder(cs);
            Assert.Equal("tdprod", b.DataSource);
            Assert.Equal("dbc", b.UserId);
            Assert.Equal("secret", b.Password);
            Assert.Equal("sales", b.Database);
            // No port, character set or buffer size was set, so 1025, UTF16 and the maximum buffer
            // size are the values filled in.
            Assert.Equal(1025, b.PortNumber);
            Assert.Equal("UTF16", b.SessionCharacterSet);
            Assert.Equal(TeradataConnectMediator.MAX_RESP_BUFF_SIZE, b.ResponseBufferSize);
        }

        [Fact]
        public void DefaultCharacterSetAndMechanismAreLeftToTheDriver()
        {
            var m = Mediator();
            // These placeholder values, in either letter case, make the connection string leave
            // the key out entirely.
            m.SessionCharacterSet = "<DEFAULT>";
            m.AuthenticationMechanism = "<default>";
            string cs = new Quest.Toad.Teradata.TeradataProvider().ConnectString(m);

            Assert.DoesNotContain("Session Character Set", cs);
            Assert.DoesNotContain("Authentication Mechanism", cs);
        }

        [Fact]
        public void ResponseBufferSizeIsClampedToTheDriversRange()
        {
            var m = new TeradataConnectMediator();
            // Values outside the range are replaced by the nearest limit: 100 becomes
            // MIN_RESP_BUFF_SIZE, and 2000000 becomes MAX_RESP_BUFF_SIZE.
            m.ResponseBufferSize = 100;
            Assert.Equal(TeradataConnectMediator.MIN_RESP_BUFF_SIZE, m.ResponseBufferSize);
            m.ResponseBufferSize = 2000000;
            Assert.Equal(TeradataConnectMediator.MAX_RESP_BUFF_SIZE, m.ResponseBufferSize);
        }

        [Fact]
        public void MediatorSurvivesSavingAndLoading()
        {
            var m = Mediator();
            m.PortNumber = 1026;
            m.AccountString = "acct";
            m.DataEncryption = true;

            var copy = new TeradataConnectMediator();
            // A fresh mediator loaded from the XML must equal the source by IsEqual, including the
            // non-default port, account string and encryption flag.
            copy.FromXml(m.ToXml());

            Assert.Equal("tdprod", copy.HostName);
            Assert.Equal(1026, copy.PortNumber);
            Assert.Equal("acct", copy.AccountString);
            Assert.True(copy.DataEncryption);
            Assert.True(copy.IsEqual(m));
        }

        [Fact]
        public void TrlNamesHostAndUser()
        {
            string trl = new Quest.Toad.Teradata.TeradataProvider().Trl(Mediator());
            Assert.StartsWith("teradata://", trl);
            Assert.Contains("tdprod", trl);
            Assert.Contains("dbc", trl);
        }
    }
}
