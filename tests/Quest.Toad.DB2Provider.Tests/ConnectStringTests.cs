/*
 * Checks how the provider turns a connection mediator into a connection string for three
 * connection styles: a cataloged database, a driver-package connection that names the server, and
 * a user-supplied string. Results are parsed back with DB2ConnectionStringBuilder, so the
 * assertions check keywords rather than their order.
 */
using System;
using IBM.Data.DB2;
using Quest.Toad.DB2;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Util;
using Xunit;

namespace DB2ProviderTests
{
    public class ConnectStringTests
    {
        [Fact]
        public void CatalogedConnection_GivesDatabaseUserPasswordWithoutPooling()
        {
            // The password is stored encrypted on the mediator; reading back "secret" from the
            // string shows that ConnectString decrypts it.
            var mediator = new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1", Password = Encryption.Encrypt("secret") };

            string conn = new Quest.Toad.DB2.DB2Provider().ConnectString(mediator);

            // For a cataloged connection the string is expected to carry no Server keyword and to
            // switch pooling off.
            var builder = new DB2ConnectionStringBuilder(conn);
            Assert.Equal("SAMPLE", builder.Database);
            Assert.Equal("db2inst1", builder.UserID);
            Assert.Equal("secret", builder.Password);
            Assert.False(builder.Pooling);
            Assert.Null(builder.Server);
        }

        [Fact]
        public void DriverPackageConnection_NamesTheServer()
        {
            var mediator = new DB2ConnectMediator { Database = "SAMPLE", HostName = "db2host:50000", UserName = "u" };
            // The driver-package installation type is what makes the host:port value appear as
            // Server.
            mediator.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;

            var builder = new DB2ConnectionStringBuilder(new Quest.Toad.DB2.DB2Provider().ConnectString(mediator));

            Assert.Equal("db2host:50000", builder.Server);
            Assert.Null(builder.Password);
        }

        [Fact]
        public void ConnectionStringMethod_PassesTheUsersStringUnchanged()
        {
            // With the custom-string method ConnectString returns CustomConnectionString verbatim,
            // so Database and UserName on the mediator add nothing to it.
            var mediator = new DB2ConnectMediator { Database = "SAMPLE", UserName = "u", DB2ConnectionMethod = DB2ConnectionMethod.CustomDefinedConnString,
                CustomConnectionString = "Server=db2host:50000;Database=SAMPLE;CurrentSchema=APP" };

            Assert.Equal("Server=db2host:50000;Database=SAMPLE;CurrentSchema=APP", new Quest.Toad.DB2.DB2Provider().ConnectString(mediator));
        }
    }
}
