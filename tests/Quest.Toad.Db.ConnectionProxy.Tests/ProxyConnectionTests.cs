using System;
using System.Data;
using Quest.Toad.Db.ConnectionProxy;
using Xunit;

namespace Quest.Toad.Db.ConnectionProxy.Tests
{
    // The proxy is given the provider by its assembly-qualified name, as the Oracle parts give Devart's;
    // here it is Mono's SQLite provider, which runs in process without a server.
    public sealed class SqliteProxyConnection : ProxyConnection<SqliteProxyConnection, SqliteProxyCommand, SqliteProxyParameter>
    {
        public const string ProviderType = "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        public SqliteProxyConnection(string connectionString) : base(ProviderType, connectionString) { }

        protected override SqliteProxyCommand CreateCommandObject(int objectId, SqliteProxyConnection proxyConnection)
        {
            return new SqliteProxyCommand(objectId, proxyConnection);
        }
    }

    public sealed class SqliteProxyCommand : ProxyConnectionCommand<SqliteProxyParameter>
    {
        public SqliteProxyCommand(int objectId, IProxyConnection connection) : base(objectId, connection) { }

        public override SqliteProxyParameter CreateParameter(int objId) => new SqliteProxyParameter(objId);

        protected override IDataReader CreateReader(int readerId) => new ProxyConnectionReader<SqliteProxyCommand, SqliteProxyParameter>(readerId, this);
    }

    public sealed class SqliteProxyParameter : ProxyConnectionParameter
    {
        public SqliteProxyParameter(int objectId) : base(objectId) { }
    }

    public class ProxyConnectionTests
    {
        [Fact]
        public void RowsComeBackThroughTheProxyInBatches()
        {
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                Assert.Equal(ConnectionState.Open, conn.State);
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    cmd.CommandText = "create table t (id integer, name text)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "insert into t values (@id, @name)";
                    IDbDataParameter id = cmd.CreateParameter();
                    id.ParameterName = "@id";
                    IDbDataParameter name = cmd.CreateParameter();
                    name.ParameterName = "@name";
                    cmd.Parameters.Add(id);
                    cmd.Parameters.Add(name);
                    for (int i = 1; i <= 250; i++)
                    {
                        id.Value = i;
                        name.Value = i % 50 == 0 ? (object)DBNull.Value : "row " + i;
                        cmd.ExecuteNonQuery();
                    }
                }
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    cmd.CommandText = "select id, name from t order by id";
                    int count = 0;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        Assert.Equal(2, reader.FieldCount);
                        while (reader.Read())
                        {
                            count++;
                            Assert.Equal((long)count, Convert.ToInt64(reader.GetValue(0)));
                            if (count % 50 == 0)
                                Assert.True(reader.IsDBNull(1));
                            else
                                Assert.Equal("row " + count, reader.GetValue(1));
                        }
                    }
                    // More rows than one batch (100), so several batches crossed.
                    Assert.Equal(250, count);
                }
            }
        }

        [Fact]
        public void ProviderErrorsReachTheCaller()
        {
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    cmd.CommandText = "select * from missing_table";
                    Exception ex = Assert.ThrowsAny<Exception>(() => cmd.ExecuteNonQuery());
                    Assert.Contains("missing_table", ex.Message);
                }
            }
        }
    }
}
