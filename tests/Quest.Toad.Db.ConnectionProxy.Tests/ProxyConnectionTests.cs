/*
 * Drives the generic proxy connection classes through an in-memory SQLite database. Three small
 * sealed subclasses name the provider type and create the proxy's command, reader and parameter
 * objects, and each test opens its own connection. The tests check that rows arrive across batch
 * boundaries, that NextResult after a partly read result gives the next result, and that a fetch
 * error in a later batch reaches the reader's caller. They also check that GetBytes and GetChars
 * with no buffer return lengths, that disposing an uncommitted transaction rolls it back, and that
 * provider errors keep their message.
 */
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
        /// <summary>
        /// The name is assembly-qualified so the proxy can load the provider type by name. Version
        /// and public key token must match the Mono.Data.Sqlite assembly the runtime can find.
        /// </summary>
        public const string ProviderType = "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        public SqliteProxyConnection(string connectionString) : base(ProviderType, connectionString) { }

        /// <summary>
        /// Overridden so the commands the base connection makes are of this sealed type, built with
        /// the object id it passes.
        /// </summary>
        protected override SqliteProxyCommand CreateCommandObject(int objectId, SqliteProxyConnection proxyConnection)
        {
            return new SqliteProxyCommand(objectId, proxyConnection);
        }
    }

    public sealed class SqliteProxyCommand : ProxyConnectionCommand<SqliteProxyParameter>
    {
        public SqliteProxyCommand(int objectId, IProxyConnection connection) : base(objectId, connection) { }

        public override SqliteProxyParameter CreateParameter(int objId) => new SqliteProxyParameter(objId);

        /// <summary>
        /// Readers reuse the generic proxy reader, bound to this command and the reader id given.
        /// </summary>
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
            // ":memory:" gives each connection its own empty database that ends when it closes, so
            // tests never see each other's tables.
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                Assert.Equal(ConnectionState.Open, conn.State);
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    cmd.CommandText = "create table t (id integer, name text)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "insert into t values (@id, @name)";
                    // The same two parameter objects serve every row; only their values change
                    // between executions.
                    IDbDataParameter id = cmd.CreateParameter();
                    id.ParameterName = "@id";
                    IDbDataParameter name = cmd.CreateParameter();
                    name.ParameterName = "@name";
                    cmd.Parameters.Add(id);
                    cmd.Parameters.Add(name);
                    for (int i = 1; i <= 250; i++)
                    {
                        id.Value = i;
                        // Every 50th id gets NULL, so ids 50 and 100 fall in the first batch of
                        // 100, 150 and 200 in the second, and 250 in the third, and the NULL check
                        // is crossed in every batch.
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
                            // Converted so the comparison does not depend on which integer type
                            // the provider returns.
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

        /// <summary>
        /// Creates table t with an integer id and a blob column, then inserts ids 1 through rows,
        /// each with the same three-byte blob. It is meant to be called once per connection,
        /// because a second call would fail on create table.
        /// </summary>
        private static void FillTable(SqliteProxyConnection conn, int rows)
        {
            using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
            {
                cmd.CommandText = "create table t (id integer, data blob)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "insert into t values (@id, @data)";
                IDbDataParameter id = cmd.CreateParameter();
                id.ParameterName = "@id";
                IDbDataParameter data = cmd.CreateParameter();
                data.ParameterName = "@data";
                cmd.Parameters.Add(id);
                cmd.Parameters.Add(data);
                for (int i = 1; i <= rows; i++)
                {
                    id.Value = i;
                    data.Value = new byte[] { 1, 2, 3 };
                    cmd.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void NextResultAfterAPartlyReadResultGivesTheNextRows()
        {
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                FillTable(conn, 250);
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    // Two result sets: 250 ids, more than one batch, then one row holding 42.
                    cmd.CommandText = "select id from t; select 42";
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row of the first result is read, so the rest of that
                        // result, later batches included, stays unread.
                        Assert.True(reader.Read());
                        // Lets the background thread prefetch the next batch and wait for it to be taken.
                        System.Threading.Thread.Sleep(200);
                        Assert.True(reader.NextResult());
                        // Read runs on a task, so a hang shows up as a failed five-second Wait
                        // rather than a stuck test run.
                        var read = System.Threading.Tasks.Task.Run(() => reader.Read());
                        Assert.True(read.Wait(5000), "Read after NextResult hangs");
                        Assert.True(read.Result);
                        Assert.Equal(42L, Convert.ToInt64(reader.GetValue(0)));
                    }
                }
            }
        }

        [Fact]
        public void FetchErrorsInALaterBatchReachTheCaller()
        {
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                FillTable(conn, 250);
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    // For id 150 the inner expression is 0 minus long's maximum minus 1, which is
                    // long's minimum. Its abs cannot be represented, so SQLite raises an error on
                    // that row; every other row gives its id.
                    cmd.CommandText = "select case when id = 150 then abs(id - 150 - 9223372036854775807 - 1) else id end from t";
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        int count = 0;
                        Assert.ThrowsAny<Exception>(() => { while (reader.Read()) count++; });
                        // Exactly the first batch of 100 arrives. Row 150 lies in the second
                        // batch, and the error surfaces before any row of that batch, rows 101 to
                        // 149 included.
                        Assert.Equal(100, count);
                    }
                }
            }
        }

        [Fact]
        public void GetBytesWithoutABufferGivesTheFieldLength()
        {
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                FillTable(conn, 1);
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    cmd.CommandText = "select data, 'abcd' from t";
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        // A null buffer asks for the field's length: the blob written by FillTable
                        // is three bytes long, and 'abcd' is four characters.
                        Assert.Equal(3L, reader.GetBytes(0, 0, null, 0, 0));
                        Assert.Equal(4L, reader.GetChars(1, 0, null, 0, 0));
                    }
                }
            }
        }

        [Fact]
        public void DisposingAnUncommittedTransactionRollsItBack()
        {
            using (var conn = new SqliteProxyConnection("Data Source=:memory:"))
            {
                conn.Open();
                FillTable(conn, 1);
                using (IDbCommand cmd = ((IDbConnection)conn).CreateCommand())
                {
                    // The transaction is disposed without Commit, which must undo the insert of id
                    // 2.
                    using (IDbTransaction tx = ((IDbConnection)conn).BeginTransaction())
                    {
                        cmd.Transaction = tx;
                        cmd.CommandText = "insert into t (id) values (2)";
                        cmd.ExecuteNonQuery();
                    }
                    // Cleared because the transaction has ended; the count then runs outside it.
                    cmd.Transaction = null;
                    cmd.CommandText = "select count(*) from t";
                    // One row remains, the one FillTable inserted, since the insert of id 2 was
                    // rolled back.
                    Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar()));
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
                    // The message must still name the table, so the provider's exception text has
                    // to survive the trip through the proxy.
                    Exception ex = Assert.ThrowsAny<Exception>(() => cmd.ExecuteNonQuery());
                    Assert.Contains("missing_table", ex.Message);
                }
            }
        }
    }
}
