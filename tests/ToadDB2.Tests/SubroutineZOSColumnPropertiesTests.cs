using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using IBM.Data.DB2;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>z/OS routine editor: a returned table column typed by a distinct type, and its AS LOCATOR option.</summary>
    public class SubroutineZOSColumnPropertiesTests
    {
        /// <summary>
        /// A z/OS connection with no server whose catalog knows two distinct types: APP.PHOTO sourced on BLOB and
        /// APP.MONEY sourced on INTEGER. The program's start (its loader on plugins.txt) runs first.
        /// </summary>
        private static DB2ToadConnection Zos()
        {
            DB2AnsweringConnection.Start();
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "DSNA", UserName = "APP" });
            typeof(DB2ToadConnection).GetField("type", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, "DB2ZOS");
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("12.1.0"));
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new Session());
            return conn;
        }

        [Fact]
        public void DistinctTypeChangedFromLobToInteger_DropsTheLocator()
        {
            var conn = Zos();
            var owner = new SubroutineZOSProperties { Schema = "APP" };
            var column = new ColumnProperties(owner, conn) { Name = "PICTURE" };
            column.DatatypeTrl = ((ITrlList)column.DatatypeContext).GetTrls().Cast<ITrl>().Single(t => t.Name == "Distinct Type");
            column.DistinctType = new DistinctTypeTrl(conn.TypeTrlPath + "DISTINCTTYPE/APP/PHOTO", conn);
            column.AsLocator = true;
            Assert.EndsWith(" AS LOCATOR", column.ToString());

            column.DistinctType = new DistinctTypeTrl(conn.TypeTrlPath + "DISTINCTTYPE/APP/MONEY", conn);

            Assert.DoesNotContain("LOCATOR", column.ToString());
            Assert.False(column.AsLocator);
            // A plain INTEGER column is offered no locator either.
            var count = new ColumnProperties(owner, conn) { Name = "CNT", AsLocator = true };
            Assert.Equal("CNT INTEGER", count.ToString());
        }

        /// <summary>The session: the distinct type properties query is answered from the two types above.</summary>
        private sealed class Session : IDbConnection
        {
            public string ConnectionString { get; set; }
            public int ConnectionTimeout { get { return 0; } }
            public string Database { get { return string.Empty; } }
            public ConnectionState State { get { return ConnectionState.Open; } }
            public IDbTransaction BeginTransaction() { throw new NotSupportedException(); }
            public IDbTransaction BeginTransaction(IsolationLevel il) { throw new NotSupportedException(); }
            public void ChangeDatabase(string databaseName) { }
            public void Close() { }
            public void Open() { }
            public void Dispose() { }
            public IDbCommand CreateCommand() { return new Command(); }
        }

        private sealed class Command : DbCommand
        {
            private readonly DB2ParameterCollection parameters = new DB2ParameterCollection();
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return new DB2Parameter(); }
            public override int ExecuteNonQuery() { return 0; }
            public override object ExecuteScalar() { return null; }

            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            {
                var table = new DataTable();
                if (CommandText.Contains("SYSDATATYPES"))
                {
                    table.Columns.Add("NAME");
                    table.Columns.Add("SOURCETYPEID", typeof(int));
                    string name = parameters.Cast<DbParameter>().Select(p => Convert.ToString(p.Value)).FirstOrDefault(v => v == "PHOTO" || v == "MONEY");
                    if (name != null) table.Rows.Add(name, name == "PHOTO" ? 404 : 500);
                }
                return table.CreateDataReader();
            }
        }
    }
}
