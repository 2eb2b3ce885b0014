/*
 * Checks three Oracle browser nodes against the answering connection from OracleMendTests, with no
 * server: a function with no readable source, a recycle bin node whose cache is invalidated, and a
 * sequence reset. Session and Command form a minimal ADO.NET pair in which only ExecuteScalar does
 * any work. Each scalar call draws the next sequence value through NextVal and records it in
 * Drawn. The other members do nothing or throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.RecycleBin;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    /// <summary>Oracle browser nodes: a function's script, a recycle bin node's cache and a sequence's reset.</summary>
    public class OracleTrlMendTests
    {
        /// <summary>
        /// A session with no server whose scalar commands draw the next value of a sequence that counts from 1 by 3
        /// and, cycling, wraps back to 1 past 21.
        /// </summary>
        private sealed class Session : IDbConnection
        {
            /// <summary>
            /// Each value NextVal returned, in order; the reset test compares the whole list.
            /// </summary>
            public readonly List<int> Drawn = new List<int>();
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
            /// <summary>
            /// Each command refers back to this session, so all scalar calls share one sequence.
            /// </summary>
            public IDbCommand CreateCommand() { return new Command(this); }

            public int NextVal()
            {
                // Stops a loop that would draw forever.
                if (Drawn.Count == 100)
                    throw new InvalidOperationException("The sequence was drawn 100 times.");
                // The first draw is 1 and each later one adds 3 to the last. Anything past 21
                // wraps to 1, so after 19 comes 22, which is stored as 1.
                int value = Drawn.Count == 0 ? 1 : Drawn[Drawn.Count - 1] + 3;
                Drawn.Add(value > 21 ? 1 : value);
                return Drawn[Drawn.Count - 1];
            }
        }

        private sealed class Command : DbCommand
        {
            private readonly Session owner;
            public Command(Session owner) { this.owner = owner; }
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            /// <summary>
            /// Parameters are not supported, so code that tries to bind one fails here.
            /// </summary>
            protected override DbParameterCollection DbParameterCollection { get { throw new NotSupportedException(); } }
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
            public override int ExecuteNonQuery() { return 0; }
            /// <summary>
            /// Every scalar command draws the next value, whatever its text.
            /// </summary>
            public override object ExecuteScalar() { return owner.NextVal(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Builds a connection that answers every query with the same rows and runs its commands on
        /// session when one is given.
        /// </summary>
        private static OracleMendTests.AnsweringConnection Answering(DataTable rows, Session session = null)
        {
            return new OracleMendTests.AnsweringConnection((sql, p) => rows, session);
        }

        /// <summary>A function whose source the user cannot read (no rows) shows an empty script.</summary>
        [Fact]
        public void FunctionScriptWithoutSourceRowsIsEmpty()
        {
            FunctionSourceTrl.Init();
            // Only a Text column and no rows, as for a user who cannot read the source.
            var conn = Answering(OracleMendTests.Rows(new[] { "Text" }));
            var script = new FunctionSourceTrl(conn.TypeTrlPath + "FUNCTION/SCOTT/GET_SAL/SCRIPT", conn);

            script.ReadData();

            Assert.Equal(string.Empty, script.Source);
        }

        [Fact]
        public void RecycleBinNodeInvalidatedThroughItsCacheDropsItsData()
        {
            var conn = Answering(OracleMendTests.Rows(new[] { "Text" }));
            // The bin name contains a slash, which the node path uses as its separator, so it is
            // encoded before it is appended.
            var dropped = new RecycleBinTrl(conn.TypeTrlPath + "RECYCLEBIN/SCOTT/SCOTT.EMP/TABLE/USER/" + TrlParser.Encode("BIN$kX1/AbC==$0"), conn);
            dropped.CacheData("rows");

            ((ITrlCache)dropped).InvalidateCache();

            Assert.Null(dropped.Data);
        }

        /// <summary>
        /// Last number 1 and cache 20 give the reset maximum 21, which an increment of 3 never hits (19, then 22):
        /// the draws stop once the sequence has wrapped to its minimum.
        /// </summary>
        [Fact]
        public void SequenceResetWhoseIncrementSkipsTheMaximumStopsOnceWrapped()
        {
            SequencesInfoTrl.Init();
            var session = new Session();
            // One row: increment 3, last number 1, minimum 1, maximum 9999, cache 20, not cycled,
            // not ordered.
            var conn = Answering(OracleMendTests.Rows(new[] { "Increment By", "Last Number", "Min Value", "Max Value", "Cache Size", "Cycled", "Ordered" },
                new[] { "3", "1", "1", "9999", "20", "N", "N" }), session);
            var info = new SequencesInfoTrl(conn.TypeTrlPath + "SEQUENCE/SCOTT/EMP_SEQ/PROPERTIES", conn);
            info.ReadData();

            // CreateNextVal is private and is invoked directly. Its draws go 1, 4, and so on up to
            // 19; the next draw, 22, is wrapped to 1 by the session, and there they must stop.
            typeof(SequencesInfoTrl).GetMethod("CreateNextVal", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(info, null);

            Assert.Equal(new[] { 1, 4, 7, 10, 13, 16, 19, 1 }, session.Drawn);
        }
    }
}
